using UnityEngine;

using Framework;

public class QuitLevelReaction : GUIEventReaction
{
	public override void OnButtonClick(GUIButton button)
	{
		if(SingletonBehaviour<MainGame>.hasInstance)
		{	
			SingletonBehaviour<InGame>.Instance.ShutDownLevel ();
			SingletonBehaviour<MainGame>.Instance.LoadScene("Start Scene");
		}
	}
}
