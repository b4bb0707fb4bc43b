using UnityEngine;
using UnityEngine.AI;

public class MovementScript : MonoBehaviour
{   
    public NavMeshAgent agent;
    public GameObject ringOnObject;
    private Vector3 destination;

    void Update() // normally, should break movement into update and FixedUpdate and CharControl specific commands 
    {
        //this allows us to move when a destination is set (in move command)
        if (gameObject.transform.position.x == destination.x & gameObject.transform.position.z == destination.z){
            agent.enabled = false;
        } 
    
        RaycastHit hit;

        // Only selected units, with their ring shown, respond to right clicks, so every selected
        // unit heads to the same point.
        if(ringOnObject.activeSelf == true){ //if being selected we can issue movement commands (attach to move to)!
            if (Input.GetMouseButtonDown(1)){   //right click 
                if(Physics.Raycast (Camera.main.ScreenPointToRay(Input.mousePosition), out hit)){ //raycast a direction then a location in space
                    if(hit.transform.tag == "Supplies"){
                        Debug.Log("going to supplies");
                    }
                    
                    // The agent must be enabled before SetDestination, or the call fails.
                    agent.enabled = true; //if a command is being issued we can move otherwise attacking
                    agent.SetDestination(hit.point);
                    destination = hit.point;
                }
            }
        }
    }
}
