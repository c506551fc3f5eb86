/*
 * Per-course singleton holding the hole, ball start points, music, intro animation, aerial camera
 * point and par, registered in Awake. DoIntro detaches the camera, plays the optional fly-over,
 * reattaches it to the ball in normal view and then tells InGame the intro finished.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class Course : Framework.SingletonBehaviour<Course>
{
    public override void Awake()
    {
        _instance = this;
    }
    public Transform m_holeCatcher;
    public Transform[] m_ballPositions;
    public AudioClip m_music;
    public AnimationClip m_flyOverAnimation;
    public MonoBehaviour m_specialCode;
    public Transform m_aerialCameraPosition;
	public int m_par = 3;

    public IEnumerator DoIntro()
    {
        InGame.Instance.Camera.AttachedToBall(false);
        if (m_flyOverAnimation != null)
        {
            yield return StartCoroutine(InGame.Instance.Camera.PlayFlyOverAnimation(m_flyOverAnimation));
        }
        InGame.Instance.Camera.AttachedToBall(true);
        InGame.Instance.Camera.UseArialCamera(false);

        InGame.Instance.FinishedIntro();
        yield return 0;
    }

    public void SendSpecialMessage(string message)
    {
        if (m_specialCode != null)
        {
            // DontRequireReceiver lets a course's special code ignore messages it has no handler
            // for.
            m_specialCode.SendMessage(message, SendMessageOptions.DontRequireReceiver);
        }
    }
}
