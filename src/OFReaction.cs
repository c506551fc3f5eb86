/// <summary>
/// On start, sets the reaction's message target to ScoreController.instance.
/// </summary>
public class OFReaction : SendMessageGUIReaction
{
	public void Start()
	{
		m_targetScript = ScoreController.instance;
	}
}
