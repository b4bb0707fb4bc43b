using UnityEngine;

public class HealthSystem : MonoBehaviour
{
    public int health;
    public int maxhealth;
    /// <summary>
    /// Team 0 marks rogue units; RangeIndicator skips them as targets.
    /// </summary>
    public int currentTeam; //1 or 2 OR 0 FOR ROGUE THREAT NON ATTACKABLE UNIT
    public int playerNum; //keeps track of players and colors
    public string currentPlayerColor; //for future expansion

    /// <summary>
    /// Unity does not call this for components, so maxhealth must be set in the Inspector or Heal
    /// will clamp to it.
    /// </summary>
    public HealthSystem(int health){
        this.health = health;
        maxhealth = health;
    }

    public int getHealth(){
        return health;
    }
    
    /// <summary>
    /// Clamps at 0, which is the exact value the death checks compare against.
    /// </summary>
    public void Damage(int damageAmnt){
        health -= damageAmnt;
        if (health < 0){
            health = 0;
        }
    }

    /// <summary>
    /// Clamps at maxhealth.
    /// </summary>
    public void Heal(int healAmnt){
        health += healAmnt;
        if (health > maxhealth){
            health = maxhealth;
        }
    }
}
