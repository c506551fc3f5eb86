// Stands in for the animation state tree kit: named control values, and a current state whose clip plays.
using System.Collections.Generic;
using UnityEngine;

public class AnimationTree : MonoBehaviour
{
	public AnimationTreeControlVariables m_controlVarsNode = new AnimationTreeControlVariables();
	public string m_state;

	public AnimationTreeControlVariables ControlVariables
	{
		get { return m_controlVarsNode; }
	}

	// moves the tree to the named state and plays the clip of that name, if the object has one
	public void SendRequest(string request)
	{
		m_state = request;
		if (animation != null && animation.GetClip(request) != null)
		{
			animation.Play(request);
		}
	}
}

public class AnimationTreeControlVariables
{
	public Dictionary<string, float> m_values = new Dictionary<string, float>();

	public void SetValue(string name, float value)
	{
		m_values[name] = value;
	}
}
