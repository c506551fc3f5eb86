/*
 * Applies the constant force m_force every physics step to a ball inside this trigger, tracking
 * the BallController that entered on the Ball layer and clearing it when a ball leaves.
 */
using UnityEngine;

public class ForceGenerator : MonoBehaviour
{
    public Vector3 m_force;
    BallController m_ball;

    // Update is called once per frame
    void FixedUpdate()
    {
        if (m_ball != null)
        {
            // The force is in world space with the default force mode, so its effect grows with
            // the time spent inside.
            m_ball.rigidbody.AddForce(m_force);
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
                m_ball = null;
            }
        }

    }
}
