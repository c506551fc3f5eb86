// The hole scenes, built in code as the editor would have saved them: the 24 holes and "Trivia Room", one layout for all.
using UnityEngine;

/// <summary>
/// Registers a builder for each hole scene named in MenuScenes.Holes and for the trivia room, and
/// each builder lays out the same course, ball, putter, camera, GUI and game objects, then wires
/// their fields to one another. Register must run before the host is asked for any of these scenes.
/// The scene name only decides the par and whether the trivia pieces are added on top. Prefabs
/// makes the player and guide-dot prefabs the first time a hole is built, and later builds find
/// them through Resources. The helpers below each create one kind of object under a parent and
/// return the component the caller wires.
/// </summary>
public static class HoleScenes
{
	public static void Register()
	{
		foreach (string hole in MenuScenes.Holes)
		{
			// A fresh local for each pass, so each delegate builds its own scene name rather than
			// whichever name the loop ended on.
			string scene = hole;
			EngineHost.RegisterScene(scene, delegate { Build(scene); });
		}
		// The trivia room is not in Holes, so it is registered by its own name.
		EngineHost.RegisterScene("Trivia Room", delegate { Build("Trivia Room"); });
	}

	// The green runs from z -3 to 9 between walls at x -6 and 6; the tee is at z 0 and the hole at z 4, so a
	// straight putt (InGame turns the first aim up to 12.5 degrees off) stays within |x| < 0.5 + z / 4.5. The
	// other pieces lie outside that.
	static void Build(string scene)
	{
		SceneKit.Framework();
		// Must come before the pointer setup further down, which loads the guide dot from
		// Resources.
		Prefabs();
		// The same wall material goes on all four walls and on the ball's wall-sound link.
		PhysicMaterial wallMaterial = new PhysicMaterial(), water = new PhysicMaterial();
		wallMaterial.name = "Wall";
		wallMaterial.bounciness = 0.6f;
		water.name = "Water";
		GameObject sounds = SceneKit.Obj("Sounds", null, Vector3.zero);

		// the course
		GameObject world = SceneKit.Obj("Course", null, Vector3.zero);
		// Top face at y 0, spanning x -6 to 6 and z -3 to 9; the ball and tees sit at y 0.105,
		// just above it with their 0.1 radius.
		Collider green = Box("Green", world, new Vector3(0, -0.05f, 3), new Vector3(12, 0.1f, 12), "Ground", false);
		// Inner faces at x ±6 (centre 6.1, half-width 0.1); the end walls are 12.4 long so they
		// cover the corners.
		Box("Wall Left", world, new Vector3(-6.1f, 0.15f, 3), new Vector3(0.2f, 0.4f, 12.4f), "Wall", false).sharedMaterial = wallMaterial;
		Box("Wall Right", world, new Vector3(6.1f, 0.15f, 3), new Vector3(0.2f, 0.4f, 12.4f), "Wall", false).sharedMaterial = wallMaterial;
		Box("Wall Front", world, new Vector3(0, 0.15f, -3.1f), new Vector3(12.4f, 0.4f, 0.2f), "Wall", false).sharedMaterial = wallMaterial;
		Box("Wall Back", world, new Vector3(0, 0.15f, 9.1f), new Vector3(12.4f, 0.4f, 0.2f), "Wall", false).sharedMaterial = wallMaterial;
		Course course = world.AddComponent<Course>();
		course.m_ballPositions = new Transform[] { SceneKit.Obj("Tee Left", world, new Vector3(-0.5f, 0.105f, 0)).transform, SceneKit.Obj("Tee Right", world, new Vector3(0.5f, 0.105f, 0)).transform };
		// A trigger spanning x -1.3 to 1.3 and z 3.5 to 4.5; at its front edge the straight-putt
		// bound is 0.5 + 3.5 / 4.5 ≈ 1.28, inside its half-width, so such a putt enters it.
		course.m_holeCatcher = Box("Hole", world, new Vector3(0, 0.05f, 4), new Vector3(2.6f, 0.2f, 1), null, true).transform;
		course.m_holeCatcher.gameObject.AddComponent<HoleScript>();
		// Cup goes on the same trigger so the ball is held in place while HoleScript handles the
		// sinking.
		course.m_holeCatcher.gameObject.AddComponent<Cup>();
		// -1 for the trivia room, whose par is then left at the Course default.
		int number = System.Array.IndexOf(MenuScenes.Holes, scene);
		if (number >= 0)
		{
			// A digit minus '0' gives its value: hole 1's '2' becomes par 2.
			course.m_par = MenuScenes.Pars[number] - '0';
		}
		course.m_aerialCameraPosition = SceneKit.Obj("Aerial View", world, new Vector3(0, 6, -2)).transform;
		course.m_music = SceneKit.Sound("Course Music", 60);
		course.m_flyOverAnimation = SceneKit.Clip("Fly Over", 4);
		// the flag's parent is small, so it rises only when the ball comes within 7 of its units
		GameObject pole = SceneKit.Obj("Flag Pole", world, new Vector3(0, 0, 4));
		pole.transform.localScale = new Vector3(0.25f, 0.25f, 0.25f);
		pole.AddComponent<FadeChecker>();
		// Two of the pole's units up, so 0.5 above the green in world space.
		SceneKit.Obj("Flag", pole, new Vector3(0, 2, 0)).AddComponent<FlagController>();
		// scenery between the tee camera and the ball, above the ball's path
		Collider arch = Box("Arch", world, new Vector3(0, 0.8f, -1.25f), new Vector3(1.5f, 0.6f, 0.2f), null, false);
		arch.gameObject.AddComponent<MeshRenderer>();
		arch.gameObject.AddComponent<FadeIfBlockingBall>().m_alphaShader = Shader.Find("Transparent/Diffuse");

		// the ball
		GameObject ball = SceneKit.Obj("Ball", null, new Vector3(0, 0.105f, 0));
		ball.tag = "Ball";
		ball.layer = LayerMask.NameToLayer("Ball");
		ball.AddComponent<SphereCollider>().radius = 0.1f;
		// Drag slows a rolling ball so putts come to rest on the green.
		ball.AddComponent<Rigidbody>().drag = 1.5f;
		ball.AddComponent<DontGoThroughThings>();
		AudioSource roll = ball.AddComponent<AudioSource>();
		roll.clip = SceneKit.Sound("Ball Roll", 1);
		roll.loop = true;
		// The rolling loop starts silent.
		roll.volume = 0;
		GameObject trail = SceneKit.Obj("Ball Trail", ball, Vector3.zero);
		trail.AddComponent<ParticleEmitter>();
		trail.AddComponent<BallTrail>();
		GameObject splash = SceneKit.Obj("Splash", null, Vector3.zero);
		// Emits nothing until told to, so the splash only shows when the ball hits water.
		splash.AddComponent<ParticleEmitter>().emit = false;
		BallController bc = ball.AddComponent<BallController>();
		bc.m_trailObject = trail;
		// Each bank gets its clips under the shared Sounds object; a bank may hold several clips,
		// as the wall bank does.
		bc.m_hitSoundBank = Bank(sounds, "Putt Sounds", "Putt");
		bc.m_ColliderBankLinks = new ColliderBankLink[] { new ColliderBankLink() };
		bc.m_ColliderBankLinks[0].m_bank = Bank(sounds, "Wall Sounds", "Wall Hit 1", "Wall Hit 2");
		bc.m_ColliderBankLinks[0].m_physicMaterial = wallMaterial;
		bc.m_waterMaterial = water;
		bc.m_waterSplash = splash.AddComponent<Splash>();
		Light sun = SceneKit.Obj("Sun", null, new Vector3(0, 10, 0)).AddComponent<Light>();
		// Tilted 80 degrees, so light falls nearly straight down and the blob shadow lies almost
		// under the ball.
		sun.transform.rotation = Quaternion.Euler(80, 0, 0);
		GameObject shadow = SceneKit.Obj("Ball Shadow", null, Vector3.zero);
		BallBlobShadow blob = shadow.AddComponent<BallBlobShadow>();
		blob.m_ball = ball;
		blob.m_directionalLight = sun;
		blob.m_shadowRenderer = shadow.AddComponent<MeshRenderer>();

		// the putter assembly: the player is put in by InGame, the guide dots and the aiming ring
		GameObject putter = SceneKit.Obj("Putter", null, ball.transform.position);
		PutterAssemblyController pac = putter.AddComponent<PutterAssemblyController>();
		pac.m_swishBank = Bank(sounds, "Swish Sounds", "Swish");
		bc.m_putterAssem = pac;
		GameObject guide = SceneKit.Obj("Guide", putter, Vector3.zero);
		Pointer pointer = guide.AddComponent<Pointer>();
		pointer.m_childDummy = SceneKit.Obj("Guide Dots", guide, Vector3.zero);
		pointer.m_dotPrefab = (GameObject)Resources.Load("Guide Dot");
		// Three units ahead of the guide; the unparented marker chases it at speed 5 rather than
		// turning with the guide, and the arrow faces the marker.
		GameObject aimPoint = SceneKit.Obj("Aim Point", guide, new Vector3(0, 0, 3));
		SetPositionFromObject marker = SceneKit.Obj("Aim Marker", null, aimPoint.transform.position).AddComponent<SetPositionFromObject>();
		marker.m_targetObject = aimPoint;
		marker.m_moveSpeed = 5;
		RotateToFaceTransform arrow = SceneKit.Obj("Aim Arrow", putter, new Vector3(0, 0.3f, 0)).AddComponent<RotateToFaceTransform>();
		arrow.m_targetTransform = marker.transform;
		arrow.m_contrainX = true;
		// A flat trigger around the ball that the player pulls from; ShotStrengthControl measures
		// touches against the green's collider.
		Collider ring = Box("Aiming Ring", putter, Vector3.zero, new Vector3(0.8f, 0.1f, 0.8f), null, true);
		ShotStrengthControl ssc = ring.gameObject.AddComponent<ShotStrengthControl>();
		ssc.m_ball = bc;
		ssc.m_putterAssembly = pac;
		ssc.m_touchPlane = green;
		ssc.m_ringTransform = SceneKit.Obj("Ring", ring.gameObject, Vector3.zero).transform;
		ssc.m_pointerTransform = guide.transform;
		ssc.m_pointer = pointer;
		// a full pull hits about as hard as a full flick of the power ball
		ssc.m_maxPutterForce = 10;

		// the camera: an anchor that follows the ball, the turning rig and the camera behind it
		GameObject anchor = SceneKit.Obj("Camera Anchor", null, ball.transform.position);
		SetPositionFromBall follow = anchor.AddComponent<SetPositionFromBall>();
		follow.m_targetObject = ball;
		follow.m_moveSpeed = 3;
		GameObject rig = SceneKit.Obj("Camera Rig", anchor, Vector3.zero);
		rig.AddComponent<Animation>();
		CameraController cc = rig.AddComponent<CameraController>();
		cc.m_putterAssem = pac;
		cc.m_anchor = follow;
		GameObject cam = SceneKit.Obj("Main Camera", rig, new Vector3(0, 1.2f, -2.5f));
		cam.tag = "MainCamera";
		// Pitched 25 degrees, close to atan(1.2 / 2.5) ≈ 25.6, so the ball at the anchor sits near
		// the centre of the view.
		cam.transform.localRotation = Quaternion.Euler(25, 0, 0);
		// The MainCamera tag lets Camera.mainCamera find this camera.
		cam.AddComponent<Camera>();

		// the GUI
		GameObject gui = SceneKit.Obj("In Game GUI", null, Vector3.zero);
		InGameGUI igg = gui.AddComponent<InGameGUI>();
		GameObject hudRoot = SceneKit.Obj("HUD", gui, Vector3.zero);
		HUD hud = hudRoot.AddComponent<HUD>();
		hud.m_holeNameText = Label("Hole Name", hudRoot, -240, 290, "");
		hud.m_parText = Label("Par", hudRoot, 300, 290, "");
		hud.m_shotText = Label("Shots", hudRoot, 300, 250, "");
		// the tutorial lies outside the HUD: InGame shows and hides it on its own
		hud.m_tutorialRoot = SceneKit.Obj("Tutorial", gui, new Vector3(0, -200, 0));
		hud.m_tutorialText = Label("Tutorial Text", hud.m_tutorialRoot, 0, 0, "");
		GameObject badge = SceneKit.Obj("Hole Badge", hudRoot, new Vector3(-420, 120, 0));
		badge.AddComponent<UpdateSprite>().m_sprite = badge.AddComponent<Sprite>();
		GameObject time = SceneKit.Obj("Time", hudRoot, new Vector3(0, 290, 0));
		// Four faces, one per MainGame.Avatar value, all at the same spot.
		GameObject[] faces = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			faces[i] = SceneKit.Obj(((MainGame.Avatar)i) + " Face", hudRoot, new Vector3(-330, 280, 0));
		}
		igg.m_winText = SceneKit.Text("Win Text", gui, new Vector3(0, 100, 0), "");
		Animation board = igg.m_winText.AddComponent<Animation>();
		board.AddClip(SceneKit.Clip("UI Text Board Enter", 0.5f), "UI Text Board Enter");
		board.AddClip(SceneKit.Clip("UI Text Board Exit", 0.5f), "UI Text Board Exit");
		igg.m_OOBText = SceneKit.Text("Out Of Bounds", gui, new Vector3(0, 50, 0), "OUT OF BOUNDS");
		GUISlider slider = SceneKit.Obj("Tee Slider", gui, new Vector3(0, -270, 0)).AddComponent<GUISlider>();
		// Half way between the end points at x -100 and 100, so the knob starts centred.
		slider.m_value = 0.5f;
		slider.m_minTransform = SceneKit.Obj("Tee Slider Left", slider.gameObject, new Vector3(-100, 0, 0)).transform;
		slider.m_maxTransform = SceneKit.Obj("Tee Slider Right", slider.gameObject, new Vector3(100, 0, 0)).transform;
		slider.m_sliderButton = SceneKit.GuiBox("Tee Slider Knob", slider.gameObject, Vector3.zero, 40, 40).AddComponent<GUIButton>();
		slider.m_sliderButton.m_parent = slider;
		igg.m_ballAdjustmentSlider = slider;
		igg.m_shotControl = SceneKit.Obj("Shot Control", gui, Vector3.zero);
		PutterPowerControl power = SceneKit.GuiBox("Power Control", igg.m_shotControl, new Vector3(400, 240, 0), 100, 100).AddComponent<PutterPowerControl>();
		power.m_ballControl = SceneKit.GuiBox("Power Ball", power.gameObject, Vector3.zero, 60, 60);
		power.m_putterAssem = pac;
		// the older putter control, left switched off: with the power control it would putt twice
		PutterController old = SceneKit.Obj("Old Putter", putter, Vector3.zero).AddComponent<PutterController>();
		old.m_powerControl = power;
		old.m_ball = bc;
		old.m_pointer = guide;
		// Switched off here; the power control handles the putt.
		old.enabled = false;

		// the pause menu and its replay-tee-shot dialog, in front of the HUD
		GameObject menu = SceneKit.Obj("Pause Menu", gui, new Vector3(0, 0, -10));
		// Restart and Replay Tee Shot share the object the menu hides in championship and multiplayer
		GameObject restarts = SceneKit.Obj("Restart Buttons", menu, Vector3.zero);
		menu.AddComponent<InGameMenuRoot>().m_restartButton = restarts;
		SceneKit.Button<ResetButtonScript>("Restart", restarts, 0, 40);
		GameObject dialog = SceneKit.Obj("Replay Dialog", gui, new Vector3(0, 0, -20));
		// StartObjectAsInactive keeps the dialog hidden until Replay Tee Shot toggles it.
		dialog.AddComponent<StartObjectAsInactive>();
		ReplayTeeShotGUIReaction replay = dialog.AddComponent<ReplayTeeShotGUIReaction>();
		replay.m_targetObject = dialog;
		// Both answers report to the same reaction, which tells them apart by its yes and no
		// fields.
		replay.m_yesButton = Button("Yes", dialog, -120, -200, replay);
		replay.m_noButton = Button("No", dialog, 120, -200, replay);
		SceneKit.Button<InGameMenuToggle>("Resume", menu, 0, 120).m_inGameMenu = menu;
		SceneKit.Button<ToggleObjectReaction>("Replay Tee Shot", restarts, 0, -40).m_targetObject = dialog;
		SceneKit.Button<QuitLevelReaction>("Quit", menu, 0, -120);
		InGameMenuToggle pause = SceneKit.Button<InGameMenuToggle>("Pause", gui, -420, 280);
		pause.m_inGameMenu = menu;
		// Kept as an object so InGame can show or hide the camera button.
		GameObject cameraButton = SceneKit.Button<ToggleCameraReaction>("Camera", gui, -420, 200).gameObject;

		// the multiplayer turn board
		GameObject turn = SceneKit.Obj("Turn Board", gui, new Vector3(0, 0, -30));
		MultiplayerTurnBoard mtb = turn.AddComponent<MultiplayerTurnBoard>();
		mtb.m_playerText = Label("Player", turn, 0, 100, "");
		mtb.m_faces = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			mtb.m_faces[i] = SceneKit.Obj(((MainGame.Avatar)i) + " Portrait", turn, Vector3.zero);
		}
		SceneKit.Button<ToggleObjectReaction>("Go", turn, 0, -150).m_targetObject = turn;

		// course pieces, each off the straight line
		Collider pool = Box("Water", world, new Vector3(-3, 0.05f, 3), new Vector3(2.5f, 0.2f, 2.5f), null, true);
		pool.sharedMaterial = water;
		pool.gameObject.AddComponent<OutOfBoundsCollider>();
		// Spans x 1.8 to 3.8 and z 2 to 4, also clear of a straight putt on the right side.
		Teleporter teleporter = Box("Teleporter", world, new Vector3(2.8f, 0.05f, 3), new Vector3(2, 0.2f, 2), null, true).gameObject.AddComponent<Teleporter>();
		teleporter.m_destination = SceneKit.Obj("Teleporter Exit", world, new Vector3(-1.5f, 0.105f, 6)).transform;
		// Spans x -5.5 to -3.5 and z -1 to 1, pushing anything in it toward the back wall.
		Box("Wind", world, new Vector3(-4.5f, 0.05f, 0), new Vector3(2, 0.2f, 2), null, true).gameObject.AddComponent<ForceGenerator>().m_force = new Vector3(0, 0, 3);
		// the pull is toward a point past the zone, so the ball is drawn through it and leaves
		DirectedForceGenerator magnet = Box("Magnet", world, new Vector3(4.5f, 0.05f, 0), new Vector3(2, 0.2f, 2), null, true).gameObject.AddComponent<DirectedForceGenerator>();
		magnet.m_targetTransform = SceneKit.Obj("Magnet Pull", world, new Vector3(4.5f, 0.105f, 3)).transform;
		// Spans x -4 to -2 and z -2.8 to -1.2, behind the tee, with the bell matching it on the
		// right.
		TrapDoorSensor trap = Box("Trap Door", world, new Vector3(-3, 0.05f, -2), new Vector3(2, 0.2f, 1.6f), null, true).gameObject.AddComponent<TrapDoorSensor>();
		trap.m_trapDoorAnimation = Animated(SceneKit.Obj("Trap Door Lid", world, new Vector3(-3, 0, -2)), "Take 001", 1);
		PlaySoundOnTrigger bell = Box("Bell", world, new Vector3(3, 0.05f, -2), new Vector3(2, 0.2f, 1.6f), null, true).gameObject.AddComponent<PlaySoundOnTrigger>();
		bell.m_sound = SceneKit.Sound("Bell", 1);
		// The bell is given the ball's collider as the one it expects.
		bell.m_expectedCollider = ball.collider;
		PatternedAnimationTrigger gong = SceneKit.Obj("Gong", null, new Vector3(-5, 1, 10)).AddComponent<PatternedAnimationTrigger>();
		gong.m_animation = Animated(gong.gameObject, "Gong Swing", 1);
		gong.m_animation.AddClip(SceneKit.Clip("Gong Rest", 1), "Gong Rest");
		// Two steps: Gong Swing with its sound after a delay of 3, then Gong Rest after a delay of
		// 2.
		gong.m_sequence = new PatternedAnimationTrigger.AnimationDelayPair[] { new PatternedAnimationTrigger.AnimationDelayPair(), new PatternedAnimationTrigger.AnimationDelayPair() };
		gong.m_sequence[0].m_timeDelayBeforeTrigger = 3;
		gong.m_sequence[0].m_animationName = "Gong Swing";
		gong.m_sequence[0].m_soundToPlayOnTrigger = SceneKit.Sound("Gong", 1);
		gong.m_sequence[1].m_timeDelayBeforeTrigger = 2;
		gong.m_sequence[1].m_animationName = "Gong Rest";
		// These pieces stand past the back wall at z 9.1 or behind the front wall, out of play.
		SceneKit.Obj("Windmill", null, new Vector3(0, 1, 10)).AddComponent<CubeRotator>();
		SceneKit.Obj("Lantern", null, new Vector3(5, 1, 10)).AddComponent<RotateCameraY>();
		SceneKit.Obj("Speaker", null, new Vector3(-5, 1, -4)).AddComponent<PlayMusicScript>().m_musicClip = SceneKit.Sound("Birdsong", 20);

		// the game
		InGame game = SceneKit.Obj("Game", null, Vector3.zero).AddComponent<InGame>();
		game.m_putterAssembly = pac;
		game.m_activeBall = bc;
		game.m_cameraCon = cc;
		game.m_crowdBank = Bank(sounds, "Crowd Sounds", "Applause", "Cheer", "Gasp");
		game.m_pointer = pointer;
		game.m_pauseButton = pause.gameObject;
		game.m_timerText = Label("Timer", time, 0, 0, "");
		game.m_timeParent = time;
		game.m_infoText = Label("Information", hudRoot, 0, 250, "");
		game.m_characterFaces = faces;
		game.m_multiplayerBoard = turn;
		game.m_toggleCameraButton = cameraButton;
		game.m_shadow = blob;
		// Must match the names Prefabs gives the player prefabs from MainGame.Avatar.
		game.m_playerPrefabs = new string[] { "Player Princess", "Player Knight", "Player Pirate", "Player Robot" };
		game.m_HUD = hudRoot;
		// Only the trap door is reset on a standard hole; the trivia room replaces this list with
		// one that also holds the gate.
		game.m_animationsToResetOnRestart = new Animation[] { trap.m_trapDoorAnimation };
		if (scene != "Trivia Room")
		{
			course.m_specialCode = world.AddComponent<StandardHoleSpecialCode>();
			// Standard holes end here; only the trivia room goes on.
			return;
		}

		// the trivia room: a question with four answers against the clock, and a gate a right answer opens
		TriviaHoleSpecialCode trivia = world.AddComponent<TriviaHoleSpecialCode>();
		course.m_specialCode = trivia;
		// The gate stands near the back wall on the left, x -3 and z 8.5.
		trivia.m_gateAnimation = Animated(SceneKit.Obj("Gate", world, new Vector3(-3, 0.5f, 8.5f)), "Gate Open", 1);
		game.m_animationsToResetOnRestart = new Animation[] { trap.m_trapDoorAnimation, trivia.m_gateAnimation };
		trivia.m_correctSound = SceneKit.Sound("Right Answer", 1);
		trivia.m_incorrectSound = SceneKit.Sound("Wrong Answer", 1);
		// z -10 puts the question in front of the HUD; it starts hidden.
		GameObject panel = SceneKit.Obj("Question Panel", gui, new Vector3(0, 0, -10));
		panel.AddComponent<StartObjectAsInactive>();
		trivia.m_questionUI = panel;
		trivia.m_questionText = Label("Question", panel, 0, 200, "");
		trivia.m_timerText = Label("Time Left", panel, 0, 260, "");
		QuestionButtonReaction answer = panel.AddComponent<QuestionButtonReaction>();
		answer.m_targetBehaviour = trivia;
		answer.m_answerButtons = new GUIButton[4];
		trivia.m_buttonText = new SpriteText[4];
		for (int i = 0; i < 4; i++)
		{
			// Two columns and two rows: answers 1 to 4 land at (-220, 60), (220, 60), (-220, -80)
			// and (220, -80).
			answer.m_answerButtons[i] = Button("Answer " + (i + 1), panel, i % 2 * 440 - 220, 60 - i / 2 * 140, answer);
			// The text on each answer button, which the trivia code fills.
			trivia.m_buttonText[i] = answer.m_answerButtons[i].gameObject.AddComponent<SpriteText>();
		}
		trivia.m_correctUI = Result("Right", "CORRECT", gui, trivia);
		trivia.m_incorrectUI = Result("Wrong", "WRONG", gui, trivia);
	}

	// the player prefabs InGame loads, and the guide dot, made once
	static void Prefabs()
	{
		// Returns early once the guide dot exists, so prefabs are made on the first hole built and
		// reused by every later one.
		if (Resources.Load("Guide Dot") != null)
		{
			return;
		}
		EngineHost.MakePrefab(SceneKit.Obj("Guide Dot", null, Vector3.zero));
		for (int i = 0; i < 4; i++)
		{
			GameObject player = SceneKit.Obj("Player " + (MainGame.Avatar)i, null, Vector3.zero);
			// Each player gets "hit" as its default clip plus "react".
			Animated(player, "hit", 0.5f).AddClip(SceneKit.Clip("react", 2), "react");
			player.AddComponent<PlayerCharacter>().m_animTree = player.AddComponent<AnimationTree>();
			EngineHost.MakePrefab(player);
		}
	}

	static Collider Box(string name, GameObject parent, Vector3 position, Vector3 size, string layer, bool trigger)
	{
		GameObject go = SceneKit.Obj(name, parent, position);
		// A null layer leaves the object on its default layer.
		if (layer != null)
		{
			go.layer = LayerMask.NameToLayer(layer);
		}
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = trigger;
		return box;
	}

	static SpriteText Label(string name, GameObject parent, float x, float y, string text)
	{
		return SceneKit.Text(name, parent, new Vector3(x, y, 0), text).GetComponent<SpriteText>();
	}

	static SoundBank Bank(GameObject parent, string name, params string[] clips)
	{
		SoundBank bank = SceneKit.Obj(name, parent, Vector3.zero).AddComponent<SoundBank>();
		bank.m_clips = new AudioClip[clips.Length];
		for (int i = 0; i < clips.Length; i++)
		{
			bank.m_clips[i] = SceneKit.Sound(clips[i], 1);
		}
		return bank;
	}

	// an Animation holding one clip, its default, that plays only when asked
	static Animation Animated(GameObject go, string clip, float length)
	{
		Animation anim = go.AddComponent<Animation>();
		anim.clip = SceneKit.Clip(clip, length);
		anim.AddClip(anim.clip, clip);
		anim.playAutomatically = false;
		return anim;
	}

	static GUIButton Button(string name, GameObject parent, float x, float y, GUIEventReaction reaction)
	{
		// Each button is a 200 by 60 GUI box and reports to the given reaction.
		GUIButton button = SceneKit.GuiBox(name, parent, new Vector3(x, y, 0), 200, 60).AddComponent<GUIButton>();
		button.m_reaction = reaction;
		return button;
	}

	// the panel after an answer, hidden at first, with its tap to continue
	static GameObject Result(string name, string text, GameObject gui, TriviaHoleSpecialCode trivia)
	{
		// z -10 puts each result panel in front of the HUD.
		GameObject panel = SceneKit.Text(name, gui, new Vector3(0, 100, -10), text);
		panel.AddComponent<StartObjectAsInactive>();
		SceneKit.Button<TapToContinueReaction>("Continue", panel, 0, -300).m_targetBehaviour = trivia;
		return panel;
	}
}
