using System.IO;
using UnityEngine;
using Xunit;

public class HoleTests
{
	static void Dump(string name, string text)
	{
		File.WriteAllText("/tmp/th/" + name + ".txt", text);
	}

	[Fact]
	public void X1()
	{
		var sw = System.Diagnostics.Stopwatch.StartNew();
		Play.Start("Hole 1 (wave)");
		string s = Play.Do("wait 1", "click Ball", "wait 2", "screen", "press Power Ball", "drag 0 -500 10", "screen", "drag 0 560 5", "up", "wait 4", "screen", "wait 6", "screen");
		Dump("x1", s + "\nms " + sw.ElapsedMilliseconds);
	}

	[Fact]
	public void X2()
	{
		Play.Start("Hole 1 (wave)");
		string s = Play.Do("wait 1", "click Ball", "wait 2", "press Power Ball", "drag 0 -500 10", "drag 0 560 12", "up", "wait 1", "screen", "wait 5", "screen");
		s += "\nshots " + InGame.Instance.Shots + " ball " + Play.Find("Ball").transform.position + " putter " + Play.Find("Putter").transform.position;
		Dump("x2", s);
	}

	[Fact]
	public void X3()
	{
		Play.Start("Hole 1 (wave)");
		string s = Play.Do("wait 1", "click Ball", "wait 2", "move 480 400", "down", "drag -90 0 9", "up", "wait 2", "press Power Ball", "drag 0 -500 10", "drag 0 560 5", "up", "wait 1", "screen", "wait 2", "screen", "wait 1", "screen");
		s += "\nshots " + InGame.Instance.Shots + " ball " + Play.Find("Ball").transform.position;
		Dump("x3", s);
	}

	[Fact]
	public void X4()
	{
		Play.Start("Hole 1 (wave)");
		string s = Play.Do("wait 1", "click Ball", "wait 2", "press Power Ball", "drag 0 -500 10", "drag 0 560 25", "up", "wait 1", "screen", "wait 4", "screen");
		s += "\nshots " + InGame.Instance.Shots + " ball " + Play.Find("Ball").transform.position + " putter " + Play.Find("Putter").transform.position;
		s += Play.Do("press Tee Slider Knob", "drag -80 0 4");
		s += "\nball " + Play.Find("Ball").transform.position;
		Dump("x4", s);
	}

	[Fact]
	public void X5()
	{
		Play.Start("Hole 1 (wave)");
		string s = Play.Do("wait 1", "click Ball", "wait 2", "press Tee Slider Knob", "drag -80 0 4");
		s += "\nball " + Play.Find("Ball").transform.position;
		s += Play.Do("drag 130 0 4");
		s += "\nball " + Play.Find("Ball").transform.position;
		s += Play.Do("drag -40 0 4", "up", "wait 1");
		s += "\nball " + Play.Find("Ball").transform.position + " knob " + Play.Find("Tee Slider Knob").transform.position;
		s += Play.Do("move 480 400", "down", "drag 360 0 12", "up", "wait 3");
		s += "\nputter fwd " + Play.Find("Putter").transform.forward + " cam " + Play.Find("Main Camera").transform.forward;
		foreach (Transform t in Play.Find("Guide Dots").GetComponentsInChildren<Transform>()) s += "\ndot " + t.position + " " + t.gameObject.active;
		s += Play.Do("click Camera", "wait 2");
		s += "\nanchor " + Play.Find("Camera Anchor").transform.position + " cam " + Play.Find("Main Camera").transform.position+ " " + Play.Find("Main Camera").transform.forward;
		s += Play.Do("click Camera", "wait 2");
		s += "\nanchor " + Play.Find("Camera Anchor").transform.position + " cam " + Play.Find("Main Camera").transform.position+ " " + Play.Find("Main Camera").transform.forward;
		Dump("x5", s);
	}

	[Fact]
	public void X6()
	{
		Play.Start("Hole 1 (wave)");
		string s = Play.Do("wait 1", "click Ball", "wait 2");
		GameObject ball = Play.Find("Ball");
		ball.GetComponent<DontGoThroughThings>().enabled = false;
		ball.rigidbody.velocity = new Vector3(0, 0, 300);
		s += Play.Do("wait 0.1");
		s += "\nball " + ball.transform.position;
		Dump("x6", s);
	}

	[Fact]
	public void X7()
	{
		Play.Start("Start Scene");
		string s = Play.Do("wait 1");
		MainGame.Instance.SetGameMode(MainGame.GameMode.Multiplayer);
		MainGame.Instance.m_numberOfPlayers = 2;
		MainGame.Instance.m_avatar[0] = MainGame.Avatar.Knight;
		MainGame.Instance.StartNewGame(MenuScenes.Holes[0]);
		s += Play.Do("wait 1", "screen", "click Go", "wait 1", "screen", "click Ball", "wait 2", "screen", "click Pause", "screen");
		Dump("x7", s);
	}

	[Fact]
	public void X8()
	{
		Play.Start("Start Scene");
		string s = Play.Do("wait 1");
		MainGame.Instance.SetGameMode(MainGame.GameMode.TimeTrial);
		MainGame.Instance.StartNewGame(MenuScenes.Holes[0]);
		s += Play.Do("wait 1", "click Ball", "wait 2", "press Power Ball", "drag 0 -500 10", "drag 0 560 5", "up", "wait 2", "screen", "wait 12", "screen");
		Dump("x8", s);
	}
	[Fact]
	public void X9()
	{
		Play.Start("Trivia Room");
		string s = Play.Do("wait 1", "click Ball", "wait 2", "screen", "wait 30", "screen", "click Continue", "wait 1", "screen");
		Dump("x9", s);
	}

	[Fact]
	public void X10()
	{
		Play.Start("Start Scene");
		string s = Play.Do("wait 1", "click Play", "wait 1", "click Practice", "wait 1", "click Confirm", "wait 1", "click Hole 1", "wait 2", "click Ball", "wait 2", "click Pause", "screen");
		s += "\nts " + Time.timeScale;
		s += Play.Do("click Resume", "wait 1");
		s += "\nts " + Time.timeScale;
		s += Play.Do("press Power Ball", "drag 0 -500 10", "drag 0 560 25", "up", "wait 5");
		s += "\nshots " + InGame.Instance.Shots + " ball " + Play.Find("Ball").transform.position;
		s += Play.Do("click Pause", "click Replay Tee Shot", "screen", "click Yes", "wait 1", "screen");
		s += "\nts " + Time.timeScale + "shots " + InGame.Instance.Shots + " ball " + Play.Find("Ball").transform.position;
		s += Play.Do("click Restart", "wait 1", "screen", "click Ball", "wait 2", "screen");
		s += "\nts " + Time.timeScale + "shots " + InGame.Instance.Shots + " ball " + Play.Find("Ball").transform.position;
		s += Play.Do("click Pause", "click Quit", "wait 2", "screen");
		Dump("x10", s);
	}

	[Fact]
	public void X11()
	{
		Play.Start("Hole 1 (wave)");
		string s = Play.Do("wait 1", "click Ball", "wait 2", "press Aiming Ring", "drag 0 -150 5");
		s += "\nring " + Play.Find("Ring").transform.localScale + " putter " + Play.Find("Putter").transform.forward;
		s += Play.Do("up", "wait 0.5", "screen");
		s += "\nshots " + InGame.Instance.Shots + " ball " + Play.Find("Ball").transform.position;
		Dump("x11", s);
	}

	[Fact]
	public void X12()
	{
		Play.Start("Hole 1 (wave)");
		string s = Play.Do("wait 1", "click Ball", "wait 2");
		Object.FindObjectOfType(typeof(PutterController)).GetType();
		((PutterController)Object.FindObjectOfType(typeof(PutterController))).enabled = true;
		s += Play.Do("press Power Ball", "drag 0 -500 10");
		s += "\nold " + Play.Find("Old Putter").transform.localRotation.eulerAngles;
		s += Play.Do("up", "wait 0.5", "screen");
		s += "\nshots " + InGame.Instance.Shots + " ball " + Play.Find("Ball").transform.position+ " v " + Play.Find("Ball").rigidbody.velocity;
		Dump("x12", s);
	}

	[Fact]
	public void X13()
	{
		Play.Start("Hole 1 (wave)");
		string s = Play.Do("wait 1", "click Ball", "wait 2", "move 480 400", "down", "drag 90 0 9", "up", "wait 2", "press Power Ball", "drag 0 -500 10", "drag 0 560 5", "up");
		for (int i = 0; i < 20; i++) { s += Play.Do("wait 0.1"); s += "\nball " + Play.Find("Ball").transform.position; }
		s += Play.Do("wait 4", "screen");
		Dump("x13", s);
	}
}
