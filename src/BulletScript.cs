/*
 * Gives the bullet one forward impulse at spawn and logs every collision it enters.
 */
using UnityEngine;

public class BulletScript : MonoBehaviour
{
    public float force = 10f;

    private void Start(){
        GetComponent<Rigidbody>().AddForce(transform.forward * force, ForceMode.Impulse);
    }

    private void OnCollisionEnter(Collision collision){
        Debug.Log("collision!");
    }
}
