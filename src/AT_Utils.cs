using UnityEngine;


/// <summary>
/// A collection of utility functions that don't seem important enough to warrent a class of their own.
/// </summary>
public static class AT_Utils
{
	/// <summary>
	/// Add an element to an array, returns a new array with the new element added.
	/// </summary>
	/// <param name="element">Element to add to the array.</param>
	/// <param name="array">Array to add to.</param>
	/// <typeparam name="T">Type of the object for the array, this must have a reference as this fails on structures.</typeparam>
	public static T[] AddElementToArray<T>( T element, T[] array ) where T : class
	{
		// A null array is treated as empty, so the result then holds just the element.
		int newArraySize = 1;
		if( array != null )
			newArraySize = array.Length + 1;

		T[] newArray = new T[ newArraySize ];
		
		if( array != null )
		  array.CopyTo( newArray, 0 );
		
		newArray[ newArraySize - 1 ] = element;

		return newArray;
	}

	/// ClosestPointOnLine returns the closest point on a finite line from a 2D point.
	public static void ClosestPointOnLine(Vector2 point, Vector2 lineP1, Vector2 lineP2, out Vector2 closestPoint)
	{
		// A zero-length segment would divide by zero in the projection below.
		if (lineP1 == lineP2)
		{
			closestPoint = lineP1;
			return;
		}

		Vector2 lineVec = lineP2 - lineP1;
		Vector2 pointVec = point - lineP1;
		// Projection along the segment: 0 at lineP1, 1 at lineP2. For example, segment
		// (0,0)-(10,0) and point (4,3) give 0.4, so the closest point is (4,0).
		float dot = Vector2.Dot(lineVec, pointVec) / Vector2.Dot(lineVec, lineVec);

		//clamp values so the point lies on the line segment
		dot = Mathf.Clamp(dot, 0.0f, 1.0f);

		//get the closest point on the line.
		closestPoint = lineP1 + lineVec * dot;
	}

	public static float DistanceOfPointToLine(Vector2 point, Vector2 lineP1, Vector2 lineP2)
	{
		Vector2 closest;
		ClosestPointOnLine(point, lineP1, lineP2, out closest);
		return (closest - point).magnitude;
	}

}
