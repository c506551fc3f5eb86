using UnityEngine;
using System.Collections.Generic;

public class PathFindingLine
{
	public Vector3 StartPoint;
	public Vector3 EndPoint;
	
	public PathFindingLine( Vector3 start, Vector3 end )
	{
		StartPoint = start;
		EndPoint = end;
	}
}

// a simple class to represent a polygon= useful for path finding..
public class PathFindingPoly 
{
	private List<Vector3> m_Verts = new List<Vector3>();
	private List<PathFindingLine> m_Lines = new List<PathFindingLine>();
	
	private Vector3 m_Center = new Vector3();
	
	public PathFindingPoly()
	{
	}
	
	public List<PathFindingLine> Lines
	{
		get{ return m_Lines; }
	}
	
	public List<Vector3> Verts
	{
		get{ return m_Verts; }
	}
	
	public Vector3 Center
	{
		get{ return m_Center; }
	}

	// fast poly creation where you already know about a base line..
	public void AddLine( PathFindingLine line )
	{
		// add our vertices
		bool addStart = true;
		bool addEnd = true;
		
		// Vertices are deduplicated with Unity's Vector3 ==, which allows a tiny tolerance. Unlike
		// AddVert, this keeps y as given and adds no closing line.
		foreach( Vector3 vector in m_Verts )
		{
			if( vector == line.StartPoint )
			{
				addStart = false;
			}
			
			if( vector == line.EndPoint )
			{
				addEnd = false;
			}
		}
		
		if( addStart )
			m_Verts.Add( line.StartPoint );
		
		if( addEnd )
			m_Verts.Add( line.EndPoint );		
	 	
		m_Lines.Add( line );
		
		CalculateExtents();
	}
	
	// slower way to generate a poly.. as we have to remove an existing line for every new vertex..
	public void AddVert( Vector3 vert )
	{
		vert.y = 0.0f; // flatten our poly to the y-plain 0.0f. this is needed for later intersection calculations!
		
		m_Verts.Add( vert );
		
		// remove old closing line
		if( m_Lines.Count > 0 )
			m_Lines.RemoveAt( m_Lines.Count-1 );
		
		// Keeps the outline closed, with the last line always running from the newest vertex back
		// to the first. With a single vertex, that line has zero length.
		int length = m_Verts.Count;
		
		if( length > 1 )
		{
			Vector3 lastVert = m_Verts[length-2];
			Vector3 newLast = m_Verts[length-1];
			
			m_Lines.Add( new PathFindingLine( lastVert, newLast ) );
		}
		m_Lines.Add( new PathFindingLine( m_Verts[length-1], m_Verts[0] ) );
		
		CalculateExtents();
	}
	
	/// <summary>
	/// Center is the plain average of the vertices, not the area centroid. For example, corners
	/// (0,0,0), (2,0,0), (2,0,2) and (0,0,2) give (1,0,1). Both callers add a vertex first, so the
	/// count is never zero here.
	/// </summary>
	private void CalculateExtents()
	{
		// temp basic center calc..
		Vector3 sum = new Vector3();
		
		foreach( Vector3 vert in m_Verts )
		{
			sum += vert;
		}
		
		m_Center = sum / m_Verts.Count;
	}
	
	public int GetNumVerts()
	{
		return m_Verts.Count;
	}
}
