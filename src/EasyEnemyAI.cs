/*
 * Runs a scripted team-2 opponent. At start, Logic spawns a builder, turns on two extractor spots
 * and a barracks, registers them in the GameManager's player2ArmyList and starts buildTank.
 * buildTank spawns tanks a second apart and then hands them to AllAttack, which sends them at the
 * first entry of player1ArmyList. Update tracks the player's list and adds supplies for each
 * active extractor spot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class EasyEnemyAI : MonoBehaviour
{
    List<GameObject> player1ArmyList = new List<GameObject>();
    List<GameObject> player2ArmyList = new List<GameObject>();

    public GameObject GameController;

    public GameObject extractorSpot1;
    public GameObject extractorSpot2;

    int supplies = 500;

    public GameObject baseStartSpawnReference;
    public GameObject builderUnit;

    public GameObject preBuiltBarracks;

    public GameObject preBuiltBarracksSpawn;



    public GameObject tankPrefab;

    int TankTotal = 0;

    void Start()
    {
        Logic();
    }

    // Update is called once per frame
    void Update()
    {
        // Reassigned each frame to the GameManager's list, so AllAttack reads its live contents.
        player1ArmyList = GameController.GetComponent<GameManager>().player1ArmyList;

        //background supply resources
        if (extractorSpot1.activeSelf)
        {
            // Supplies are added per frame, not per second: at 60 frames a second with both spots
            // active they grow by 1200 a second.
            supplies += 10;
        }

        if (extractorSpot2.activeSelf)
        {
            supplies += 10;
        }
    }

    void Logic()
    {

        //pre built builder unit
        GameObject builder = Instantiate(builderUnit, baseStartSpawnReference.transform.position, baseStartSpawnReference.transform.rotation); //spawns the builder additionally

        supplies -= 20;

        // Only the builder's first child is registered and given team 2, not the spawned root.
        GameController.GetComponent<GameManager>().player2ArmyList.Add(builder.transform.GetChild(0).gameObject);

        builder.transform.GetChild(0).gameObject.GetComponent<HealthSystem>().currentTeam = 2;


        //pre built extractors
        extractorSpot1.SetActive(true);
        extractorSpot1.GetComponent<HealthSystem>().currentTeam = 2;
        extractorSpot2.SetActive(true);
        extractorSpot2.GetComponent<HealthSystem>().currentTeam = 2;

        supplies -= 40;

        //prebuilt barrack and tank
        preBuiltBarracks.SetActive(true);
        GameController.GetComponent<GameManager>().player2ArmyList.Add(preBuiltBarracks);

        supplies -= 40;

        StartCoroutine(buildTank(preBuiltBarracksSpawn));




    }

    IEnumerator buildTank(GameObject spawn)
    {
        GameObject build;

        build = Instantiate(tankPrefab, spawn.transform.position, spawn.transform.rotation);

        GameController.GetComponent<GameManager>().player2ArmyList.Add(build);
        player2ArmyList.Add(build);

        build.GetComponent<HealthSystem>().currentTeam = 2;

        yield return new WaitForSeconds(1);

        // The first call sees 0, chains a second call and raises the count to 1; the second call
        // sees 1 and starts AllAttack, so two tanks are built.
        if (TankTotal == 1)
        {
            StartCoroutine(AllAttack());
        }
        else
        {

            StartCoroutine(buildTank(spawn));

            TankTotal += 1;

        }

    }



    IEnumerator AllAttack()
    {
        // player2ArmyList here is the local list of the tanks that buildTank made.
        if (player1ArmyList.Count > 0 && player2ArmyList.Count > 0)
        {
            foreach (GameObject unit in player2ArmyList)
            {
                unit.GetComponent<AttackBehaviorExperiment>().TargetReference = player1ArmyList[0];
            }

            // Targets are reassigned only once every 500 s, and the loop ends if either list is
            // empty when it runs.
            yield return new WaitForSeconds(500f);

            StartCoroutine(AllAttack());
        }
    }
}
