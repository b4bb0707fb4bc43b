/*
 * Drives a unit toward TargetReference with its NavMeshAgent and, once within range, runs a
 * repeating cycle that turns the unit to face the target and fires at it. Update starts the cycle
 * by setting shooting and starting LookGradual. LookGradual then starts tankShoot, which deals
 * damage, waits, and either turns again or clears shooting so that Update resumes pathing. When
 * the target is gone, finishedAttack hides the indicator and stops the coroutines, and the unit
 * destroys itself at zero health.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class AttackBehaviorExperiment : MonoBehaviour
{
    public GameObject shotIndicator;

    bool shooting;


    public GameObject TargetReference;

    public NavMeshAgent agent;

    float range = 10;

    HealthSystem healthSystem;

    void Start()
    {
        // Stopping one unit inside range (9 for a range of 10) halts the agent at a distance the
        // range check below already passes.
        agent.stoppingDistance = range - 1;
        healthSystem = gameObject.GetComponent<HealthSystem>();
    }

    // Update is called once per frame
    void Update()
    {
        if (TargetReference != null && !shooting)
        {
            agent.SetDestination(TargetReference.transform.position);

            if (Vector3.Distance(transform.position, TargetReference.transform.position) < range)
            {
                // Set before the coroutine starts so later frames neither re-path nor start a
                // second turn while the cycle runs.
                shooting = true;
                StartCoroutine(LookGradual(TargetReference.transform));
            }
        }

        if (TargetReference == null)
        {
            shooting = false;
            StartCoroutine(finishedAttack());
        }

        if (healthSystem.getHealth() == 0 && gameObject != null)
        {
            Destroy(gameObject);
        }
    }

    IEnumerator finishedAttack()
    {
        StopCoroutine(tankShoot());
        // The 0.2 s wait lets a shot flash end before the indicator is hidden and every coroutine
        // on this component is stopped.
        yield return new WaitForSeconds(.2f);
        shotIndicator.SetActive(false);
        StopAllCoroutines();

    }

    IEnumerator tankShoot()
    {
        shotIndicator.SetActive(true);

        TargetReference.GetComponent<HealthSystem>().Damage(40);
        print(TargetReference.GetComponent<HealthSystem>().getHealth());


        yield return new WaitForSeconds(.2f);
        shotIndicator.SetActive(false);

        yield return new WaitForSeconds(5);

        // The 0.2 s flash, the 5 s wait and about 1 s of turning give roughly one shot every 6 s
        // while the target stays in range.
        if (TargetReference != null && Vector3.Distance(transform.position, TargetReference.transform.position) < range)
        {
            StartCoroutine(LookGradual(TargetReference.transform));
        }
        else
        {
            // Out of range: Update paths to the target again.
            shooting = false;
        }
    }

    IEnumerator LookGradual(Transform Target) //this is used to rotate smoothly
    {

        Quaternion lookRotation = Quaternion.LookRotation(Target.position - transform.position);

        float time = 0;


        while (time < 1)
        {
            transform.rotation = Quaternion.Slerp(transform.rotation, lookRotation, time); //use this for tween moving to quaternion.euler() type rotation
            time += Time.deltaTime;
            yield return null;
        }

        if (TargetReference != null)
        {
            StopCoroutine(LookGradual(TargetReference.transform));

            StartCoroutine(tankShoot());
        }
    }
}
