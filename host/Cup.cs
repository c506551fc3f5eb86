// Stands in for the cup's hole and gravity, which the engine stand-in's physics lacks: a ball that enters the cup
// is stopped there and stays until the game moves it out.
using UnityEngine;

public class Cup : MonoBehaviour
{
	Rigidbody m_ball;

	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Ball")
		{
			m_ball = other.attachedRigidbody;
			m_ball.Sleep();
		}
	}

	void OnTriggerExit(Collider other)
	{
		if (other.attachedRigidbody == m_ball)
		{
			m_ball = null;
		}
	}

	void FixedUpdate()
	{
		if (m_ball != null)
		{
			m_ball.Sleep();
		}
	}
}
