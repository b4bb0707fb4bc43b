/*
 * Makes a blueprint follow the point under the mouse on physics layer 8 and, on a left click,
 * spawns building at that pose and removes itself.
 */
using UnityEngine;

public class BuildingScript : MonoBehaviour
{
    RaycastHit hit;
    Vector3 movePoint;
    public GameObject building;


    void Start()
    {
        if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 50000f, 1 << 8))
        {
            transform.position = hit.point;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 50000f, 1 << 8))
        {
            transform.position = hit.point;
        }


        // GetMouseButton is true on every frame the button is held. The blueprint is destroyed in
        // the same frame, so one click spawns one building.
        if (Input.GetMouseButton(0))
        {
            Instantiate(building, transform.position, transform.rotation);

            //now used for disposing blueprints
            Destroy(this.gameObject);

        }

    }


}
