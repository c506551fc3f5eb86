// The menu scenes, built in code as the editor would have saved them: "Startup", "ChooseLanguage", "Loading", "Start Scene".
using UnityEngine;

/// <summary>
/// Registers builders for the four menu scenes and holds the hole table that menus and holes both
/// read: Holes gives scene names in hole order, Pars gives one digit per hole, and the course lists
/// pick holes by their 1-based number. StartScene builds the persistent MainGame with its course
/// details, the menu camera, and nine menu pages linked by their buttons. It then switches every
/// page off so the menu tree can open them. The small helpers build a loading screen, a back
/// button, a page or a slider and return what the caller wires.
/// </summary>
public static class MenuScenes
{
	// the hole scenes in hole number order, as InGame names them
	public static readonly string[] Holes = { "Hole 1 (wave)", "Hole 2 (Fortune)", "Hole 3 (Hot Spring)", "Hole 4 (Mt Fuji)", "Hole 5 (Sushi)", "Hole 6 (Ramen)", "Hole 7 (Subway)", "Hole 8 (Buddah)", "Hole 9 (Castle)", "Hole 10 (Pyramid)", "Hole 11 (Mayan)", "Hole 12 (Grand Canyon)", "Hole 13 (Atlantis)", "Hole 14 (Great Wall)", "Hole 15 (Gardens)", "Hole 16 (Windmill)", "Hole 17 (Space)", "Hole 18 (Final Challenge)", "Hole 19 (Bridge)", "Hole 20 (Monkeys)", "Hole 21 (Ninja)", "Hole 22 (Okinawa)", "Hole 23 (Sumo)", "Hole 24 (Ice)" };

	/// <summary>
	/// Hole numbers start at 1; the three lists hold 9, 9 and 6 holes, and together they hold each
	/// of 1 to 24 once, though not always in number order.
	/// </summary>
	static readonly int[][] s_courseHoles = { new int[] { 1, 2, 3, 4, 5, 6, 7, 8, 9 }, new int[] { 10, 11, 12, 13, 14, 15, 16, 18, 23 }, new int[] { 19, 20, 21, 22, 17, 24 } };
	/// <summary>
	/// Course names, in the same order as the lists above.
	/// </summary>
	static readonly string[] s_courseNames = { "Japan", "World", "Bonus" };
	// par of holes 1 to 24
	public const string Pars = "233343434343443534344345";

	public static void Register()
	{
		EngineHost.RegisterScene("Startup", Startup);
		EngineHost.RegisterScene("ChooseLanguage", ChooseLanguage);
		EngineHost.RegisterScene("Loading", Loading);
		EngineHost.RegisterScene("Start Scene", StartScene);
	}

	static void Startup()
	{
		SceneKit.Framework();
		// StartupScene gets a loading screen that starts hidden.
		SceneKit.Obj("Startup", null, Vector3.zero).AddComponent<StartupScene>()._loadingScreen = LoadingScreen(null, false).gameObject;
	}

	static void ChooseLanguage()
	{
		SceneKit.Framework();
		// One hidden loading screen shared by both language buttons.
		GameObject ls = LoadingScreen(null, false).gameObject;
		ChooseLanguageReaction r = SceneKit.Button<ChooseLanguageReaction>("English", null, 0, 60);
		r._language = LanguageCode.EN;
		r._loadingScreen = ls;
		r = SceneKit.Button<ChooseLanguageReaction>("Macedonian", null, 0, -60);
		r._language = LanguageCode.MK;
		r._loadingScreen = ls;
	}

	static void Loading()
	{
		SceneKit.Framework();
		// The Loading scene shows its screen from the start.
		LoadingScreen(null, true);
		SceneKit.Obj("Loader", null, Vector3.zero).AddComponent<LoadScene>();
	}

	static LoadingScreen LoadingScreen(GameObject parent, bool shown)
	{
		// z -40 keeps the loading screen in front of the menus.
		GameObject go = SceneKit.Text("Loading Screen", parent, new Vector3(0, 0, -40), "LOADING");
		go.AddComponent<LocalizedAsset>().m_tag = "LOADING";
		LoadingScreen ls = go.AddComponent<LoadingScreen>();
		ls.m_golfBalls = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			// Three balls at x -40, 0 and 40 below the text.
			ls.m_golfBalls[i] = SceneKit.Text("Loading Ball " + (i + 1), go, new Vector3(i * 40 - 40, -60, 0), "O");
		}
		// Runs after the balls exist, so they take the same on or off state as the screen.
		go.SetActiveRecursively(shown);
		return ls;
	}

	static void Back(GameObject page, MenuPage to)
	{
		// Always placed at the lower left of its page.
		SceneKit.Button<OpenMenuPageReaction>("Back", page, -380, -280).m_pageToOpen = to;
	}

	static MenuPage Page(string name, GameObject root, int id)
	{
		MenuPage p = SceneKit.Obj(name, root, Vector3.zero).AddComponent<MenuPage>();
		p.m_ID = id;
		return p;
	}

	static void StartScene()
	{
		SceneKit.Framework();

		// MainGame, kept across loads, with its own GUI
		GameObject mg = SceneKit.Obj("MainGame", null, Vector3.zero);
		GameCoursesDetails cd = mg.AddComponent<GameCoursesDetails>();
		cd.m_courseDetails = new GameCoursesDetails.CourseDetails[3];
		for (int c = 0; c < 3; c++)
		{
			GameCoursesDetails.CourseDetails course = new GameCoursesDetails.CourseDetails();
			course.m_name = s_courseNames[c];
			course.m_holes = new GameCoursesDetails.HoleDetails[s_courseHoles[c].Length];
			for (int h = 0; h < course.m_holes.Length; h++)
			{
				int n = s_courseHoles[c][h];
				GameCoursesDetails.HoleDetails hole = new GameCoursesDetails.HoleDetails();
				hole.m_sceneName = Holes[n - 1];
				// Hole 1 reads '2' from Pars, so par 2 and a three-crown time of 16 seconds, 8
				// seconds per par stroke.
				hole.m_par = Pars[n - 1] - '0';
				hole.m_3CrownTime = hole.m_par * 8.0f;
				course.m_holes[h] = hole;
			}
			cd.m_courseDetails[c] = course;
		}
		mg.AddComponent<AchievementManager>();
		MainGame main = mg.AddComponent<MainGame>();
		GameObject mgRoot = SceneKit.Obj("MainGame GUI Root", mg, new Vector3(0, 0, -50));
		main.m_loadingScreen = LoadingScreen(mgRoot, false);
		GameObject unlock = SceneKit.Text("Hole Unlocked", mgRoot, new Vector3(0, 100, 0), "NEW HOLE UNLOCKED!");
		main.m_holeUnlockUI = unlock.AddComponent<HoleUnlockUI>();
		Animation anim = unlock.AddComponent<Animation>();
		anim.clip = SceneKit.Clip("Unlock", 1.0f);
		main.m_holeUnlockUI._unlockAnim = anim;
		SceneKit.Button<ToggleObjectReaction>("Close Unlock", unlock, 0, -80).m_targetObject = unlock;
		// Built first and then switched off, children included, until MainGame shows a part of it.
		mgRoot.SetActiveRecursively(false);

		GameObject cam = SceneKit.Obj("Menu Camera", null, new Vector3(0, 2, -10));
		cam.AddComponent<Camera>();
		// The MainCamera tag lets Camera.mainCamera find this camera.
		cam.tag = "MainCamera";
		cam.AddComponent<RotateCameraY>();
		cam.AddComponent<PlayMusicScript>().m_musicClip = SceneKit.Sound("Menu Music", 60);

		GameObject root = SceneKit.Obj("GUI Root", null, Vector3.zero);
		root.AddComponent<GUIRoot>();
		MenuTree tree = SceneKit.Obj("Menu Tree", null, Vector3.zero).AddComponent<MenuTree>();
		MenuPage main0 = Page("Main Page", root, 0), langs = Page("Language Page", root, 1), types = Page("Game Type Page", root, 2), players = Page("Players Page", root, 3);
		MenuPage avatar = Page("Avatar Page", root, 4), play = Page("Play Page", root, 5), holes = Page("Hole Select Page", root, 6), options = Page("Options Page", root, 7), credits = Page("Credits Page", root, 8);
		tree.m_root = main0;
		// The array is in ID order, so each page sits at the index equal to its m_ID.
		tree.m_pages = new MenuPage[] { main0, langs, types, players, avatar, play, holes, options, credits };

		// main page
		GameObject p = main0.gameObject;
		SceneKit.Button<OpenMenuPageReaction>("Play", p, 0, 150).m_pageToOpen = types;
		SceneKit.Button<OpenMenuPageReaction>("Options", p, 0, 70).m_pageToOpen = options;
		SceneKit.Button<OpenMenuPageReaction>("Credits", p, 0, -10).m_pageToOpen = credits;
		SceneKit.Button<OpenMenuPageReaction>("Language", p, 0, -90).m_pageToOpen = langs;
		SceneKit.Button<OFReaction>("Scores", p, -300, -250).m_messageToSend = "LaunchDashboard";
		SceneKit.Button<OpenWebsiteReaction>("Website", p, 0, -250).m_URL = "https://example.com/";
		// the popup's own object stays on to take Show; its panel is what shows
		AdvertisingPopup popup = SceneKit.Obj("Advert", root, new Vector3(0, 0, -20)).AddComponent<AdvertisingPopup>();
		GameObject advert = SceneKit.Obj("Advert Panel", popup.gameObject, Vector3.zero);
		popup.m_advertText = SceneKit.Text("Advert Text", advert, new Vector3(0, 50, 0), "").GetComponent<SpriteText>();
		SceneKit.Button<ToggleObjectReaction>("Close Advert", advert, 0, -100).m_targetObject = advert;
		// The panel starts hidden; Show on the popup, sent by More Games, brings it up.
		advert.SetActiveRecursively(false);
		SendMessageGUIReaction show = SceneKit.Button<SendMessageGUIReaction>("More Games", p, 300, -250);
		show.m_targetScript = popup;
		show.m_messageToSend = "Show";

		// languages
		p = langs.gameObject;
		ChooseLanguageFromMainReaction l = SceneKit.Button<ChooseLanguageFromMainReaction>("English", p, 0, 60);
		l._language = LanguageCode.EN;
		l.m_pageToOpen = main0;
		l = SceneKit.Button<ChooseLanguageFromMainReaction>("Macedonian", p, 0, -60);
		l._language = LanguageCode.MK;
		l.m_pageToOpen = main0;
		Back(p, main0);

		// game type, then players for multiplayer
		p = types.gameObject;
		string[] modes = { "Practice", "Championship", "Time Trial", "Multiplayer" };
		for (int i = 0; i < 4; i++)
		{
			GameTypeSelection g = SceneKit.Button<GameTypeSelection>(modes[i], p, 0, 180 - i * 80);
			// Mode i is the i-th MainGame.GameMode; the button label order must match it.
			g.m_gameMode = (MainGame.GameMode)i;
			// Multiplayer, index 3, goes to the player count first; the other modes go straight to
			// the avatars.
			g.m_pageToOpen = i == 3 ? players : avatar;
		}
		Back(p, main0);
		p = players.gameObject;
		for (int i = 2; i <= 4; i++)
		{
			// Buttons for 2, 3 and 4 players at y 100, 20 and -60.
			SetNumberOfPlayersReaction n = SceneKit.Button<SetNumberOfPlayersReaction>(i + " Players", p, 0, 260 - i * 80);
			n.m_numberOfPlayers = i;
			n.m_pageToOpen = avatar;
		}
		Back(p, types);

		// avatar carousel
		p = avatar.gameObject;
		GameObject carousel = SceneKit.Obj("Carousel", p, new Vector3(0, 0, 200));
		AvatarSelect sel = carousel.AddComponent<AvatarSelect>();
		sel.m_avatarAnimationTrees = new AnimationTree[4];
		sel.m_avatarLockIcons = new GameObject[4];
		GameObject[] numbers = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			Quaternion q = Quaternion.Euler(0, -90 * i, 0);
			// Avatars are 90 degrees apart on a ring of radius 100: 0 at (0, 0, -100), 1 at (100,
			// 0, 0), 2 at (0, 0, 100), 3 at (-100, 0, 0).
			GameObject av = SceneKit.Obj(((MainGame.Avatar)i).ToString(), carousel, q * new Vector3(0, 0, -100));
			sel.m_avatarAnimationTrees[i] = av.AddComponent<AnimationTree>();
			sel.m_avatarLockIcons[i] = SceneKit.Text("Avatar Lock " + (i + 1), av, new Vector3(0, 80, 0), "TAKEN");
			// The player numbers all share one spot.
			numbers[i] = SceneKit.Text("Player " + (i + 1), p, new Vector3(0, 200, 0), "" + (i + 1));
		}
		p.AddComponent<AvatarSelectSwipeControl>()._avatarSelect = sel;
		SendMessageGUIReaction s = SceneKit.Button<SendMessageGUIReaction>("Arrow Left", p, -350, 0);
		s.m_targetScript = sel;
		s.m_messageToSend = "RotateLeft";
		s = SceneKit.Button<SendMessageGUIReaction>("Arrow Right", p, 350, 0);
		s.m_targetScript = sel;
		s.m_messageToSend = "RotateRight";
		AvatarSelectionPageOpen confirm = SceneKit.Button<AvatarSelectionPageOpen>("Confirm", p, 0, -250);
		confirm.m_avatarCarousel = sel;
		confirm.m_practicePage = holes;
		confirm.m_championshipPage = play;
		confirm.m_timeTrialPage = holes;
		// Practice and time trial go to hole select; championship and multiplayer go to the
		// new-or-resume page.
		confirm.m_multiplayerPage = play;
		confirm.m_playerNumbers = numbers;
		GameObject title = SceneKit.Text("Title", p, new Vector3(0, 260, 0), "CHOOSE YOUR PLAYER");
		GameObject mpTitle = SceneKit.Text("Multiplayer Title", p, new Vector3(0, 260, 0), "PLAYER");
		Back(p, types);
		// the page's own switches sit on its last child, so they run after the page's objects are switched on
		AvatarPageController apc = SceneKit.Obj("Avatar Setup", p, Vector3.zero).AddComponent<AvatarPageController>();
		apc.m_carousel = sel;
		apc.m_title = title;
		apc.m_multiplayerTitle = mpTitle;
		apc.m_playerNumbers = numbers;

		// new game or resume
		p = play.gameObject;
		LevelSelectReaction newGame = SceneKit.Button<LevelSelectReaction>("New Game", p, 0, 60);
		// New Game always starts at hole 1.
		newGame.m_sceneName = Holes[0];
		newGame.m_isFromHoleSelect = false;
		GameObject resume = SceneKit.Button<ResumeGameReaction>("Resume", p, 0, -60).gameObject;
		Back(p, avatar);
		PlayPage pp = SceneKit.Obj("Play Setup", p, Vector3.zero).AddComponent<PlayPage>();
		pp.m_newButton = newGame.gameObject;
		pp.m_resumeButton = resume;

		// hole select: a page per course, the hole buttons three levels under the container
		p = holes.gameObject;
		// Parented to the GUI root, not a page, so the final page shutdown leaves it alone; it is
		// hidden here instead.
		GameObject hint = SceneKit.Text("Unlock Hint", root, new Vector3(0, 0, -20), "");
		SceneKit.Button<ToggleObjectReaction>("Close Hint", hint, 0, -100).m_targetObject = hint;
		hint.SetActiveRecursively(false);
		GUIPageContainer container = SceneKit.Obj("Courses", p, Vector3.zero).AddComponent<GUIPageContainer>();
		p.AddComponent<StartSceneSetup>().m_selectionGUIContainer = container;
		container.m_pages = new GUIPage[3];
		for (int c = 0; c < 3; c++)
		{
			// Course pages lie 960 apart in x, one screen width each, behind their hole buttons.
			GameObject page = SceneKit.GuiBox(s_courseNames[c], container.gameObject, new Vector3(c * 960, 0, 10), 960, 640);
			GUIPage gp = page.AddComponent<GUIPage>();
			gp.m_parent = container;
			container.m_pages[c] = gp;
			GameObject group = SceneKit.Obj("Holes " + (c + 1), page, new Vector3(0, 0, -10));
			int count = s_courseHoles[c].Length;
			// the last course's page also holds the trivia room
			for (int h = 0; h < count + c / 2; h++)
			{
				bool trivia = h == count;
				string name = trivia ? "Trivia Room" : "Hole " + s_courseHoles[c][h];
				// Three per row at x -240, 0 and 240, rows at y 150, 20 and -110; the trivia room
				// at slot 6 lands at (-240, -110).
				LevelSelectReaction lsr = SceneKit.Button<LevelSelectReaction>(name, group, (h % 3) * 240 - 240, 150 - (h / 3) * 130);
				// The button is labelled by hole number but loads the scene named in Holes.
				lsr.m_sceneName = trivia ? name : Holes[s_courseHoles[c][h] - 1];
				lsr.GetComponent<GUIButton>().m_parent = gp;
				if (trivia)
				{
					continue;
				}
				GameObject crown = SceneKit.Obj("Crown " + s_courseHoles[c][h], lsr.gameObject, new Vector3(70, 20, -1));
				crown.layer = LayerMask.NameToLayer("GUI");
				crown.AddComponent<Sprite>();
				crown.AddComponent<ShowTimeTrialCrown>().m_level = lsr;
				// Only the third course's holes get a lock.
				if (c == 2)
				{
					GameObject lk = SceneKit.GuiBox("Lock " + s_courseHoles[c][h], lsr.gameObject, new Vector3(0, 0, -2), 200, 60);
					ToggleHoleUnlock thu = lk.AddComponent<ToggleHoleUnlock>();
					thu.m_targetObject = hint;
					thu.m_text = hint.GetComponent<SpriteText>();
					// The tag counts by place on the page, not hole number: hole 19 gets UNLOCK_1
					// and hole 17, fifth on the page, gets UNLOCK_5.
					thu.m_tag = "UNLOCK_" + (h + 1);
					GUIButton b = lk.AddComponent<GUIButton>();
					b.m_reaction = thu;
					b.m_parent = gp;
					HoleLock hl = lk.AddComponent<HoleLock>();
					hl._holeReaction = lsr;
					hl._root = lk;
				}
			}
		}
		Back(p, types);

		// options
		p = options.gameObject;
		OptionsPage op = p.AddComponent<OptionsPage>();
		// Music and sound sliders sit at y 150 and 30, above the tutorial toggle.
		op.m_musicSlider = Slider("Music", p, 150);
		op.m_soundSlider = Slider("Sound", p, 30);
		SendMessageGUIReaction tut = SceneKit.Button<SendMessageGUIReaction>("Tutorial", p, -100, -90);
		tut.m_targetScript = op;
		tut.m_messageToSend = "ToggleShowTutorial";
		GUIToggleButton tick = SceneKit.Obj("Tutorial Tick", p, new Vector3(150, -90, 0)).AddComponent<GUIToggleButton>();
		tick.m_tickedButton = SceneKit.Text("Tutorial On", tick.gameObject, Vector3.zero, "ON");
		tick.m_untickedButton = SceneKit.Text("Tutorial Off", tick.gameObject, Vector3.zero, "OFF");
		op.m_showTutorialToggle = tick;
		Back(p, main0);

		// credits
		p = credits.gameObject;
		CreditsScroller cs = SceneKit.Text("Credits Text", p, new Vector3(-250, -300, 0), "CREDITS").AddComponent<CreditsScroller>();
		cs.m_scrollVelocity = new Vector3(0, 40, 0);
		cs.m_endPosition = new Vector3(0, 300, 0);
		GameObject list = SceneKit.GuiBox("Credits List", p, new Vector3(200, -280, 0), 300, 1200);
		list.AddComponent<SpriteText>().Text = "THANK YOU FOR PLAYING";
		list.AddComponent<DragGUIControl>()._scrollDistanceOffset = 640;
		SceneKit.Obj("Logo Cube", p, new Vector3(-250, 200, 0)).AddComponent<CubeRotator>();
		Back(p, main0);
		// the pages wait switched off until the menu tree opens one
		foreach (MenuPage page in tree.m_pages)
		{
			page.gameObject.SetActiveRecursively(false);
		}
	}

	static GUISlider Slider(string name, GameObject page, float y)
	{
		GameObject bar = SceneKit.GuiBox(name, page, new Vector3(0, y, 0), 400, 40);
		GUISlider sl = bar.AddComponent<GUISlider>();
		// The end points sit at the bar's edges, ±200 of its 400 width, and the knob at z -1 lies
		// in front of the bar.
		sl.m_minTransform = SceneKit.Obj(name + " Min", bar, new Vector3(-200, 0, -1)).transform;
		sl.m_maxTransform = SceneKit.Obj(name + " Max", bar, new Vector3(200, 0, -1)).transform;
		GameObject knob = SceneKit.GuiBox(name + " Knob", bar, new Vector3(0, 0, -1), 40, 60);
		sl.m_sliderButton = knob.AddComponent<GUIButton>();
		sl.m_sliderButton.m_parent = sl;
		return sl;
	}
}
