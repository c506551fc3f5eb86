/*
 * Sets a crown sprite to match the player's best time-trial result. On enable, it looks up the
 * linked hole's index and gold time and reads the best time at that index. It asks TimeTrialCard
 * for a crown count, then shifts the sprite's atlas window to the bronze, silver or gold crown.
 */
using UnityEngine;
using Framework;

public class ShowTimeTrialCrown : MonoBehaviour {
	
	//locations of the crown sprites on the atlas
	private Vector2 m_bronzePos = new Vector2(350, 498);
	private Vector2 m_silverPos = new Vector2(240, 498);
	private Vector2 m_goldPos = new Vector2(129, 498);
	
	public LevelSelectReaction m_level;
	// Use this for initialization
	void Start () {
	
	}
	
	void OnEnable () {
		
		if (MainGame.hasInstance)
		{
			// The hole's index selects its entry in MainGame.BestTimes.
			int holeIndex = MainGame.Instance.m_gameCoursesDetails.GetIndexOfHoleName(m_level.m_sceneName);
			float goldTime = MainGame.Instance.m_gameCoursesDetails.GetGoldCrownTime(m_level.m_sceneName);
			float bestTime = MainGame.Instance.BestTimes[holeIndex];
			int numberOfCrowns = TimeTrialCard.GetNumberOfCrowns(bestTime, goldTime);
			
			Sprite thisSprite = GetComponent<Sprite>();
			
			// Counts 1, 2 and 3 map to bronze, silver and gold. Any other count moves the window
			// to pixel (0,0) instead.
			if (numberOfCrowns == 1)
				thisSprite.SetLowerLeftPixel(m_bronzePos);
			else if (numberOfCrowns == 2)
				thisSprite.SetLowerLeftPixel(m_silverPos);
			else if (numberOfCrowns == 3)
				thisSprite.SetLowerLeftPixel(m_goldPos);
			else //no crown
				thisSprite.SetLowerLeftPixel(new Vector2(0,0));
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
