using UnityEngine;

/// <summary>
/// Removes the guard tank when health reaches exactly 0.
/// </summary>
public class RogueTankManager : MonoBehaviour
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
