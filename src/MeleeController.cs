using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MeleeController : MonoBehaviour
{
    [SerializeField] private Animator animator;
    
    [SerializeField] private bool isAttack;

    [SerializeField] private float health = 100f;
    
    [SerializeField] private float attackDamage =50f;

    [SerializeField] private float attackRange = 3f;
    // Start is called before the first frame update
    void Start()
    {
        animator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        // GetKey is true on every held frame, so holding the button strikes again once the last
        // strike's reset coroutine has cleared isAttack.
        if (Input.GetKey(KeyCode.Mouse0) && !isAttack)
        {
            attack();
        }
        
    }
    void attack()
    {
        isAttack = true;
        animator.SetBool("isAttack", true);

        foreach (var obj in Physics.OverlapSphere(transform.position,attackRange))
        {
            // OverlapSphere already uses attackRange, so the distance check tests the enemy's
            // pivot rather than its collider.
            if (obj.CompareTag("Enemy") && Vector3.Distance(transform.position , obj.transform.position) <= attackRange)
            {
                // Any Enemy-tagged collider without an enemyController makes this fail.
                obj.GetComponent<enemyController>().TakeDamage(attackDamage);
            }
        }

        StartCoroutine(AttackAndWait());

    }

    IEnumerator AttackAndWait()
    {
        yield return new WaitForSeconds(1f);
        isAttack = false;
        animator.SetBool("isAttack", false);
        
        print("oldu bee");

    }
}
