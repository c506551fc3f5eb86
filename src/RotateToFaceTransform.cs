using UnityEngine;

//face the arrow at the point where we are aiming
[ExecuteInEditMode]
public class RotateToFaceTransform : MonoBehaviour 
{
	public Transform m_targetTransform;
	public bool m_contrainX = false;

	Transform m_transform;

	// Use this for initialization
	void Start () 
	{
		m_transform = transform;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (m_targetTransform != null)
		{
			Quaternion rotTest = Quaternion.LookRotation(m_targetTransform.position - m_transform.position);

			Vector3 newEulers = rotTest.eulerAngles;
			if (m_contrainX)
			{
				newEulers.x = 0;
			}

			rotTest.eulerAngles = newEulers;

			m_transform.rotation = rotTest;
		}
	}
}
