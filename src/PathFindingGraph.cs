/*
 * Path finding over convex polygon nodes flattened to the XZ plane. ConstructFromNodes links every
 * overlapping pair with a bridge whose line is the overlap and whose cost is the distance between
 * centres; nodes added after it runs get no bridges. FindPathFromPointToPoint finds the nodes
 * holding both points, runs an A* search over the bridges, then SmoothPath turns the bridge chain
 * into points, narrowing each bridge with GetLineInPositiveSpace. FindClosestPointOnGraph and
 * AreNavPointsInLineOfSight snap points to, or test them against, the same polygons.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Framework;

class PathFindingGraph
{
	private List<PathFindingNode> m_Nodes = new List<PathFindingNode>();
	public List<PathFindingBridge> m_Bridges = new List<PathFindingBridge>();
	
	public PathFindingGraph()
	{
	}
	
	public void AddNode( PathFindingNode node )
	{
		m_Nodes.Add( node );
	}
	
	/// <summary>
	/// Runs as a coroutine: all the work happens in its first step, then it yields once before
	/// logging the count.
	/// </summary>
	public IEnumerator ConstructFromNodes()
	{
		PathFindingNode[] nodes = m_Nodes.ToArray();
		int count = nodes.Length;
		
		for( int i = 0; i < count; i++ )
		{
			PathFindingNode node = nodes[i];
			
			List<Vector3> intersectionPoints = new List<Vector3>();
			
			for( int j = 0; j < count; j++ )
			{
				PathFindingNode otherNode = nodes[j];
				
				// Every ordered pair is visited, so two overlapping nodes get one bridge in each
				// direction, each stored on its own from-node.
				if( node != otherNode )
				{
					intersectionPoints.Clear();
					
					if( node.AreNodesIntersecting( otherNode, ref intersectionPoints ) )
					{
						if( intersectionPoints.Count > 2 )
						{
							Debug.LogWarning("ConstructFromNodes(): More than 2 intersection points were found");
						}
						
						// generate new bridge
						Vector3 diff = node.Poly.Center - otherNode.Poly.Center;
						// Cost is the distance between centres, the same measure the search
						// heuristic uses, so by the triangle inequality the heuristic never
						// exceeds a path's summed cost.
						float cost = diff.magnitude;
						
						// The bridge line is formed from the first two crossing points; any
						// further points only raise the warning above.
						PathFindingBridge newBridge = new PathFindingBridge( node, otherNode, cost, intersectionPoints[0], intersectionPoints[1] );

						node.AddBridge( newBridge );
					
						m_Bridges.Add( newBridge );
					}
				}
			}
		}
		
		yield return 0;
		
		Debug.Log("Bridges found: " + m_Bridges.Count );
	}
	
	public void FindClosestPointOnGraph( Vector3 point, out Vector3 closestPoint )
	{
		Vector3 pointOut = point;
		// AddVert flattens polygons to y = 0, so the query point is flattened before the
		// containment test.
		pointOut.y = 0.0f;
		
		foreach( PathFindingNode node in m_Nodes )
		{
			if( MathUtils.IsPointInPoly( pointOut, node.Poly ) )
			{
				closestPoint = pointOut;
				
				return;
			}
		}
		
		// Outside every polygon, the answer is the nearest point on any polygon edge, compared by
		// squared distance; with no nodes, closestPoint stays Vector3.zero.
		Vector3 testPoint;
		float testDist = 0;
		Vector3 distVector;
		bool foundPoint = false;
		closestPoint = Vector3.zero;
		
		
		foreach( PathFindingNode node in m_Nodes )
		{
			foreach( PathFindingLine line in node.Poly.Lines )
			{
				Framework.MathUtils.ClosestPointOnLine( pointOut, line.StartPoint, line.EndPoint, out testPoint );
				
				distVector = testPoint - point;
				float dist = distVector.sqrMagnitude;
				
				if( !foundPoint )
				{
					closestPoint = testPoint;
					testDist = dist;
					foundPoint = true;
					
					continue;
				}
				
				if( dist < testDist )
				{
					testDist = dist;
					closestPoint = testPoint;
				}
			}
		}
	}
	
	public bool AreNavPointsInLineOfSight( Vector3 point1, Vector3 point2, out Vector3 closestPoint )
	{
		bool foundNode1 = false;
		bool foundNode2 = false;
		
		PathFindingNode node1 = null;
		PathFindingNode node2 = null;
		
		// find starting and ending nodes
		foreach( PathFindingNode node in m_Nodes )
		{
			// The first polygon that contains each point wins, so overlapping polygons resolve in
			// list order.
			if( !foundNode1 )
			{
				if( Framework.MathUtils.IsPointInPoly( point1, node.Poly ) )
				{
					foundNode1 = true;
					node1 = node;
				}
			}
			
			if( !foundNode2 )
			{
				if( Framework.MathUtils.IsPointInPoly( point2, node.Poly ) )
				{
					foundNode2 = true;
					node2 = node;
				}
			}
		}
			
		// Returned unchanged when either point lies outside all polygons.
		closestPoint = point1;
		
		if( foundNode1 && foundNode2 )
		{
			if( node1 == node2 )
			{
				closestPoint = point2;
				
				return true;
			}
			
			// loop across the first node's bridges to see if there is a connecting bridge
			foreach( PathFindingBridge bridge in node1.Bridges )
			{
				// if we are not connecting to our final node then move on..
				if( bridge.m_ToNode != node2 )
					continue;
				
				// look for line intersection..
				Vector3 intersectionPoint;
				
				// Sight across two nodes needs a bridge running directly from node1 to node2 whose
				// line the segment point1 to point2 crosses; longer chains of nodes are not tried.
				if( Framework.MathUtils.LineSegmentToLineSegmentIntersection( point1, point2, bridge.m_LinePoint1, bridge.m_LinePoint2, out intersectionPoint ) )
				{
					closestPoint = point2;
					
					return true;
				}
			}
		}
		else
		{
			Debug.Log ("failed to find nodes" );
			
			return false;
		}
			
		Vector3 testPoint;
		float testDist = 0;
		Vector3 distVector;
		bool foundPoint = false;
		
		Debug.Log ("need to find closestpoint" );
		
		// Without sight, closestPoint becomes the point on node1's edges nearest point2, and the
		// method returns false.
		foreach( PathFindingLine line in node1.Poly.Lines )
		{
			Framework.MathUtils.ClosestPointOnLine( point2, line.StartPoint, line.EndPoint, out testPoint );
			
			distVector = testPoint - point2;
			float dist = distVector.sqrMagnitude;
			
			if( !foundPoint )
			{
				closestPoint = testPoint;
				testDist = dist;
				foundPoint = true;
				
				continue;
			}
			
			if( dist < testDist )
			{
				testDist = dist;
				closestPoint = testPoint;
			}
		}
				
		return false;
	}
	
	void FindClosestVisiblePoint( Vector3 point1, Vector3 point2 )
	{
		
	}
	
	public bool FindPathFromPointToPoint( Vector3 startPoint, Vector3 endPoint, ref List<Vector3> pathPoints )
	{
		bool foundNode1 = false;
		bool foundNode2 = false;
		
		PathFindingNode startNode = null;
		PathFindingNode endNode = null;
		
		// find starting and ending nodes
		foreach( PathFindingNode node in m_Nodes )
		{
			if( !foundNode1 )
			{
				if( Framework.MathUtils.IsPointInPoly( startPoint, node.Poly ) )
				{
					foundNode1 = true;
					startNode = node;
				}
			}
			
			if( !foundNode2 )
			{
				if( Framework.MathUtils.IsPointInPoly( endPoint, node.Poly ) )
				{
					foundNode2 = true;
					endNode = node;
				}
			}
		}
		
		if( !foundNode1 || !foundNode2 )
		{
			Debug.LogWarning("FindPathFromPointToPoint(): Failed to find start/end node" );
			
			return false;
		}
		
		List<PathFindingBridge> bridges = new List<PathFindingBridge>();
		
		
		// pathPoints is appended to, never cleared, and is left untouched when no path is found.
		bool foundPath = FindPathFromNodeToNode( startNode, endNode, ref bridges );
		
		if( foundPath )
		{
			SmoothPath( startPoint, endPoint, bridges, ref pathPoints );
		}
		
		return foundPath;
	}
	
	/// <summary>
	/// A* search: each record holds the cost so far, the bridge it arrived by and an estimated
	/// total cost, and the open record with the lowest estimate is expanded next.
	/// </summary>
	bool FindPathFromNodeToNode( PathFindingNode startNode, PathFindingNode endNode, ref List<PathFindingBridge> bridges )
	{
		PathFindingList open = new PathFindingList();
		PathFindingList closed = new PathFindingList();
		
		NodeRecord record = new NodeRecord();
		record.node = startNode;
		record.bridge = null;
		record.costSoFar = 0.0f;
		record.estimatedTotalCost = FindDistanceBetweenNodes( startNode, endNode );
		
		open.AddRecord( record );
		
		NodeRecord current = null;
		
		while( open.GetSize() > 0 )
		{
			current = open.GetSmallestEstimatedCostNode();

			// The end record is taken from open without moving to closed, which is why the path
			// rebuild also searches open.
			if( current.node == endNode )
				break;
			
			List<PathFindingBridge> connections = current.node.Bridges;
			
			foreach( PathFindingBridge connection in connections )
			{
				PathFindingNode toNode = connection.m_ToNode;
				float endNodeCost = current.costSoFar + connection.m_Cost;
				NodeRecord endNodeRecord = null;
				float endNodeHeuristic = 0.0f;
				
				// A closed node is reopened only when this route is strictly cheaper; its
				// heuristic is recovered as estimate minus cost so far.
				if( closed.Contains( toNode ) )
				{
					endNodeRecord = closed.Find( toNode );
					
					if( endNodeRecord.costSoFar <= endNodeCost )
					{
						endNodeRecord = null;
					}
					else
					{
						closed.RemoveRecord( endNodeRecord );
						endNodeHeuristic = endNodeRecord.estimatedTotalCost - endNodeRecord.costSoFar;
					}
				}
				else if( open.Contains( toNode ) )
				{
					endNodeRecord = open.Find( toNode );
					
					if( endNodeRecord.costSoFar <= endNodeCost )
					{
						endNodeRecord = null;
					}
					else
					{
						endNodeHeuristic = endNodeRecord.estimatedTotalCost - endNodeRecord.costSoFar;
					}
				}
				else
				{
					endNodeRecord = new NodeRecord();
					endNodeRecord.node = toNode;

					endNodeHeuristic = FindDistanceBetweenNodes( toNode, endNode );
				}
				
				if( endNodeRecord != null )
				{
					endNodeRecord.costSoFar = endNodeCost;
					endNodeRecord.bridge = connection;
					endNodeRecord.estimatedTotalCost = endNodeCost + endNodeHeuristic;
					
					if( !open.Contains( toNode ) )
					{
						open.AddRecord( endNodeRecord );
					}
				}
			}
			
			open.RemoveRecord( current );
			closed.AddRecord( current );
		}
		
		// If open empties first, current is the last node expanded and the test fails. If start
		// equals end, the loop breaks at once and true comes back with no bridges.
		if( current.node == endNode )
		{
			List<PathFindingBridge> routeBridges = new List<PathFindingBridge>();
			
			// construct path
			while( current.node != startNode )
			{
				// Follows each record's arriving bridge back to its from-node until the start,
				// collecting bridges end first; they are then reversed onto the caller's list.
				routeBridges.Add( current.bridge );
				
				PathFindingNode fromNode = current.bridge.m_FromNode;
				
				current = closed.Find( fromNode );
				
				if( current == null )
				{
					current = open.Find( fromNode );
				}
			}
			
			for( int i = routeBridges.Count-1; i >= 0; i-- )
			{
				bridges.Add( routeBridges[i] );
			}
			
			return true;
		}

		return false;
	}
	
	public float FindDistanceBetweenNodes( PathFindingNode startNode, PathFindingNode endNode )
	{
		// temporary distance between node CENTERS..
		Vector3 diff = startNode.Poly.Center - endNode.Poly.Center;
		// Centres at (0,0,0) and (3,0,4) give 5.
		float dist = diff.magnitude;
		
		return dist;
	}
	
	/// <summary>
	/// p1 to p2 is the current bridge segment the path must cross, and pathin is the last point
	/// emitted. Each pass consumes one bridge and either narrows the next segment to what pathin
	/// can see or emits a turning point on the current one. The output is the start, any turning
	/// points, then the end.
	/// </summary>
	public void SmoothPath( Vector3 startPoint, Vector3 endPoint, List<PathFindingBridge> bridges, ref List<Vector3> pathPoints )
	{
		pathPoints.Add( startPoint );
		
		List< PathFindingBridge > dupBridges = new List<PathFindingBridge>();
		
		foreach( PathFindingBridge b in bridges )
		{
			dupBridges.Add( b );
		}
		
		// A zero-length bridge at endPoint lets the target be handled as the last segment to
		// cross.
		PathFindingBridge dum = new PathFindingBridge( null, null, 0, endPoint, endPoint );
		dupBridges.Add( dum );
		
		// Only the dummy is present: the start and end share a node, so the path is a straight
		// line.
		if( dupBridges.Count == 1 )
		{
			pathPoints.Add( endPoint );
			return;
		}
		
		Vector3 p1 = dupBridges[0].m_LinePoint1;
		Vector3 p2 = dupBridges[0].m_LinePoint2;
		
		dupBridges.RemoveAt( 0 );
		
		Vector3 pathin = startPoint;
		
		while( dupBridges.Count > 0 )
		{
			// When pathin sits on an endpoint of the current segment (squared distance under
			// MathUtils.LAMBDA), the next segment is taken as it is.
			PathFindingBridge nextBridge = dupBridges[0];
			
			// does our current point exist on the line..
			if( (pathin - p1).sqrMagnitude < MathUtils.LAMBDA || (pathin - p2).sqrMagnitude < MathUtils.LAMBDA )
			{
				p1 = nextBridge.m_LinePoint1;
				p2 = nextBridge.m_LinePoint2;
			}
			else
			{
				// check out if current point has line of sight to next point..
				Vector3 outPoint;
				
				// Tests whether a straight line from pathin to the final endPoint passes through
				// the current segment.
				if( MathUtils.LineSegmentToLineSegmentIntersection( p1, p2, pathin, endPoint, out outPoint ) )
				{
					// line of sight exists.. but lets check which way the LOS line is facing
					// and continuing till we find a line which is in positive space
					
					Vector3 p3 = nextBridge.m_LinePoint1;
					Vector3 p4 = nextBridge.m_LinePoint2;
					
					bool foundLineInPositiveSpace = false;
					
					// Clips the next segment to the wedge from pathin through p1 and p2; both side
					// orders are tried because the sign of each side depends on the wedge's
					// winding.
					if( GetLineInPositiveSpace( ref p3, ref p4, pathin, p1 ) )
					{
						if( GetLineInPositiveSpace( ref p3, ref p4, p2, pathin ) )
						{
							foundLineInPositiveSpace = true;
						}
					}
					
					if( !foundLineInPositiveSpace )
					{
						p3 = nextBridge.m_LinePoint1;
						p4 = nextBridge.m_LinePoint2;
						
						if( GetLineInPositiveSpace( ref p3, ref p4, p1, pathin ) )
						{
							if( GetLineInPositiveSpace( ref p3, ref p4, pathin, p2 ) )
							{
								foundLineInPositiveSpace = true;
							}
						}
					}
					
					// A clipped segment that survives becomes the current one and no point is
					// emitted, which keeps the path straight.
					if( foundLineInPositiveSpace )
					{
						p1 = p3;
						p2 = p4;
					}
					else
					{
						// create an intersection point..
						float percentageOnPathLine;
						float percentageOnIncomingBridge;
						
						if( MathUtils.LineToLineIntersection( pathin, nextBridge.m_LinePoint1, p1, p2, out percentageOnPathLine, out percentageOnIncomingBridge ) )
						{
							// Keeps the turning point on the current segment: a fraction of 1.4
							// becomes 1, giving p2.
							percentageOnIncomingBridge = Mathf.Clamp( percentageOnIncomingBridge, 0.0f, 1.0f );
							
							pathin = p1 + ( ( p2 - p1 ) * percentageOnIncomingBridge );
						}
						else
						{
							pathin = p1;
						}
						
						pathin.y = 0.0f;
						
						pathPoints.Add( pathin );
						
						p1 = nextBridge.m_LinePoint1;
						p2 = nextBridge.m_LinePoint2;
					}
				}
				else
				{
					// current path point has no line of sight to 'next bridge', so we want to create
					// a new path point that lies within the bridge
					// and meets the condition of being in the 'positive space'
					Vector3 cosestToOldTestPoint;
					
					// No straight line to the end through this segment: the new point is where the
					// current segment comes closest to the line from pathin toward the nearest
					// point of the next segment, falling back to that nearest point.
					MathUtils.ClosestPointOnLine( pathin, nextBridge.m_LinePoint1, nextBridge.m_LinePoint2, out cosestToOldTestPoint );
					
					Vector3 pnt;
					if( !MathUtils.ClosestPointOnLineToLine( p1, p2, pathin, cosestToOldTestPoint, out pnt ) )
					{
						pnt = cosestToOldTestPoint;
					}
							
					pathin = pnt;
					
					pathin.y = 0; // ensure we dont get huge y differnces!
							
					pathPoints.Add( pathin );
					
					p1 = nextBridge.m_LinePoint1;
					p2 = nextBridge.m_LinePoint2;
				}
			}
			
			dupBridges.RemoveAt(0);
		}
		
		pathPoints.Add( endPoint );
	}
	
	/// <summary>
	/// Keeps segment p1 to p2 on the non-negative side of the line from planeP1 to planeP2,
	/// clipping an endpoint that lies behind it. It returns false, leaving both points unchanged,
	/// only when both lie behind.
	/// </summary>
	public bool GetLineInPositiveSpace( ref Vector3 p1, ref Vector3 p2, Vector3 planeP1, Vector3 planeP2 )
	{
		Vector3 planeLine = planeP2 - planeP1;
		// The normal is the line turned a quarter turn in XZ: for (0,0,0) to (1,0,0) it is
		// (0,0,1), so (0,0,2) gives a dot of 2 and is kept, while (0,0,-1) gives -1 and is
		// clipped.
		Vector3 planeNormal = new Vector3( -planeLine.z, 0.0f, planeLine.x );
	
		Vector3 testPoint1 = p1 - planeP1;
		Vector3 testPoint2 = p2 - planeP1;
		
		float p1Dot = Vector3.Dot ( testPoint1, planeNormal );
		float p2Dot = Vector3.Dot ( testPoint2, planeNormal );
		
		// Points within MathUtils.LAMBDA of the line count as lying on it and are kept.
		if( Mathf.Abs( p1Dot ) < MathUtils.LAMBDA )
			p1Dot = 0.0f;
		
		if( Mathf.Abs( p2Dot) < MathUtils.LAMBDA )
			p2Dot = 0.0f;
				
		if( p1Dot >= 0 && p2Dot >= 0 )
		{
			// everythings in the correct space..
		}
		else 
		if( p1Dot < 0 && p2Dot >= 0 )
		{
			// p1 is in the wrong space..
			float percentOnOurLine;
			float percentOnPlaneLine;
			
			// try to find an intersection point
			if( MathUtils.LineToLineIntersection( p1, p2, planeP1, planeP2, out percentOnOurLine, out percentOnPlaneLine ) )
			{
				p1 = p1 + (( p2 - p1 ) * percentOnOurLine );
			}
		}
		else
		if( p1Dot >= 0 && p2Dot < 0 )
		{
			// p2 is in the wrong space..
			float percentOnOurLine;
			float percentOnPlaneLine;
			
			// try to find an intersection point
			if( MathUtils.LineToLineIntersection( p1, p2, planeP1, planeP2, out percentOnOurLine, out percentOnPlaneLine ) )
			{
				p2 = p1 + (( p2 - p1 ) * percentOnOurLine );
			}
		}
		else
		if( p1Dot < 0 && p2Dot < 0 )
		{
			// both points are in the wrong space..
			return false;
		}
		
		return true;
	}
}
