// Jobs 13-23 (playing a hole) and the rules they rest on, through the host's hole scenes.
using UnityEngine;
using Xunit;

public class HoleTests
{
	/// <summary>
	/// The scene name also begins the saved-score key, so Job18 reads its score under this name
	/// even though it reaches the hole through the menus.
	/// </summary>
	const string Hole = "Hole 1 (wave)";
	// pulls the power ball down and flicks it up: a straight putt that holes from the tee
	static readonly string[] Putt = { "press Power Ball", "drag 0 -500 10", "drag 0 560 5", "up" };

	// loads the scene and clicks the buttons given a second apart, then waits for the shot to start
	static void Tee(string scene, params string[] clicks)
	{
		// Each click comes after a one-second wait, so with the final two seconds, n clicks let n
		// + 2 seconds of play pass after loading; Tee(Hole, "Ball") lets 3 pass.
		Play.Start(scene);
		foreach (string c in clicks)
		{
			Play.Do("wait 1", "click " + c);
		}
		Play.Do("wait 2");
	}

	static string Text(string name)
	{
		GameObject go = Play.Find(name);
		// Null when no object has that name, which lets tests assert that a label has gone; an
		// object found without a SpriteText would throw instead.
		return go == null ? null : go.GetComponent<SpriteText>().Text;
	}

	static Vector3 Ball()
	{
		return Play.Find("Ball").transform.position;
	}

	// turns the view and the putter to this aim, as InGame does at the first shot, without its random offset
	static void Aim(Vector3 direction)
	{
		// Camera rig first, then putter, each through its own controller, with the direction used
		// as given, so every run gets the same aim.
		Play.Find("Camera Rig").GetComponent<CameraController>().SetNewOrientation(direction);
		Play.Find("Putter").GetComponent<PutterAssemblyController>().SetNewRotationDirection(direction);
	}

	[Fact]
	public void Job13_TurnBoardThenFlyOverSkippedByClickThenFirstShot()
	{
		// Two players are set up and the turn board is left on screen; Go starts the fly-over and
		// clicking the ball cuts it short.
		Tee("Start Scene", "Play", "Multiplayer", "2 Players", "Confirm", "Arrow Right", "Confirm", "New Game");
		// Screen dump taken before Go, to show that the fly-over has not started while the board
		// is up.
		string board = Play.Do("screen");
		Assert.Equal("PLAYER 1", Text("Player"));
		Assert.NotNull(Play.Find("Princess Portrait"));
		Assert.DoesNotContain("Fly Over", board);
		Assert.Contains("animation Camera Rig: Fly Over", Play.Do("click Go", "wait 1", "screen"));
		Assert.Null(Play.Find("Power Ball"));
		Assert.DoesNotContain("Fly Over", Play.Do("click Ball", "wait 2", "screen"));
		Assert.NotNull(Play.Find("Power Ball"));
		Assert.Equal("2", Text("Par"));
		Assert.Equal("BIG WAVE", Text("Hole Name"));
		Assert.Equal("FOLLOW THE CURVE OF THE WAVE DOWN TO THE CUP.", Text("Information"));
		// Loading the hole scene directly, without the menus, must give the same par.
		Tee(Hole, "Ball");
		Assert.Equal("2", Text("Par"));
	}

	[Fact]
	public void Job14_TeeSliderPutsBallInThreePlacesAndItsKnobRestsThere()
	{
		Tee(Hole, "Ball");
		// Each drag starts from where the last one left the knob; the knob's screen x is expected
		// at 480 plus 200 per unit of ball x, so -0.5 gives "380.0", 0.5 gives "580.0" and 0 gives
		// "480.0".
		float[] drags = { -80, 180, -90 };
		float[] balls = { -0.5f, 0.5f, 0 };
		for (int i = 0; i < 3; i++)
		{
			string s = Play.Do("press Tee Slider Knob", "drag " + drags[i] + " 0 4", "up", "wait 1", "screen");
			Assert.Equal(balls[i], Ball().x, 3);
			Assert.Contains("button Tee Slider Knob at (" + (480 + balls[i] * 200) + ".0, 50.0)", s);
		}
	}

	[Fact]
	public void Job15_DragTurnsViewAndPutterDotsBounceAerialToggles()
	{
		Tee(Hole, "Ball");
		// A 360-pixel drag to the right, starting at (480, 400), must turn both putter and camera
		// to face back along -z.
		Play.Do("move 480 400", "down", "drag 360 0 12", "up", "wait 3");
		Assert.True(Play.Find("Putter").transform.forward.z < -0.95f);
		Assert.True(Play.Find("Main Camera").transform.forward.z < -0.8f);
		Transform dots = Play.Find("Guide Dots").transform;
		// Ten dots, and with the aim turned back toward -z each must stay at z above -3.01.
		Assert.Equal(10, dots.childCount);
		for (int i = 0; i < 10; i++)
		{
			Assert.True(dots.GetChild(i).position.z > -3.01f);
		}
		// The Camera button toggles: the first click lifts the anchor above 5, the second brings
		// it back below 1.
		Play.Do("click Camera", "wait 2");
		Assert.True(Play.Find("Camera Anchor").transform.position.y > 5);
		Play.Do("click Camera", "wait 2");
		Assert.True(Play.Find("Camera Anchor").transform.position.y < 1);
		Vector3 aim = Play.Find("Putter").transform.forward;
		// A vertical drag lower on the screen must not swing the aim by 30 degrees or more.
		Play.Do("move 480 550", "down", "drag 0 -200 5", "up", "wait 3");
		Assert.True(Vector3.Angle(aim, Play.Find("Putter").transform.forward) < 30);
	}

	[Fact]
	public void Job16_PuttRollsStopsAndNextShotStartsWhereBallLies()
	{
		Tee(Hole, "Ball");
		// The tutorial text changes once the power ball is pulled down, and is gone once the shot
		// is played.
		Assert.Equal("DRAG TO AIM, THEN PULL THE POWER BALL DOWN.", Text("Tutorial Text"));
		Play.Do("press Power Ball", "drag 0 -500 10");
		Assert.Equal("NOW FLICK IT UP TO PUTT!", Text("Tutorial Text"));
		Play.Do("drag 0 560 25", "up", "wait 1");
		Assert.Null(Play.Find("Power Ball"));
		Assert.Null(Play.Find("Tutorial Text"));
		Play.Do("wait 4");
		Assert.Equal("1", Text("Shots"));
		// The ball must stop between 1 and 3.4 along z, at rest, and the putter is moved to where
		// it lies.
		Assert.InRange(Ball().z, 1, 3.4f);
		Assert.Equal(Vector3.zero, Play.Find("Ball").rigidbody.velocity);
		Assert.Equal(Ball(), Play.Find("Putter").transform.position);
		Assert.NotNull(Play.Find("Power Ball"));
		// Once a shot has been played from the tee, the tee slider is gone.
		Assert.Null(Play.Find("Tee Slider Knob"));
	}

	[Fact]
	public void Job17_OutOfBoundsShowsMessageAddsPenaltyAndReturnsBallOnce()
	{
		Tee(Hole, "Ball");
		// a slow putt that stops in the water before the out-of-bounds timer runs out
		Aim(new Vector3(-1, 0, 1));
		Play.Do("press Power Ball", "drag 0 -180 10", "drag 0 240 5", "up");
		// Shown one second after release; three seconds later the message is gone and the ball is
		// back on the tee.
		Assert.Contains("OUT OF BOUNDS", Play.Do("wait 1", "screen"));
		Play.Do("wait 3");
		Assert.Null(Play.Find("Out Of Bounds"));
		Assert.Equal(new Vector3(0, 0.105f, 0), Ball());
		// Two shots: the putt plus one penalty stroke.
		Assert.Equal("2", Text("Shots"));
		// Back on the tee the slider returns, and it goes again once the next putt is taken.
		Assert.NotNull(Play.Find("Tee Slider Knob"));
		Play.Do(Putt);
		Assert.Null(Play.Find("Tee Slider Knob"));
	}

	[Fact]
	public void Job18_HoledBallCheersShowsWinTextSavesSubmitsAndGoesOn()
	{
		Tee("Start Scene", "Play", "Time Trial", "Confirm", "Hole 1", "Ball");
		// a hard putt straight at the cup: it runs on to the back wall unless the cup keeps it
		Aim(Vector3.forward);
		Play.Do("press Power Ball", "drag 0 -500 5", "drag 0 500 1", "up");
		// The cheer is already on screen half a second after release.
		Assert.Contains("sound Sound: Cheer", Play.Do("wait 0.5", "screen"));
		string won = Play.Do("wait 4", "screen");
		Assert.Contains("Win Text at (480.0, 420.0): HOLE IN ONE!", won);
		Assert.Contains("tree Player Princess(Clone): react", won);
		Play.Do("wait 7");
		// Time Trial saves the stroke count under the hole name plus the mode; the upload and one
		// hole_in_one report show in the log, and seven seconds later the game is back at the
		// start scene.
		Assert.Equal(1, PlayerPrefs.GetInt(Hole + "_TimeTrial_score"));
		Assert.Contains("submitted to board 860696", Play.Log);
		Assert.Single(System.Text.RegularExpressions.Regex.Matches(Play.Log, "reported hole_in_one "));
		Assert.DoesNotContain("two_holes_in_one", Play.Log);
		Assert.Equal("Start Scene", EngineHost.SceneName);
	}

	[Fact]
	public void Job19_HoleInOneReportsToBothServicesAndUnlocksHole()
	{
		Tee("Start Scene", "Play", "Practice", "Confirm", "Hole 1", "Ball");
		// The outputs of both calls are joined, so each message may show during the putt or in the
		// later screen dump.
		string shown = Play.Do(Putt) + Play.Do("wait 2", "screen");
		Assert.Contains("Score service: achievement 1001 unlocked", shown);
		Assert.Contains("Achievement service: reported hole_in_one at 100%", shown);
		Assert.Contains("NEW HOLE UNLOCKED!", shown);
		// The unlock is also checked in the saved course details, not only in the on-screen text.
		Assert.True(MainGame.Instance.m_gameCoursesDetails.IsHoleUnlocked("Hole 19 (Bridge)"));
	}

	[Fact]
	public void Job20_PauseMutesResumeRestartReplayTeeShotAndQuit()
	{
		Tee("Start Scene", "Play", "Practice", "Confirm", "Hole 1", "Ball");
		// Runs once for each reset button; only Replay Tee Shot asks for a Yes.
		foreach (string reset in new string[] { "Restart", "Replay Tee Shot" })
		{
			Play.Do("press Power Ball", "drag 0 -500 10", "drag 0 560 25", "up", "wait 0.5", "click Pause");
			string paused = Play.Do("screen");
			Assert.Contains("button " + reset, paused);
			// Pausing mutes the rolling sound and stops time, and no volume line may remain.
			Assert.Contains("sound Ball: Ball Roll muted", paused);
			Assert.DoesNotContain(" volume ", paused);
			Assert.Equal(0, Time.timeScale);
			// After Resume the volume line is back, time runs again and the pause menu is gone.
			Assert.Contains("sound Ball: Ball Roll volume", Play.Do("click Resume", "wait 0.1", "screen"));
			Assert.Equal(1, Time.timeScale);
			Assert.Null(Play.Find("Resume"));
			Play.Do("wait 5");
			// The ball must have left the tee, so the reset below has something to undo.
			Assert.NotEqual(0, Ball().z);
			Play.Do("click Pause", "click " + reset, reset == "Restart" ? "" : "click Yes", "wait 1");
			// Either reset puts the ball back on the tee with no shots counted.
			Assert.Equal(new Vector3(0, 0.105f, 0), Ball());
			Assert.Equal("0", Text("Shots"));
			Play.Do("click Pause");
		}
		Play.Do("click Pause", "click Quit", "wait 2");
		Assert.Equal("Start Scene", EngineHost.SceneName);
	}

	[Fact]
	public void Job21_TeleporterMovesBallToItsExit()
	{
		Tee(Hole, "Ball");
		// A 90-pixel drag to the right turns the aim before the standard putt; the ball must then
		// sit exactly at the exit.
		Play.Do("move 480 400", "down", "drag 90 0 9", "up", "wait 2");
		Play.Do(Putt);
		Play.Do("wait 2");
		Assert.Equal(Play.Find("Teleporter Exit").transform.position, Ball());
	}

	[Fact]
	public void Job22_TriviaRightAnswerOpensGateThenTapToContinue()
	{
		Tee("Trivia Room", "Ball");
		Assert.False(string.IsNullOrEmpty(Text("Question")));
		// The countdown must read between 25 and 30 seconds three seconds after loading.
		Assert.InRange(float.Parse(Text("Time Left"), System.Globalization.CultureInfo.InvariantCulture), 25, 30);
		// The question index saved in PlayerPrefs is one below the number in the text key, so a
		// stored 0 reads TRIVIA_QUESTION_1_CORRECT.
		string right = Language.Get("TRIVIA_QUESTION_" + (PlayerPrefs.GetInt("LastQuestionIndex") + 1) + "_CORRECT");
		int button = 1;
		// Tries Answer 1, Answer 2 and so on until a label matches the localized right answer.
		while (Text("Answer " + button) != right)
		{
			button++;
		}
		Assert.Contains("sound Sound: Right Answer", Play.Do("click Answer " + button, "screen"));
		// A right answer shows CORRECT and removes the question; after Continue the gate opens and
		// the power ball is back.
		Assert.Equal("CORRECT", Text("Right"));
		Assert.Null(Play.Find("Question"));
		Play.Do("click Continue", "wait 0.5");
		Assert.True(Play.Find("Gate").animation.IsPlaying("Gate Open"));
		Assert.NotNull(Play.Find("Power Ball"));
	}

	[Fact]
	public void Job23_AimingRingSwingsPutterAndOldPutterControlHitsBall()
	{
		Tee(Hole, "Ball");
		// Pulling the ring down shrinks it below half scale while held; on release the character's
		// hit shows.
		Play.Do("press Aiming Ring", "drag 0 -150 5", "wait 1");
		Assert.True(Play.Find("Ring").transform.localScale.x < 0.5f);
		Assert.Contains("Player Princess(Clone): hit", Play.Do("up", "wait 0.5", "screen"));
		Play.Do("wait 4");
		Assert.True(Ball().magnitude > 1);
		Assert.Equal("1", Text("Shots"));
		Tee(Hole, "Ball");
		// On a fresh load the old putter controller is switched on; it must tilt the putter 35 to
		// 45 degrees while the power ball is held down, then hit the ball on release.
		Play.Find("Old Putter").GetComponent<PutterController>().enabled = true;
		Play.Do("press Power Ball", "drag 0 -500 10", "wait 0.2");
		Assert.InRange(Play.Find("Old Putter").transform.localRotation.eulerAngles.x, 35, 45);
		Play.Do("up", "wait 0.2");
		Assert.True(Ball().magnitude > 1);
	}

	[Fact]
	public void PuttNeedsAFlick_ReleaseOrSlowReturnMakesNoShot()
	{
		Tee(Hole, "Ball");
		// First a release with no flick, then a pull with a slow return: neither counts as a shot,
		// the ball stays on the tee and the power ball goes back to rest.
		Play.Do("press Power Ball", "drag 0 -500 10", "up", "wait 1");
		Play.Do("press Power Ball", "drag 0 -500 10", "drag 0 500 40", "up", "wait 1");
		Assert.Equal(0, InGame.Instance.Shots);
		Assert.Equal(new Vector3(0, 0.105f, 0), Ball());
		Assert.Equal(Vector3.zero, Play.Find("Power Ball").transform.localPosition);
	}

	[Fact]
	public void ShotEndsOnlyWhenTheBallStaysSlowHalfASecond()
	{
		Tee(Hole, "Ball");
		GameObject ball = Play.Find("Ball");
		BallController c = ball.GetComponent<BallController>();
		// A zero force starts a shot with the ball at rest, so only the stop timer can end it.
		c.ApplyForce(Vector3.zero);
		Play.Do("wait 0.4");
		// speeds up again for a frame, as down a slope
		ball.rigidbody.velocity = new Vector3(0, 0, 1);
		Play.Do("wait 0.0333");
		ball.rigidbody.velocity = Vector3.zero;
		Play.Do("wait 0.3");
		// The burst restarts the count: 0.3 s after it the ball still counts as moving, 0.6 s
		// after it the shot is over, although it had been slow for 0.4 s before.
		Assert.True(c.IsMoving);
		Play.Do("wait 0.3");
		Assert.False(c.IsMoving);
	}

	[Fact]
	public void WinTextFollowsShotsAgainstPar()
	{
		// Par is forced to 5 and the count preset to one below the wanted total, so the holing
		// putt makes it; 3 shots is 2 under par, EAGLE, and 7 is 2 over. The last case repeats 7
		// shots after the language switch.
		string[] texts = { "HOLE IN ONE!", "ALBATROSS!", "EAGLE!", "BIRDIE!", "PAR", "BOGEY", "2 OVER PAR", "2 НАД ПАР" };
		int[] shots = { 1, 2, 3, 4, 5, 6, 7, 7 };
		for (int i = 0; i < texts.Length; i++)
		{
			Play.Start(Hole);
			Course.Instance.m_par = 5;
			if (i > 6)
			{
				Language.SwitchLanguage(LanguageCode.MK);
			}
			Play.Do("wait 1", "click Ball", "wait 2");
			InGame.Instance.Shots = shots[i] - 1;
			Play.Do(Putt);
			Play.Do("wait 5");
			Assert.Equal(texts[i], Text("Win Text"));
		}
	}

	[Fact]
	public void TriviaTimeOutCountsAsWrongAndGateStaysShut()
	{
		Tee("Trivia Room", "Ball");
		// The question is still up 31 seconds after loading and gone 1.5 seconds later, when the
		// time-out counts as wrong.
		Play.Do("wait 28");
		Assert.NotNull(Play.Find("Question"));
		Play.Do("wait 1.5");
		Assert.Null(Play.Find("Question"));
		Assert.Equal("WRONG", Text("Wrong"));
		Play.Do("click Continue", "wait 0.5");
		// After a wrong answer, Continue leaves the gate animation still, but play goes on.
		Assert.False(Play.Find("Gate").animation.isPlaying);
		Assert.NotNull(Play.Find("Power Ball"));
	}

	[Fact]
	public void FastBallDoesNotPassThroughThinWall()
	{
		Tee(Hole, "Ball");
		// Two thousand units a second along z; the ball must end up between -3 and 9, so a wall
		// stopped it instead of being jumped by Rigidbody.Step's moves.
		Play.Find("Ball").rigidbody.velocity = new Vector3(0, 0, 2000);
		Play.Do("wait 1");
		Assert.InRange(Ball().z, -3, 9);
	}

	[Fact]
	public void PauseMenuHasNoRestartOrReplayInChampionshipOrMultiplayer()
	{
		// Championship and multiplayer reach a hole through their own menus, and in both the pause
		// menu must offer neither reset.
		Tee("Start Scene", "Play", "Championship", "Confirm", "New Game", "Ball");
		string menu = Play.Do("click Pause", "screen");
		Assert.DoesNotContain("button Restart", menu);
		Assert.DoesNotContain("button Replay Tee Shot", menu);
		// Go leaves the turn board before the ball is clicked, as in Job13.
		Tee("Start Scene", "Play", "Multiplayer", "2 Players", "Confirm", "Arrow Right", "Confirm", "New Game", "Go", "Ball");
		menu = Play.Do("click Pause", "screen");
		Assert.DoesNotContain("button Restart", menu);
		Assert.DoesNotContain("button Replay Tee Shot", menu);
	}
}
