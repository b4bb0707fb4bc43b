/*
 * A map slot that can hold an extractor. Each frame it copies the GameManager's buildExtract flag.
 * While the mouse is over the slot it sets isOverSlot and, during placement, shows the green
 * blueprint; a left click builds the extractor, a right click cancels, and both end placement.
 * Leaving the slot clears isOverSlot and, if placement is still on and the slot is empty, spawns
 * redBlueprint.
 */
using UnityEngine;

public class resourceSpotScript : MonoBehaviour
{
    bool buildingExtractor,taken;

    GameObject GameManager;
    public GameObject greenBlueprint;

    public GameObject extractor;

    public GameObject redBlueprint;

    // Start is called before the first frame update
    void Start()
    {
        GameManager = GameObject.Find("GameController");
    }

    // Update is called once per frame
    void Update()
    {
        buildingExtractor = GameManager.GetComponent<GameManager>().buildExtract;

    }

    private void OnMouseOver()
    {
        GameManager.GetComponent<GameManager>().isOverSlot = true;

        if (buildingExtractor)
        {
            greenBlueprint.SetActive(true);

            if (Input.GetMouseButton(0))
            {
                extractor.SetActive(true);
                // Once set, taken stops a later right click from turning the extractor off and
                // stops OnMouseExit from spawning redBlueprint.
                taken = true;

                greenBlueprint.SetActive(false);

                GameManager.GetComponent<GameManager>().buildExtract = false;
            }

            if (Input.GetMouseButton(1))
            {
                // Cancels the placement; an extractor already built on this slot stays.
                if (!taken)
                {
                    extractor.SetActive(false);
                    taken = false;
                }

                greenBlueprint.SetActive(false);

                GameManager.GetComponent<GameManager>().buildExtract = false;
            }
        }
    }

    private void OnMouseExit()
    {
        if (!taken && GameManager.GetComponent<GameManager>().buildExtract)
        {
            Instantiate(redBlueprint);
        }

        greenBlueprint.SetActive(false);
        GameManager.GetComponent<GameManager>().isOverSlot = false;
    }
}
