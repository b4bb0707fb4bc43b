using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Player tank: right-click order while selected; enemy units are chased and shot, anything else
/// stops the attack loop.
/// </summary>
public class TankScript : MonoBehaviour
{
    /// <summary>
    /// Range is in world units; an attack target must come closer than this before the
    /// turn-and-shoot cycle starts.
    /// </summary>
    int rotationSpeed = 20;
    float range = 20f;

    int movementSpeed = 10;

    Rigidbody _rb;

    RaycastHit hit;
    Vector3 p1;

    bool shooting;

    public GameObject shotIndicator;

    public GameObject ringOnObject;
    GameObject targetReference;

    public NavMeshAgent agent;

    HealthSystem healthSystem;


    int currentTeam;
    string currentPlayerColor;



    void Start()
    {
        {
            _rb = gameObject.GetComponent<Rigidbody>();
            healthSystem = gameObject.GetComponent<HealthSystem>();

            currentTeam = healthSystem.currentTeam;
            currentPlayerColor = healthSystem.currentPlayerColor;

            // Every tank registers in player1ArmyList whatever its HealthSystem team says.
            GameObject.Find("GameController").GetComponent<GameManager>().player1ArmyList.Add(this.gameObject);
        }
    }

    void Update()
    {
        {
            // Only an exact health of 0 removes the tank, so a Damage that goes below zero would
            // leave it alive.
            if (healthSystem.getHealth() == 0 && gameObject != null)
            {
                Destroy(gameObject);
            }

            // The selection ring being visible is what marks this tank as selected and able to
            // take orders.
            if (ringOnObject.activeSelf)
            {
                if (Input.GetMouseButtonDown(1))
                {
                    // The ray is cast from where the button went down, not where it was released.
                    p1 = Input.mousePosition;
                }

                if (Input.GetMouseButtonUp(1) && Physics.Raycast(Camera.main.ScreenPointToRay(p1), out hit, 50000f))
                {
                    print(hit.transform.gameObject.name);

                    if (hit.transform.gameObject.tag == "Unit")
                    {
                        if (hit.transform.gameObject.GetComponent<HealthSystem>().currentTeam != currentTeam)
                        {
                            // Stopping at 8 keeps the tank short of the target; the shot still
                            // waits for the 20-unit range check below.
                            agent.stoppingDistance = 8;
                            targetReference = hit.transform.gameObject;
                            shooting = true;
                            // Ends a cycle already running, so a new order never adds a second one.
                            StopAllCoroutines();
                            print("enemy");
                        }
                        else
                        {

                            print("friend");

                            agent.stoppingDistance = 2;
                            shooting = false;
                            // Stops any running turn or shot cycle so the tank no longer fires at
                            // its last target.
                            StopAllCoroutines();
                        }
                        print("Unit?");
                    }

                    else
                    {
                        agent.stoppingDistance = 0;
                        shooting = false;
                        StopAllCoroutines();

                    }
                }

            }


            // Shooting is cleared once in range, so this starts only one LookGradual per order;
            // the cycle then keeps itself going while the target stays in range.
            if (shooting && targetReference != null)
            {
                if (Vector3.Distance(transform.position, targetReference.transform.position) < range)
                {
                    StartCoroutine(LookGradual(targetReference.transform));

                    shooting = false;
                }
            }

        }
    }

    /// <summary>
    /// Deals 40 damage, flashes the indicator for 0.2 s, then waits 5 s before turning and firing
    /// again while the target is in range, about one shot per 5.2 s plus turn time.
    /// </summary>
    IEnumerator tankShoot()
    {
        print("tank shoot");
        shotIndicator.SetActive(true);

        // Runs after the turn, so the target can be destroyed in between and this reference can
        // then be null.
        targetReference.GetComponent<HealthSystem>().Damage(40);

        print(targetReference.GetComponent<HealthSystem>().getHealth());

        yield return new WaitForSeconds(.2f);
        shotIndicator.SetActive(false);

        yield return new WaitForSeconds(5);

        if (targetReference != null && Vector3.Distance(transform.position, targetReference.transform.position) < range)
        {
            StartCoroutine(LookGradual(targetReference.transform));
        }
        else
        {
            // Out of range: Update starts the turn again once the target is back within range.
            shooting = true;
        }
    }

    IEnumerator LookGradual(Transform Target) //this is used to rotate smoothly
    {

        // The turn keeps the tank's own pitch and roll and only changes its yaw toward the target.
        Quaternion lookRotation = Quaternion.LookRotation(Target.position - transform.position, Vector3.zero);

        Debug.Log(lookRotation);
        float time = 0;

        lookRotation = Quaternion.Euler(transform.rotation.eulerAngles.x, lookRotation.eulerAngles.y, transform.rotation.eulerAngles.z);


        // Time grows by deltaTime, so the turn takes about one second whatever the frame rate.
        while (time < 1)
        {
            transform.rotation = Quaternion.Slerp(transform.rotation, lookRotation, time); //use this for tween moving to quaternion.euler() type rotation
            time += Time.deltaTime;
            yield return null;
        }

        if (targetReference != null)
        {
            StopCoroutine(LookGradual(targetReference.transform));

            StartCoroutine(tankShoot());
        }

    }

}
