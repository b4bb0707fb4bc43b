using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads the scene at build index 1, so the game scene must stay at that index in the build
/// settings.
/// </summary>
public class MenuScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void PlayGame()
    {
        SceneManager.LoadScene(1);
    }

    public void QuitGame()
    {
        Application.Quit();
    }
}
