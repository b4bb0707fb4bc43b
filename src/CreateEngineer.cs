using System.Collections.Generic;
using UnityEngine;

//ATTACHED TO CREATEENGINEER BUTTON

public class CreateEngineer : MonoBehaviour
{
    private SelectionArmyHolder selected_table;
    private GameObject structureReference;
    private Transform spawnReference;
    private GameObject ResourcesReference;
    /// <summary>
    /// Costs 20 minerals; it is checked before spawning and spent only when a structure can spawn.
    /// </summary>
    private int cost = 20;
    public GameObject eventSystem;
    public GameObject builderUnit;
    private Dictionary<int, List<GameObject>> selectedTable = new Dictionary<int, List<GameObject>>();

    // Start is called before the first frame update
    void Start()
    {
        //adding the Event system property SO THAT WE CAN ACCESS IT!!!!
        ResourcesReference = GameObject.Find("Resources");
        eventSystem = GameObject.Find("EventSystem");
        selected_table = eventSystem.GetComponent<SelectionArmyHolder>(); //getting the component of the event system
        
    }

    public void createEngineer(){
        if (ResourcesReference.GetComponent<MineralScript>().current() >= cost){
            // Loops over every selected entry and keeps the last one with a SpawnLocation child, so
            // selected units without one are passed over; with none, nothing is spent.
            selectedTable = selected_table.returnList();
            structureReference = null;

            foreach(KeyValuePair<int, List<GameObject>> kvp in selectedTable){ //grab the true reference of the structure (first entry) ignore indicator
                if (kvp.Value[0] != null && kvp.Value[0].transform.Find("SpawnLocation") != null){
                    structureReference = kvp.Value[0];
                }
            }
            if (structureReference == null){
                return;
            }
            ResourcesReference.GetComponent<MineralScript>().minus(cost); //RESULT: If there are enough minerals == spend them otherwise = don't
            // The structure needs a child named exactly "SpawnLocation".
            spawnReference = structureReference.transform.Find("SpawnLocation");
            Instantiate(builderUnit, spawnReference.position, spawnReference.rotation);
        }
    }
}
