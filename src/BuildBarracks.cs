/*
 * Spawns a barracks blueprint and deducts the cost from the MineralScript on the object named
 * "Resources", but only when the current balance is at least the cost.
 */
using UnityEngine;

public class BuildBarracks : MonoBehaviour
{
    public GameObject barracks_blueprint;

    private int cost = 40;

    GameObject ResourcesReference;

    // Start is called before the first frame update
    void Start()
    {
        ResourcesReference = GameObject.Find("Resources");
    }

    public void spawn_barracks_blueprint()
    {
        if (ResourcesReference.GetComponent<MineralScript>().current() >= cost)
        {
            ResourcesReference.GetComponent<MineralScript>().minus(cost);
            Instantiate(barracks_blueprint);
        }

    }
}
