/*
 * Starts extractor placement: when the minerals on "Resources" reach the cost, it sets the
 * GameManager's buildExtract flag and spawns a blueprint.
 */
using UnityEngine;

public class CreateResourceExtractor : MonoBehaviour
{

    int cost = 20;

    public GameObject blueprint;
    GameObject GameManager;

    GameObject ResourcesReference;
    // Start is called before the first frame update
    void Start()
    {
        ResourcesReference = GameObject.Find("Resources");
        GameManager = GameObject.Find("GameController");
    }

    public void CreateExtractor()
    {
        if (ResourcesReference.GetComponent<MineralScript>().current() >= this.cost)
        {
            // Resource slots read this flag to show their green blueprint and to accept a click
            // that builds an extractor.
            GameManager.GetComponent<GameManager>().buildExtract = true;
            Instantiate(blueprint);
        }
    }







}
