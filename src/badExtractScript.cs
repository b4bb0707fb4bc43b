/*
 * Moves a marker to the point under the mouse on layer 8 each frame. It destroys the marker once
 * the GameManager's isOverSlot flag is set, which resource slots do while the mouse is over them.
 */
using UnityEngine;

public class badExtractScript : MonoBehaviour
{
    GameObject GameManager;
    RaycastHit hit;
    Vector3 movePoint;


    void Start()
    {

        if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 50000f, 1 << 8))
        {
            transform.position = hit.point;
        }

        GameManager = GameObject.Find("GameController");



    }

    // Update is called once per frame
    void Update()
    {
        // The flag is checked before moving, so on the frame it becomes true the marker stays in
        // place and is then removed.
        if (!GameManager.GetComponent<GameManager>().isOverSlot)
        {
            if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 50000f, 1 << 8))
            {
                transform.position = hit.point;
            }
        }
     
        else
        {

            Destroy(this.gameObject);
            //remove this object
        }

    }
}
