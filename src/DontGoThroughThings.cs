using UnityEngine;

// Stops a fast ball from passing through thin colliders: each physics step casts from the last
// position to the present one, and on a hit puts the ball back short of the hit point.
public class DontGoThroughThings : MonoBehaviour
{
	Vector3 m_previousPosition;

	void Awake()
	{
		Reset();
	}

	// A deliberate move (SetPosition, a teleporter) is not taken for a pass-through.
	public void Reset()
	{
		m_previousPosition = transform.position;
	}

	void FixedUpdate()
	{
		Vector3 move = transform.position - m_previousPosition;
		float distance = move.magnitude;

		if (distance > 0.0f)
		{
			RaycastHit nearest = new RaycastHit();
			bool found = false;

			// Triggers and the ball's own collider are not walls.
			foreach (RaycastHit hit in Physics.RaycastAll(new Ray(m_previousPosition, move), distance))
			{
				if (hit.collider != collider && !hit.collider.isTrigger && (!found || hit.distance < nearest.distance))
				{
					nearest = hit;
					found = true;
				}
			}

			if (found)
			{
				transform.position = nearest.point - move / distance * collider.bounds.extents.x;
			}
		}

		m_previousPosition = transform.position;
	}
}
