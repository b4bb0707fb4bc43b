using UnityEngine;

/// <summary>
/// Neutral base drop: each supply crate appears once its linked guard or base object has been
/// destroyed.
/// </summary>
public class RogueBaseEvent : MonoBehaviour
{

    public GameObject guard;

    public GameObject destructibleBase;

    public GameObject supplies1;
    public GameObject supplies2;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Destroyed objects compare equal to null in Unity, which is what triggers the drop.
        if (guard == null && supplies1 != null)
        {
            supplies1.SetActive(true);
        }

        if (destructibleBase == null && supplies2 != null)
        {
            supplies2.SetActive(true);
        }
    }
}
