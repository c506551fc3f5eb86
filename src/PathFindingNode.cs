/*
 * One walkable area of the navigation graph: a polygon plus its outgoing bridges to neighbouring
 * nodes. PathFindingGraph fills the bridges by calling AreNodesIntersecting for each pair of
 * nodes, and its search then walks Bridges.
 */
using UnityEngine;
using System.Collections.Generic;
using Framework;


public class PathFindingNode
{
	private PathFindingPoly m_AreaPoly;
	
	private List<PathFindingBridge> m_Bridges = new List<PathFindingBridge>();
	
	public PathFindingNode( PathFindingPoly poly )
	{
		m_AreaPoly = poly;
	}
	
	public PathFindingPoly Poly
	{
		get { return m_AreaPoly; }
	}
	
	public List<PathFindingBridge> Bridges
	{
		get{ return m_Bridges; }
	}
	
	public void AddBridge( PathFindingBridge bridge )
	{
		m_Bridges.Add( bridge );
	}

	// basic polyintersect
	// algorithm could be more efficent (only checking some near bridges?)
	// only works for convex shapes (which we are)
	public bool AreNodesIntersecting( PathFindingNode node, ref List<Vector3> intersectionPoints )
	{
		bool hasIntersection = false;
		
		Vector3 intersectionPoint = new Vector3();
		
		// Every edge of this polygon is tested against every edge of the other, so the work is the
		// product of their edge counts. Each crossing point is appended to the caller's list,
		// which is not cleared here.
		PathFindingLine[] lines1 = m_AreaPoly.Lines.ToArray();
		PathFindingLine[] lines2 = node.Poly.Lines.ToArray();
		
		for( int i = 0; i < lines1.Length; i++ )
		{
			PathFindingLine line1 = lines1[i];
			
			for( int j = 0; j < lines2.Length; j++ )
			{
				PathFindingLine line2 = lines2[j];
				
				if( MathUtils.LineSegmentToLineSegmentIntersection( line1.StartPoint, line1.EndPoint, line2.StartPoint, line2.EndPoint, out intersectionPoint ) )
				{
					intersectionPoints.Add( intersectionPoint );
					hasIntersection = true;
				}
			}
		}
		
		return hasIntersection;
	}
	
	/// <summary>
	/// A squared-distance tolerance: endpoints closer than about 0.0316 units count as the same
	/// point.
	/// </summary>
	const float LAMBDA = 0.001f;
	
	// I've left this here to demonstrate a continious mesh alternative.. NOT BEING USED!
	public bool AreNodesIntersectingUsingContinuousMesh( PathFindingNode node, ref List<Vector3> intersectionPoints )
	{
		bool hasIntersection = false;
		
		PathFindingLine[] lines1 = m_AreaPoly.Lines.ToArray();
		PathFindingLine[] lines2 = node.Poly.Lines.ToArray();
		
		Vector3[] vectorDistances = new Vector3[4];
		
		for( int i = 0; i < lines1.Length; i++ )
		{
			PathFindingLine line1 = lines1[i];
			
			for( int j = 0; j < lines2.Length; j++ )
			{
				PathFindingLine line2 = lines2[j];
				
				// find out distances between all 4 points..
				
				vectorDistances[0] = line1.StartPoint - line2.StartPoint;
				vectorDistances[1] = line1.StartPoint - line2.EndPoint;
				vectorDistances[2] = line1.EndPoint - line2.StartPoint;
				vectorDistances[3] = line1.EndPoint - line2.EndPoint;
				
				int numConections = 0;
				
				for( int k = 0; k < 4; k++ )
				{
					if( vectorDistances[k].sqrMagnitude < LAMBDA )
					{
						numConections++;
					}
				}
				
				// Exactly two matches means the edges share both endpoints; (0,0,0) to (1,0,0)
				// against (1,0,0) to (0,0,0) matches start to end and end to start.
				if( numConections == 2 )
				{
					intersectionPoints.Add( line1.StartPoint );
					intersectionPoints.Add( line1.EndPoint );
					
					hasIntersection = true;
				}
			}
		}
		
		return hasIntersection;
	}
}
