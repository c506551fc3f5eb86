using UnityEngine;

//the gui for a pointer thats above the ball sits here - if the ball is out of bounds the ponter keeps going back to the last out of bounds location
//also this class handles smoothing the destination point
public class SetPositionFromBall : SetPositionFromObject
{
	public override void Update()
	{
		if (!InGame.Instance.m_outOfBounds)
		{
			base.Update();
		}
		else
		{
			transform.position = Vector3.Lerp(transform.position, m_lastTargetPosition, m_moveSpeed * 0.5f * GameTime.deltaTime);
		}
	}
}
