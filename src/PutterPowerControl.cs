/*
 * Turns dragging an on-screen ball downward into a putt. Input events start and end the drag.
 * While dragging, the ball moves between 0 and m_ballMinY, and Value becomes the fraction of that
 * travel. Each Update averages how fast Value falls. Once Value is back at zero after a raised
 * peak, MakeShot turns that average return speed into a shot for the putter assembly, and Reset
 * clears the state.
 */
using UnityEngine;
using System.Collections.Generic;

public class PutterPowerControl : Framework.SingletonBehaviour<PutterPowerControl>
{
	public float m_ballMinY = -560;
	public float m_slowPuttThreshold = 0.03f;
	public float m_numValuesForAverage = 10;
	public float m_maxSwipeVelocity = 0.1f;
	public GameObject m_ballControl;
	List<float> m_valueRecord = new List<float>();
	
	Vector3 m_startPosition;
	float m_averageVel;
	float m_maxPowerAchieved;
	float m_lastPowerValue;
	
	public PutterAssemblyController m_putterAssem;

	public float Value
	{
		get { return m_amount; }
	}
	float m_amount;

	public bool inUse
	{
	get { return m_draggingBall; }
	}

	bool m_draggingBall;
	bool m_isMouseOver;

	public bool isMouseOver
	{
		get { return m_isMouseOver; }
	}

	public float MaxPower
	{
		get { return m_maxPowerAchieved; }
	}
	
	public float AverageVel
	{
		get { return m_averageVel; }
	}

	
	void Start()
	{
		if(InputManager.hasInstance)
		{
			// The InputManager must already have claimed its instance in Awake. OnDestroy detaches
			// the callback so the input manager no longer calls this destroyed component.
			InputManager.Instance.Attach(InputNotify);
		}
		else
		{
			Debug.LogError("Error: InputManager instance not created");
		}

		m_startPosition = m_ballControl.transform.localPosition;
	}

	public override void OnDestroy()
	{
		base.OnDestroy ();
		if(InputManager.hasInstance)
		{
			InputManager.Instance.Detach(InputNotify);
		}
	}
	void Update ()
	{

		if (!m_draggingBall)
		{
			// After release, the ball returns by itself: each frame Value drops by 0.9 × the
			// average speed. For example, 0.2 with an average of 0.05 becomes 0.155, clamped at 0.
			// A release at 0.3 or more, or a slow one, snaps the ball back instead, and Reset
			// clears the peak, so the zero check below does not fire.
			if (m_amount < 0.3f && m_averageVel > 0.01f)
			{
				m_amount = m_lastPowerValue - (m_averageVel * 0.9f);
				if (m_amount < 0)
				{
					m_amount = 0;
				}

				Vector3 localPos = m_startPosition;
				localPos.y = m_amount * m_ballMinY;
				m_ballControl.transform.localPosition = localPos;

			}
			else
			{
				m_amount = 0;
				Vector3 localPos = m_startPosition;
				localPos.y = 0;
				m_ballControl.transform.localPosition = localPos;
				Reset();
			}
		}

		float power = Value;

		// This is positive while the ball moves back toward the start. Pulling further gives
		// negative deltas, which are skipped, so the average measures only the return speed.
		float velDelta = m_lastPowerValue - m_amount;


		if (velDelta >=0)
		{
			m_valueRecord.Add(velDelta);
			
			if (m_valueRecord.Count > m_numValuesForAverage)
			{
				m_valueRecord.RemoveAt(0);
			}
		}
		
		m_averageVel = 0;
		foreach(float val in m_valueRecord)
		{
			m_averageVel += val;
		}
		
		m_averageVel /= m_valueRecord.Count;

		// The peak follows Value upward. It also follows Value downward while the return is slower
		// than m_slowPuttThreshold, so a slow let-go lowers the stored peak.
		if (m_averageVel < m_slowPuttThreshold || m_amount > m_maxPowerAchieved)
		{
			m_maxPowerAchieved = m_amount;
		}
		if (power == 0 && m_maxPowerAchieved != 0)
		{
			MakeShot();
		}
		
		m_lastPowerValue = m_amount;
	}

	void MakeShot()
	{
		//we don't want the drag to affect a slow putt, so as soon as the player slows down, swap to the max power we achieved
		
		float finalPercent = m_maxPowerAchieved;
		if (m_averageVel <= m_slowPuttThreshold && m_maxPowerAchieved > 0.1f)
		{
			finalPercent *= 0.10f;
			finalPercent = Mathf.Max(finalPercent, 0.01f);
		}
		
		// The shot comes from the averaged return speed. With the default cap of 0.1, an average
		// of 0.05 gives 0.5, which becomes about 0.467 after the 1.1 power. Nothing clamps this
		// value, so a faster return exceeds 1.
		float swipePercent = m_averageVel / m_maxSwipeVelocity; 
		swipePercent = Mathf.Pow(swipePercent, 1.1f);

		m_putterAssem.MakeShotFromPercentage(swipePercent);
		
		Reset();
	}

	public void Reset()
	{
		m_maxPowerAchieved = 0;
		m_draggingBall = false;
		m_valueRecord.Clear();
		m_putterAssem.SetNewShotStrength(0, false);
	}

	void InputNotify(InputEvent e)
	{

		switch (e)
		{
			case InputEvent.Mouse_LB_Down:

			// A drag starts only when no GUI element is active and the press ray, cast through the
			// GUI camera, hits the ball's collider.
			if (GUIManager.Instance.ActiveElement == null)
			{
				Ray ray = GUIManager.Instance.GUICamera.ScreenPointToRay(InputManager.Instance.CurrentRawPosition);
				RaycastHit info;
				if (m_ballControl.collider.Raycast(ray, out info, Mathf.Infinity))
				{
					m_draggingBall = true;
				}
			}
			break;	
			
			case InputEvent.Mouse_LB_Up:
			{
				m_draggingBall = false;

			}
			break;

			case InputEvent.Mouse_Move:
			{
				if(m_draggingBall)
				{
					Vector3 pos = InputManager.Instance.CurrentRawPosition;
					// The z value sets the depth in front of the GUI camera at which the screen
					// point is converted.
					pos.z =2;
					pos = GUIManager.Instance.GUICamera.ScreenToWorldPoint(pos);
					Vector3 p = m_ballControl.transform.parent.InverseTransformPoint(pos);
					Vector3 localPos = m_ballControl.transform.localPosition;
					// Clamping to the range m_ballMinY..0 keeps Value between 0 and 1. With -560,
					// a local y of -280 gives 0.5.
					localPos.y = Mathf.Clamp(p.y, m_ballMinY, 0);
					m_ballControl.transform.localPosition = localPos;
					m_amount = localPos.y / m_ballMinY;

					// Swinging is reported only while the average return speed is above the
					// slow-putt threshold.
					m_putterAssem.SetNewShotStrength(m_amount, m_averageVel > m_slowPuttThreshold);
				}
				else
				{
					//check for mouseover		
					Ray ray = GUIManager.Instance.GUICamera.ScreenPointToRay(InputManager.Instance.CurrentRawPosition);
					m_isMouseOver = false;

					RaycastHit info;
					
					// Mouse-over tests this object's own collider, not the ball's.
					if (collider.Raycast(ray, out info, Mathf.Infinity))
					{
						m_isMouseOver = true;
					}
				}
			}
			break;
		}
	}
}
