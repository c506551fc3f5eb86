/*
 * Scrolls a set of pages along one axis so that the active page settles at a fixed anchor point.
 * The anchor is the first page's world position in Awake. While dragging, the container follows
 * the pointer on the chosen axis and records recent per-frame movement. On release it picks the
 * page nearest the anchor, or steps one page in the drag direction when a quick drag has left the
 * same page nearest. Otherwise Update eases the container so the active page moves toward the
 * anchor.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("Framework/GUI/GUI Page Container")]
[ExecuteInEditMode]
public class GUIPageContainer : GUIElementBase {
	
	public enum ScrollDirection{
		Horizontal,
		Vertical,
	}
	
	public GUIPage[] m_pages;
	public ScrollDirection m_scrollDirection;
	
	private bool m_dragging = false;
	private GUIPage m_targetActivePage;
	
	private Vector3 m_draggingStartPosition = new Vector3();
	private Vector3 m_startingPos = new Vector3();
	private Transform m_transform;
	
	private Vector3 m_lastPosition;
	private Vector3 m_dragVelocity = new Vector3();
	
	/// <summary>
	/// Number of recent per-frame movements averaged on release to judge drag speed.
	/// </summary>
	public int m_numValuesForAverage = 10;
	private List<Vector3> m_valueRecord = new List<Vector3>();
	
	private Vector3 m_rootPosition;	
	private Vector3 m_averageVel = Vector3.zero;
	
	private int m_currentPageIndex = 0;
	
	// Use this for initialization
	public void Awake () {
		// Requires at least one page assigned before Awake.
		m_targetActivePage = m_pages[0];
		m_transform = transform;
		m_rootPosition = m_targetActivePage.transform.position;
	}
	
	public override void Start()
	{
		base.Start();
	}
	
	public void SetActivePage( int page, bool animate)
	{
		// Calls are ignored while the container's object is inactive.
		if( !gameObject.active) return;
		
		m_targetActivePage = m_pages[ page];
		
		m_currentPageIndex = page;
		
		// Without animation the container jumps so the page sits on the anchor; with animation,
		// Update moves it there over time.
		if( !animate) 
		{
			Vector3 d = m_rootPosition - m_targetActivePage.transform.position;
			
			Vector3 np = m_transform.position + d;
			
			m_transform.position = np;
		}
	}
	
	public void NextPage()
	{
		// Stays on the last page at the end, e.g. with 3 pages and index 2, Clamp(3, 0, 2) gives
		// 2.
		int newPage = Mathf.Clamp( m_currentPageIndex+1, 0, m_pages.Length - 1);
		SetActivePage( newPage, true);
	}
	
	public void PreviousPage()
	{
		int newPage = Mathf.Clamp( m_currentPageIndex-1, 0, m_pages.Length - 1);
		SetActivePage( newPage, true);
	}
	
	public int GetActivePage()
	{
		int i = 0;
		foreach( GUIPage page in m_pages) 
		{
			if( page == m_targetActivePage)
				return i;
		
			i++;
		}
		
		// Returned when the target page is not in the page array.
		return -1;
	}
	
	// Update is called once per frame
	public void Update () 
	{	
		if( m_dragging)
		{
			Vector3 p = InputManager.Instance.CurrentRawPosition;
			// A fixed depth of 2 from the camera is used to turn the screen point into a world
			// point, matching MouseDown.
			p.z = 2.0f;

			Vector3 pt = GUIManager.Instance.GUICamera.ScreenToWorldPoint( p);

			Vector3 d = pt - m_draggingStartPosition;

			m_dragVelocity = pt - m_lastPosition;

			Vector3 np = m_startingPos + d;
			
			// The drag position and recorded movement are locked to the scroll axis.
			if( m_scrollDirection == ScrollDirection.Horizontal)
			{
				np.y = m_startingPos.y;
				m_dragVelocity.y = 0.0f;
			}
			else
			{
				np.x = m_startingPos.x;
				m_dragVelocity.x = 0.0f;
			}
			
			m_valueRecord.Add( m_dragVelocity);
			
			// Keeps only the most recent entries, e.g. with 10 kept, the 11th movement drops the
			// oldest.
			if( m_valueRecord.Count > m_numValuesForAverage)
			{
				m_valueRecord.RemoveAt(0);
			}

			// Eases toward the target by 5 times the frame time, about 8% of the gap per frame at
			// 60 frames per second.
			m_transform.position = Vector3.Lerp( m_transform.position, np, 5.0f * Time.deltaTime);
			m_lastPosition = pt;
		}
		else
		{
			
			// Offset that would put the target page exactly on the anchor, applied gradually.
			Vector3 d = m_rootPosition - m_targetActivePage.transform.position;
			
			Vector3 np = m_transform.position + d;
			
			m_transform.position = Vector3.Lerp( m_transform.position, np, 5.0f * Time.deltaTime);
		}
	}
	
	public override void Enter( GUIElementBase origin) 
	{
		
	}
	
	public override void Exit( GUIElementBase origin) {
		
	}
	
	public override void MouseDown( GUIElementBase origin) {
		m_dragging = true;
		
		Vector3 p = InputManager.Instance.CurrentRawPosition;
		p.z = 2.0f;
		
		Vector3 pt = GUIManager.Instance.GUICamera.ScreenToWorldPoint( p);
		
		m_draggingStartPosition = pt;
		m_lastPosition = m_draggingStartPosition;

		m_startingPos = transform.position;
		
		// Resets velocity
		m_valueRecord.Clear();
	}
	
	public override void MouseUp( GUIElementBase origin) {
		m_dragging = false;
		
		float minDistance = 9999999.0f;
		
		m_averageVel = Vector3.zero;
		foreach( Vector3 vel in m_valueRecord)
		{
			m_averageVel += vel;
		}
		m_averageVel /= m_valueRecord.Count;
		
		GUIPage oldPage = m_targetActivePage;
		int oldPageIndex = 0;
		int i = 0;
		
		foreach( GUIPage page in m_pages)
		{
			Vector3 d = m_rootPosition - page.transform.position;
			
			if( page == oldPage)
			{
				oldPageIndex = i;	
			}
			
			// Chooses the page whose position is closest to the anchor by squared distance.
			if( d.sqrMagnitude < minDistance)
			{
				minDistance = d.sqrMagnitude;
				
				m_targetActivePage = page;	
				
				m_currentPageIndex = i;
			}
			
			i++;
		}
		
		// Default direciton to on based on direction of scroll
		// Test only allow 1 page change in either direction
		if( m_targetActivePage == oldPage && m_averageVel.magnitude > 0.1f)
		{
			int newPage = 0;
			if( m_scrollDirection == ScrollDirection.Horizontal)
			{
				// Positive horizontal movement goes to the previous page, while positive vertical
				// movement goes to the next.
				if( m_averageVel.x > 0.0f){
					//Previous
					newPage = oldPageIndex - 1;
				}else{
					//Next
					newPage = oldPageIndex + 1;	
				}
			}
			else
			{
				if( m_averageVel.y > 0.0f){
					//Next
					newPage = oldPageIndex + 1;
				}else{
					//Previous
					newPage = oldPageIndex - 1 ;	
				}
			}
			// The step is clamped, so the first and last pages stay put when dragged outward.
			newPage = Mathf.Clamp( newPage, 0, m_pages.Length-1);	
			m_targetActivePage = m_pages[newPage];
			
			m_currentPageIndex = newPage;
		}
	}
}
