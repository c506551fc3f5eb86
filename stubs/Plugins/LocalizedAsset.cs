// Stands in for the localization kit's tagged asset: puts its tag's string, in the current language, on the SpriteText beside it when it wakes and when asked.
using UnityEngine;

public class LocalizedAsset : MonoBehaviour
{
	public string m_tag;

	void Awake()
	{
		LocalizeAsset();
	}

	public void LocalizeAsset()
	{
		GetComponent<SpriteText>().LocalizedTag = m_tag;
	}
}
