using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class RogueAttack : MonoBehaviour
{
    /// <summary>
    /// Stays true for the whole look-and-shoot cycle, so Update does not start overlapping
    /// coroutines; cleared when the target is out of range at the end of a cycle.
    /// </summary>
    private bool shooting;   //prevents call each frame during shooting: for Update MAIN
    private float range = 10f;
    public GameObject shotIndicator;
    public GameObject TargetReference; //current target in range
    public NavMeshAgent agent;
    private HealthSystem healthSystem;
    public GameObject patrolStart;
    // Start is called before the first frame update
    
    void Start()
    {
        // Sets the stopping distance 1 unit inside range, so the tank halts at 9 units, where
        // Distance < range holds and firing begins.
        agent.stoppingDistance = (range - 1f); //set attack (stopping) at the range
    }

    // Update is called once per frame
    void Update()
    {   // The !shooting check prevents the object from attempting to shoot from overwriting the LookGradual Coroutine (each -.02 seconds)
        if ((TargetReference != null) & (shooting == false)){ //play the Look gradual coroutine as long as A)we are supposed to shoot and  B)not already shooting
            GetComponent<RoguePatrolBehavior>().enabled = false;
            agent.stoppingDistance = (range - 1f); //patrolling clears it, so it is set again for each chase
            agent.SetDestination(TargetReference.transform.position); //sets the destination to the target
            // Chases every frame but only starts the look-and-shoot cycle once the target is
            // within 10 units.
            if (Vector3.Distance(transform.position, TargetReference.transform.position) < range){
                shooting = true;
                StartCoroutine(LookGradual(TargetReference.transform)); //same 
            }
        }
        
        // Runs every frame while there is no target; finishedAttack hands control back to patrol
        // and disables this script.
        if (TargetReference == null){ //once the target is gone, stop attacking and go back to patrolling
            shooting = false; //stops shooting in its tracks
            StartCoroutine(finishedAttack());
        }
        
    }

    /// <summary>
    /// Waits 0.2 seconds, hides the shot marker, restores patrolling, and stops every coroutine on
    /// this component.
    /// </summary>
    IEnumerator finishedAttack(){
       StopCoroutine(tankShoot());
       yield return new WaitForSeconds(.2f);
       shotIndicator.SetActive(false);
       GetComponent<RoguePatrolBehavior>().enabled = true;
       GetComponent<RogueAttack>().enabled = false;
       StopAllCoroutines();
    }
    IEnumerator tankShoot(){ //while true will go on even if it is no longer necessary for it to go on
        shotIndicator.SetActive(true); //display circle near the unit
        // Each shot deals 40 damage; with 100 health, a target dies on the third shot.
        TargetReference.GetComponent<HealthSystem>().Damage(40); //damage to the target (a gameobject)
        print(TargetReference.GetComponent<HealthSystem>().getHealth());
        yield return new WaitForSeconds(.2f);
        shotIndicator.SetActive(false);
        // The cycle is about 1 second of turning, 0.2 seconds of flash and 5 seconds of wait, so
        // the tank fires about once every 6.2 seconds while the target stays within range.
        yield return new WaitForSeconds(5f);
        if (Vector3.Distance(transform.position, TargetReference.transform.position) < range){
            StartCoroutine(LookGradual(TargetReference.transform)); //OTHERWISE as bad as setting update with a shooting bool to track if shot
        }else{
            shooting = false; //out of range: Update chases the target again
        }
    }
    IEnumerator LookGradual(Transform Target){
        Quaternion lookRotation = Quaternion.LookRotation(Target.position - transform.position); //where can i stop updating at the floating point (creation of vector is only done once!)
        float time = 0;  //controller for how long we wait for the function to update the location
        // Slerps with a growing t for about 1 second, so the turn speeds up as it closes on the
        // aim.
        while(time < 1){ //essentially a lerp function that needs an update function to count as a value * time / time
            transform.rotation = Quaternion.Slerp(transform.rotation, lookRotation, time); 
            time += Time.deltaTime; //time during co-routines are measured in seconds!
            yield return null;
        }
        StopCoroutine(LookGradual(TargetReference.transform));
        StartCoroutine(tankShoot()); //tankshoot outside of the loop so that it is done once per call
    }

    
}
