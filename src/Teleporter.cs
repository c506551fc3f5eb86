using UnityEngine;

public class Teleporter : MonoBehaviour 
{
	public Transform m_destination;
	public Vector3 m_destinationVelocity = new Vector3(0, 0, 0);
	public void OnTriggerEnter(Collider col)
	{
		//find out whos in our collider, check if its the ball, and respawn it
		if (col.gameObject.layer == LayerMask.NameToLayer("Ball"))
		{
			BallController ball = col.gameObject.GetComponent<BallController>();
			if (ball != null)
			{
				ball.SetPosition(m_destination.position);
				ball.rigidbody.velocity = m_destinationVelocity;
			}
		}
	}
}
