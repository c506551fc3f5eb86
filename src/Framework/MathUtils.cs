namespace Framework
{
	using UnityEngine;

	// Geometry helpers. The path-finding areas lie flat, so the polygon and line tests work on the
	// x-z plane and ignore y.
	public static class MathUtils
	{
		public const float LAMBDA = 0.001f;

		/// <summary>
		/// The nearest point of the segment, in 3D. A zero-length segment gives its start.
		/// </summary>
		public static void ClosestPointOnLine(Vector3 point, Vector3 lineStart, Vector3 lineEnd, out Vector3 closest)
		{
			Vector3 line = lineEnd - lineStart;
			float lengthSqr = line.sqrMagnitude;
			float along = 0.0f;

			if (lengthSqr > 0.0f)
			{
				along = Mathf.Clamp(Vector3.Dot(point - lineStart, line) / lengthSqr, 0.0f, 1.0f);
			}

			closest = lineStart + line * along;
		}

		// Counts the outline edges crossed by a ray from the point along +x: odd means inside.
		public static bool IsPointInPoly(Vector3 point, PathFindingPoly poly)
		{
			bool inside = false;

			foreach (PathFindingLine line in poly.Lines)
			{
				Vector3 s = line.StartPoint;
				Vector3 e = line.EndPoint;

				if ((s.z > point.z) != (e.z > point.z) && point.x < s.x + (point.z - s.z) * (e.x - s.x) / (e.z - s.z))
				{
					inside = !inside;
				}
			}

			return inside;
		}

		public static bool LineSegmentToLineSegmentIntersection(Vector3 a1, Vector3 a2, Vector3 b1, Vector3 b2, out Vector3 point)
		{
			float alongA;
			float alongB;

			point = Vector3.zero;

			if (!LineToLineIntersection(a1, a2, b1, b2, out alongA, out alongB) || alongA < 0.0f || alongA > 1.0f || alongB < 0.0f || alongB > 1.0f)
			{
				return false;
			}

			point = a1 + (a2 - a1) * alongA;

			return true;
		}

		/// <summary>
		/// Where the two infinite lines cross, as fractions along p1-p2 and p3-p4. False when they
		/// are parallel.
		/// </summary>
		public static bool LineToLineIntersection(Vector3 p1, Vector3 p2, Vector3 p3, Vector3 p4, out float alongFirst, out float alongSecond)
		{
			float dx1 = p2.x - p1.x;
			float dz1 = p2.z - p1.z;
			float dx2 = p4.x - p3.x;
			float dz2 = p4.z - p3.z;
			float ox = p3.x - p1.x;
			float oz = p3.z - p1.z;
			float denom = dx1 * dz2 - dz1 * dx2;

			alongFirst = 0.0f;
			alongSecond = 0.0f;

			if (denom == 0.0f)
			{
				return false;
			}

			alongFirst = (ox * dz2 - oz * dx2) / denom;
			alongSecond = (ox * dz1 - oz * dx1) / denom;

			return true;
		}

		/// <summary>
		/// The point of the segment p1-p2 closest to the line through p3 and p4: their crossing, or
		/// the nearer end when the crossing lies off the segment. False when parallel.
		/// </summary>
		public static bool ClosestPointOnLineToLine(Vector3 p1, Vector3 p2, Vector3 p3, Vector3 p4, out Vector3 point)
		{
			float alongFirst;
			float alongSecond;

			point = p1;

			if (!LineToLineIntersection(p1, p2, p3, p4, out alongFirst, out alongSecond))
			{
				return false;
			}

			point = p1 + (p2 - p1) * Mathf.Clamp(alongFirst, 0.0f, 1.0f);

			return true;
		}
	}
}
