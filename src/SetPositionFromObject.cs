/*
 * Eases this object toward a target object's position each frame, or toward the fixed
 * m_targetPosition while the override is set. It stores the target used so subclasses can keep
 * heading there.
 */
using UnityEngine;

public class SetPositionFromObject : MonoBehaviour 
{
	public GameObject m_targetObject;
	public Vector3 m_targetPosition;
	public float m_moveSpeed = 1.0f;
	Transform m_targetTrans;
	bool m_overideTargetTrans = false;
	protected Vector3 m_lastTargetPosition;

	public bool OverideTargetTransform
	{
		get 
		{
			return m_overideTargetTrans; 
		}
		set
		{
			m_overideTargetTrans = value;
			// Setting the override also makes the current position the last target.
			m_lastTargetPosition = transform.position;
		}
	}

	void Start () 
	{
		m_targetTrans = m_targetObject.transform;
	}
	
	public virtual void Update () 
	{
		Vector3 targetPosition = m_targetTrans.position;
		if (m_overideTargetTrans)
		{
			targetPosition = m_targetPosition;
		}

		m_lastTargetPosition = targetPosition;
		// Each frame this closes m_moveSpeed × deltaTime of the gap: with the default of 1, about
		// 1/60 per frame at 60 fps.
		transform.position = Vector3.Lerp(transform.position, m_lastTargetPosition, m_moveSpeed * GameTime.deltaTime);
	}
}
