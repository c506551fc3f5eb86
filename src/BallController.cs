/*
 * Drives the golf ball through a shot. ApplyForce fires an impulse and starts watching; Update
 * waits until the speed stays under 0.2 for half a second, then Freeze stops the ball and InGame
 * is told the shot finished. While moving it also sets a rolling sound from ground contact and
 * raises a once-per-shot close call when the ball starts leaving the hole's vicinity. Every frame
 * it asks scenery between camera and ball to fade, and collisions and triggers play sounds chosen
 * by physic material.
 */
using UnityEngine;

/// <summary>
/// Pairs a physic material with the sound bank played when the ball touches a collider that uses
/// it.
/// </summary>
[System.Serializable]
public class ColliderBankLink
{
    public SoundBank m_bank;
    public PhysicMaterial m_physicMaterial;
};

public class BallController : MonoBehaviour
{
    /// <summary>
    /// Counts how long the ball stays below stop speed; half a second of continuous slow movement
    /// ends the shot.
    /// </summary>
    Framework.GameTimer m_stopTimer = new Framework.GameTimer(0.5f);
    /// <summary>
    /// These two are updated and reset against each other, so only one accumulates at a time and
    /// whichever has finished picks the rolling sound branch.
    /// </summary>
    Framework.GameTimer m_touchingGround = new Framework.GameTimer(0.1f);
    Framework.GameTimer m_leftGround = new Framework.GameTimer(0.1f);

    public ColliderBankLink[] m_ColliderBankLinks;
    public SoundBank m_hitSoundBank;
    public float m_maximumCollisionForce = 30.0f;
    public PutterAssemblyController m_putterAssem;
    public GameObject m_trailObject;
    public PhysicMaterial m_waterMaterial;
    public Splash m_waterSplash;

    /// <summary>
    /// True from ApplyForce until Freeze; backs IsMoving and gates the stop check.
    /// </summary>
    bool m_waitForStop = false;
    /// <summary>
    /// Squared distance to the hole catcher on the previous frame, compared with the current one to
    /// detect the ball moving away.
    /// </summary>
    float m_distanceToHoleSqr;
    bool m_closeCallThisShot = false;

    DontGoThroughThings m_intersectionPrevention;

    public bool IsMoving
    {
        get
        {
            return m_waitForStop;
        }
    }

    /// <summary>
    /// Cleared at the top of each Update and set again while a shot is moving or by SetPosition;
    /// BallBlobShadow reads it to skip redraws.
    /// </summary>
    bool m_moved = false;
    
    public bool Moved
    {
        get
        {
            return m_moved;
        }
	set
	{
		m_moved = value;
	}
    }

    // Use this for initialization
    void Awake()
    {
        m_trailObject.SetActiveRecursively(false);
        m_intersectionPrevention = GetComponent<DontGoThroughThings>();
    }

    void Start()
    {
        m_distanceToHoleSqr = (Course.Instance.m_holeCatcher.transform.position - transform.position).sqrMagnitude;
    }

	public void SetPosition(Vector3 newPos)
	{
		m_moved = true;
        transform.position = newPos;
        m_intersectionPrevention.Reset();
	}

    // Update is called once per frame
    void Update()
    {
        m_moved = false;
        if (m_waitForStop)
        {
			m_moved = true;
            // Any frame at 0.2 or faster resets the stop timer, so the half second must be
            // continuous.
            if (rigidbody.velocity.magnitude < 0.2f)
            {
                if (m_stopTimer.Update(GameTime.deltaTime) == true)
                {
                    Freeze();
                    InGame.Instance.FinishedShot();
                }
            }
            else
            {
                m_stopTimer.Reset();
            }
            Ray ray = new Ray(transform.position, Vector3.down);


            // Ground contact is a downward ray 10% longer than the collider's half height.
            if (Physics.Raycast(ray, collider.bounds.extents.y * 1.1f))
            {
                m_touchingGround.Update(Time.deltaTime);
                m_leftGround.Reset();
            }
            else
            {
                m_touchingGround.Reset();
                m_leftGround.Update(Time.deltaTime);
            }
        }

        if (m_touchingGround.hasFinished)
        {
            // force is the squared speed; Log10 gives 0 at squared speed 1 and full impact from 10
            // up, e.g. speed 2 gives log10(4) of about 0.6, then volume eases toward half that
            // times the sound level.
            float force = rigidbody.velocity.sqrMagnitude;
            float impact = Mathf.Clamp(Mathf.Log10(force), 0.0f, 1.0f);
            audio.volume = Mathf.Lerp(audio.volume, impact * 0.5f * SoundManager.Instance.SoundLevel, Time.deltaTime * 10.0f);

            // Pitch maps speed 0 to 0.2 and speed 10 or more to 1.0; speed 5 gives 0.5, then (0.5
            // + 0.25) / 1.25 = 0.6.
            float speed = Mathf.Clamp((Mathf.Sqrt(force) / 10.0f), 0.0f, 1.0f);
            speed = (speed + 0.25f) / 1.25f;
            audio.pitch = speed;
        }
        else if (m_leftGround.hasFinished)
        {
            audio.volume = Mathf.Lerp(audio.volume, 0.0f, Time.deltaTime * 10.0f);
        }

        float distanceToHoleSqr = (Course.Instance.m_holeCatcher.transform.position - transform.position).sqrMagnitude;

        // Fires at most once per shot: the ball was within sqrt(3), about 1.73 units, of the hole
        // last frame, is farther now, and its squared speed is under 10.
        if (m_closeCallThisShot == false && m_distanceToHoleSqr < distanceToHoleSqr && m_distanceToHoleSqr < 3.0f)
        {
            if (rigidbody.velocity.sqrMagnitude < 10.0f)
            {
                InGame.Instance.CloseCall();
                m_closeCallThisShot = true;
            }
        }

        // Every FadeIfBlockingBall collider on the line from camera to ball, other than the ball
        // itself, is told to fade this frame.
        Vector3 toBall = transform.position - Camera.mainCamera.transform.position;

        Ray r = new Ray(Camera.mainCamera.transform.position, toBall);

        RaycastHit [] raycastHits = Physics.RaycastAll( r, toBall.magnitude );

        foreach (RaycastHit hit in raycastHits)
        {
            if (hit.collider.gameObject != gameObject)
            {
                FadeIfBlockingBall fade = hit.collider.GetComponent<FadeIfBlockingBall>();
                if (fade != null)
                {
                    fade.Fade();
                }
            }
        }

        // Stored last so the close-call test always compares the current frame against the
        // previous one.
        m_distanceToHoleSqr = distanceToHoleSqr;
    }

    public void Freeze()
    {
        // Velocities are zeroed and the rigidbody put to sleep so leftover motion does not move
        // the ball after the shot is counted.
        m_trailObject.SetActiveRecursively(false);
        rigidbody.velocity = Vector3.zero;
        rigidbody.angularVelocity = Vector3.zero;
        m_waitForStop = false;
        rigidbody.Sleep();
    }

    public void ApplyForce(Vector3 force)
    {
        m_trailObject.SetActiveRecursively(true);
        // Hit volume is the impulse size relative to half the putter's maximum force, so a
        // full-strength putt passes 2.
        SoundManager.Instance.PlayRandomAt(m_hitSoundBank, transform.position, force.magnitude / (m_putterAssem.m_maxPutterForce * 0.5f));
        rigidbody.AddForce(force, ForceMode.Impulse);
        // Starting a shot resets the stop timer and the close-call flag so each shot is measured
        // and reported on its own.
        m_waitForStop = true;
        m_stopTimer.Reset();
        m_closeCallThisShot = false;
    }

    void OnCollisionEnter(Collision col)
    {
        // Every link whose material matches plays, so a material listed twice plays two sounds.
        foreach (ColliderBankLink cbl in m_ColliderBankLinks)
        {
            if (cbl.m_physicMaterial == col.collider.sharedMaterial)
            {
                // Impact is normalized to m_maximumCollisionForce; a 15 impulse with the default
                // 30 gives 0.5.
                float impact = col.impactForceSum.magnitude / m_maximumCollisionForce;
                impact = Mathf.Clamp(impact, 0.0f, 1.0f);
                SoundManager.Instance.PlayRandomAt(cbl.m_bank, col.contacts[0].point, impact);
            }
        }
    }

    void OnTriggerEnter(Collider col)
    {
        foreach (ColliderBankLink cbl in m_ColliderBankLinks)
        {
            if (cbl.m_physicMaterial == col.sharedMaterial)
            {
                // Triggers give no impact force, so loudness comes from speed: 5 units per second
                // gives 0.5.
                float impact = Mathf.Clamp(rigidbody.velocity.magnitude / 10.0f, 0.0f, 1.0f);
                impact = Mathf.Clamp(impact, 0.0f, 1.0f);
                SoundManager.Instance.PlayRandomAt(cbl.m_bank, transform.position, impact);
            }
        }

        // The splash only starts when the trigger's shared material is exactly m_waterMaterial.
        if (col.sharedMaterial == m_waterMaterial)
        {
            m_waterSplash.StartSplash(transform.position);
        }
    }
}
