using System.Collections.Generic;
using UnityEngine;

//ATTACHED TO CREATETANK BUTTON
public class CreateTank : MonoBehaviour
{
    private SelectionArmyHolder selected_table;
    private GameObject structureReference;
    private Transform spawnReference;
    private GameObject ResourcesReference;
    public GameObject eventSystem;
    private Dictionary<int, List<GameObject>> selectedTable = new Dictionary<int, List<GameObject>>();
    public GameObject tankUnit;
    /// <summary>
    /// Costs 30 minerals, deducted once a structure to spawn from is found.
    /// </summary>
    private int cost = 30;
    private HealthSystem healthSystemOfCreator; //creator of a tank

    
    // Start is called before the first frame update
    void Start()
    {
        //adding the Event system property SO THAT WE CAN ACCESS IT!!!!
        ResourcesReference = GameObject.Find("Resources");
        eventSystem = GameObject.Find("EventSystem");
        selected_table = eventSystem.GetComponent<SelectionArmyHolder>(); //getting the component of the event system
        
    }

    public void createTank(){
        if (ResourcesReference.GetComponent<MineralScript>().current() >= cost){
            selectedTable = selected_table.returnList();
            structureReference = null;

            // Keeps the last entry enumerated that has a SpawnLocation child, since every list holds
            // the unit at index 0 and its indicator at index 1; with none, nothing is spent.
            foreach(KeyValuePair<int, List<GameObject>> kvp in selectedTable){ //grab the true reference of the structure (first entry) ignore indicator
                if (kvp.Value[0] != null && kvp.Value[0].transform.Find("SpawnLocation") != null){
                    structureReference = kvp.Value[0];
                }
            }
            if (structureReference == null){
                return;
            }
            ResourcesReference.GetComponent<MineralScript>().minus(cost); //RESULT: If there are enough minerals == spend them otherwise = don't
            spawnReference = structureReference.transform.Find("SpawnLocation");
            // The team comes from SpawnLocation's parent, so SpawnLocation must be a direct child
            // of an object that has a HealthSystem.
            healthSystemOfCreator = spawnReference.parent.gameObject.GetComponent<HealthSystem>(); //= getting the health system component of the parent unit (barracks)
            GameObject tankClone = Instantiate(tankUnit, spawnReference.position, spawnReference.rotation); //gameobject reference
            // The new tank takes the creator's team; otherwise it would keep the prefab's team
            // value.
            tankClone.GetComponent<HealthSystem>().currentTeam = healthSystemOfCreator.currentTeam; //assign the correct health system instance the team of the parent creator (barracks)
        }

            
    }
}
