// Menu jobs (1-12), the game's flow between menu and holes (24-27), and the rules they rest on: GUI events, page container, slider, achievements.
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// A prefs file in the temp folder, named per process, so the cases that need a first start can
	/// delete it without touching other runs.
	/// </summary>
	static readonly string s_prefs = Path.Combine(Path.GetTempPath(), "menutests" + System.Environment.ProcessId);

	// the hole builder's hole in one from the tee, after a wait on it; ends once the game has moved on
	static string HoleInOne(string wait)
	{
		// The caller's wait falls between picking the ball and the shot, so Time Trial callers set
		// the elapsed time (2 or 26 seconds); the returned text is what callers search for
		// reported achievements.
		return Play.Do("wait 1", "click Go", "wait 1", "click Ball", wait, "press Power Ball", "drag 0 -500 10", "drag 0 560 5", "up", "wait 15");
	}

	[Fact]
	public void Job1_FirstStartAsksLanguageLaterStartsLoadTheMenu()
	{
		// Deleting the file before SetPrefsFile means no language is stored, so Startup offers the
		// choice.
		File.Delete(s_prefs);
		Play.Start("Startup");
		EngineHost.SetPrefsFile(s_prefs);
		Assert.Contains("button Macedonian", Play.Do("wait 1", "screen"));
		Play.Do("click Macedonian", "wait 1");
		Assert.Equal("Start Scene", EngineHost.SceneName);

		// a later start shows its loading screen, in the chosen language, for the frame the menu loads in
		Play.Start("Startup");
		EngineHost.SetPrefsFile(s_prefs);
		// The first short wait still shows Startup with the loading text; the next one shows the
		// menu.
		string s = Play.Do("wait 0.0333", "screen");
		Assert.Contains("scene Startup", s);
		Assert.Contains("text Loading Screen at (480.0, 320.0): ВЧИТУВАЊЕ", s);
		Assert.Contains("button Play at", Play.Do("wait 0.0333", "screen"));
		File.Delete(s_prefs);
	}

	[Fact]
	public void Job2_LanguageChosenAtFirstStartIsUsedInTheMenu()
	{
		Play.Start("ChooseLanguage");
		Play.Do("wait 0.1", "click Macedonian", "wait 1");
		Assert.Equal("Start Scene", EngineHost.SceneName);
		// The choice is kept under "language" as "MK", and the adverts use it.
		Assert.Equal("MK", PlayerPrefs.GetString("language"));
		Assert.Contains("Advert Text at (480.0, 370.0): ПРОБАЈ ГО ШАМПИОНАТОТ", Play.Do("click More Games", "screen"));
	}

	[Fact]
	public void Job3_LanguageFromMenuReloadsMenuAndRelocalizesMainGameGui()
	{
		Play.Start("Start Scene");
		Play.Do("wait 0.1", "click Language");
		MenuTree tree = MenuTree.Instance;
		// The loading text shows at once on the click, before the menu reloads.
		Assert.Contains("text Loading Screen at (480.0, 320.0): ВЧИТУВАЊЕ", Play.Do("click Macedonian", "screen"));
		string s = Play.Do("wait 0.1", "screen");
		Assert.DoesNotContain("Loading Screen", s);
		Assert.Contains("button Play at", s);
		// The reload builds a new MenuTree, and the main game's GUI root no longer turns up under
		// that name.
		Assert.NotSame(tree, MenuTree.Instance);
		Assert.Null(Play.Find("MainGame GUI Root"));
	}

	[Fact]
	public void Job4_PagesOpenAndReturningReopensTheLastPage()
	{
		Play.Start("Start Scene");
		string s = Play.Do("wait 0.1", "click Play", "screen");
		Assert.Contains("button Practice", s);
		Assert.DoesNotContain("button Play at", s);
		Assert.Contains("button Play at", Play.Do("click Back", "screen"));
		Play.Do("click Credits");
		// Reloading the menu after opening Credits shows the Credits page again instead of the
		// main page.
		MainGame.Instance.LoadScene("Start Scene");
		s = Play.Do("wait 0.5", "screen");
		Assert.Contains("button Credits List", s);
		Assert.DoesNotContain("button Play at", s);
	}

	[Fact]
	public void Job5_ModeAndNumberOfPlayersArePicked()
	{
		Play.Start("Start Scene");
		string s = Play.Do("wait 0.1", "click Play", "click Multiplayer", "click 3 Players", "screen");
		// Multiplayer keeps the chosen count of 3 and skips the single-player prompt.
		Assert.Equal(MainGame.GameMode.Multiplayer, MainGame.Instance.GetGameMode());
		Assert.Equal(3, MainGame.Instance.m_numberOfPlayers);
		Assert.Contains("text Multiplayer Title", s);
		Assert.DoesNotContain("CHOOSE YOUR PLAYER", s);
		s = Play.Do("click Back", "click Time Trial", "screen");
		Assert.Equal("TimeTrial", MainGame.Instance.GetGameModeString());
		// Time Trial sets the count back to 1 and shows the choose-player prompt without
		// per-player labels.
		Assert.Equal(1, MainGame.Instance.m_numberOfPlayers);
		Assert.Contains("CHOOSE YOUR PLAYER", s);
		Assert.DoesNotContain("text Player 1", s);
	}

	[Fact]
	public void Job6_CarouselTurnsAndEachPlayerPicksAFreeAvatar()
	{
		Play.Start("Start Scene");
		Assert.Contains("tree Pirate: setActive", Play.Do("wait 0.1", "click Play", "click Practice", "click Arrow Right", "click Arrow Right", "screen"));
		Assert.Contains("tree Knight: setActive", Play.Do("click Arrow Left", "screen"));
		// A drag of 100 to the right on the carousel turns it just as the arrows do.
		Assert.Contains("tree Princess: setActive", Play.Do("move 480 450", "down", "drag 100 0 3", "up", "screen"));
		Assert.Contains("button Hole 1 at", Play.Do("click Confirm", "screen"));
		Assert.Equal(MainGame.Avatar.Princess, MainGame.Instance.m_avatar[0]);

		string s = Play.Do("click Back", "click Multiplayer", "click 2 Players", "screen");
		Assert.Contains("text Player 1 at", s);
		Assert.DoesNotContain("TAKEN", s);
		s = Play.Do("click Confirm", "screen");
		// Player 1's choice is locked, and the prompt moves on to player 2 with Knight shown.
		Assert.Contains("Avatar Lock 1 at", s);
		Assert.Contains("text Player 2 at", s);
		Assert.Contains("tree Knight: setActive", s);
		// Confirm after Left leaves the prompt on player 2; after Right it goes on to New Game
		// with Knight for player 2.
		Assert.Contains("text Player 2 at", Play.Do("click Arrow Left", "click Confirm", "screen"));
		Assert.Contains("button New Game", Play.Do("click Arrow Right", "click Confirm", "screen"));
		Assert.Equal(new[] { MainGame.Avatar.Princess, MainGame.Avatar.Knight }, new[] { MainGame.Instance.m_avatar[0], MainGame.Instance.m_avatar[1] });
	}

	[Fact]
	public void Job7_ResumeRestoresTheSavedGameNewGameDropsIt()
	{
		Play.Start("Start Scene");
		PlayerPrefs.SetInt("multiplayerGameSaved", 1);
		PlayerPrefs.SetString("multiplayerHole", "Hole 3 (Hot Spring)");
		PlayerPrefs.SetInt("multiplayerPlayers", 2);
		PlayerPrefs.SetInt("multiplayerAvatar0", 3);
		PlayerPrefs.SetInt("multiplayerAvatar1", 2);
		// These keys stand in for a saved two-player game, so Resume is offered.
		Assert.Contains("button Resume", Play.Do("wait 0.1", "click Play", "click Multiplayer", "click 2 Players", "click Confirm", "click Confirm", "screen"));
		Play.Do("click Resume", "wait 1");
		Assert.Equal("Hole 3 (Hot Spring)", EngineHost.SceneName);
		Assert.Equal(2, MainGame.Instance.m_numberOfPlayers);
		// Avatar value 2 reads back as Pirate, and value 3 shows the Robot portrait.
		Assert.Equal(MainGame.Avatar.Pirate, MainGame.Instance.m_avatar[1]);
		Assert.NotNull(Play.Find("Robot Portrait"));
		MainGame.Instance.LoadScene("Start Scene");
		Play.Do("wait 1", "click New Game", "wait 1");
		Assert.Equal("Hole 1 (wave)", EngineHost.SceneName);
		MainGame.Instance.LoadScene("Start Scene");
		string s = Play.Do("wait 1", "screen");
		Assert.Contains("button New Game", s);
		// New Game drops the save, so the next visit offers no Resume.
		Assert.DoesNotContain("button Resume", s);
	}

	[Fact]
	public void Job8_HoleSelectSwipesShowsLocksHintsCrownsAndStartsAHole()
	{
		Play.Start("Start Scene");
		PlayerPrefs.SetFloat("Hole 1 (wave)_TimeTrial_bestTime", 20f);
		PlayerPrefs.SetInt("Unlock 2", 1);
		// A best time of 20 for Hole 1 shows that hole's crown sprite at this cell.
		Assert.Contains("sprite Crown 1 cell (240.0, 498.0)", Play.Do("wait 0.1", "click Play", "click Practice", "click Confirm", "screen"));
		// Two swipes to the left reach the third page of holes.
		string s = Play.Do("move 600 300", "down", "drag -300 0 3", "up", "wait 1", "move 600 300", "down", "drag -300 0 3", "up", "wait 2", "screen");
		Assert.Contains("button Lock 19 at (240.0, 470.0)", s);
		// Unlock 2 opens Hole 20, so only Hole 19 shows a lock.
		Assert.DoesNotContain("Lock 20", s);
		Assert.Contains("text Unlock Hint at (480.0, 320.0): TO UNLOCK, GET A HOLE IN ONE.", Play.Do("click Lock 19", "screen"));
		Play.Do("click Close Hint", "click Hole 20", "wait 1");
		Assert.Equal("Hole 20 (Monkeys)", EngineHost.SceneName);
		MainGame.Instance.LoadScene("Start Scene");
		// After the return, the slot that showed Lock 19 holds a Hole 19 button.
		Assert.Contains("button Hole 19 at (240.0, 470.0)", Play.Do("wait 1", "screen"));
	}

	[Fact]
	public void Job9_SlidersSetKeptVolumesFromTheKnobOnlyAndTutorialToggles()
	{
		Play.Start("Start Scene");
		Play.Do("wait 0.1", "click Options", "press Music", "drag -100 0 5", "up");
		GUISlider music = Play.Find("Music").GetComponent<GUISlider>();
		// Dragging on the track instead of the knob leaves the value at 1.
		Assert.Equal(1f, music.Value);
		Play.Do("press Music Knob", "drag -500 0 5");
		// A drag far past the left end clamps the value at 0.
		Assert.Equal(0f, music.Value);
		Play.Do("drag 300 0 5", "up", "move 900 470", "wait 0.5");
		Assert.Equal(0.5f, music.Value, 3);
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("musicVolume", 0f), 3);
		// The knob value is kept in prefs and reaches SoundManager as well.
		Assert.Equal(0.5f, SoundManager.Instance.MusicLevel, 3);
		Play.Do("press Sound Knob", "drag -100 0 5", "up");
		Assert.Equal(0.75f, PlayerPrefs.GetFloat("soundVolume", 0f), 3);
		Assert.Equal(0.75f, SoundManager.Instance.SoundLevel, 3);
		string s = Play.Do("click Tutorial", "wait 0.1", "screen");
		// 0.13 is the menu music's shown level once music is set to 0.5.
		Assert.Contains("Menu Music volume 0.13", s);
		Assert.Contains("Click volume 0.75", s);
		Assert.Contains("text Tutorial Off", s);
		Assert.False(MainGame.Instance.ShowTutorial);
	}

	[Fact]
	public void Job10_CreditsScrollAndWrapTheListDragsClamped()
	{
		Play.Start("Start Scene");
		Play.Do("wait 0.1", "click Credits", "wait 1");
		Transform text = Play.Find("Credits Text").transform, list = Play.Find("Credits List").transform;
		// After one second the credits text sits at y = -260.
		Assert.Equal(-260f, text.localPosition.y, 0);
		Play.Do("wait 15");
		// After 15 more seconds it reads below -250 again, having wrapped.
		Assert.True(text.localPosition.y < -250f);
		Play.Do("move 680 100", "down", "drag 0 200 10", "up", "wait 1");
		Assert.True(list.localPosition.y > -200f && list.localPosition.y < 280f);
		Play.Do("move 680 100", "down", "drag 0 500 5", "drag 0 -100 1", "drag 0 500 5", "up", "wait 2");
		// Overshooting drags, even with a step back in between, clamp the list at 280.
		Assert.Equal(280f, list.localPosition.y, 3);
	}

	[Fact]
	public void Job11_WebsiteScoreBoardAdvertsInTurnAndUnlockNotice()
	{
		Play.Start("Start Scene");
		string s = Play.Do("wait 0.1", "click Website", "click Scores", "click More Games", "screen");
		Assert.Contains("OpenURL: https://example.com/", s);
		Assert.Contains("Score service: dashboard opened", s);
		Assert.Contains("Advert Text at (480.0, 370.0): TRY CHAMPIONSHIP MODE", s);
		// A second advert follows once the first is closed, so adverts come in turn.
		Assert.Contains("Advert Text at (480.0, 370.0): PLAY WITH YOUR FRIENDS", Play.Do("click Close Advert", "click More Games", "screen"));
		AchievementManager.Instance.HoleInOne(4);
		// HoleInOne(4) raises the unlock notice, and its close button removes it.
		Assert.Contains("text Hole Unlocked at (480.0, 420.0): NEW HOLE UNLOCKED!", Play.Do("wait 0.1", "screen"));
		Assert.DoesNotContain("Hole Unlocked", Play.Do("click Close Unlock", "screen"));
	}

	[Fact]
	public void Job12_ButtonsHoverPressClickOnlyOnTheSameButtonAndDoubleClick()
	{
		Play.Start("Start Scene");
		Assert.Contains("button Play at (480.0, 470.0) over", Play.Do("wait 0.1", "move 480 470", "move 490 470", "screen"));
		Assert.Contains("button Play at (480.0, 470.0) pressed", Play.Do("down", "screen"));
		string s = Play.Do("move 480 390", "up", "screen");
		Assert.Contains("button Play at (480.0, 470.0) idle", s);
		Assert.Contains("button Options at (480.0, 390.0) over", s);
		// Releasing over another button only moves the hover: no click sound, and the page stays
		// 0.
		Assert.DoesNotContain("Click", s);
		Assert.Equal(0, MainGame.Instance.ActiveMenuPage);
		Assert.Contains("Click", Play.Do("click Play", "screen"));
		Assert.Equal(2, MainGame.Instance.ActiveMenuPage);

		List<InputEvent> seen = new List<InputEvent>();
		Play.Do("move 900 600");
		InputManager.Instance.Attach(seen.Add);
		Play.Do("down", "up", "down", "up", "down", "up", "wait 1", "down", "up");
		Assert.Single(seen, e => e == InputEvent.Mouse_LB_DoubleClick);
		// Events go Down, Up, Down, Up, then DoubleClick at index 4 after the second release; the
		// third quick pair and the pair after the wait add none.
		Assert.Equal(InputEvent.Mouse_LB_DoubleClick, seen[4]);
	}

	[Fact]
	public void Job24_PracticeAndTimeTrialReturnToTheCoursePageKeepingBestTimeAndCrown()
	{
		Play.Start("Start Scene");
		Play.Do("wait 0.1", "click Play", "click Practice", "click Confirm", "move 600 300", "down", "drag -300 0 3", "up", "wait 1", "click Hole 10");
		// A Practice hole in one returns to the course page the hole was picked from.
		HoleInOne("wait 2");
		Assert.Equal("Start Scene", EngineHost.SceneName);
		Assert.Contains("button Hole 10 at (240.0, 470.0)", Play.Do("screen"));

		Play.Do("click Close Unlock", "click Back", "click Time Trial", "click Confirm", "click Hole 10");
		// After a 26-second wait the result is not a gold time, so no gold report appears.
		string s = HoleInOne("wait 26");
		Assert.DoesNotContain("gold_crown_time", s);
		Assert.Contains("sprite Crown 10 cell (240.0, 498.0)", Play.Do("click Close Unlock", "screen"));
		float slow = PlayerPrefs.GetFloat("Hole 10 (Pyramid)_TimeTrial_bestTime", 0f);

		s = Play.Do("click Hole 10") + HoleInOne("wait 2");
		Assert.Contains("reported gold_crown_time", s);
		Assert.True(PlayerPrefs.HasKey("Unlock 6"));
		// The gold time moves the crown sprite to a different cell and sets Unlock 6.
		Assert.Contains("sprite Crown 10 cell (129.0, 498.0)", Play.Do("click Close Unlock", "screen"));
		// The 2-second run beats the 26-second one by more than 20 seconds.
		Assert.True(PlayerPrefs.GetFloat("Hole 10 (Pyramid)_TimeTrial_bestTime", 0f) < slow - 20f);
	}

	[Fact]
	public void Job25_ChampionshipGoesHoleByHoleSavedResumedAndOnToTheNextCourse()
	{
		File.Delete(s_prefs);
		Play.Start("Start Scene");
		EngineHost.SetPrefsFile(s_prefs);
		Play.Do("wait 0.1", "click Play", "click Championship", "click Confirm", "click New Game");
		HoleInOne("wait 2");
		Assert.Equal("Hole 2 (Fortune)", EngineHost.SceneName);
		// The score key is built from course, hole and mode; the save moves on to Hole 2 with a
		// total of 1.
		Assert.Equal(1, PlayerPrefs.GetInt("Japan_Hole 1 (wave)_Championship_score"));
		Assert.Equal("Hole 2 (Fortune)", PlayerPrefs.GetString("championshipHole"));
		Assert.Equal(1, PlayerPrefs.GetInt("championshipTotal0"));

		// the save moved on to Japan's last hole, 25 shots in: par is 29
		PlayerPrefs.SetString("championshipHole", "Hole 9 (Castle)");
		PlayerPrefs.SetInt("championshipTotal0", 25);
		Play.Start("Startup");
		EngineHost.SetPrefsFile(s_prefs);
		// The prefs file is fresh, so Startup asks for a language again before the menu.
		Play.Do("wait 1", "click English", "wait 1", "click Play", "click Championship", "click Confirm", "click Resume", "wait 1");
		Assert.Equal("Hole 9 (Castle)", EngineHost.SceneName);
		// 25 + 1 = 26 shots is below Japan's par of 29.
		Assert.Contains("reported below_par_finish", HoleInOne("wait 2"));
		Assert.Equal("Hole 10 (Pyramid)", EngineHost.SceneName);
		Assert.Equal("Hole 10 (Pyramid)", PlayerPrefs.GetString("championshipHole"));
		// The next course starts its total again at 0.
		Assert.Equal(0, PlayerPrefs.GetInt("championshipTotal0"));
		File.Delete(s_prefs);
	}

	[Fact]
	public void Job26_MultiplayerPlayersTakeEachHoleInTurnNamedOnTheBoard()
	{
		Play.Start("Start Scene");
		Play.Do("wait 0.1", "click Play", "click Multiplayer", "click 2 Players", "click Confirm", "click Arrow Right", "click Confirm", "click New Game");
		Play.Do("wait 1");
		HoleInOne("wait 2");
		Assert.Equal("Hole 1 (wave)", EngineHost.SceneName);
		// After player 1's hole in one the same hole stays loaded for player 2, named on the board
		// with player 2's portrait.
		Assert.Contains("text Player at (480.0, 420.0): PLAYER 2", Play.Do("wait 1", "screen"));
		Assert.NotNull(Play.Find("Pirate Portrait"));
		// While players are still taking a hole, no game is marked saved.
		Assert.Equal(0, PlayerPrefs.GetInt("multiplayerGameSaved"));
		HoleInOne("wait 2");
		Assert.Contains("text Hole Name at (240.0, 610.0): LUCKY PUTT", Play.Do("screen"));
		Assert.Equal(0, MainGame.Instance.m_activePlayer);
		Assert.Equal("Hole 2 (Fortune)", PlayerPrefs.GetString("multiplayerHole"));
		// Once both players finish, play moves to Hole 2 with player 0 first, and player 2's total
		// is 1.
		Assert.Equal(1, PlayerPrefs.GetInt("multiplayerTotal1"));
	}

	[Fact]
	public void Job27_LoadingSceneAndMainGameShowTheLoadingScreenWhileLoading()
	{
		Play.Start("Start Scene");
		string s = Play.Do("wait 0.1", "click Play", "click Practice", "click Confirm", "click Hole 1", "screen");
		// The loading text shows in the old scene first, and the hole appears one frame later.
		Assert.Contains("scene Start Scene", s);
		Assert.Contains("text Loading Screen", s);
		s = Play.Do("wait 0.0333", "screen");
		Assert.Contains("scene Hole 1 (wave)", s);
		Assert.DoesNotContain("Loading Screen", s);

		// the way back to the menu goes through the "Loading" scene
		s = Play.Do("click Ball", "wait 2", "click Pause", "click Quit", "wait 0.0333", "screen");
		Assert.Contains("scene Loading", s);
		Assert.Contains("text Loading Screen", s);
		s = Play.Do("wait 0.0333", "screen");
		Assert.Contains("scene Start Scene", s);
		Assert.Contains("button Hole 1 at", s);
	}

	[Fact]
	public void CourseEndsWithBelowParCheckOnItsOwnParsOnlyInChampionshipAndTheLastCourseEndsTheGame()
	{
		Play.Start("Start Scene");
		Play.Do("wait 0.1");
		MainGame main = MainGame.Instance;
		PlayerPrefs.SetInt("championshipPlayers", 1);
		// Japan (par 29) with 25 + 3; World (par 34) with 29 + 3, not below Japan's par; a two-player game on the Bonus course's last hole, 3 shots of par 5
		string[] holes = { "Hole 9 (Castle)", "Hole 23 (Sumo)", "Hole 24 (Ice)" };
		// -1 marks the case that starts a new game instead of resuming a save.
		int[] totals = { 25, 29, -1 };
		string[] next = { "Hole 10 (Pyramid)", "Hole 22 (Okinawa)", "Loading" };
		for (int i = 0; i < 3; i++)
		{
			main.SetGameMode(i == 2 ? MainGame.GameMode.Multiplayer : MainGame.GameMode.Championship);
			main.m_numberOfPlayers = i == 2 ? 2 : 1;
			PlayerPrefs.SetString("championshipHole", holes[i]);
			PlayerPrefs.SetInt("championshipTotal0", totals[i]);
			if (totals[i] < 0)
			{
				main.StartNewGame(holes[i]);
			}
			else
			{
				main.ResumeLastGame();
			}
			int from = Play.Log.Length;
			// FinishedHole is called once per player; only after the last one does the game move
			// on.
			for (int p = 0; p < main.m_numberOfPlayers; p++)
			{
				Play.Do("wait 1");
				InGame.Instance.Shots = 3;
				main.FinishedHole();
			}
			Play.Do("wait 0.0333");
			Assert.Equal(next[i], EngineHost.SceneName);
			// The key is the mode string in lower case, such as championshipGameSaved;
			// Championship keeps a save and the ended multiplayer game clears it.
			Assert.Equal(i < 2 ? 1 : 0, PlayerPrefs.GetInt(main.GetGameModeString().ToLower() + "GameSaved"));
			Assert.Equal(0, PlayerPrefs.GetInt(main.GetGameModeString().ToLower() + "Total0"));
			// Case 0: 25 + 3 = 28 is below 29; case 1: 29 + 3 = 32 is below World's 34 but not
			// below Japan's 29, so the check uses the course's own pars; case 2 is Multiplayer and
			// gets no check.
			Assert.Equal(i < 2, Play.Log.Substring(from).Contains("reported below_par_finish"));
			// Only case 1 reports the champion result, after a course already finished below par.
			Assert.Equal(i == 1, Play.Log.Substring(from).Contains("reported below_par_champion"));
		}
		// The champion result sets Unlock 5, as the achievement case shows.
		Assert.True(PlayerPrefs.HasKey("Unlock 5"));
	}

	[Fact]
	public void PageContainerKeepsTheNearestPageElseFlicksOnePageClamped()
	{
		Play.Start("Start Scene");
		Play.Do("wait 0.1", "click Play", "click Practice", "click Confirm");
		GUIPageContainer c = Play.Find("Courses").GetComponent<GUIPageContainer>();
		Play.Do("move 600 300", "down", "drag 60 0 2", "up", "wait 1");
		// A quick 60-pixel flick to the right on the first page is clamped at page 0.
		Assert.Equal(0, c.GetActivePage());
		Play.Do("move 900 300", "down", "drag -900 0 10", "wait 0.3", "drag 30 0 1", "up", "wait 1");
		// A long drag held still before release settles on the nearest page, 1.
		Assert.Equal(1, c.GetActivePage());
		Play.Do("move 300 300", "down", "drag 400 0 10", "wait 1", "up", "wait 1");
		// A slow 400-pixel drag held for a second still lies nearest page 1.
		Assert.Equal(1, c.GetActivePage());
		Play.Do("move 600 300", "down", "drag 60 0 2", "up", "wait 1");
		// A quick flick moves one page back, to 0.
		Assert.Equal(0, c.GetActivePage());
		// No exception was logged by any of these drags.
		Assert.DoesNotContain("Exception", Play.Log);
		Assert.Contains("button Hole 1 at (240.0, 470.0)", Play.Do("wait 1", "screen"));
	}

	[Fact]
	public void AchievementRulesReportToBothServicesAndUnlockHolesOnce()
	{
		Play.Start("Start Scene");
		Play.Do("wait 0.1");
		AchievementManager a = AchievementManager.Instance;
		a.HoleInOne(3);
		a.HoleInOne(5);
		a.HoleInOne(6);
		// The unlock notice is closed so later checks start with none showing.
		Play.Do("wait 0.1", "click Close Unlock");
		a.ResetHolesInOne();
		a.HoleInOne(7);
		a.ScoredBelowPar(0);
		a.ScoredBelowPar(0);
		a.ScoredBelowPar(2);
		string s = Play.Log;
		Assert.Equal(4, s.Split("achievement 1001 unlocked").Length - 1);
		Assert.Equal(3, s.Split("achievement 1002 unlocked").Length - 1);
		// Holes 5 and 6 in a row report once; after the reset, hole 7 starts a new run.
		Assert.Equal(1, s.Split("reported two_holes_in_one_in_a_row at 100%").Length - 1);
		Assert.Equal(3, s.Split("achievement 1004 unlocked").Length - 1);
		Assert.DoesNotContain("achievement 1005", s);
		// Below-par results for course 0 twice and course 2 set Unlock 3 and Unlock 4, but not
		// Unlock 5.
		Assert.True(PlayerPrefs.HasKey("Unlock 3") && PlayerPrefs.HasKey("Unlock 4") && !PlayerPrefs.HasKey("Unlock 5"));
		Play.Do("click Close Unlock");
		a.HoleInOne(9);
		// HoleInOne(9) raises no unlock notice.
		Assert.Null(Play.Find("Hole Unlocked"));

		a.ScoredBelowPar(1);
		Assert.Contains("reported below_par_champion at 100%", Play.Log);
		// A below-par result for course 1 sets Unlock 5.
		Assert.True(PlayerPrefs.HasKey("Unlock 5"));
		for (int i = 0; i < 9; i++)
		{
			a.GoldCrownTime(i);
		}
		// Nine gold crowns are counted in prefs, and the nine-hole achievement is unlocked once.
		Assert.Equal(9, PlayerPrefs.GetInt("NumGoldCrowns"));
		Assert.Equal(1, Play.Log.Split("achievement 1007 unlocked").Length - 1);
		Assert.Contains("reported gold_crown_time_on_9_holes at 100%", Play.Log);
	}
}
