using UnityEngine;

/// <summary>
/// Removes the neutral base when health reaches exactly 0; RogueBaseEvent then sees it as null.
/// </summary>
public class RogueBaseManager : MonoBehaviour
{
    HealthSystem healthSystem;
    // Start is called before the first frame update
    void Start()
    {
        healthSystem = gameObject.GetComponent<HealthSystem>();
    }

    // Update is called once per frame
    void Update()
    {
        if (healthSystem.getHealth() == 0)
        {
            Destroy(gameObject);
        }
    }
}
