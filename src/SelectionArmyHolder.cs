using System.Collections.Generic;
using UnityEngine;

public class SelectionArmyHolder : MonoBehaviour
{
    /// <summary>
    /// Each value list holds the unit at [0] and its ProjectorObject at [1]; other scripts read [0]
    /// to find the structure.
    /// </summary>
    public Dictionary<int, List<GameObject>> selectedTable = new Dictionary<int, List<GameObject>>(); //maps inst_id to game object that is SELECTED
    private GameObject buildBuilderButton;
    private GameObject buildTankButton;
    private GameObject buildBarracksButton;
    private GameObject buildCommandCenterButton;
    private GameObject buildResourceGenButton;
    // Start is called before the first frame update
    void Start()
    {
        GameObject gameController = GameObject.Find("GameController");
        // Reads the button references that GameManager found in its Start; they may still be null
        // if this Start runs first.
        buildBuilderButton = gameController.GetComponent<GameManager>().CreateEngineerButtonReference;
        buildTankButton = gameController.GetComponent<GameManager>().CreateTankButtonReference;
        buildBarracksButton = gameController.GetComponent<GameManager>().CreateBarracksButtonReference;
        buildCommandCenterButton = gameController.GetComponent<GameManager>().CreateCommandCenterButtonReference;
        buildResourceGenButton = gameController.GetComponent<GameManager>().CreateResourceGenButtonReference;

    }

    public void addSelected(GameObject go){ //each units in the group is sent to this
        int inst_id = go.GetInstanceID();
        //Select a unit
        //Check if we are already adding or deselecting
        if(!selectedTable.ContainsKey(inst_id)){ //only select a gameobject that is not in selected table yet
            // Only objects with a ProjectorObject child become selected, so ground hits and props
            // are ignored.
            List<GameObject> unitAndIndicator =new List<GameObject>(); //create a new list of the selected unit and its indicator
            Transform indicator = go.transform.Find("ProjectorObject");
            GameObject objProjector = null;
            if (indicator != null){
                objProjector = indicator.gameObject; //getting the gameobject attached to the transform
                // The active projector doubles as the selected flag that MovementScript and
                // BuilderScript read.
                objProjector.SetActive(true);   //SELECTED THE OBJECT (SHOW OBJECT FOR FIRE)
                unitAndIndicator.Add(go); //add the GAMEOBject reference (select)
                unitAndIndicator.Add(objProjector); //and indicator gameobject reference
                selectedTable.Add(inst_id, unitAndIndicator); //add them to the instanceid -> object(list) mapping
                Debug.Log(gameObject.name); //name is reserved field!!!!
                Debug.Log("Added " + inst_id + " to selected dict");            
            }
        }
    }

    public void deselectAll(){
        // Hides every indicator before clearing the table, otherwise rings would stay visible on
        // units that are no longer selected.
        foreach (KeyValuePair<int, List<GameObject>> kvp in selectedTable){ //for each KVP s.t KVP => (key-> input num) /(value ->list of objects)   
            if (kvp.Value != null){ //if the value (the second object which should be the filter)
                kvp.Value[1].SetActive(false); //kvp.Value[0] = selected object | kvp.Value[1] = projector
                //^if we have found the projector mesh in the selected table to deselect then turn its form off 
                //^because we looped through the dict already we have the value which should be a list of GameObjects :D
            }
        }
        selectedTable.Clear(); //clear the table of selected value
        
        // Hides every build button; BuilderScript turns some back on each frame while its ring is
        // active.
        buildBuilderButton.SetActive(false); //removes section
        buildTankButton.SetActive(false);
        buildBarracksButton.SetActive(false);
        buildCommandCenterButton.SetActive(false);
        buildResourceGenButton.SetActive(false);
    }

    /// <summary>
    /// Returns the live dictionary and not a copy, so callers see later changes to the selection.
    /// </summary>
    public Dictionary<int, List<GameObject>> returnList(){
        return selectedTable;
    }


}
