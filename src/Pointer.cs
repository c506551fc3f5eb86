/*
 * Draws the aim pointer as a line of moving dots. Start spawns m_numDots dots under m_childDummy.
 * RecalculateRays casts forward against the Wall layer and, on a hit, builds a second ray
 * reflected off the wall. Update slides the dots along the first ray, moves any dot past the hit
 * onto the reflected ray, and repeats the raycast only while the putter assembly reports it is
 * rotating. AdjustPieceHeights settles a list of pieces onto the Ground layer and turns each piece
 * toward the next.
 */
using UnityEngine;
using System.Collections.Generic;
//class to display the "What angle am I hitting the ball at?" pointer
public class Pointer : MonoBehaviour 
{
	public Color m_colour1;
	public Color m_colour2;

	public int m_numDots = 10;
	public float m_dotSpacing = 0.6f;

	public GameObject m_arrow;
	public GameObject[] m_tailPieces;
	public GameObject m_childDummy;

	public GameObject m_dotPrefab;

	Transform[] m_dots;
	
	void Start()
	{
		m_dots = new Transform[m_numDots];

		for (int i = 0; i < m_numDots; i++)
		{
			GameObject dot = Instantiate (m_dotPrefab) as GameObject;
			dot.transform.parent = m_childDummy.transform;
			Vector3 localPos = Vector3.zero;
			// The dots start at local z = 0, 0.6, 1.2, and so on at the default spacing. Update
			// moves them each frame after that.
			localPos.z = m_dotSpacing * i;
			dot.transform.localPosition = localPos;

			m_dots[i] = dot.transform;
		}
		// This fills m_ray, m_ray2 and m_info before the first Update reads them.
		RecalculateRays ();
	}

	float m_timeCounter = 0;

	public void RecalculateRays()
	{
		Transform trans = transform;
		m_ray = new Ray(trans.position, trans.forward);
		m_ray2 = m_ray;
		
		int mask = 1 << LayerMask.NameToLayer("Wall");
		// The cast is as long as the dotted line (10 × 0.6 = 6 units by default), so a wall beyond
		// the last dot does not bend the pointer.
		if (Physics.Raycast (m_ray, out m_info, m_dotSpacing * m_numDots, mask))
		{
			m_ray2 = new Ray (m_info.point, Vector3.Reflect(m_ray.direction, m_info.normal));
		}
		else
		{
			m_ray2 = m_ray;
			// A zero distance puts every dot on m_ray2 in Update. Here m_ray2 equals m_ray, so the
			// dots carry straight on.
			m_info.distance = 0;
		}

	}

	void Update()
	{
		if (InGame.Instance.m_putterAssembly.HasRotated)
		{
			RecalculateRays ();
		}

		m_timeCounter += GameTime.deltaTime;
		// The dots scroll at twice the spacing per second and wrap every half second. With a
		// spacing of 0.6, the offset is 0.3 at 0.25 s, then reaches 0.6 at 0.5 s and resets to 0.
		// Each dot has then moved exactly one slot, so the loop looks seamless.
		float timeOffset = m_timeCounter * m_dotSpacing * 2;
		if (timeOffset >= m_dotSpacing)
		{
			timeOffset = 0;
			m_timeCounter = 0;
		}
		float infoDistance = m_info.distance;
		Ray aRay = m_ray;
		for (int i = 1; i <= m_numDots; i++)
		{
			aRay = m_ray;
			// Dot i sits at i spacings plus the scroll offset. Beyond the wall hit, the remainder
			// is measured along the reflected ray from the hit point. For example, with a hit at
			// 2.0, a dot at 2.4 lands 0.4 along m_ray2.
			float distanceFromOrigin = (i * m_dotSpacing) + timeOffset;
			if (distanceFromOrigin > infoDistance)
			{
				distanceFromOrigin -= infoDistance;
				aRay = m_ray2;
			}
			Vector3 newPosition = aRay.GetPoint(distanceFromOrigin);
			m_dots[i - 1].position = newPosition;
		}
	}

	Ray m_ray;
	Ray m_ray2;
	RaycastHit m_info;

	public void Enable(bool enable)
	{
		// The dots are children of m_childDummy, so this shows or hides all of them together.
		m_childDummy.SetActiveRecursively (enable);
	}

	public void SetStrength(float strength)
	{

	}

	void AdjustPieceHeights()
	{
		int mask = 1 << LayerMask.NameToLayer("Ground");
		Vector3 dropStart = new Vector3(0, 100, 0);
		Vector3 rayDir = new Vector3(0, -1, 0);
		float highestPoint = 0;

		RaycastHit info;
		Ray ray;

		Vector3 targetPos;
		Vector3[] checkPositions = new Vector3[5];

		Vector3 pieceSize;

		// Each piece's target height is the highest ground hit under its four bounding-box corners
		// and its centre, plus 0.2. highestPoint is not reset between pieces, so no target is
		// lower than an earlier piece's target or lower than 0.
		foreach (Transform piece in m_allPieces)
		{
			//sample the ground under the corners and the middle of the piece
			pieceSize = piece.collider.bounds.extents;
			checkPositions[0] = piece.position + new Vector3(pieceSize.x, 0, pieceSize.z);
			checkPositions[1] = piece.position + new Vector3(-pieceSize.x, 0, pieceSize.z);
			checkPositions[2] = piece.position + new Vector3(pieceSize.x, 0, -pieceSize.z);
			checkPositions[3] = piece.position + new Vector3(-pieceSize.x, 0, -pieceSize.z);
			checkPositions[4] = piece.position;

			foreach(Vector3 checkPos in checkPositions)
			{
				// Each ray starts 100 units above the sample point and goes straight down with no
				// length limit.
				ray = new Ray(checkPos + dropStart, rayDir);

				if (Physics.Raycast(ray, out info, Mathf.Infinity, mask))
				{
					highestPoint = Mathf.Max(highestPoint, info.point.y + 0.2f);
				}
			}	
			
			//adjust our y pos
			targetPos = piece.position;
			targetPos.y = highestPoint;
			// The factor 15 × deltaTime eases the piece toward the target: at 60 fps it closes 25%
			// of the gap each frame.
			piece.position = Vector3.Lerp(piece.position, targetPos, 15 * GameTime.deltaTime);
		}

		//manually adjust our whole list of pieces, turning each segment towards the next
		Vector3 lastPos = transform.parent.position;
		int count = m_allPieces.Count;
		Vector3 segmentDir;
		// This is applied after LookRotation, which tilts each piece -90° about its own X axis
		// relative to the look direction.
		Quaternion offsetRotation = Quaternion.Euler(-90, 0, 0);

		for (int i = 0; i < count; ++i)
		{
			if (m_allPieces[i].gameObject.active)
			{
				// The last piece aims from the previous active piece toward itself. Every other
				// piece aims from the previous active piece (or the parent) toward the next piece,
				// whether or not that next piece is active.
				if (i == count-1)
				{
					segmentDir = m_allPieces[i].position - lastPos;
				}
				else
				{
					segmentDir = m_allPieces[i+1].position - lastPos;
				}
				m_allPieces[i].rotation = Quaternion.Lerp(m_allPieces[i].rotation, Quaternion.LookRotation(segmentDir) * offsetRotation, 15 * GameTime.deltaTime);

				lastPos = m_allPieces[i].position;
			}
		}
	}

	List<Transform> m_allPieces = new List<Transform>();
}
