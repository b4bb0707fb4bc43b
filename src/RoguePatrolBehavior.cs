using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Loops corner1 to corner4 and back, moving on to the next corner once within 7 units.
/// </summary>
public class RoguePatrolBehavior : MonoBehaviour
{
    public GameObject corner1;
    public GameObject corner2;
    public GameObject corner3;
    public GameObject corner4;

    private Vector3 destination;
    public GameObject attackBehavior;
    public NavMeshAgent agent;

    // Start is called before the first frame update    
    void Start()
    {
        destination = corner1.transform.position;
        agent.SetDestination(destination);
    }

    // Update is called once per frame
    void Update()
    {
        // The 7-unit radius lets the agent move on even when it cannot reach a corner exactly.
        if (Vector3.Distance(gameObject.transform.position, destination) < 7f){
            
            // Identifies the current leg by comparing positions exactly, so corners must stay
            // still; a destination that matches no corner falls back to corner1.
            if(destination == corner1.transform.position){
                destination = corner2.transform.position;
            }else if (destination == corner2.transform.position){
                destination = corner3.transform.position;
            }else if (destination == corner3.transform.position){
                destination = corner4.transform.position;
            }else{
                destination = corner1.transform.position;
            }
        }
        // Set every frame, so the patrol picks up again after RogueAttack hands control back; clears the
        // stopping distance of 9 that RogueAttack set during combat.
        agent.SetDestination(destination);
        agent.stoppingDistance = 0;
    }
}
