// Stands in for the sprite-font GUI kit's text label: keeps the text it shows.
using UnityEngine;

public class SpriteText : MonoBehaviour
{
	public string Text = "";

	// sets the text to the tag's string in the current language
	public string LocalizedTag
	{
		set { Text = Language.Get(value); }
	}
}
