using System.Collections.Generic;
using UnityEngine;

public class RangeIndicator : MonoBehaviour
{
    public GameObject Parent;
    /// <summary>
    /// Static, so every RangeIndicator shares one target list and all rogue tanks chase the same
    /// first target.
    /// </summary>
    private static List<GameObject> targetsInRange = new List<GameObject>();

    // Start is called before the first frame update
    void Start()
    {
     
    }

    // Update is called once per frame
    void Update()
    {
        
        // Gives the first target in the list to the rogue tank's attack script.
        if((targetsInRange.Count != 0) & (Parent.name == "RogueTank")){
            Parent.transform.GetComponent<RogueAttack>().TargetReference = targetsInRange[0];
        }
        
        targetsInRange.RemoveAll(item => item == null);
        
        
    }

    void OnTriggerEnter(Collider other){
        Debug.Log("something is in range");
        // Only for a parent named exactly "RogueTank", and only for Unit-tagged objects on a team
        // other than 0.
        if((Parent.name == "RogueTank") && (other.tag == "Unit") && (other.transform.GetComponent<HealthSystem>().currentTeam != 0) ){
            targetsInRange.Add(other.gameObject);
            Debug.Log(targetsInRange);
            // Switches the tank from patrolling to attacking, with a target before the attack's first Update.
            Parent.transform.GetComponent<RogueAttack>().enabled = true;
            Parent.transform.GetComponent<RogueAttack>().TargetReference = targetsInRange[0];
            Parent.transform.GetComponent<RoguePatrolBehavior>().enabled = false;
        }
        
    }

    void OnTriggerExit(Collider other){
        Debug.Log("It Escaped!");
        if((Parent.name == "RogueTank") && (other.tag == "Unit") && (other.transform.GetComponent<HealthSystem>().currentTeam != 0) ){
            targetsInRange.Remove(other.gameObject);
            if (targetsInRange.Count == 0){ //the last target escaped: the tank stops chasing it
                Parent.transform.GetComponent<RogueAttack>().TargetReference = null;
            }
        }
    }

    
}
