/*
 * Looks up a hole's display name and description in an XML resource, matching its scene attribute
 * exactly and with case. Both public getters reload and parse the resource on every call, then
 * read attributes of the matched node in upper case; they return null when no node matches.
 */
using UnityEngine;
using System;
using System.Xml;

public class FriendlyHoleNames
{
	
	public FriendlyHoleNames ()
	{
	}
	
	private XmlNode GetActiveHoleInfoNode(string activeHoleName){
		XmlDocument root;
		root = new XmlDocument();
		root.XmlResolver = null;
		try{
			TextAsset txt = (TextAsset)Resources.Load("HoleInformation");
			root.LoadXml(txt.text);
		}catch(Exception e){
			Debug.LogError("Failed to load xml document: " + e);
			
		}
		// Skips the document's first top-level node and scans the children of the next one; a
		// child without a scene attribute is logged and passed over.
		XmlNode node = root.FirstChild;
		node = node.NextSibling;
		node = node.FirstChild;
		while(node != null){
			try{
				string holeName = node.Attributes.GetNamedItem("scene").Value;
				if(holeName == activeHoleName){
					return node;
				}
			}catch(Exception e){
				Debug.LogError("Failed to read information: " + e);
			}
			node = node.NextSibling;
		}
		return null;
	
	}
	
	public string GetActiveHoleDisplayName(string holeName){
		XmlNode node = GetActiveHoleInfoNode(holeName);
		if(node == null)
			return null;
		return node.Attributes.GetNamedItem("name").Value.ToUpper();
	}
	
	public string GetActiveHoleInformation(string holeName){
		XmlNode node = GetActiveHoleInfoNode(holeName);
		if(node == null)
			return null;
		return node.FirstChild.Attributes.GetNamedItem("text").Value.ToUpper();
	}
}
