/*
 * In Awake, deactivates the assigned target and its children. If no target is set, it deactivates
 * this object instead.
 */
using UnityEngine;

public class StartObjectAsInactive : MonoBehaviour
{
	public GameObject m_targetObject;

	public void Awake()
	{
		if (m_targetObject != null)
		{
			m_targetObject.SetActiveRecursively(false);
		}
		else
		{
			gameObject.SetActiveRecursively(false);
		}
	}
	
}
