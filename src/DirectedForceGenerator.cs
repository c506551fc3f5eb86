/*
 * Pulls a ball toward a fixed point while it is inside this trigger: a ball entering on the Ball
 * layer is recorded, FixedUpdate pushes it with a constant-size force toward the target position
 * captured in Start, and leaving clears it.
 */
using UnityEngine;

public class DirectedForceGenerator : MonoBehaviour
{
    public float m_forceSize = 20.0f;
    public Transform m_targetTransform;
    BallController m_ball;
    Vector3 m_targetPosition;
    Transform m_ballTransform;

    // Use this for initialization
    void Start()
    {
        m_targetPosition = m_targetTransform.position;
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        if (m_ball != null)
        {
            // Normalizing keeps the pull the same strength at any distance; with the default the
            // force has magnitude 20 toward the target.
            Vector3 force = m_targetPosition - m_ballTransform.position;
            force.Normalize();
            force *= m_forceSize;

            m_ball.rigidbody.AddForce(force);
        }
    }

    public void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.layer == LayerMask.NameToLayer("Ball"))
        {
            BallController ball = col.gameObject.GetComponent<BallController>();
            if (ball != null)
            {
                m_ball = ball;
                m_ballTransform = m_ball.transform;
            }
        }

    }

    public void OnTriggerExit(Collider col)
    {
        if (col.gameObject.layer == LayerMask.NameToLayer("Ball"))
        {
            BallController ball = col.gameObject.GetComponent<BallController>();
            if (ball != null)
            {
                // Only one ball is tracked; any ball leaving clears it, even if another is still
                // inside.
                m_ball = null;
            }
        }

    }
}
