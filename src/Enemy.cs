/*
 * Drives an enemy that patrols a loop of points or paths to the player, and strikes when close.
 * Each frame Update first refreshes the view angle and the line-of-sight flag through
 * VisionSystem. It then chooses chasing, patrolling or holding still from those values and from
 * isAttack. A strike sets isAttack and stops the NavMeshAgent, and AttackAndWait calls
 * Controller.OnTakeDamage, then clears the flag and resumes the agent after five seconds. Patrol
 * moves the transform directly, not through the agent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class Enemy : MonoBehaviour
{
    bool isAttack;
    bool isMoving;

    private NavMeshAgent Agent;
    private Animator Animator;

    [Header("Vision System")]
    [SerializeField]
    private Transform player;

    [SerializeField]
    private LayerMask obstacleMask;

    private float Angle;
    private bool isViewBlocked;

    [Header("Patrol System")]
    public Transform[] patrolPoints;
    public float moveSpeed;
    public float waitTime;
    public float turnSpeed;

    private int currentPoint;
    private bool isWaiting;
    private float waitCounter;

    [Header("Enemy System")]
    [SerializeField]
    private float health = 100f;



    private void Start()
    {
        // Overrides any inspector reference; with no object tagged Player the .transform access
        // throws.
        player = GameObject.FindGameObjectWithTag("Player").transform;
        Agent = GetComponent<NavMeshAgent>();
        Animator = GetComponent<Animator>();

        if (patrolPoints.Length == 0)
        {
            Debug.LogError("Düşman devriye noktası atanmamış!");
            return;
        }
    }

    private void Update()
    {
        VisionSystem();

        // && binds before ||, so the enemy chases when the player is within 60 degrees of forward
        // with a clear line, or within 5 units regardless; e.g. at 90 degrees and 4 units away it
        // still chases.
        if (Angle < 60f && isViewBlocked == false || Vector3.Distance(transform.position, player.position) < 5)
        {
            Agent.SetDestination(player.position);

            // Within 2 units and with no strike running, the enemy stops and swaps the walk
            // animation for the attack one.
            if (Vector3.Distance(transform.position, player.position) < 2 && !isAttack)
            {
                isAttack = true;
                Animator.SetBool("isAttack", true);

                isMoving = false;
                Animator.SetBool("isMove", false);

                Agent.isStopped = true;
                StartCoroutine(AttackAndWait());
            }
        }
        else if (isAttack == false)
        {
            isMoving = true;
            Animator.SetBool("isMove", true);

            // Unseen and not close, the enemy walks its patrol instead of pathing to the player.
            Agent.SetDestination(transform.position);
            PatrolSystem();

            if (Vector3.Distance(transform.position, player.position) < 2)
            {
                isAttack = true;
                Animator.SetBool("isAttack", true);

                isMoving = false;
                Animator.SetBool("isMove", false);

                Agent.isStopped = true;
                AttackAndWait();
            }
        }
        else
        {
            // A strike is flagged but the player is neither seen nor near, so the enemy holds its
            // place and the attack flag and animation are cleared.
            Agent.SetDestination(transform.position);

            isAttack = false;
            Animator.SetBool("isAttack", false);
        }
    }

    private void VisionSystem()
    {
        // Vector3.Angle against this gives 0 to 180 degrees, the same on either side of forward.
        Vector3 targetDirection = player.position - transform.position;

        Debug.DrawRay(transform.position, this.transform.forward * 4, Color.red);
        Debug.DrawLine(transform.position, player.position);

        Angle = Vector3.Angle(this.transform.forward, targetDirection);

        // Linecast returns true when something on obstacleMask lies between the two points and
        // blocks the view. Both ends are raised one unit so the ray does not start at floor
        // level.
        isViewBlocked = Physics.Linecast(transform.position + Vector3.up, player.position + Vector3.up, obstacleMask);
    }

    /// <summary>
    /// Moves at moveSpeed units per second and turns at turnSpeed degrees per second toward the
    /// current point, then pauses waitTime seconds on arrival.
    /// </summary>
    private void PatrolSystem()
    {
        if (!isWaiting)
        {
            // hedefe doğru hareket et
            transform.position = Vector3.MoveTowards(transform.position, patrolPoints[currentPoint].position, moveSpeed * Time.deltaTime);

            // hedefe doğru dön
            Quaternion targetRotation = Quaternion.LookRotation(patrolPoints[currentPoint].position - transform.position, Vector3.up);
            transform.rotation = Quaternion.RotateTowards(transform.rotation, targetRotation, turnSpeed * Time.deltaTime);

            // hedefe ulaşıldı
            if (Vector3.Distance(transform.position, patrolPoints[currentPoint].position) < 0.1f)
            {
                // bir sonraki hedef için bekleme süresi başlat
                isWaiting = true;
                waitCounter = 0f;
            }

        }
        else
        {
            // talimatları saymayı başlat
            waitCounter += Time.deltaTime;
            if (waitCounter >= waitTime)
            {
                // bir sonraki hedefe geç
                isWaiting = false;
                // With three points, index 2 wraps to (2 + 1) % 3 = 0, which closes the loop.
                currentPoint = (currentPoint + 1) % patrolPoints.Length;
            }
        }
    }

    private IEnumerator AttackAndWait()
    {
        Controller.OnTakeDamage(25); // playera 25 hasar verir

        yield return new WaitForSeconds(5); // 5 sn bekler

        isAttack = false;
        Animator.SetBool("isAttack", false);

        Agent.isStopped = false;
    }

    public void TakeDamage(float damage)
    {
        // From 100, hits of 45 leave 55, then 10, then -35, and that third hit destroys the enemy.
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
}
