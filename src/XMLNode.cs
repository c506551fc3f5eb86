using System.Xml;
using System.Collections;

/// <summary>
///  XMLNode is a extension of the Hashtable class with special function for parsing Xml with the tag names as keys.
/// each node is a hashtable.
/// </summary>
public class XMLNode : Hashtable
{
	/// <summary>
	/// Gets the node list for a given path.
	/// </summary>
	/// <returns>
	/// The node list.
	/// </returns>
	/// <param name='path'>
	/// the xml path to the node list you wish to retrieve.
	/// </param>
	public XMLNodeList GetNodeList( string path )
	{
		return (XMLNodeList) GetObject (path);
	}
	
	/// <summary>
	/// Gets the node for a given path
	/// </summary>
	/// <returns>
	/// The node.
	/// </returns>
	/// <param name='path'>
	/// the path to the node you wish to retrieve.
	/// </param>
	public XMLNode GetNode( string path )
	{
		return (XMLNode) GetObject (path);
	}
	
	/// <summary>
	/// Gets value for a given path
	/// </summary>
	/// <returns>
	/// The value.
	/// </returns>
	/// <param name='path'>
	/// the path to the value you wish to retrieve.
	/// </param>
	public string GetValue( string path )
	{
		return GetObject(path) as string;
	}
	
	/// <summary>
	/// Gets the object at the given xmlpath.
	/// if the path goes through a node list the next
	/// part of the path must be an index as the node list
	/// does not have unique keys.
	/// </summary>
	/// <returns>
	/// The object.
	/// </returns>
	/// <param name='path'>
	/// The xml path
	/// </param>
	private object GetObject( string path ) {
		string[] paths = path.Split ('>');

		//last node searched in the chain
		XMLNode node = this;
		//last node list searched in the chain.
		XMLNodeList nodeList = null; 
		
		//used to flag if last search resulted in a node list.
		bool gotNodeList = false;
		
		//the new new object attained by each path lookup.
		object obj;		
		
		//itterate over each part of the path
		for (int i = 0; i < paths.Length; i++) {
			
			//replace last object with the next child object
			if (gotNodeList)
			{
				obj = node = (XMLNode) nodeList[int.Parse(paths[i])];
				gotNodeList = false;
			}
			else
			{
				obj = node[paths[i]];
			
				//negotiate the type of the new return obj
				//note while ArrayList is not the right type is was easier to 
				//create this type of this rather then add a whole new class for what is
				//basically and ArrayList with a new name.
				if (obj is ArrayList){
					nodeList = (XMLNodeList) obj;
					gotNodeList = true;
				}
				else
				{
					if (i != paths.Length -1)
					{
						//if the search terminated before the end of the xmlpath
						string tempPath = string.Empty;
						for( int j = 0; j<= i ; j++)
						{
							tempPath += ">" + paths[j];
						}
						
						UnityEngine.Debug.Log("xml path search truncated. Wanted: " + path + " got: " + tempPath );				
					}
					//return the simple value, whatever type it was.
					return obj;
				}
			}
		}
		
		if (gotNodeList)
		{
			return nodeList;
		}
		return node;
	}
}

/// <summary>
/// XMLNodeList is and ArrayList specifically for storing a list of XMLNode
/// </summary>
public class XMLNodeList : ArrayList
{

}
