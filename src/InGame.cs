/*
 * Runs one hole of play. It places the ball on the tee, takes shots, handles out-of-bounds
 * penalties, times the hole, and plays the end-of-hole sequence before saving the score and
 * notifying MainGame. Start sets up the hole and StartIntro plays the intro, while RestartLevel
 * and StartNextShot reset the ball, putter, camera and shot GUI. MakeShot applies the force, and
 * Update runs the out-of-bounds and next-shot timers that end by asking the course to start the
 * next shot. The shot count and the out-of-bounds, on-the-tee and in-hole flags are shared by
 * these methods, so the order in which they change matters.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using System.Collections.Generic;
using Framework;

public class InGame : SingletonBehaviour<InGame>
{
    public float HoleTime
    {
        get { return m_holeTimer; }
    }

    public int Shots
    {
        get
        {
            return m_numShots;
        }
        set
        {
            m_numShots = value;
        }
    }

    public CameraController Camera
    {
        get
        {
            return m_cameraCon;
        }
    }

    /// <summary>
    /// Zero time scale halts scaled time, and disabling the ball component stops its own updates.
    /// Unpausing always sets the scale back to 1.
    /// </summary>
    public void PauseGame(bool pause)
    {
        if (pause)
        {
            Time.timeScale = 0.0f;
            m_activeBall.enabled = false;
            SoundManager.Instance.MuteAllSounds();
        }
        else
        {
            Time.timeScale = 1.0f;
            m_activeBall.enabled = true;
            SoundManager.Instance.UnmuteAllSounds();
        }
    }

    /// <summary>
    /// Par comes from Course and is replaced by the active hole's details when MainGame exists,
    /// before the HUD shows it. The ball is placed by AdjustBall before RestartLevel saves its safe
    /// position.
    /// </summary>
    void Start()
    {
        SetupTimeTrialDictionary();
        // On iPhone players, shaders above LOD 100 are skipped.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Shader.globalMaximumLOD = 100;
        }

        ShowHUD(true);

        if (MainGame.hasInstance)
        {
            m_showTutorial = MainGame.Instance.ShowTutorial;
        }

        m_OOBTimer.Running = false;

        m_par = Course.Instance.m_par;

        if (MainGame.hasInstance)
            m_par = MainGame.Instance.m_gameCoursesDetails.GetActiveHoleDetails().m_par;

        HUD.Instance.SetParText("" + m_par);

        AdjustBall(null, 0.5f);
        // Without the special sequence, RestartLevel puts the ball on the tee and starts the first
        // shot straight away, leaving the shot count at 0.
        RestartLevel(false);

        // Later slider moves go through AdjustBall, which snaps the value to one of three tee
        // spots.
        InGameGUI.Instance.m_ballAdjustmentSlider.OnSlide = AdjustBall;

        m_musicSource = SoundManager.Instance.PlayMusic(Course.Instance.m_music, 0.05f, 0.25f, 0.1f);

        Init();

        HUD.Instance.m_holeNameText.LocalizedTag = GetActiveHoleDisplayName();
        m_infoText.LocalizedTag = GetActiveHoleInformation();

        UpdateTutorial();

        // Hides the shot GUI again after RestartLevel showed it; it returns with BeginLevel or the
        // next StartNextShot.
        ShowShotGUI(false);
        m_multiplayerBoard.SetActiveRecursively(false);

        // Disable pause button for now.
        m_pauseButton.SetActiveRecursively(false);

        StartIntro();
    }

    public void ToggleCamera()
    {
        // A true m_inGameCamera means the ball camera; false switches to the aerial one.
        m_inGameCamera = !m_inGameCamera;

        if(!m_inGameCamera)
            m_cameraCon.UseArialCamera(true);
        else
            m_cameraCon.UseArialCamera(false);
    }

    public void StartIntro()
    {
        StartCoroutine(DoIntro());
    }

    /// <summary>
    /// Resets the tee to the middle spot and pans the camera with an always-randomised heading
    /// along +Z. In multiplayer the board is shown, and the coroutine waits frame by frame until
    /// the board is deactivated, then starts the course's own intro.
    /// </summary>
    IEnumerator DoIntro()
    {
        m_showGuideDots = true;
        m_toggleCameraButton.SetActiveRecursively(false);
        StartCoroutine(ResetAnims());

        InGameGUI.Instance.m_ballAdjustmentSlider.Value = 0.5f;

        AdjustBall(null, 0.5f);
        InGameGUI.Instance.m_ballAdjustmentSlider.gameObject.SetActiveRecursively(false);
        
        // Save last spot.
        m_lastSafePositionForBall = m_activeBall.transform.position;

        // Pan out camera.
        SetRandomishDirection(new Vector3(0, 0, 1), true);
        m_cameraCon.AttachedToBall(true);

        ShowHUD(true);

        if (MainGame.hasInstance)
        {
            if (MainGame.Instance.GetGameMode() == MainGame.GameMode.Multiplayer)
                m_multiplayerBoard.SetActiveRecursively(true);
        }

        // If the board is inactive, as it is outside multiplayer, this loop ends at once.
        while (m_multiplayerBoard.active)
            yield return null;

        // Tell the course that we finished.
        StartCoroutine(Course.Instance.DoIntro());
    }

    public void FinishedIntro()
    {
        RestartLevel(true);
    }

    /// <summary>
    /// Hides the tutorial whenever shot control is inactive or the tutorial is off. Otherwise it
    /// shows the first hint while putter power is under 0.1 and its average velocity is exactly
    /// zero, and the drag-back hint once either has moved.
    /// </summary>
    private void UpdateTutorial()
    {
        // No tutorial while control is gone.
        if (!(InGameGUI.Instance.m_shotControl.active && m_showTutorial))
        {
            HUD.Instance.m_tutorialRoot.SetActiveRecursively(false);
            return;
        }

        HUD.Instance.m_tutorialRoot.SetActiveRecursively(true);

        // 1: Click in hole text.
        if (PutterPowerControl.Instance.Value < 0.1f && PutterPowerControl.Instance.AverageVel == 0.0f)
            HUD.Instance.m_tutorialText.LocalizedTag = "TUTORIAL_INFO_1";
        // 2: Drag back text.
        else
            HUD.Instance.m_tutorialText.LocalizedTag = "TUTORIAL_INFO_2";
    }

    /// <summary>
    /// Parses the HoleInformation text resource on every call, then skips the first top-level node.
    /// It scans the children of the next node for a scene attribute equal to the active hole's
    /// scene name, using a fixed scene name when MainGame is absent. Load failures are only logged,
    /// and a child without the attribute logs an error while the scan moves on. Returns null when
    /// nothing matches.
    /// </summary>
    XmlNode GetActiveHoleInfoNode()
    {
        XmlDocument doc = new XmlDocument();
        try
        {
            TextAsset textAsset = (TextAsset)Resources.Load("HoleInformation");
            doc.LoadXml(textAsset.text);
        }
        catch (System.Exception e)
        {
            Debug.LogError("Failed to load xml document: " + e);
        }
        XmlNode root = doc.FirstChild;

        // go into main
        root = root.NextSibling;

        XmlNode nodeToRead = root.FirstChild;
        string sceneName = "Hole 3 (Hot Spring)";
        if (MainGame.hasInstance)
            sceneName = MainGame.Instance.m_gameCoursesDetails.GetActiveHoleDetails().m_sceneName;

        while (nodeToRead != null)
        {
            try
            {
                string scene = nodeToRead.Attributes.GetNamedItem("scene").Value;

                if (scene == sceneName)
                    return nodeToRead;
            }
            catch (System.Exception e)
            {
                Debug.LogError("Failed to read information: " + e);
            }
            nodeToRead = nodeToRead.NextSibling;
        }

        return null;
    }

    /// <summary>
    /// Each call reparses the XML. The name is the hole node's name attribute, upper-cased.
    /// </summary>
    public string GetActiveHoleDisplayName()
    {
        XmlNode nodeToRead = GetActiveHoleInfoNode();
        return nodeToRead.Attributes.GetNamedItem("name").Value.ToUpper();
    }

    public string GetActiveHoleInformation()
    {
        XmlNode nodeToRead = GetActiveHoleInfoNode();
        // The information is the text attribute of the hole node's first child, upper-cased.
        return nodeToRead.FirstChild.Attributes.GetNamedItem("text").Value.ToUpper();
    }

    /// <summary>
    /// Shows or hides the HUD and the active player's avatar face, using index 0 without MainGame.
    /// The timer parent is shown in time-trial mode and hidden whenever the HUD is hidden. When the
    /// HUD is shown without MainGame, the timer's state is left as it was.
    /// </summary>
    public void ShowHUD(bool show)
    {
        m_HUD.SetActiveRecursively(show);
        
		int avatar = 0;
		if (MainGame.hasInstance)
			avatar = (int)MainGame.Instance.m_avatar[MainGame.Instance.m_activePlayer];

        if (show)
            ShowCharacterFace(avatar);

        if (MainGame.hasInstance && MainGame.Instance.GetGameMode() == MainGame.GameMode.TimeTrial)
        {
            m_timeParent.gameObject.SetActiveRecursively(true);
        }
        
        if (show)
        {
            if (MainGame.hasInstance)
            {
		        if (MainGame.Instance.GetGameMode() != MainGame.GameMode.TimeTrial)
		        {
		            m_timeParent.gameObject.SetActiveRecursively(false);
		        }
		        else
		        {
		            m_timeParent.gameObject.SetActiveRecursively(true);
		        }
	        }
        }
        
        else
        {
            m_timeParent.gameObject.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// Exactly four faces are walked: each is turned off, and only the one at the avatar index is
    /// turned back on. An index outside 0..3 leaves none showing.
    /// </summary>
    private void ShowCharacterFace(int avatar)
    {
        for (int i = 0; i < 4; ++i)
        {
            m_characterFaces[i].SetActiveRecursively(false);

            if (i == avatar)
                m_characterFaces[i].SetActiveRecursively(true);
        }
    }

    /// <summary>
    /// Replaces any earlier player model with a fresh copy of the active avatar's prefab, loaded by
    /// name from Resources; the default avatar is used without MainGame. The copy sits at the
    /// putter assembly's origin with identity rotation and unit scale. Its animation tree is handed
    /// to the putter assembly, so shots and reactions drive the new model.
    /// </summary>
    public void Init()
    {
        // Clean up old player.
        if (m_playerObject != null)
        {
            Destroy(m_playerObject);
        }

		int avatar = (int)m_defaultAvatar;
		if (MainGame.hasInstance)
			avatar = (int)MainGame.Instance.m_avatar[MainGame.Instance.m_activePlayer];
		
        GameObject player = Resources.Load(m_playerPrefabs[avatar]) as GameObject;
        GameObject playerCopy = GameObject.Instantiate(player) as GameObject;

        playerCopy.transform.parent = m_putterAssembly.transform;
        playerCopy.transform.localPosition = Vector3.zero;
        playerCopy.transform.localRotation = Quaternion.identity;
        playerCopy.transform.localScale = Vector3.one;

        m_playerObject = playerCopy;

        PlayerCharacter character = playerCopy.GetComponent<PlayerCharacter>();
        m_putterAssembly.m_playerAnimTree = character.m_animTree;

        ShowCharacterFace(avatar);
    }

    /// <summary>
    /// Starts the real hole: the first shot, the timer from zero, and m_holeStarted so that later
    /// restarts keep timing.
    /// </summary>
    public void BeginLevel()
    {
        ShowHUD(true);
        StartNextShot();
        ShowShotGUI(true);
        m_holeTimer = 0.0f;
        m_timingHole = true;
        m_holeStarted = true;
    }

    void Update()
    {
        if (m_showTutorial)
            UpdateTutorial();

        //
        // HUD.
        //
        string num = "" + m_numShots;

        // The count is -1 between a RestartLevel with the special sequence and the next
        // StartNextShot, so it is shown as 0.
        if (m_numShots < 0)
            num = "0";

        HUD.Instance.SetShotText(num);

        //
        // Timer.
        //
        if (m_timingHole)
        {
            // Uses scaled deltaTime, so the hole time stops while PauseGame holds the time scale
            // at 0.
            m_holeTimer += Time.deltaTime;
        }

        m_timerText.Text = m_holeTimer.ToString("F1");

        m_frameCounter++;
        m_timeCounter += Time.deltaTime;
        // Averages over windows just over 0.2 seconds; for example, 12 frames in 0.21 s gives 1 /
        // (0.21 / 12), about 57.
        if (m_timeCounter > 0.2f)
        {
            float fps = (1.0f / (m_timeCounter / m_frameCounter));
            m_frameCounter = 0;
            m_timeCounter = 0.0f;
        }

        // BallOutOfBounds resets the out-of-bounds timer. When it runs out, FinishedShot arms a
        // 0.1 second timer, and when that ends the course is sent StartNextShot. Both timers
        // advance on GameTime deltaTime.
        if (!m_OOBTimer.hasFinished && m_OOBTimer.Update(GameTime.deltaTime))
        {
            FinishedShot();
        }

        if (!m_nextShotStartTimer.hasFinished && m_nextShotStartTimer.Update(GameTime.deltaTime))
        {
			Course.Instance.SendSpecialMessage("StartNextShot");
        }

        // The R key plays the player's react request.
        if (Input.GetKeyDown(KeyCode.R))
        {
            m_putterAssembly.m_playerAnimTree.SendRequest("react");
        }
    }

    /// <summary>
    /// Snaps the slider value to one of three tee spots on the line between the course's first two
    /// ball positions. Below 0.33 gives the first spot, 0.33 to below 0.66 gives the midpoint, and
    /// any other value, negatives included, gives the second. For example, 0.4 becomes 0.5 and the
    /// ball sits halfway. The snapped value becomes the slider's rest value, and the putter, safe
    /// position, guide rays and shadow follow the ball.
    /// </summary>
    void AdjustBall(GUISlider slider, float value)
    {
        Vector3 dblVec = Course.Instance.m_ballPositions[1].position - Course.Instance.m_ballPositions[0].position;

        if (value >= 0.0f && value < 0.33f)
            value = 0.0f;
        else if (value >= 0.33f && value < 0.66f)
            value = 0.5f;
        else
            value = 1.0f;

        if (slider != null)
            slider.RestValue = value;

        dblVec *= value;

        m_activeBall.SetPosition(Course.Instance.m_ballPositions[0].position + dblVec);

        m_putterAssembly.transform.position = m_activeBall.transform.position;
        m_putterAssembly.HasRotated = true;

        // Set this so the ball doesn't wiggle on first frame of game.
        m_lastSafePositionForBall = m_activeBall.transform.position;
        m_pointer.RecalculateRays();

        m_activeBall.Moved = true;
        m_shadow.UpdateShadow();
    }

    void ShowShotGUI(bool show)
    {
        InGameGUI.Instance.EnableShotControl(show);

        // Guide dots follow the shot GUI only while m_showGuideDots is set; otherwise they stay
        // off.
        if (m_showGuideDots)   
            m_pointer.Enable(show);
        else
            m_pointer.Enable(false);
    }

    void DisableShotGUI()
    {
        ShowShotGUI(false);
    }

    /// <summary>
    /// The first shot turns the tutorial off here and, through MainGame, for later holes. The force
    /// goes to the ball, the shot GUI is hidden and the shot is counted. The tee slider is hidden
    /// once the tee shot is played.
    /// </summary>
    public void MakeShot(Vector3 force)
    {
        // Stop tutorial when any input happens
        if (m_showTutorial)
        {
            m_showTutorial = false;
            if (MainGame.hasInstance)
                MainGame.Instance.ShowTutorial = false;
            UpdateTutorial();
        }

        m_timingHole = true;

        if (m_wasOnTheTee)
        {
            InGameGUI.Instance.m_ballAdjustmentSlider.gameObject.SetActiveRecursively(false);
        }

        m_activeBall.ApplyForce(force);
        DisableShotGUI();
        m_numShots++;
        m_playingShot = false;

        Course.Instance.SendSpecialMessage("MadeShot");
    }

    /// <summary>
    /// Turns putter and camera toward dir. When the putter already points within 30 degrees of dir
    /// and alwaysAdjust is false, dir is used unchanged. Otherwise dir is rotated about the
    /// vertical by a random angle between -12.5 and 12.5 degrees.
    /// </summary>
    void SetRandomishDirection(Vector3 dir, bool alwaysAdjust)
    {
        // Normalize.
        dir.Normalize();

        // Calculate angle from putter and dir.
        Vector3 rotDir = m_putterAssembly.Direction;
        
        if (Vector3.Angle(rotDir, dir) > 30.0f || alwaysAdjust)
        {
            // Random angle.
            float randAngle = Random.Range(-12.5f, 12.5f);

            Quaternion quat = Quaternion.AngleAxis(randAngle, Vector3.up);
            Matrix4x4 mat = Matrix4x4.TRS(Vector3.zero, quat, Vector3.one);

            dir = mat * dir;
        }

        // Tell the camera.
        m_cameraCon.SetNewOrientation(dir);
        m_putterAssembly.SetNewRotationDirection(dir);
    }

    /// <summary>
    /// Prepares the next shot unless the ball is in the hole. If the last shot went out of bounds,
    /// the ball is frozen, put back at the last safe spot, and a penalty shot is added. The tee
    /// slider is offered when the count is 0 or the ball went out straight from the tee; otherwise
    /// the aim is set roughly toward the hole.
    /// </summary>
    public void StartNextShot()
    {
        // Don't do anything if the ball is in the hole.
        if (m_ballInHole)
        {
            return;
        }

        m_pauseButton.SetActiveRecursively(true);
        m_playingShot = true;

        if (m_outOfBounds)
        {
            // Stop the ball in it's tracks.
            m_activeBall.Freeze();

            InGameGUI.Instance.m_OOBText.SetActiveRecursively(false);
            m_activeBall.SetPosition(m_lastSafePositionForBall);
            m_numShots++; // Penalty.
            m_OOBTimer.StopTimer();
        }
        // m_wasOnTheTee survives only when the ball was on the tee and went out of bounds, so that
        // shot is retaken from the tee with the slider.
        if (!m_wasOnTheTee || !m_outOfBounds)
        {
            m_wasOnTheTee = false;
        }

        InGameGUI.Instance.EnableShotControl(true);
        m_putterAssembly.StartNewShot(m_activeBall.transform.position);  // Reset player position/animation.

        // Calculate rough direction.
        Vector3 dir = Course.Instance.m_holeCatcher.position - m_putterAssembly.transform.position;
        // Clearing y keeps the aim horizontal whatever the height of the hole.
        dir.y = 0.0f;

        if (m_numShots == 0)
        {
            m_wasOnTheTee = true;
        }

        if (m_wasOnTheTee)
        {
            InGameGUI.Instance.m_ballAdjustmentSlider.gameObject.SetActiveRecursively(true);
        }
        else
        {
            SetRandomishDirection(dir, false);
        }

        // Save last spot.
        m_lastSafePositionForBall = m_activeBall.transform.position;

        m_outOfBounds = false;

        ShowShotGUI(true);
    }

    /// <summary>
    /// Puts everything back to the tee state. The count is set to -1 with the out-of-bounds flag
    /// raised, so StartNextShot's penalty path returns the ball to the freshly saved tee spot and
    /// raises the count to 0. Without the special sequence that happens here and the count is set
    /// to 0. With it, the course is sent FinishedIntro and the count stays -1 until a later
    /// StartNextShot, for example from BeginLevel.
    /// </summary>
    public void RestartLevel(bool doSpecialSequence)
    {
        ShowHUD(true);

        InGameGUI.Instance.m_ballAdjustmentSlider.gameObject.SetActiveRecursively(true);
        m_toggleCameraButton.SetActiveRecursively(true);

        m_numShots = -1;
        m_outOfBounds = true;

        InGameGUI.Instance.m_ballAdjustmentSlider.Value = 0.5f;
        AdjustBall(null, 0.5f);

        m_lastSafePositionForBall = m_activeBall.transform.position;

        InGameGUI.Instance.m_winText.SetActiveRecursively(false);
        GameTime.Paused = false;
        SoundManager.Instance.StopAllSounds(false);
        m_showGuideDots = true;

        m_ballInHole = false;
        m_holeTimer = 0.0f;

        m_inGameCamera = true;
        m_cameraCon.UseArialCamera(false);

        // Pan out camera.
        SetRandomishDirection(new Vector3(0, 0, 1), true);
        m_cameraCon.AttachedToBall(true);

        m_pauseButton.SetActiveRecursively(false);

        // Timing resumes only if BeginLevel has run; before that the hole timer stays at zero.
        if (m_holeStarted)
            m_timingHole = true;

        StartCoroutine(ResetAnims());

        if (!doSpecialSequence)
        {
            StartNextShot();
            m_numShots = 0;
        }
        else
        {
            Course.Instance.SendSpecialMessage("FinishedIntro");
        }
    }

    /// <summary>
    /// Skips null entries. For each animation it stops it, lets it play for one frame, and stops it
    /// again, taking two frames per animation.
    /// </summary>
    IEnumerator ResetAnims()
    {
        foreach (Animation anim in m_animationsToResetOnRestart)
        {
            if (anim != null)
            {
                anim.Stop();
                yield return null;
                anim.Play();
                yield return null;
                anim.Stop();
            }
        }

        yield return null;
    }

    // Final clean up before leaving.
    public void ShutDownLevel()
    {
        // Clearing m_ballInHole lets StartNextShot run again, and PauseGame(false) restores time
        // scale 1 in case the level is left while paused.
        SoundManager.Instance.StopAllSounds(true);
        m_ballInHole = false;
        SoundManager.Instance.FadeMusic(m_musicSource, 0.0f, 0.5f);

        // Make sure time not paused.
        PauseGame(false);
    }

    public void FinishedShot()
    {
        // Replacing the timer arms a 0.1 second delay, after which Update sends the course
        // StartNextShot.
        m_nextShotStartTimer = new GameTimer(0.1f);
    }

    public void CloseCall()
    {
        // Crowd sound 2 marks a near miss and is skipped once the ball is holed.
        if(!m_ballInHole)
            SoundManager.Instance.PlayAt(m_crowdBank, 2, m_activeBall.transform.position, 1.0f);
    }

    /// <summary>
    /// Ignored once the ball is holed. Otherwise it shows the out-of-bounds text and restarts the
    /// timer, after which the next shot brings the ball back with a penalty.
    /// </summary>
    public void BallOutOfBounds()
    {
        if(!m_ballInHole)
        {
            m_outOfBounds = true;
            InGameGUI.Instance.m_OOBText.SetActiveRecursively(true);
            m_OOBTimer.Reset();
        }
    }

    /// <summary>
    /// Crowd sound 1 plays at or under par and 0 above it; for example, 3 shots on par 3 gives 1.
    /// Stops the hole timer, forces the ball camera, and tells the course the hole is finished.
    /// </summary>
    public void BallInHole()
    {
        int sound = 0;

        if (m_numShots <= m_par)
            sound = 1;

        m_timingHole = false;

        m_inGameCamera = true;
        m_cameraCon.UseArialCamera(false);

        m_toggleCameraButton.SetActiveRecursively(false);
        
        SoundManager.Instance.PlayAt(m_crowdBank, sound, m_activeBall.transform.position, 1.0f);

        m_ballInHole = true;

        if (MainGame.hasInstance)
            m_pauseButton.SetActiveRecursively(false);

        Course.Instance.SendSpecialMessage("FinishedHole");
    }

    public void FinishedHole()
    {
        StartCoroutine(NotifyFinishedHole());
    }

    /// <summary>
    /// One shot always reads as a hole in one, before par is checked. Otherwise the difference from
    /// par picks bogey through albatross. Any other difference is prefixed as a number: 5 shots on
    /// par 3 gives "2" followed by the over-par text.
    /// </summary>
    private string GetCorrentWinText()
    {
        if (m_numShots == 1)
            return Language.Get( "WIN_TEXT_HOLE_IN_ONE" );

        int diffPar = m_numShots - m_par;

        // Bogey.
        if (diffPar == 1)
            return Language.Get("WIN_TEXT_BOGEY");

        // Par.
        if (diffPar == 0)
            return Language.Get("WIN_TEXT_PAR");

        // Birdie
        if (diffPar == -1)
            return Language.Get("WIN_TEXT_BIRDIE");

        // Eagle
        if (diffPar == -2)
            return Language.Get("WIN_TEXT_EAGLE");

        // Albatross
        if (diffPar == -3)
            return Language.Get("WIN_TEXT_ALBATROSS");

        return diffPar + Language.Get("WIN_TEXT_OVER_PAR");
    }

    /// <summary>
    /// Runs the end-of-hole sequence on scaled time. The camera moves to the putter, then after 0.5
    /// s the player reacts, after 3 s the win board shows, after 4 s it hides, and after 2 s more
    /// the scorecard message goes out and the HUD hides. With MainGame, the score is then saved
    /// before MainGame.FinishedHole.
    /// </summary>
    IEnumerator NotifyFinishedHole()
    {
        m_cameraCon.AttachedToBall(false);
        m_cameraCon.MoveToPosition(m_putterAssembly.transform.position);

        if (Shots == 1 && MainGame.hasInstance)
        {
            // Holes are numbered nine per course; hole 3 of course 1 gives 12.
            int holeNumber = MainGame.Instance.m_gameCoursesDetails.m_activeHole
                + MainGame.Instance.m_gameCoursesDetails.m_activeCourse * 9;

            AchievementManager.Instance.HoleInOne(holeNumber);
        }

        yield return new WaitForSeconds(0.5f);  // Wait a bit.

        float scoreRating = 0.0f;
        // puttRating is 1 under par, -1 more than two over, and 0 in between. With par 3, 2 shots
        // gives 1, 5 gives 0, and 6 gives -1.
        if (Shots < m_par)
            scoreRating = 1.0f;
        else if (Shots > m_par + 2)
            scoreRating = -1.0f;
       
        m_putterAssembly.m_playerAnimTree.ControlVariables.SetValue("puttRating", scoreRating);
        m_putterAssembly.m_playerAnimTree.SendRequest("react");

        yield return new WaitForSeconds(3.0f);  // Wait a bit more.

        InGameGUI.Instance.ShowWinBoard(GetCorrentWinText());

        yield return new WaitForSeconds(4.0f);  // Wait a bit more.

        InGameGUI.Instance.HideWinBoard();

        yield return new WaitForSeconds(2.0f);  // Wait a bit more.

		Course.Instance.SendSpecialMessage("JustBeforeScorecard");
		ShowHUD(false);
        
        if (MainGame.hasInstance)
        {
            saveScoreLevelData();
            MainGame.Instance.FinishedHole();
        }

        yield return null;
    }

    /// <summary>
    /// Only Championship and TimeTrial are saved, as the level name plus _score, _time and _par.
    /// Championship names join course name, scene name and mode, and store whole seconds. TimeTrial
    /// names are scene plus mode, such as Hole 1 (wave)_TimeTrial; they store the time as a float,
    /// add a _bestTime entry, and submit through the scene table.
    /// </summary>
    private void saveScoreLevelData()
    {
        // Save score data.
        if (MainGame.hasInstance)
        {
            GameCoursesDetails details = MainGame.Instance.m_gameCoursesDetails;
            GameCoursesDetails.HoleDetails hd = details.GetActiveHoleDetails();

			string levelName = string.Empty;
            if (MainGame.Instance.GetGameModeString().Equals("Championship"))
            {
                levelName = details.GetActiveCourseName() + "_" + hd.m_sceneName + "_" + MainGame.Instance.GetGameModeString();
                Debug.Log(levelName);
                Hashtable data = new Hashtable();
                data.Add(levelName + "_score", m_numShots);
                // The cast truncates, so 41.8 seconds is stored as 41.
                data.Add(levelName + "_time", (int)m_holeTimer);
                data.Add(levelName + "_par", hd.m_par);
                ScoreController.instance.saveScore(data);

                

            }
            else if (MainGame.Instance.GetGameModeString().Equals("TimeTrial"))
            {
                levelName = hd.m_sceneName + "_" + MainGame.Instance.GetGameModeString();
                Debug.Log(levelName);
                Hashtable data = new Hashtable();
                data.Add(levelName + "_score", m_numShots);
                data.Add(levelName + "_time", m_holeTimer);
                data.Add(levelName + "_par", hd.m_par);
                ScoreController.instance.saveScore(data);
                ScoreController.instance.saveWorseScore(m_holeTimer, levelName + "_bestTime");
                submit_time_trial_score(hd.m_sceneName, m_holeTimer);
            }
        }
    }

    /// <summary>
    /// Fills the table that submit_time_trial_score reads, keyed by scene name. Clearing first
    /// stops Add from throwing on duplicate keys if setup runs again.
    /// </summary>
    void SetupTimeTrialDictionary()
    {
        m_timeTrialDictionary.Clear();
        m_timeTrialDictionary.Add("Hole 1 (wave)", "860696");
        m_timeTrialDictionary.Add("Hole 2 (Fortune)", "860706");
        m_timeTrialDictionary.Add("Hole 3 (Hot Spring)", "860716");
        m_timeTrialDictionary.Add("Hole 4 (Mt Fuji)", "860726");
        m_timeTrialDictionary.Add("Hole 5 (Sushi)", "860736");
        m_timeTrialDictionary.Add("Hole 6 (Ramen)", "860746");
        m_timeTrialDictionary.Add("Hole 7 (Subway)", "860756");
        m_timeTrialDictionary.Add("Hole 8 (Buddah)", "860766");
        m_timeTrialDictionary.Add("Hole 9 (Castle)", "860776");
        m_timeTrialDictionary.Add("Hole 10 (Pyramid)", "883417");
        m_timeTrialDictionary.Add("Hole 11 (Mayan)", "884337");
        m_timeTrialDictionary.Add("Hole 12 (Grand Canyon)", "884347");
        m_timeTrialDictionary.Add("Hole 13 (Atlantis)", "884357");
        m_timeTrialDictionary.Add("Hole 14 (Great Wall)", "884367");
        m_timeTrialDictionary.Add("Hole 15 (Gardens)", "884377");
        m_timeTrialDictionary.Add("Hole 16 (Windmill)", "884397");
        m_timeTrialDictionary.Add("Hole 17 (Space)", "884407");
        m_timeTrialDictionary.Add("Hole 18 (Final Challenge)", "884417");
        m_timeTrialDictionary.Add("Hole 19 (Bridge)", "884427");
        m_timeTrialDictionary.Add("Hole 20 (Monkeys)", "884437");
        m_timeTrialDictionary.Add("Hole 21 (Ninja)", "884447");
        m_timeTrialDictionary.Add("Hole 22 (Okinawa)", "884457");
        m_timeTrialDictionary.Add("Hole 23 (Sumo)", "884467");
        m_timeTrialDictionary.Add("Hole 24 (Ice)", "884477");
    }
    /// <summary>
    /// Passes the time and the scene's table entry to SubmitScore; scenes missing from the table
    /// only log an error.
    /// </summary>
    private void submit_time_trial_score(string level_name, float score)
    {
        if (m_timeTrialDictionary.ContainsKey(level_name))
        {
            ScoreController.instance.SubmitScore(score, m_timeTrialDictionary[level_name]);
        }
        else
        {
            Debug.LogError("Trying to submit a time trial score to a board that is not in the dictionary");
            return;
        }
    }
    public MainGame.Avatar m_defaultAvatar = MainGame.Avatar.Princess;
	public PutterAssemblyController m_putterAssembly;
    public GameCoursesDetails m_gameCoursesDetails;
    /// <summary>
    /// RestartLevel and DoIntro set this back to true.
    /// </summary>
    public bool m_showGuideDots = true;
    public BallController m_activeBall;
    public CameraController m_cameraCon;
    public SoundBank m_crowdBank;
    public Pointer m_pointer;
    public Animation[] m_animationsToResetOnRestart;
    public GameObject m_pauseButton;
    public SpriteText m_timerText;
    public GameObject m_timeParent; // Toggling this "hides" the timer.
    public SpriteText m_infoText;
    public GameObject[] m_characterFaces;

    public GameObject m_multiplayerBoard;

    public GameObject m_toggleCameraButton;

    /// <summary>
    /// Channel returned by PlayMusic in Start and faded out by ShutDownLevel.
    /// </summary>
    AudioChannel m_musicSource;

    /// <summary>
    /// Holds -1 during a restart; see RestartLevel.
    /// </summary>
    int m_numShots = 0;
    int m_par = 3;
    /// <summary>
    /// Where the ball returns after going out of bounds; refreshed at each shot start, tee
    /// adjustment and restart.
    /// </summary>
    Vector3 m_lastSafePositionForBall = new Vector3();
    /// <summary>
    /// RestartLevel also raises this to send StartNextShot down the reset path.
    /// </summary>
    public bool m_outOfBounds = false;
    public bool m_ballInHole = false;

    int m_frameCounter = 0;
    float m_timeCounter = 0.0f;
    float m_holeTimer = 0.0f;
    bool m_timingHole = false;
    GameTimer m_OOBTimer = new GameTimer(2.0f);  // 2 seconds after body stops moving.
    GameTimer m_nextShotStartTimer = new GameTimer(0.0f);

    /// <summary>
    /// True when the coming shot is taken from the tee; controls whether the slider is offered.
    /// </summary>
    bool m_wasOnTheTee = true;

    public BallBlobShadow m_shadow;

    bool m_showTutorial = true;

    private GameObject m_playerObject;

    public string[] m_playerPrefabs;

    /// <summary>
    /// True from StartNextShot until MakeShot.
    /// </summary>
    public bool m_playingShot = false;

    /// <summary>
    /// Set by BeginLevel so that restarts keep the hole timer running.
    /// </summary>
    bool m_holeStarted = false;

    bool m_inGameCamera = true;

    public GameObject m_HUD;

    /// <summary>
    /// Maps a scene name to the string passed to SubmitScore.
    /// </summary>
    Dictionary<string, string> m_timeTrialDictionary = new Dictionary<string, string>();

}
