/*
 * Handles the drag-to-aim ring around the ball. A press while the cursor is over this object's
 * collider starts a drag, measured in screen pixels from the ball's screen position. The drag
 * length sets a cubed strength. Past a small dead zone, the drag also sets the aim direction,
 * which is sent to the putter assembly. A release beyond m_minPullDistanceForShot turns strength
 * and direction into a force. Update pulses the ring while idle, shrinks it during a valid pull,
 * and copies the putter's rotation onto the pointer.
 */
using UnityEngine;

//class for aiming the putter and calculating which force to apply to the ball
//this class handles the gui side of the aiming ring, and passes the values off to the putter assmbly to alter the actual game part
public class ShotStrengthControl : Framework.SingletonBehaviour<ShotStrengthControl>
{
	public float m_maxPullDistance = 140.0f;
	public float m_maxPutterForce = 800.0f;
	bool m_mouseOver = false;
	public float m_minPullDistanceForShot = 20.0f;
	public float m_minPullDistanceForRotation = 10.0f;

	public bool MouseOver
	{
		get { return m_mouseOver; }
	}

	public BallController m_ball;

	bool m_makingShot;
	Vector2 m_shotMouseStartPoint;
	float m_pullDistance;
	float m_shotStrength;
	Vector3 m_direction = new Vector3(0, 0, 1);

	public PutterAssemblyController m_putterAssembly;
	public Collider m_touchPlane;

	float m_ringScaleInc = 0.2f;
	public Transform m_ringTransform;
	Vector3 m_startScale;
	float m_growthSpeed;
	float m_growthPerc = 0.2f;
	int m_growthDirection = 1;

	public Transform m_pointerTransform;
	public Pointer m_pointer;

	bool m_enabled = true;

	public GameObject[] m_childrenControlledByEnable;

	public void Enable(bool enable)
	{
	}

	bool isValidDistanceForShot
	{
		// Both thresholds compare against the pull length in screen pixels.
		get { return m_pullDistance > m_minPullDistanceForShot; }
	}

	bool isValidDistanceForRotation
	{
		get { return m_pullDistance > m_minPullDistanceForRotation; }
	}
	
	void Start()
	{
		InputManager.Instance.Attach(InputNotify);

		m_startScale = m_ringTransform.localScale;
	}

	public override void OnDestroy()
	{
		base.OnDestroy();
		if (InputManager.hasInstance)
		{
			InputManager.Instance.Detach(InputNotify);
		}
	}
	
	void Update()
	{
		Vector3 targetScale = m_startScale;
		// Growth speed rises by 0.2 every frame and resets when the target is reached, so each
		// pulse speeds up as it goes.
		m_growthSpeed += m_ringScaleInc;
		if (!m_makingShot || !isValidDistanceForShot)
		{
			// The target alternates between 1.2× and 0.8× the start scale. The direction flips
			// when the x scale comes within 0.1 of the target.
			targetScale = m_startScale + (m_growthDirection * (m_startScale * m_growthPerc));
			if (Mathf.Abs(m_ringTransform.localScale.x - targetScale.x) < 0.1f)
			{
				m_growthDirection *= -1;
				m_growthSpeed = 0;
			}
		}
		else
		{
			// During a valid pull, the ring collapses toward zero scale.
			targetScale = Vector3.zero;

			if (Mathf.Abs(m_ringTransform.localScale.x - targetScale.x) < 0.1f)
			{
				m_growthSpeed = 0;
			}
		}

		m_ringTransform.localScale = Vector3.Lerp(m_ringTransform.localScale, targetScale, m_growthSpeed * GameTime.deltaTime);

		//set the shot indicator thingy to match the orientation of the putter
		m_pointerTransform.rotation = m_putterAssembly.transform.rotation;

		m_pointer.SetStrength(m_shotStrength);

	}

	void MakeShot()
	{
		m_pullDistance = 0;
		// For example, a strength of 0.125 with the default of 800 gives a magnitude of 100.
		float finalMagnitude = m_shotStrength * m_maxPutterForce;

		Vector3 dir = m_direction;
		//keep the ball on the ground when our direction is a bit offset
		Ray ray = new Ray(m_ball.transform.position, Vector3.down);
		RaycastHit info;
		// The flat aim direction is pitched by the slope angle under the ball, about the axis dir
		// × up. On flat ground the angle is 0 and the direction is unchanged.
		if (Physics.Raycast(ray, out info, Mathf.Infinity))
		{
			float angle = Vector3.Angle(info.normal, Vector3.up);
			Vector3 rotVec = Vector3.Cross(dir, Vector3.up);

			dir = Quaternion.AngleAxis(angle, rotVec) * dir;
		}


		Vector3 finalForce = dir * finalMagnitude;
		m_mouseOver = false;
		m_putterAssembly.MakeShot(finalForce);
	}
	
	void InputNotify(InputEvent e)
	{
		if (!m_enabled)
		{
			return;
		}

		switch (e)
		{
		case InputEvent.Mouse_Move:
		{
			//mouseover checks
			if (!m_makingShot)
			{
				// Hover is re-tested only while no drag is in progress, through the main camera
				// against this object's collider.
				Ray ray = Camera.mainCamera.ScreenPointToRay(InputManager.Instance.CurrentRawPosition);
				RaycastHit info;
				m_mouseOver = collider.Raycast(ray, out info, Mathf.Infinity);
			}
			//dragging out a shot
			else
			{
				Vector3 newPoint = InputManager.Instance.CurrentRawPosition;
				Vector2 dragDistance = new Vector2(newPoint.x, newPoint.y) - m_shotMouseStartPoint;
				
				m_pullDistance = Mathf.Min(dragDistance.magnitude, m_maxPullDistance);
				// With the defaults 20 and 140, a pull of 80 px gives (80 − 20) / 120 = 0.5, which
				// is cubed to 0.125. A pull of 20 px or less gives 0, and 140 px or more gives 1.
				m_shotStrength = ((m_pullDistance - m_minPullDistanceForShot)) / ((m_maxPullDistance - m_minPullDistanceForShot));
				m_shotStrength = Mathf.Clamp(m_shotStrength, 0.0f, 1.0f);

				m_shotStrength = Mathf.Pow(m_shotStrength,3);

				if (isValidDistanceForRotation)
				{
					Ray ray = Camera.mainCamera.ScreenPointToRay(InputManager.Instance.CurrentRawPosition);
					RaycastHit info;
					if (m_touchPlane.Raycast(ray, out info, Mathf.Infinity))
					{
						// The aim runs from the cursor's hit on the touch plane toward the ball,
						// which is opposite the drag, and is flattened to the horizontal.
						Vector3 dir = m_ball.transform.position - info.point;
						dir.y = 0;
						dir.Normalize();

						{
							m_direction = dir;

							m_putterAssembly.SetNewRotationDirection(m_direction);
						}
					}
				}
			}
		}
		break;

		case InputEvent.Mouse_LB_Down:
		{
			if (m_mouseOver)
			{
				m_makingShot = true;
				// The drag is measured from the ball's screen position rather than the click
				// point. The converted point's z is dropped.
				m_shotMouseStartPoint = Camera.mainCamera.WorldToScreenPoint(m_ball.transform.position);
			}
		}
		break;

		case InputEvent.Mouse_LB_Up:
		{
			if (m_makingShot)
			{
				if (isValidDistanceForShot)
				{
					MakeShot();
				}
			}

			// A release always clears strength and the drag state, even when the pull was too
			// short to shoot.
			m_shotStrength = 0;
			m_makingShot = false;
		}
		break;
		}
	}
}
