/*
 * Scrolls its object at a fixed velocity and jumps back to the start position once it passes the
 * end height.
 */
using UnityEngine;

public class CreditsScroller : MonoBehaviour {
	
	private Transform m_transform;
	
	private Vector3 m_startPosition;
	public Vector3 m_scrollVelocity = new Vector3();
	public Vector3 m_endPosition = new Vector3();
	
	private bool m_scrolling = true;
	
	void Start()
	{
		m_transform = transform;
		m_startPosition = m_transform.localPosition;
		
		m_transform.localPosition = m_startPosition;
	}
	
	void OnEnable()
	{
		m_scrolling = true;
		// OnEnable runs before Start on the first enable, when m_transform is not cached yet, so
		// the reset waits for Start then.
		if (m_transform != null)
			m_transform.localPosition = m_startPosition;
	}
	
	void OnDisable()
	{
		m_scrolling = false;
	}
	
	void Update()
	{
		if (m_scrolling)
		{
			m_transform.localPosition += m_scrollVelocity * Time.deltaTime;
			// Only y is compared, so the end position's x and z have no effect.
			if (m_transform.localPosition.y > m_endPosition.y)
				m_transform.localPosition = m_startPosition;
		}
	}
}
