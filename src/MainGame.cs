/*
 * Keeps the game's state across scenes (mode, players, avatars, running totals and volumes) and
 * moves play from hole to hole. StartNewGame or ResumeLastGame sets the active hole in
 * GameCoursesDetails and loads it. When InGame reports a hole over, FinishedHole adds the shots,
 * hands the hole to the next player, or moves on to the next hole or course, saving progress to
 * PlayerPrefs under keys that begin with the lower-cased mode name. Volumes are read from
 * PlayerPrefs in Awake and passed to SoundManager in Start, and again whenever they are set while
 * one exists.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MainGame : Framework.SingletonBehaviour<MainGame>
{
	public enum GameMode
	{
		Practice,
		Championship,
		TimeTrial,
		Multiplayer
	}

	// Same order as the avatar carousel.
	public enum Avatar
	{
		Princess,
		Knight,
		Pirate,
		Robot
	}

	public GameCoursesDetails m_gameCoursesDetails;
	public LoadingScreen m_loadingScreen;	//bound in scene, under "MainGame GUI Root"
	public HoleUnlockUI m_holeUnlockUI;		//bound in scene, under "MainGame GUI Root"

	/// <summary>
	/// Indexed by player number, like m_totals, with room for four players.
	/// </summary>
	public Avatar[] m_avatar = new Avatar[4];
	public int m_activePlayer = 0;
	public int m_numberOfPlayers = 1;

	private GameMode m_gameMode = GameMode.Practice;
	private int[] m_totals = new int[4];
	private float m_musicVolume;
	private float m_soundVolume;

	public int ActiveCourse { get; set; }
	public int ActiveMenuPage { get; set; }
	public bool ShowTutorial { get; set; }

	public float MusicVolume
	{
		get { return m_musicVolume; }
		set
		{
			m_musicVolume = value;
			// Before a SoundManager exists only the field changes; Start passes the value on
			// later.
			if (SoundManager.hasInstance)
				SoundManager.Instance.MusicLevel = value;
		}
	}

	public float SoundVolume
	{
		get { return m_soundVolume; }
		set
		{
			m_soundVolume = value;
			if (SoundManager.hasInstance)
				SoundManager.Instance.SoundLevel = value;
		}
	}

	// Best time trial time of every hole, in the order GetIndexOfHoleName counts them.
	public float[] BestTimes
	{
		get
		{
			List<float> times = new List<float>();
			foreach (GameCoursesDetails.CourseDetails course in m_gameCoursesDetails.m_courseDetails)
			{
				foreach (GameCoursesDetails.HoleDetails hole in course.m_holes)
					times.Add(PlayerPrefs.GetFloat(hole.m_sceneName + "_TimeTrial_bestTime", 0.0f));
			}
			return times.ToArray();
		}
	}

	public override void Awake()
	{
		base.Awake();

		// A copy from a reloaded menu removes itself.
		if (Instance != this)
			return;

		DontDestroyOnLoad(gameObject);
		PlayerPrefs.SetInt("PlayedGame", 1);

		m_gameCoursesDetails = GetComponent<GameCoursesDetails>();
		ShowTutorial = true;
		m_musicVolume = PlayerPrefs.GetFloat("musicVolume", 1.0f);
		m_soundVolume = PlayerPrefs.GetFloat("soundVolume", 1.0f);
	}

	void Start()
	{
		// Assigning through the properties sends the volumes read in Awake to SoundManager, now
		// that Start runs after every Awake.
		MusicVolume = m_musicVolume;
		SoundVolume = m_soundVolume;
	}

	public GameMode GetGameMode()
	{
		return m_gameMode;
	}

	public void SetGameMode(GameMode mode)
	{
		m_gameMode = mode;

		// Any mode but Multiplayer falls back to one player, so the totals, saves and turn order
		// use only slot 0.
		if (mode != GameMode.Multiplayer)
		{
			m_numberOfPlayers = 1;
			m_activePlayer = 0;
		}
	}

	public string GetGameModeString()
	{
		return m_gameMode.ToString();
	}

	public void LoadScene(string sceneName)
	{
		StartCoroutine(DoLoadScene(sceneName));
	}

	IEnumerator DoLoadScene(string sceneName)
	{
		m_loadingScreen.Show();
		// The menu comes in by way of the "Loading" scene, which loads it in turn.
		yield return Application.LoadLevelAsync(sceneName == "Start Scene" ? "Loading" : sceneName);
		m_loadingScreen.Hide();
	}

	public void StartNewGame(string sceneName)
	{
		m_gameCoursesDetails.SetActiveHole(sceneName);

		m_activePlayer = 0;
		m_totals = new int[4];
		AchievementManager.Instance.ResetHolesInOne();
		// Clears this mode's saved flag; SaveGame sets it again only after a hole is finished with
		// another hole to go.
		PlayerPrefs.SetInt(GetGameModeString().ToLower() + "GameSaved", 0);

		LoadScene(sceneName);
	}

	public void ResumeLastGame()
	{
		string prefix = GetGameModeString().ToLower();
		string hole = PlayerPrefs.GetString(prefix + "Hole");

		m_gameCoursesDetails.SetActiveHole(hole);
		m_activePlayer = 0;
		// A missing key gives 0, so no totals or avatars are read and the player count is 0.
		m_numberOfPlayers = PlayerPrefs.GetInt(prefix + "Players");
		for (int i = 0; i < m_numberOfPlayers; ++i)
		{
			// For example, in Championship player 1's total comes from the key
			// "championshipTotal1".
			m_totals[i] = PlayerPrefs.GetInt(prefix + "Total" + i);
			if (m_gameMode == GameMode.Multiplayer)
				m_avatar[i] = (Avatar)PlayerPrefs.GetInt(prefix + "Avatar" + i);
		}

		LoadScene(hole);
	}

	void SaveGame(string hole)
	{
		string prefix = GetGameModeString().ToLower();

		PlayerPrefs.SetInt(prefix + "GameSaved", 1);
		PlayerPrefs.SetString(prefix + "Hole", hole);
		PlayerPrefs.SetInt(prefix + "Players", m_numberOfPlayers);
		for (int i = 0; i < m_numberOfPlayers; ++i)
		{
			PlayerPrefs.SetInt(prefix + "Total" + i, m_totals[i]);
			if (m_gameMode == GameMode.Multiplayer)
				PlayerPrefs.SetInt(prefix + "Avatar" + i, (int)m_avatar[i]);
		}
	}

	// Called by InGame once the hole is over and its score saved.
	public void FinishedHole()
	{
		GameCoursesDetails details = m_gameCoursesDetails;
		InGame.Instance.ShutDownLevel();

		if (m_gameMode == GameMode.TimeTrial)
		{
			if (InGame.Instance.HoleTime <= details.GetActiveHoleDetails().m_3CrownTime)
				AchievementManager.Instance.GoldCrownTime(details.m_activeHole + details.m_activeCourse * 9);
		}
		else if (m_gameMode != GameMode.Practice)
		{
			m_totals[m_activePlayer] += InGame.Instance.Shots;

			// Next player plays the same hole.
			if (++m_activePlayer < m_numberOfPlayers)
			{
				// The same hole's scene is loaded again for the next player; the active hole does
				// not change.
				LoadScene(details.GetActiveHoleDetails().m_sceneName);
				return;
			}
			m_activePlayer = 0;

			string nextHole = details.GetNextHole();
			if (nextHole == null)
			{
				// Last hole of the course: the below-par check, then on to the next course.
				if (m_gameMode == GameMode.Championship)
				{
					int par = 0;
					// Only player 0's total is compared with the course par, which Championship,
					// being single-player, always uses.
					foreach (int holePar in details.GetParsOfActiveCourse())
						par += holePar;

					if (m_totals[0] < par)
						AchievementManager.Instance.ScoredBelowPar(details.m_activeCourse);
				}

				nextHole = details.GetFirstHoleOfNextCourse();
				// Totals restart with each course, so each below-par check covers only that
				// course's holes.
				m_totals = new int[4];
			}

			if (nextHole != null)
			{
				details.SetActiveHole(nextHole);
				// Saved after SetActiveHole, so a resume starts at the coming hole with the totals
				// as they stand.
				SaveGame(nextHole);
				LoadScene(nextHole);
				return;
			}

			// Last course played.
			PlayerPrefs.SetInt(GetGameModeString().ToLower() + "GameSaved", 0);
		}

		// Practice, time trials and the end of the last course all lead here; DoLoadScene replaces
		// this name with "Loading".
		LoadScene("Start Scene");
	}

	// Called by AchievementManager the first time a hole unlocks.
	public void HoleUnlocked()
	{
		m_holeUnlockUI.ShowUnlock();
	}
}
