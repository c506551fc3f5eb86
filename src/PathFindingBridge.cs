/*
 * Data holders for path finding between nodes. A bridge is a one-way link from one node to another
 * with a cost and two line points. A record pairs a node with the bridge used to reach it, the
 * cost so far and an estimated total cost.
 */
using UnityEngine;

public class NodeRecord
{
	public PathFindingNode node;
	public PathFindingBridge bridge;
	public float costSoFar;
	public float estimatedTotalCost;
}

public class PathFindingBridge{
	
	public PathFindingNode m_FromNode;
	public PathFindingNode m_ToNode;
	public float m_Cost;
	
	public Vector3 m_LinePoint1;
	public Vector3 m_LinePoint2;
	
	public PathFindingBridge( PathFindingNode fromNode, PathFindingNode toNode, float cost, Vector3 bridgeLinePoint1, Vector3 bridgeLinePoint2 ){
		m_FromNode = fromNode;
		m_ToNode = toNode;
		m_Cost = cost;
		m_LinePoint1 = bridgeLinePoint1;
		m_LinePoint2 = bridgeLinePoint2;
	}
}
