/*
 * Reports the ball dropping in when a collider tagged Ball enters this trigger.
 */
using UnityEngine;

public class HoleScript : MonoBehaviour
{
    void OnTriggerEnter (Collider other)
    {
        if (other.tag == "Ball")
        {
            InGame.Instance.BallInHole();
        }
    }
}
