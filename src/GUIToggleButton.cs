/*
 * A two-state toggle that shows one of two objects depending on its ticked flag. SetValue and
 * Toggle change only the flag, and the shown object switches on the next Update.
 */
using UnityEngine;

public class GUIToggleButton: GUIElementBase {

	public GameObject m_tickedButton;
	public GameObject m_untickedButton;

	public bool m_ticked = true;

	public void SetValue( bool ticked)
	{
		m_ticked = ticked;
	}

	public bool GetValue()
	{
		return m_ticked;
	}

	private void Update()
	{
		if( m_ticked) 
		{
			if( m_tickedButton != null)
				m_tickedButton.SetActiveRecursively( true);
			
			if( m_untickedButton != null)
				m_untickedButton.SetActiveRecursively( false);
		}
		else 
		{
			if( m_tickedButton != null)
				m_tickedButton.SetActiveRecursively( false);
			
			if( m_untickedButton != null)
				m_untickedButton.SetActiveRecursively( true);
		}
	}
	
	public void Toggle()
	{
		m_ticked = !m_ticked;
	}

}
