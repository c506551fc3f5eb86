/*
 * Rotates through a fixed list of localized advert tags, one per Show call, and stores the last
 * index in PlayerPrefs so the rotation carries over between sessions.
 */
using UnityEngine;
using System.Collections.Generic;


public class AdvertisingPopup : MonoBehaviour
{    
	// Use this for initialization
	void Awake()
	{
		m_adverts.Add( "ADVERT_1" );
		m_adverts.Add( "ADVERT_2" );
		m_adverts.Add( "ADVERT_3" );
		m_adverts.Add( "ADVERT_4" );
		m_adverts.Add( "ADVERT_5" );

		if( !PlayerPrefs.HasKey( "lastAdvertShown" ) )
		{
			// Seeded with -1 so the first Show increments it to index 0.
			PlayerPrefs.SetInt( "lastAdvertShown", -1 );
		}
	}

	List<string> m_adverts = new List<string>();
	public SpriteText m_advertText;

	public void Show()
	{
		gameObject.SetActiveRecursively( true );

		int val = PlayerPrefs.GetInt( "lastAdvertShown" );
		val++;
		// Wraps after the last tag: with five tags, a stored 4 becomes 5 and resets to 0.
		if( val >= m_adverts.Count )
		{
			val = 0;
		}
		m_advertText.LocalizedTag = m_adverts[ val ];
		PlayerPrefs.SetInt( "lastAdvertShown", val );
	}
}
