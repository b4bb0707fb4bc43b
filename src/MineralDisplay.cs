/*
 * Holds a mineral count, raised by add, and writes it to a UI text every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class MineralDisplay : MonoBehaviour
{
    public int minerals;
    public Text mineralText;

    // Update is called once per frame
    void Update()
    {
        mineralText.text = "MINERALS: " + minerals;
    }

    public void add(int supplyAmnt){
        minerals += supplyAmnt;
    }
}
