/*
 * An unordered list of NodeRecord entries that serves as the open and closed sets of the graph
 * search. Every query is a linear scan, so its cost grows with the number of records.
 */
using UnityEngine;
using System.Collections.Generic;

public class PathFindingList
{
	private List<NodeRecord> m_NodeRecords = new List<NodeRecord>();
	
	public PathFindingList()
	{
	}
	
	public void AddRecord( NodeRecord record )
	{
		m_NodeRecords.Add( record );
	}
	
	public void RemoveRecord( NodeRecord record )
	{
		m_NodeRecords.Remove( record );
	}
	
	public NodeRecord GetSmallestCostNode()
	{
		NodeRecord node = null;
		
		// Ties keep the record added earliest; an empty list returns null.
		foreach( NodeRecord record in m_NodeRecords )
		{
			if( node == null ) 
			{
				node = record;
			}
			else
			{
				if( record.costSoFar < node.costSoFar )
				{
					node = record;
				}
			}
		}
		
		return node;
	}

	public NodeRecord GetSmallestEstimatedCostNode()
	{
		NodeRecord node = null;
		
		foreach( NodeRecord record in m_NodeRecords )
		{
			if( node == null ) 
			{
				node = record;
			}
			else
			{
				if( record.estimatedTotalCost < node.estimatedTotalCost )
				{
					node = record;
				}
			}
		}
		
		return node;
	}
	
	public int GetSize()
	{
		return m_NodeRecords.Count;
	}
	
	public bool Contains( PathFindingNode node )
	{
		foreach( NodeRecord record in m_NodeRecords )
		{
			if( record.node == node )
				return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Matches by node reference and returns the first matching record, or null when there is none.
	/// </summary>
	public NodeRecord Find( PathFindingNode node )
	{
		foreach( NodeRecord record in m_NodeRecords )
		{
			if( record.node == node )
				return record;
		}
		
		return null;
	}
}
