// Small helpers the scene builders share: plain objects, the framework object, GUI boxes, texts, clips.
using UnityEngine;
using Framework;

public static class SceneKit
{
	/// <summary>
	/// Program calls this before loading its first scene, so both sets of scenes are registered by
	/// then.
	/// </summary>
	public static void RegisterAll()
	{
		MenuScenes.Register();
		HoleScenes.Register();
	}

	public static GameObject Obj(string name, GameObject parent, Vector3 localPosition)
	{
		GameObject go = new GameObject(name);
		// With no parent the object sits at the root, where localPosition is its world position.
		if (parent != null)
		{
			go.transform.parent = parent.transform;
		}
		go.transform.localPosition = localPosition;
		return go;
	}

	public static GameObject Framework()
	{
		GameObject go = Obj("Framework", null, Vector3.zero);
		go.AddComponent<InputManager>();
		go.AddComponent<GUIManager>();
		// The click sound is a 0.2-second clip named "Click" made here, not a loaded asset.
		go.AddComponent<SoundManager>().m_buttonClickSound = Sound("Click", 0.2f);
		go.AddComponent<GameTime>();
		go.AddComponent<NonStopTime>();
		go.AddComponent<FrameworkObject>();
		go.AddComponent<AchievementController>();
		GameObject cam = Obj("GUI Camera", go, new Vector3(0, 0, -100));
		Camera c = cam.AddComponent<Camera>();
		c.orthographic = true;
		// Half the view height: 320 shows 640 units top to bottom, matching the 640-pixel screen
		// height Program sets, so one unit is one pixel.
		c.orthographicSize = 320;
		return go;
	}

	public static GameObject GuiBox(string name, GameObject parent, Vector3 localPosition, float width, float height)
	{
		GameObject go = Obj(name, parent, localPosition);
		go.layer = LayerMask.NameToLayer("GUI");
		// The box is the touch area: width by height, one unit deep.
		go.AddComponent<BoxCollider>().size = new Vector3(width, height, 1);
		return go;
	}

	// a touchable button with its reaction beside it
	public static T Button<T>(string name, GameObject parent, float x, float y) where T : GUIEventReaction
	{
		// Every button gets the same 200 by 60 box.
		GameObject go = GuiBox(name, parent, new Vector3(x, y, 0), 200, 60);
		T r = go.AddComponent<T>();
		GUIButton b = go.AddComponent<GUIButton>();
		b.m_reaction = r;
		// The three states are empty children at the button's centre, so a state change shows
		// nothing by itself.
		b.m_idleState = Obj("Idle", go, Vector3.zero);
		b.m_overState = Obj("Over", go, Vector3.zero);
		b.m_pressedState = Obj("Pressed", go, Vector3.zero);
		return r;
	}

	public static GameObject Text(string name, GameObject parent, Vector3 localPosition, string text)
	{
		GameObject go = Obj(name, parent, localPosition);
		go.layer = LayerMask.NameToLayer("GUI");
		go.AddComponent<SpriteText>().Text = text;
		return go;
	}

	public static AnimationClip Clip(string name, float length)
	{
		AnimationClip c = new AnimationClip();
		c.name = name;
		c.length = length;
		return c;
	}

	public static AudioClip Sound(string name, float length)
	{
		AudioClip c = new AudioClip();
		c.name = name;
		c.length = length;
		return c;
	}
}
