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
    int leaving; //payout loops still to end, one for each collider that has left

    // Start is called before the first frame update
    void Start()
    {
        ResourcesReference = GameObject.Find("Resources");
    }

    // Update is called once per frame
    void Update()
    {
        // 100 goes down in steps of 10 and reaches 0 after 10 payouts; two loops paying in the same
        // frame can take it below 0.
        if (supplyAmount <= 0)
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
        // One leaving collider ends one payout loop; the loops of units still inside go on.
        leaving += 1;
    }

    IEnumerator supplyBehavior()
    {
        if (leaving > 0)
        {
            leaving -= 1;
            yield break;
        }
        supplyAmount -= 10;
        ResourcesReference.GetComponent<MineralScript>().add(10);

        yield return new WaitForSeconds(1);
        StartCoroutine(supplyBehavior());
    }
}
