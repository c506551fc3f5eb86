/*
 * Raises the flag 3 units in its parent's space while the active ball is near and lowers it back
 * otherwise.
 */
using UnityEngine;

public class FlagController : MonoBehaviour
{
    Transform m_transform;
    Vector3 m_startPosition;
    Vector3 m_upPosition;

    // Use this for initialization
    void Awake()
    {
        m_transform = transform;
        m_startPosition = m_transform.localPosition;
        m_upPosition = m_startPosition + new Vector3(0.0f, 3.0f, 0.0f);
    }

    // Update is called once per frame
    void Update()
    {
        Transform ball = InGame.Instance.m_activeBall.transform;
        Vector3 ballPosition = m_transform.parent.InverseTransformPoint(ball.position);

        Vector3 difference = ballPosition - m_transform.localPosition;

        Vector3 targetPosition = m_startPosition;
        // Distance is measured in parent space: under 50 squared, about 7.07 units, the flag
        // rises; the Lerp factor of 4 times delta eases it a fraction of the gap each frame.
        if (difference.sqrMagnitude < 50)
        {
            targetPosition = m_upPosition;
        }

        m_transform.localPosition = Vector3.Lerp(m_transform.localPosition, targetPosition, 4.0f * Time.deltaTime);
    }
}
