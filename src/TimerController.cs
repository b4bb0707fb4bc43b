using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TimerController : MonoBehaviour
{
    public static TimerController instance; //allows timer to be accessed outside of just this file 
    public Text timeCounter;
    private System.TimeSpan timePlaying;
    private bool timerGoing;
    private float elapsedTime;

    /// <summary>
    /// Setting the instance in Awake makes it available to other scripts' Start, such as
    /// GameManager's.
    /// </summary>
    private void Awake(){ //sets instance before any Start runs
        instance = this;
    }

    void Start()
    {
        timeCounter = GameObject.Find("Timer").GetComponent<Text>();
        timeCounter.text = "00:00";
        timerGoing = false;
    }

    public void BeginTimer(){
        timerGoing = true;
        elapsedTime = 0f;

        //Runs while the timer is going, so setting it to false via EndTimer stops the timer
        StartCoroutine(UpdateTimer());
    }

    public void EndTimer(){
        timerGoing = false;
    }

    /// <summary>
    /// Runs once per frame until timerGoing is false. Formats with mm:ss, so 75.4 seconds shows
    /// "01:15", and minutes wrap after 59.
    /// </summary>
    private IEnumerator UpdateTimer(){
        while(timerGoing){
            elapsedTime += Time.deltaTime;
            timePlaying = System.TimeSpan.FromSeconds(elapsedTime);
            timeCounter.text = timePlaying.ToString("mm':'ss");
            yield return null;
        }
    }
}
