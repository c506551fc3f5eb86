/*
 * Orbits the view from mouse drags and feeds the resulting facing to the putter. InputNotify turns
 * each drag step into a new direction and target rotation; Update eases the transform toward that
 * rotation and, while a shot is being played, passes the direction to PutterAssemblyController.
 * AttachedToBall and UseArialCamera switch the anchor between following its target and a fixed
 * point, and PlayFlyOverAnimation runs an intro clip that a click can skip.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    public PutterAssemblyController m_putterAssem;
    public SetPositionFromObject m_anchor;

    public float m_sensitivity = 0.5f;
    public float m_rotateSpeed = 5.0f;

    bool m_movingCamera = false;
    Vector2 m_startMovePoint;

    /// <summary>
    /// Aiming direction; follows transform.forward except in aerial mode, where drags change it
    /// without turning the camera.
    /// </summary>
    Vector3 m_direction = new Vector3(0.0f, 0.0f, 1.0f);
    Vector3 m_startDirection;
    Quaternion m_targetRotation;

    /// <summary>
    /// True on frames where the camera is still turning, i.e. more than 0.1 degrees from
    /// m_targetRotation.
    /// </summary>
    private bool m_hasRotated = true;
    public bool HasRotated
    {
        get { return m_hasRotated; }
    }

    public Vector3 ForwardVector
    {
        get { return m_direction; }
    }

    bool m_arielCamera = false;

    void Start()
    {
        InputManager.Instance.Attach(InputNotify);
        m_targetRotation = transform.localRotation;
    }

    void OnDestroy()
    {
        if (InputManager.hasInstance == true)
        {
            InputManager.Instance.Detach(InputNotify);
        }
    }

    public void AttachedToBall(bool attach)
    {
        // When detaching, the anchor's current position becomes its target so the camera stays put
        // until MoveToPosition moves it.
        m_anchor.OverideTargetTransform = !attach;

        if (!attach)
        {
            m_anchor.m_targetPosition = m_anchor.transform.position;
        }
    }

    public void UseArialCamera(bool use)
    {
        if (use)
        {
            AttachedToBall(false);
            MoveToPosition(Course.Instance.m_aerialCameraPosition.position);
            // Looks down and forward; y -1 against z 0.75 gives a pitch of about 53 degrees.
            m_targetRotation = Quaternion.LookRotation(new Vector3(0, -1, 0.75f));
            m_arielCamera = true;
        }
        else
        {
            AttachedToBall(true);
            m_arielCamera = false;
            // Leaving aerial mode turns the view back to the putter's direction.
            SetNewOrientation(m_putterAssem.Direction);
        }
    }

    public System.Collections.IEnumerator PlayFlyOverAnimation(AnimationClip clip)
	{
		animation.AddClip(clip,clip.name);
		animation.Play(clip.name);

        bool pressed = false;
        bool exit = false;

		do
		{
            if (Input.GetMouseButtonDown(0))
            {
                pressed = true;
            }

            if (pressed && Input.GetMouseButtonUp(0))
            {
                exit = true;
            }

            yield return 0;			
			animation.Sample();
		}
        while (animation.IsPlaying(clip.name) && !exit);

		animation.Sample();
		animation.Stop();

        if (exit)
        {
            yield return new WaitForSeconds(1.0f);
        }
    }

    public void MoveToPosition(Vector3 position)
    {
        m_anchor.m_targetPosition = position;
    }

    // Update is called once per frame
    void Update()
    {
        // Lerp by speed times delta covers a fixed fraction of the remaining angle each frame, so
        // turning slows near the target and stops within 0.1 degrees.
        if (Quaternion.Angle(transform.localRotation, m_targetRotation) > 0.1f)
        {
            Quaternion newRot = Quaternion.Lerp(transform.localRotation, m_targetRotation, m_rotateSpeed * GameTime.deltaTime);
            transform.rotation = newRot;
            m_hasRotated = true;
        }
        else
        {
            m_hasRotated = false;
        }


        if (!m_arielCamera)
        {
            m_direction = transform.forward;
        }

        // While InGame.m_playingShot is set, the aiming direction is pushed to the putter every
        // frame.
        if (InGame.Instance.m_playingShot)
        {
            m_putterAssem.SetNewRotationDirection(m_direction);

        }
    }

    void InputNotify(InputEvent e)
    {
        switch (e)
        {
            case InputEvent.Mouse_LB_Down:
                // A drag starts only when no GUI element is active and the pointer is not over the
                // power control.
                if (GUIManager.Instance.ActiveElement == null &&
                    PutterPowerControl.Instance.isMouseOver == false)
                {
                    m_movingCamera = true;
                    m_startMovePoint = InputManager.Instance.CurrentPosition;
                    m_startDirection = m_direction;
                }
                break;
            case InputEvent.Mouse_LB_Up:
                m_movingCamera = false;
                break;
            case InputEvent.Mouse_Move:
                if (m_movingCamera)
                {
                    Vector2 newMovePoint = InputManager.Instance.CurrentPosition;
                    // The difference covers one move event, because the start point is moved to
                    // the current position below; at sensitivity 0.5 a 20 pixel horizontal move
                    // yaws 10 degrees.
                    Vector2 difference = newMovePoint - m_startMovePoint;
                    difference *= m_sensitivity;

                    Quaternion yRot = Quaternion.AngleAxis(difference.x, Vector3.up);
                    Quaternion xRot = Quaternion.AngleAxis(difference.y, transform.right);

                    // Euler x is pitch in 0 to 360 with downward positive; past 30 down, further
                    // downward drags are dropped, and past 30 up (180 to 330) further upward drags
                    // are dropped.
                    float pitch = Quaternion.LookRotation(m_startDirection).eulerAngles.x;
                    if (pitch > 30.0f)
                    {
                        if (pitch < 180 && difference.y > 0)
                            xRot = Quaternion.identity;
                    }

                    if (pitch < 330.0f)
                    {
                        if (pitch > 180 && difference.y < 0)
                            xRot = Quaternion.identity;
                    }


                    m_direction = yRot * xRot * m_startDirection;
                    m_direction.Normalize();

                    if (!m_arielCamera)
                    {
                        m_targetRotation = Quaternion.LookRotation(m_direction);
                        Vector3 euler = m_targetRotation.eulerAngles;

                        // The target pitch is also clamped to 30 degrees up or down; 45 becomes 30
                        // and 300 becomes 330.
                        if (euler.x > 30.0f && euler.x < 180)
                        {
                            euler.x = 30.0f;
                        }

                        if (euler.x < 330.0f && euler.x > 180)
                        {
                            euler.x = 330.0f;
                        }

                        m_targetRotation.eulerAngles = euler;
                    }
                    // Each move becomes the new base, so rotation accumulates step by step.
                    m_startDirection = m_direction;
                    m_startMovePoint = InputManager.Instance.CurrentPosition;
                }
                break;
        }
    }

    public void SetNewOrientation(Vector3 dir)
    {
        dir.Normalize();
        m_direction = dir;

        // In aerial mode only the aiming direction changes and the camera keeps its downward view.
        if (!m_arielCamera)
        {
            m_targetRotation = Quaternion.LookRotation(m_direction);
        }
    }
}
