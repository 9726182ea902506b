/*
 * Drives a NavMeshAgent enemy that wanders to random waypoints, chases the player while within
 * stopChaseDistance and strikes at attackDistance. Update measures the distance from this
 * transform and the angle from enemyCam. isAttack is set in Update and cleared by AttackAndWait
 * after five seconds, and while it is set no new strike starts. Bullet-tagged triggers cost 45
 * health, and gizmos sketch the view cone and the distance thresholds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class enemyController : MonoBehaviour
{
    private NavMeshAgent Agent;

    [SerializeField]
    private Transform targetPlayer;

    [SerializeField]
    private Camera enemyCam;

    [SerializeField]
    private float chaseAngleThreshold = 45.0f;

    /// <summary>
    /// Only the gizmos below use this; the chase itself uses stopChaseDistance.
    /// </summary>
    [SerializeField]
    private float viewDistance = 20.0f;

    [SerializeField]
    private float stopChaseDistance = 21.0f;

    [SerializeField]
    private float attackDistance = 3.0f;

    private Animator Animator;

    private bool isMoving = false;
    private bool isAttack = false;

    public float health = 100f;

    [SerializeField]
    private Transform[] waypoints;

    private int currentWaypoint = 0;

    private void Start()
    {
        Agent = GetComponent<NavMeshAgent>();
        Animator = GetComponent<Animator>();

        Animator.SetBool("isMove", false);
        Animator.SetBool("isAttack", false);

        // Start needs at least one waypoint and heads for the first one.
        Agent.SetDestination(waypoints[currentWaypoint].position);
    }

    private void Update()
    {
        float distanceToPlayer = Vector3.Distance(targetPlayer.position, transform.position);
        Vector3 directionToTarget = targetPlayer.position - enemyCam.transform.position;

        // The angle is measured from enemyCam, but the distance is measured from this transform. A
        // strike starts here when the player is inside the cone, within attackDistance and no
        // strike is already running; the chase below strikes within attackDistance outside it.
        if (Vector3.Angle(enemyCam.transform.forward, directionToTarget) <= chaseAngleThreshold && distanceToPlayer <= attackDistance && !isAttack)
        {
            isAttack = true;
            Animator.SetBool("isAttack", true);

            isMoving = false;
            Animator.SetBool("isMove", false);

            Agent.isStopped = true;
            StartCoroutine(AttackAndWait());
        }
        else
        {
            if (!isAttack)
            {
                isMoving = true;
                Animator.SetBool("isMove", true);

                // Within this distance the player is chased whatever the angle, so the view cone
                // only matters for the strike above.
                if (distanceToPlayer <= stopChaseDistance)
                {
                    Agent.SetDestination(targetPlayer.position);

                    if (distanceToPlayer <= attackDistance)
                    {
                        // This strike leaves the agent moving and does not set the attack
                        // animation.
                        isAttack = true;
                        StartCoroutine(AttackAndWait());
                    }
                }
                else
                {
                    // Beyond chase range, a new waypoint is picked once the agent is within its
                    // stopping distance of the current one.
                    if (Agent.remainingDistance <= Agent.stoppingDistance)
                    {
                        ChooseRandomWaypoint();
                    }
                }
            }
        }
    }

    private IEnumerator AttackAndWait()
    {
        Controller.OnTakeDamage(25); // vuru işlemini burada başlatıyorum yani vuru işlemi başlıyor oradan alındı

        yield return new WaitForSeconds(5);

        isAttack = false;
        Animator.SetBool("isAttack", false);

        Agent.isStopped = false;
    }

    private void ChooseRandomWaypoint()
    {
        // The int overload of Random.Range excludes the upper bound, so four waypoints give
        // indices 0 to 3, and the same waypoint can come up again.
        currentWaypoint = Random.Range(0, waypoints.Length);
        Agent.SetDestination(waypoints[currentWaypoint].position);
    }

    /// <summary>
    /// Unity calls this only when one of the two colliders is a trigger; the bullet is destroyed
    /// after it deals its damage.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Bullet"))
        {
            TakeDamage(45f);
            Destroy(other.gameObject);
        }
    }

    public void TakeDamage(float damage)
    {
        // Three bullets at 45 take the default 100 to 55, then 10, then -35, which destroys the
        // enemy.
        health -= damage;

        if (health <= 0)
        {
            Die();
        }
    }

    private void Die()
    {
        Destroy(gameObject);
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.red;

        // Görüş aralığının görseli
        Vector3 fovStart = enemyCam.transform.position;
        Vector3 fovEnd =  fovStart + Quaternion.Euler(0, chaseAngleThreshold, 0) * enemyCam.transform.forward;
        Vector3 fovEnd2 = fovStart + Quaternion.Euler(0, -chaseAngleThreshold, 0) * enemyCam.transform.forward;

        Gizmos.DrawLine(fovStart, fovEnd);
        Gizmos.DrawLine(fovStart, fovEnd2);

        Gizmos.color = Color.green;

        // takip etme mesafesinin görseli
        Vector3 viewStart = fovStart + enemyCam.transform.forward * viewDistance;
        Gizmos.DrawLine(viewStart, fovEnd);
        Gizmos.DrawLine(viewStart, fovEnd2);

        Gizmos.color = Color.yellow;

        //Takibi bıraklışacak mesafe gizmosu
        Vector3 chaseStopStart = fovStart + enemyCam.transform.forward * stopChaseDistance;
        Gizmos.DrawLine(chaseStopStart, fovEnd);
        Gizmos.DrawLine(chaseStopStart, fovEnd2);

        Gizmos.color = Color.blue;

        //burada saldırma için gereken minimum mesafeyi çiziyor
        Vector3 attackStart = fovStart + enemyCam.transform.forward * attackDistance;
        Gizmos.DrawLine(attackStart, fovEnd);
        Gizmos.DrawLine(attackStart, fovEnd2);
    }
}
