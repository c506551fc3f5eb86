/*
 * Trigger for objects on the Ball layer. A normal collider reports out of bounds when the ball
 * enters it; one flagged m_inBoundsCollider reports it when the ball leaves.
 */
using UnityEngine;

using Framework;

public class OutOfBoundsCollider : MonoBehaviour
{
    public void OnTriggerEnter(Collider other)
    {
        if (!m_inBoundsCollider && other.gameObject.layer == LayerMask.NameToLayer("Ball"))
        {
            InGame.Instance.BallOutOfBounds();
        }
    }

    public void OnTriggerExit(Collider other)
    {
        if (m_inBoundsCollider && other.gameObject.layer == LayerMask.NameToLayer("Ball"))
        {
            InGame.Instance.BallOutOfBounds();
        }
    }

    public bool m_inBoundsCollider;
}
