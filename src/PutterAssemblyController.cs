/*
 * Turns the putter toward the aim and drives the player's animation tree through a shot.
 * SetNewRotationDirection sets a flat target rotation, and Update eases toward it, raising
 * HasRotated while more than 0.1° remains. SetNewShotStrength feeds the swing amount. MakeShot and
 * MakeShotFromPercentage store the force, enter follow-through and hand the force to InGame.
 * StartNewShot moves the assembly and clears follow-through so the next shot can begin.
 */
using UnityEngine;

//class which handles the rotation and location of the putter, in relation to the pointer, also calculates the force of the shot from direction and strength
public class PutterAssemblyController : MonoBehaviour 
{
	void Awake()
	{
		// The target starts equal to the current rotation, so Update does not turn the putter
		// until a direction is set.
		m_targetRotation = transform.rotation;
		m_transform = transform;
	}

	// Use this for initialization
	void Start () 
	{

	}

	public GameObject m_pointerDummy;
	public float m_rotationSpeed = 12.0f;
	public float m_maxPutterForce = 10.0f;

	private Vector3 m_shotForce = new Vector3(0, 0, 0);

	private Vector3 m_direction = new Vector3(0, 0, 1);

	/// <summary>
	/// This starts true, so anything polling HasRotated sees a change on the first frame.
	/// </summary>
	private bool m_hasRotated = true;
	public bool HasRotated
	{
		get { return m_hasRotated; }
		set { m_hasRotated = value;}
	}

	public Vector3 Direction
	{
		get { return m_direction; }
	}

	public SoundBank m_swishBank;

	public AnimationTree m_playerAnimTree;

	Quaternion m_targetRotation;

	Transform m_transform;
	
	// Update is called once per frame
	void Update () 
	{
		if (m_playerAnimTree == null)
		{
			return;
		}

		float deltaAngle = Quaternion.Angle(m_transform.rotation, m_targetRotation);

		// The remaining angle in degrees is fed to the animation as rotateSpeed, so the turning
		// animation fades out as the putter settles.
		m_playerAnimTree.ControlVariables.SetValue ("rotateSpeed", deltaAngle);
		if (deltaAngle > 0.1f)
		{
			// Each frame this closes m_rotationSpeed × deltaTime of the gap: about 20% at 60 fps
			// with the default of 12. The approach is asymptotic, so the 0.1° cutoff is what ends
			// it.
			m_transform.rotation = Quaternion.Lerp(m_transform.rotation, m_targetRotation, m_rotationSpeed * GameTime.deltaTime);
			m_hasRotated = true;
		}
		else
		{
			m_hasRotated = false;
		}


		// When idle, startShot is requested every frame. Once follow-through starts, hit is sent
		// only once. sentHitRequest guards that until an idle frame clears it again.
		if (!m_swinging && !m_onFollowThrough)
		{
			m_playerAnimTree.m_controlVarsNode.SetValue("swing", m_shotStrength);
			m_playerAnimTree.SendRequest("startShot");
			sentStartRequest = true;
			sentHitRequest = false;
		}
		else
		{
			m_playerAnimTree.m_controlVarsNode.SetValue("swing", m_shotStrength);
			if(m_swinging)
			{
			}
			else
			{
				if (!sentHitRequest)
				{
					sentHitRequest = true;
					m_playerAnimTree.SendRequest("hit");
				}
			}
			sentStartRequest = false;
		}
	}

	public void StartNewShot(Vector3 newPos)
	{
		m_hasRotated = true;
		m_transform.position = newPos;
		m_onFollowThrough = false;
		sentStartRequest = false;
	}

	public void SetNewRotationDirection(Vector3 dir)
	{
		m_direction = dir;
		// Dropping y before normalizing keeps only the heading, so the putter stays upright.
		m_direction.y = 0;
		m_direction.Normalize ();

		m_targetRotation = Quaternion.LookRotation(m_direction);

	}

	float m_shotStrength;
	bool m_swinging;
	bool m_onFollowThrough;

	public void SetNewShotStrength(float strength, bool swinging)
	{
		// This is ignored during follow-through, so the swing value stays fixed until StartNewShot
		// clears it.
		if (!m_onFollowThrough)
		{
			m_shotStrength = strength;
			m_swinging = swinging;
			m_onFollowThrough = false;
		}
	}

	public void MakeShot(Vector3 force)
	{
		//play a sound
		SoundManager.Instance.PlayRandomAt(m_swishBank, transform.position, m_shotStrength);

		m_shotForce = force;
		m_swinging = false;
		m_onFollowThrough = true;
		InGame.Instance.MakeShot (m_shotForce);
	}

	/// <summary>
	/// This does the same as MakeShot, but without the swish sound.
	/// </summary>
	void HitBall(Vector3 force)
	{
		m_shotForce = force;
		m_swinging = false;
		m_onFollowThrough = true;
		InGame.Instance.MakeShot (m_shotForce);
	}

	public void MakeShotFromPercentage(float forcePercentage)
	{
		// For example, 0.5 with the default max force of 10 gives a force of 5 along the current
		// aim direction.
		float finalMagnitude = forcePercentage * m_maxPutterForce;

		Vector3 dir = m_direction;
		m_playerAnimTree.ControlVariables.SetValue("shotPower", forcePercentage);
		Vector3 finalForce = dir * finalMagnitude;
		HitBall (finalForce);
	}





	bool sentHitRequest = false;
	bool sentStartRequest = false;
}
