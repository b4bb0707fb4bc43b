/*
 * Runs the match: Start hides the five build buttons, starts the timer and grants 500 minerals;
 * Update prunes destroyed units from both army lists, toggles the quit button on Escape, and, when
 * either list is empty, shows a win or loss screen for two seconds before loading scene 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public bool buildExtract;
    public bool isOverSlot;
    public GameObject CreateEngineerButtonReference;
    public GameObject CreateTankButtonReference;
    public GameObject CreateBarracksButtonReference;
    public GameObject CreateCommandCenterButtonReference;
    public GameObject CreateResourceGenButtonReference;
    public GameObject ResourcesReference;
    public GameObject gameLossScreen;
    public GameObject winGameScreen;
    public GameObject quitButton;

    /// <summary>
    /// Builders add themselves to the first list in their Start.
    /// </summary>
    public List<GameObject> player1ArmyList = new List<GameObject>();
    public List<GameObject> player2ArmyList = new List<GameObject>();

    // Start is called before the first frame update
    void Start()
    {
        // GameObject.Find only returns active objects, so all five are found before any is hidden.
        CreateEngineerButtonReference = GameObject.Find("CreateEngineer");
        CreateTankButtonReference = GameObject.Find("CreateTank");
        CreateBarracksButtonReference = GameObject.Find("CreateBarracks");
        CreateCommandCenterButtonReference = GameObject.Find("CreateCommandCenter");
        CreateResourceGenButtonReference = GameObject.Find("CreateResourceGen");
        
        CreateEngineerButtonReference.SetActive(false);
        CreateTankButtonReference.SetActive(false);
        CreateBarracksButtonReference.SetActive(false);
        CreateCommandCenterButtonReference.SetActive(false);
        CreateResourceGenButtonReference.SetActive(false);

        //Call TimerController instance of BeginTimer method for timing
        TimerController.instance.BeginTimer();

        ResourcesReference = GameObject.Find("Resources");
        ResourcesReference.GetComponent<MineralScript>().add(500);

    }

    // Update is called once per frame
    void Update()
    {
        // Destroyed objects compare equal to null, so units that died are dropped before the
        // counts are read.
        player1ArmyList.RemoveAll(item => item == null);
        player2ArmyList.RemoveAll(item => item == null);

        //toggle the quit button with Escape
        if(Input.GetKeyDown(KeyCode.Escape)){
            quitButton.SetActive(!quitButton.activeSelf);
        }

        // If both lists empty in one frame, both screens are shown.
        if(player2ArmyList.Count == 0){
            StartCoroutine(WinGame());
        }
        if(player1ArmyList.Count == 0){
            StartCoroutine(LossGame());
        }

    }

    /// <summary>
    /// Waits two seconds of scaled game time before returning to the scene at build index 0.
    /// </summary>
    IEnumerator LossGame(){
        gameLossScreen.SetActive(true);
        yield return new WaitForSeconds(2f);
        SceneManager.LoadScene(0);
    }

    IEnumerator WinGame(){
        winGameScreen.SetActive(true);
        yield return new WaitForSeconds(2f);
        SceneManager.LoadScene(0);
    }
        
}
