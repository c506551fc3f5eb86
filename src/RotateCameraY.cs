/*
 * Spins its object around local Y every frame.
 */
using UnityEngine;

public class RotateCameraY : MonoBehaviour {
	
	private Transform m_transform;
	
	public float m_rotateSpeed = 2.0f;
	
	void Start()
	{
		m_transform = transform;
	}
	
	
	void Update()
	{
		// m_rotateSpeed is in degrees per second, so 2 gives one full turn in 180 seconds.
		m_transform.localRotation *= Quaternion.Euler(0, m_rotateSpeed * Time.deltaTime, 0);
	}
}
