/*
 * Keeps the mineral stock that build buttons check with current and spend with minus, showing it
 * every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class MineralScript : MonoBehaviour
{
    public int minerals;
    public Text mineralText;
    
    public MineralScript(int minerals){
        this.minerals = minerals;
    }

    // Update is called once per frame
    void Update()
    {
        mineralText.text = "MINERALS: " + minerals;
    }

    public void add(int supplyAmnt){
        minerals += supplyAmnt;
    }

    /// <summary>
    /// A cost above the stock is ignored, so minus never takes it below zero.
    /// </summary>
    public void minus(int supplyAmnt){
        if(minerals >= supplyAmnt){
            minerals -= supplyAmnt;
        }
    }

    public int current(){
        return minerals;
    }
}
