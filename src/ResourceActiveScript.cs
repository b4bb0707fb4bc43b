using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Active extractor: team 1 pays supplyAmount each second into the shared minerals; each team
/// registers in its army list.
/// </summary>
public class ResourceActiveScript : MonoBehaviour
{
    public int supplyAmount;

    GameObject ResourcesReference;

    HealthSystem healthSystem;

    GameObject GameManager;

    // Start is called before the first frame update
    void Start()
    {
        ResourcesReference = GameObject.Find("Resources");
        healthSystem = gameObject.GetComponent<HealthSystem>();
        GameManager = GameObject.Find("GameController");

        if (healthSystem.currentTeam == 1)
        {
            // Only team 1 produces; the enemy gets its income in EasyEnemyAI.
            StartCoroutine(supplyBehavior());

            GameManager.GetComponent<GameManager>().player1ArmyList.Add(this.gameObject);
        }

        if(healthSystem.currentTeam == 2)
        {
            GameManager.GetComponent<GameManager>().player2ArmyList.Add(this.gameObject);
        }

        

        
    }

    // Start runs once only, so a slot turned on again after its extractor was destroyed starts
    // again here.
    void OnEnable()
    {
        if (healthSystem != null)
        {
            Start();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (healthSystem.getHealth() == 0 && gameObject != null)
        {

            // Disabled instead of destroyed and healed to full so the slot can be turned on again
            // later; disabling also stops the income coroutine, and OnEnable starts it again.
            gameObject.SetActive(false);
            healthSystem.Heal(healthSystem.maxhealth);

            if (healthSystem.currentTeam == 1)
            {
                GameManager.GetComponent<GameManager>().player1ArmyList.Remove(this.gameObject);
            }

            if (healthSystem.currentTeam == 2)
            {
                GameManager.GetComponent<GameManager>().player2ArmyList.Remove(this.gameObject);
            }
        }
    }

    /// <summary>
    /// Pays at once, then every second, by starting itself again.
    /// </summary>
    IEnumerator supplyBehavior()
    {
        ResourcesReference.GetComponent<MineralScript>().add(supplyAmount);

        yield return new WaitForSeconds(1);
        StartCoroutine(supplyBehavior());
    }
}
