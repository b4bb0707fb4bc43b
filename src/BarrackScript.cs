/*
 * Registers the barracks in the GameManager's player1ArmyList at start and takes the tank build
 * button from it. Each frame it shows that button while projector is active, and it destroys
 * itself when health reaches zero.
 */
using UnityEngine;

public class BarrackScript : MonoBehaviour
{
    public GameObject projector;

    public GameObject buildTankButton;

    GameObject GameManager;
    HealthSystem healthSystem;


    void Start()
    {
        GameManager = GameObject.Find("GameController");

        buildTankButton = GameManager.GetComponent<GameManager>().CreateTankButtonReference; 

        healthSystem = gameObject.GetComponent<HealthSystem>();

        GameManager.GetComponent<GameManager>().player1ArmyList.Add(this.gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        if (projector.activeSelf)
        {
            buildTankButton.SetActive(true);
        }

        if (healthSystem.getHealth() == 0)
        {
            Destroy(gameObject);
        }
    }
}
