using UnityEngine;

/// <summary>
/// Tracks ring visibility to show or hide the resource and barracks build buttons.
/// </summary>
public class BuilderScript : MonoBehaviour
{
    public GameObject projector;
    private GameObject buildExtractButtonRef;
    private GameObject buildBarracksButtonRef;

    private GameManager GameManager;
    private GameObject CanvasRef;

    private HealthSystem healthSystem;
    private bool wasSelected; //ring seen last frame

    // Start is called before the first frame update  
    void Start()
    {
        GameManager = GameObject.Find("GameController").GetComponent<GameManager>();
        // Registers as a player 1 unit, so GameManager's loss check counts builders.
        GameManager.player1ArmyList.Add(this.gameObject);
        healthSystem = this.gameObject.GetComponent<HealthSystem>();

        buildExtractButtonRef = GameManager.CreateResourceGenButtonReference;
        buildBarracksButtonRef = GameManager.CreateBarracksButtonReference;

    }

    // Update is called once per frame
    void Update()
    {
        if (healthSystem.getHealth() == 0){ //destroy the builder once its health reaches zero
            Destroy(this.gameObject);
        }

        // Shows the buttons while selected and hides them once as it is deselected, so an unselected
        // builder never hides the buttons that a selected one shows.
        if (projector.activeSelf){
            buildExtractButtonRef.SetActive(true);
            buildBarracksButtonRef.SetActive(true);
        }else if (wasSelected){
            buildExtractButtonRef.SetActive(false);
            buildBarracksButtonRef.SetActive(false);
        }
        wasSelected = projector.activeSelf;

    }   
}
