using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Supply crate: any collider inside the trigger takes 10 each second until the amount runs out.
/// </summary>
public class SuppliesScript : MonoBehaviour
{

    public int supplyAmount = 100;
    GameObject ResourcesReference;

    // Start is called before the first frame update
    void Start()
    {
        ResourcesReference = GameObject.Find("Resources");
    }

    // Update is called once per frame
    void Update()
    {
        // Only an exact 0 removes the crate; 100 goes down in steps of 10 and reaches it after 10
        // payouts.
        if (supplyAmount == 0)
        {
            Destroy(gameObject);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        // Each collider that enters starts its own payout loop, so two units inside drain it twice
        // as fast.
        StartCoroutine(supplyBehavior());
    }

    private void OnTriggerExit(Collider other)
    {
        // Any one leaving collider stops every loop, including those of units still inside.
        StopAllCoroutines();
    }

    IEnumerator supplyBehavior()
    {
        supplyAmount -= 10;
        ResourcesReference.GetComponent<MineralScript>().add(10);

        yield return new WaitForSeconds(1);
        StartCoroutine(supplyBehavior());
    }
}
