/*
 * Declares a MonoBehaviour holding only a raycast hit and a move point.
 */
using UnityEngine;

public class goodExtractScript : MonoBehaviour
{
    RaycastHit hit;
    Vector3 movePoint;

}
