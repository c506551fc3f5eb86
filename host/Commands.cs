// A player's typed commands: frames, pointer, keys, and what the screen shows.
using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Reads one typed line at a time and drives the engine host with it, so a session can be played or
/// scripted as text. Execute drops blank and # lines and passes the words to Run, which turns each
/// command into pointer moves, button changes, key presses, waiting, or a text dump of the scene.
/// Each command that moves the pointer, changes a button or presses a key also advances the engine
/// by frames of 1/30 second, so the game sees the input before the next line. The pointer position
/// is shared state: press, click and drag start from wherever earlier commands left it.
/// </summary>
public static class Commands
{
	/// <summary>
	/// One frame at 30 per second; wait turns its seconds into a count of these, so wait 1 runs 30
	/// steps.
	/// </summary>
	public const float Frame = 1f / 30f;

	// false on quit
	public static bool Execute(string line, TextWriter output)
	{
		line = line.Trim();
		if (line.Length == 0 || line.StartsWith("#"))
		{
			return true;
		}
		string[] a = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		// The text after the command word, with its inner spaces kept, so object names and key
		// names that contain spaces reach Find and Enum.Parse whole.
		string rest = line.Substring(a[0].Length).Trim();
		try
		{
			return Run(a, rest, output);
		}
		catch (Exception e)
		{
			// a mistyped number or key name
			if (!(e is FormatException) && !(e is ArgumentException))
			{
				throw;
			}
			output.WriteLine("bad argument: " + line);
			// Returning true keeps the session going after a bad argument; only quit ends it.
			return true;
		}
	}

	static bool Run(string[] a, string rest, TextWriter output)
	{
		switch (a[0])
		{
		case "quit":
			return false;
		case "wait":
			// Rounded to whole frames: wait 0.5 runs 15 steps, wait 0.01 rounds to none, and a
			// missing number reads as 0 and steps nothing.
			for (int i = Mathf.RoundToInt(F(a, 1) / Frame); i > 0; i--)
			{
				EngineHost.Step(Frame);
			}
			break;
		case "move":
			Move(new Vector3(F(a, 1), F(a, 2), 0));
			break;
		case "down":
		case "up":
			// One frame is stepped so the engine registers the button change before the next
			// command.
			EngineHost.SetMouseButton(a[0] == "down");
			EngineHost.Step(Frame);
			break;
		case "press":
		case "click":
			GameObject go = Find(rest);
			if (go == null)
			{
				output.WriteLine("no active object " + rest);
				break;
			}
			// The pointer goes to where the object appears on screen and the button goes down
			// there; press leaves it held, while click releases it one frame later.
			Move(ScreenPos(go));
			Execute("down", output);
			if (a[0] == "click")
			{
				Execute("up", output);
			}
			break;
		case "drag":
			Vector3 from = Input.mousePosition;
			// At least one step; the count is truncated, so 2.9 gives 2, and a missing or negative
			// count gives 1.
			int n = Mathf.Max(1, (int)F(a, 3));
			for (int i = 1; i <= n; i++)
			{
				// Linear steps from the starting point: drag 100 0 4 lands at +25, +50, +75 and
				// +100 in x, one frame each.
				Move(from + new Vector3(F(a, 1), F(a, 2), 0) * i / n);
			}
			break;
		case "key":
			// Key names match KeyCode members ignoring case; an unknown name throws
			// ArgumentException, which Execute reports as a bad argument.
			EngineHost.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), rest, true));
			EngineHost.Step(Frame);
			break;
		case "screen":
			Show(output);
			break;
		default:
			output.WriteLine("unknown command: " + a[0]);
			break;
		}
		return true;
	}

	static float F(string[] a, int i)
	{
		// Invariant culture, so 0.5 parses with a dot whatever the machine's locale.
		return i < a.Length ? float.Parse(a[i], System.Globalization.CultureInfo.InvariantCulture) : 0;
	}

	static void Move(Vector3 p)
	{
		// The pointer is 2D; z is cleared so the depth WorldToScreenPoint puts in ScreenPos
		// results doesn't reach the mouse.
		p.z = 0;
		EngineHost.SetMouse(p);
		EngineHost.Step(Frame);
	}

	// the active object of that name, one with a collider first
	static GameObject Find(string name)
	{
		GameObject found = null;
		foreach (GameObject go in EngineHost.SceneObjects)
		{
			// The pick is replaced only while it has no collider, so the result is the first
			// active match with a collider, else the last active match, else null.
			if (go.active && go.name == name && (found == null || found.collider == null))
			{
				found = go;
			}
		}
		return found;
	}

	static bool OnGui(GameObject go)
	{
		return go.layer == LayerMask.NameToLayer("GUI");
	}

	static Camera CameraFor(GameObject go)
	{
		Camera main = Camera.mainCamera;
		// The GUI camera serves GUI-layer objects, and any object when there is no main camera,
		// but only if a GUIManager exists; otherwise the main camera, which may be null.
		return (OnGui(go) || main == null) && GUIManager.hasInstance ? GUIManager.Instance.GUICamera : main;
	}

	// where a player sees the object: its collider's centre, else its position (off screen until a camera shows it)
	static Vector3 ScreenPos(GameObject go)
	{
		Camera cam = CameraFor(go);
		// Minus one on each axis when no camera is found, which OnScreen rejects because x is
		// negative.
		return cam == null ? -Vector3.one : cam.WorldToScreenPoint(go.collider != null ? go.collider.bounds.center : go.transform.position);
	}

	static bool OnScreen(GameObject go)
	{
		Vector3 p = ScreenPos(go);
		// Edges count as on screen; depth is not checked.
		return p.x >= 0 && p.x <= UnityEngine.Screen.width && p.y >= 0 && p.y <= UnityEngine.Screen.height;
	}

	static string State(GameObject state, string text)
	{
		return state != null && state.active ? text : "";
	}

	static void Show(TextWriter output)
	{
		output.WriteLine("scene " + EngineHost.SceneName);
		foreach (GameObject go in EngineHost.SceneObjects)
		{
			if (!go.active)
			{
				continue;
			}
			SpriteText text = go.GetComponent<SpriteText>();
			// An object may print several lines, one per kind that applies: text, buttons and
			// sprites only when on screen, bodies, trees, animations and sounds wherever they are.
			if (text != null && OnScreen(go))
			{
				output.WriteLine("text " + go.name + " at " + (Vector2)ScreenPos(go) + ": " + text.Text);
			}
			if (go.GetComponent<GUIElementBase>() != null || (go.collider != null && OnGui(go)))
			{
				if (OnScreen(go))
				{
					GUIButton b = go.GetComponent<GUIButton>();
					output.WriteLine("button " + go.name + " at " + (Vector2)ScreenPos(go) + (b == null ? "" : State(b.m_idleState, " idle") + State(b.m_overState, " over") + State(b.m_pressedState, " pressed")));
				}
			}
			if (go.rigidbody != null)
			{
				output.WriteLine("body " + go.name + " at " + go.transform.position);
			}
			Sprite sprite = go.GetComponent<Sprite>();
			if (sprite != null && OnScreen(go))
			{
				output.WriteLine("sprite " + go.name + " cell " + sprite.lowerLeftPixel);
			}
			AnimationTree tree = go.GetComponent<AnimationTree>();
			if (tree != null)
			{
				output.WriteLine("tree " + go.name + ": " + tree.m_state);
			}
			if (go.animation != null && go.animation.isPlaying)
			{
				foreach (AnimationState s in go.animation)
				{
					if (go.animation.IsPlaying(s.name))
					{
						output.WriteLine("animation " + go.name + ": " + s.name);
					}
				}
			}
			foreach (AudioSource src in go.GetComponents<AudioSource>())
			{
				if (src.isPlaying)
				{
					// Volume prints up to two decimals with a dot: 0.5 prints 0.5, 1 prints 1,
					// 0.333 prints 0.33.
					output.WriteLine("sound " + go.name + ": " + (src.clip != null ? src.clip.name : "") + (src.mute ? " muted" : " volume " + src.volume.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture)));
				}
			}
		}
	}
}
