using UnityEngine;

public class MultiplayerTurnBoard : MonoBehaviour
{
	
	//separate module, each player should select what character they want to play as
	public GameObject[] m_faces;	//bound in scene, in the same order they appear in avatar selction
	public SpriteText m_playerText;	//bound in scene
	
	void OnEnable()
	{
		int avatarIndex = 0;
		int playerNumber = 0;
		if (MainGame.hasInstance)
		{
			playerNumber = MainGame.Instance.m_activePlayer;
			avatarIndex = (int)MainGame.Instance.m_avatar[playerNumber];
		}
		
		for (int i = 0; i < 4; ++i)
		{
			m_faces[i].SetActiveRecursively(false);
			if (i == avatarIndex)
			{
				m_faces[i].SetActiveRecursively(true);
			}
		}
		
		//but display as 1-based
		m_playerText.Text = Language.Get("PLAYER")+(playerNumber+1);
	}
}
