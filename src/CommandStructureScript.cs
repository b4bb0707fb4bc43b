/*
 * Registers the command structure in the GameManager's player1ArmyList and takes the engineer
 * button from it. Each frame it shows that button while projector is active, and it destroys
 * itself at zero health.
 */
using UnityEngine;

public class CommandStructureScript : MonoBehaviour
{
    public GameObject projector;

    public GameObject buildBuilderButton;

    GameObject GameManager;
    HealthSystem healthSystem;


    void Start()
    {
        GameManager = GameObject.Find("GameController");

        GameManager.GetComponent<GameManager>().player1ArmyList.Add(this.gameObject);

        buildBuilderButton = GameManager.GetComponent<GameManager>().CreateEngineerButtonReference; 

        healthSystem = gameObject.GetComponent<HealthSystem>();
    }

    // Update is called once per frame
    void Update()
    {
        // The button is only ever turned on here; this component never hides it when projector
        // goes inactive.
        if (projector.activeSelf)
        {
            buildBuilderButton.SetActive(true);
        }

        if (healthSystem.getHealth() == 0)
        {
            Destroy(gameObject);
        }
    }
}
