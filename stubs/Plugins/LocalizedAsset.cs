// Stands in for the localization kit's tagged asset: puts its tag's string, in the current language, on the SpriteText beside it.
using UnityEngine;

public class LocalizedAsset : MonoBehaviour
{
	public string m_tag;

	public void LocalizeAsset()
	{
		GetComponent<SpriteText>().LocalizedTag = m_tag;
	}
}
