using UnityEngine;

/// <summary>
/// Removes the object once HealthSystem reports exactly 0; Damage clamps health there, so an
/// overkill still reaches 0.
/// </summary>
public class DeathLogicSimple : MonoBehaviour
{
    private HealthSystem healthSystem;
    // Start is called before the first frame update
    void Start()
    {
        healthSystem = this.gameObject.GetComponent<HealthSystem>();
    }

    // Update is called once per frame
    void Update()
    {
        if (healthSystem.getHealth() == 0 && this.gameObject != null){ //destroy the unit once its health reaches zero
            Destroy(this.gameObject);
        }
    }
}
