// Library calls (jobs 28-30) and the rules under them: JSON, XMLNode, path finding, timers, courses, scores, achievements, sounds.
using System.Collections;
using System.Collections.Generic;
using Framework;
using UnityEngine;
using Xunit;

/// <summary>
/// Each scene-driven case starts a scene with Play.Start, which is what gives Play.Log its warnings
/// and service lines; the pure library cases build their objects directly and need no scene.
/// </summary>
public class LibraryTests
{
	/// <summary>
	/// An empty subclass whose only use is checking that Singleton&lt;T&gt;.Instance hands back the
	/// same object on every read.
	/// </summary>
	class Plain : Singleton<Plain>
	{
	}

	// a flat rectangle of walkable ground
	static PathFindingNode Area(float x0, float z0, float x1, float z1)
	{
		// The corners sit at height 5 and go around the rectangle in order, yet the expected
		// points below have height 0, so graph queries return points on the ground plane.
		PathFindingPoly p = new PathFindingPoly();
		p.AddVert(new Vector3(x0, 5, z0));
		p.AddVert(new Vector3(x1, 5, z0));
		p.AddVert(new Vector3(x1, 5, z1));
		p.AddVert(new Vector3(x0, 5, z1));
		return new PathFindingNode(p);
	}

	[Fact]
	public void Job28_JsonAndXmlPathsReadNestedValues()
	{
		Hashtable h = JSON.ParseJSON("{\"name\":\"Wave\",\"par\":3,\"hole\":{\"x\":\"1\"},\"tags\":[\"a\",\"b\"],\"shots\":[{\"n\":\"1\"},{\"n\":\"2\"}]}");
		Assert.Equal(5, h.Count);
		Assert.Equal("Wave", h["name"]);
		// A bare number such as 3 reads back as the string "3", so callers convert values
		// themselves; nested objects come back as Hashtable and arrays as ArrayList.
		Assert.Equal("3", h["par"]);
		Assert.Equal("1", ((Hashtable)h["hole"])["x"]);
		Assert.Equal(new ArrayList { "a", "b" }, (ArrayList)h["tags"]);
		ArrayList shots = (ArrayList)h["shots"];
		Assert.Equal(2, shots.Count);
		Assert.Equal("2", ((Hashtable)shots[1])["n"]);
		// spaces and line breaks between tokens belong to no value
		h = JSON.ParseJSON("{ \"par\" : 3 ,\n \"hole\" : { \"x\" : \"1\" } }");
		// Two keys here against five above shows that the spaces and the line break add no
		// entries.
		Assert.Equal(2, h.Count);
		Assert.Equal("3", h["par"]);
		Assert.Equal("1", ((Hashtable)h["hole"])["x"]);

		// each tag holds a list of nodes, so a path names an index after each tag
		XMLNode hole = new XMLNode { { "name", "Bridge" } };
		XMLNodeList holes = new XMLNodeList { new XMLNode(), hole };
		XMLNode root = new XMLNode { { "course", new XMLNodeList { new XMLNode { { "hole", holes }, { "par", "3" } } } } };
		// The path alternates tag and index down to a key: course, its node 0, hole, its node 1,
		// then the value under name.
		Assert.Equal("Bridge", root.GetValue("course>0>hole>1>name"));
		Assert.Equal("3", root.GetValue("course>0>par"));
		// Assert.Same shows GetNode and GetNodeList return the stored objects themselves, so edits
		// through them change the tree.
		Assert.Same(hole, root.GetNode("course>0>hole>1"));
		Assert.Same(holes, root.GetNodeList("course>0>hole"));
	}

	[Fact]
	public void EmptyJsonAndXmlPathsThatRunOutOrMiss()
	{
		// Play.Start is needed here so the truncation warning checked below lands in Play.Log.
		Play.Start("Start Scene");
		Assert.Empty(JSON.ParseJSON("{}"));
		// An empty string value stays an empty string rather than turning into null.
		Assert.Equal("", JSON.ParseJSON("{\"a\":\"\"}")["a"]);
		XMLNode root = new XMLNode { { "par", "3" }, { "holes", new XMLNodeList { new XMLNode() } } };
		// The path runs past a plain value: the search stops at par, returns its "3" and logs the
		// part it reached.
		Assert.Equal("3", root.GetValue("par>x"));
		Assert.Contains("xml path search truncated. Wanted: par>x got: >par", Play.Log);
		// A missing key gives null, and so does a path that ends on a node instead of a value.
		Assert.Null(root.GetValue("none"));
		Assert.Null(root.GetValue("holes>0"));
	}

	[Fact]
	public void Job29_PathCrossesThreeAreasTurningInTheOpeningsAndTakesTheShorterRoute()
	{
		PathFindingGraph g = new PathFindingGraph();
		g.AddNode(Area(0, 0, 2, 2));
		g.AddNode(Area(1.5f, 0.5f, 6, 1.5f));
		g.AddNode(Area(5, 1, 5.8f, 6));
		// ConstructFromNodes is an iterator, so draining it here runs the whole build at once;
		// without the loop no bridges would exist.
		IEnumerator build = g.ConstructFromNodes();
		while (build.MoveNext())
		{
		}
		// Two overlapping pairs (first with corridor, corridor with the tall area) give four
		// bridges, one in each direction per pair.
		Assert.Equal(4, g.m_Bridges.Count);

		Vector3 start = new Vector3(0.5f, 0, 1), end = new Vector3(5.4f, 0, 5), c;
		List<Vector3> path = new List<Vector3>();
		Assert.True(g.FindPathFromPointToPoint(start, end, ref path));
		Assert.Equal(4, path.Count);
		// The first turn lies on the straight line from start (0.5, 1) to the corner (5, 1.5): z
		// rises 0.5 over 4.5 in x, so at the edge x = 2 it is 1 + 1.5/9 = 7/6.
		Assert.True(path[0] == start && path[1] == new Vector3(2, 0, 7 / 6f) && path[2] == new Vector3(5, 0, 1.5f) && path[3] == end);
		// a route is appended behind what the list holds, turning in the same places
		List<Vector3> more = new List<Vector3> { end };
		Assert.True(g.FindPathFromPointToPoint(start, end, ref more));
		// The list kept its first element, end, and the route was added after it, identical to the
		// route found into an empty list.
		Assert.Equal(path, more.GetRange(1, more.Count - 1));
		// At z = 1 the line stays inside the first area and the corridor, so nothing blocks it.
		Assert.True(g.AreNavPointsInLineOfSight(start, new Vector3(4, 0, 1), out c));
		Assert.False(g.AreNavPointsInLineOfSight(start, end, out c));
		// When sight is blocked, c is set to a point, here (2, 0, 2), the far corner of the first
		// area.
		Assert.True(c == new Vector3(2, 0, 2));
		g.FindClosestPointOnGraph(new Vector3(1, 3, 1), out c);
		// A point above the ground projects straight down to (1, 0, 1).
		Assert.True(c == new Vector3(1, 0, 1));

		// two routes between end areas: a straight corridor, and a longer area whose centre lies nearer the end
		g = new PathFindingGraph();
		g.AddNode(Area(0, 0, 2, 2));
		// The upper area overlaps the first and last areas but not the corridor, so there are
		// exactly two ways through.
		g.AddNode(Area(1.5f, 1.6f, 14, 3));
		g.AddNode(Area(1.5f, 0.5f, 10.5f, 1.5f));
		g.AddNode(Area(10, 0, 12, 2));
		build = g.ConstructFromNodes();
		while (build.MoveNext())
		{
		}
		path.Clear();
		Assert.True(g.FindPathFromPointToPoint(start, new Vector3(11.5f, 0, 1), ref path));
		// Two points means start and end only: at z = 1 the straight line runs through the
		// corridor, so no turn is needed.
		Assert.Equal(2, path.Count);
	}

	[Fact]
	public void PathRulesForOverlapsOutsidePointsAndParallelLines()
	{
		Play.Start("Start Scene");
		PathFindingNode a = Area(0, 0, 2, 2), b = Area(1, 0.5f, 3, 1.5f);
		PathFindingGraph g = new PathFindingGraph();
		g.AddNode(a);
		g.AddNode(b);
		IEnumerator build = g.ConstructFromNodes();
		while (build.MoveNext())
		{
		}
		Assert.Same(b, Assert.Single(a.Bridges).m_ToNode);
		Assert.Same(a, Assert.Single(b.Bridges).m_ToNode);
		PathFindingBridge ab = a.Bridges[0];
		// Endpoint order is not fixed, so the check uses their sum and the length between them:
		// the midpoint (2, 0, 1) and a length of about 1 fit a's edge x = 2 from z 0.5 to 1.5.
		Assert.True(ab.m_LinePoint1 + ab.m_LinePoint2 == new Vector3(4, 0, 2) && (ab.m_LinePoint1 - ab.m_LinePoint2).magnitude > 0.99f);

		Vector3 inside = new Vector3(0.5f, 0, 1), outside = new Vector3(5, 0, 5), c;
		g.FindClosestPointOnGraph(outside, out c);
		// The point outside all ground snaps to b's nearest corner, (3, 0, 1.5).
		Assert.True(c == new Vector3(3, 0, 1.5f));
		Assert.False(g.AreNavPointsInLineOfSight(inside, outside, out c));
		// If the far point is off the graph, c comes back as the start point.
		Assert.True(c == inside);
		List<Vector3> path = new List<Vector3> { Vector3.one };
		Assert.False(g.FindPathFromPointToPoint(inside, outside, ref path));
		// A failed search leaves the list as it was, still holding only its one element.
		Assert.Single(path);
		Assert.Contains("Failed to find start/end node", Play.Log);

		float u, v;
		Vector3 p, q = new Vector3(1, 0, 1);
		// Both lines run along x, one at z = 0 and one at z = 1, so all three calls report no
		// crossing or closest point.
		Assert.False(MathUtils.LineToLineIntersection(Vector3.zero, Vector3.right, Vector3.forward, q, out u, out v));
		Assert.False(MathUtils.LineSegmentToLineSegmentIntersection(Vector3.zero, Vector3.right, Vector3.forward, q, out p));
		Assert.False(MathUtils.ClosestPointOnLineToLine(Vector3.zero, Vector3.right, Vector3.forward, q, out p));
	}

	[Fact]
	public void Job30_UtilsHoleNamesCourseQueriesAndSingletons()
	{
		Vector2 c;
		AT_Utils.ClosestPointOnLine(new Vector2(4, 3), Vector2.zero, new Vector2(10, 0), out c);
		Assert.True(c == new Vector2(4, 0));
		// With both line ends at the origin the distance is just the point's length: sqrt(9 + 16)
		// = 5.
		Assert.Equal(5f, AT_Utils.DistanceOfPointToLine(new Vector2(3, 4), Vector2.zero, Vector2.zero), 4);
		// A null array is accepted, and each call adds at the end, so the order of calls is kept.
		Assert.Equal(new[] { "a", "b" }, AT_Utils.AddElementToArray("b", AT_Utils.AddElementToArray("a", (string[])null)));
		FriendlyHoleNames names = new FriendlyHoleNames();
		Assert.Equal("BIG WAVE", names.GetActiveHoleDisplayName("Hole 1 (wave)"));
		Assert.Equal("THE ICE IS FAST, SO PUTT GENTLY.", names.GetActiveHoleInformation("Hole 24 (Ice)"));
		Assert.Same(Plain.Instance, Plain.Instance);

		Play.Start("Start Scene");
		Play.Do("wait 0.1");
		GameCoursesDetails d = MainGame.Instance.m_gameCoursesDetails;
		d.SetActiveHole("Hole 12 (Grand Canyon)");
		// Course and hole are zero-based: course 1 is World, and Hole 12 is its third hole after
		// Hole 10 and Hole 11.
		Assert.Equal(1, d.m_activeCourse);
		Assert.Equal(2, d.m_activeHole);
		Assert.Equal("World", d.GetActiveCourseName());
		Assert.Equal(3, d.GetActiveHoleDetails().m_par);
		// These pars add up to 34, the World par used in MenuTests.
		Assert.Equal(new[] { 3, 4, 3, 4, 4, 3, 5, 4, 4 }, d.GetParsOfActiveCourse());
		Assert.Equal(24f, d.GetGoldCrownTime("Hole 12 (Grand Canyon)"));
		// The index runs over all holes in listed order, so it need not be the hole number minus
		// one: Hole 17 gives 22 further on.
		Assert.Equal(11, d.GetIndexOfHoleName("Hole 12 (Grand Canyon)"));
		Assert.Equal("Hole 13 (Atlantis)", d.GetNextHole());
		Assert.Equal("Hole 1 (wave)", d.GetFirstHole());

		// the menu reloaded: the kept singletons stay, the new copies go
		SoundManager sound = SoundManager.Instance;
		MainGame main = MainGame.Instance;
		// Reloading the scene that holds these objects must leave exactly one Framework and one
		// MainGame.
		EngineHost.LoadScene("Start Scene");
		Play.Do("wait 0.1");
		Assert.Same(sound, SoundManager.Instance);
		Assert.Same(main, MainGame.Instance);
		Assert.Single(EngineHost.SceneObjects, go => go.name == "Framework");
		Assert.Single(EngineHost.SceneObjects, go => go.name == "MainGame");
	}

	[Fact]
	public void CourseRulesSkipLockedBonusHolesAndCountTriviaAsNone()
	{
		Play.Start("Start Scene");
		Play.Do("wait 0.1");
		GameCoursesDetails d = MainGame.Instance.m_gameCoursesDetails;
		d.SetActiveHole("Hole 9 (Castle)");
		// Hole 9 ends its course, so there is no next hole, yet the next course's first hole is
		// found.
		Assert.Null(d.GetNextHole());
		Assert.Equal("Hole 10 (Pyramid)", d.GetFirstHoleOfNextCourse());
		d.SetActiveHole("Hole 18 (Final Challenge)");
		// The course after World is locked at first, so null comes back until its keys exist.
		Assert.Null(d.GetFirstHoleOfNextCourse());
		Assert.False(d.IsHoleUnlocked("Hole 20 (Monkeys)"));

		PlayerPrefs.SetInt("Unlock 2", 1);
		PlayerPrefs.SetInt("Unlock 5", 1);
		Assert.True(d.IsHoleUnlocked("Hole 20 (Monkeys)"));
		// With both keys set, the next course opens at Hole 20.
		Assert.Equal("Hole 20 (Monkeys)", d.GetFirstHoleOfNextCourse());
		// The query only reads: the active indices still point into World.
		Assert.Equal(1, d.m_activeCourse);
		Assert.Equal(7, d.m_activeHole);
		d.SetActiveHole("Hole 20 (Monkeys)");
		// The bonus course runs Hole 20 before Hole 17, and Hole 17 ends it.
		Assert.Equal("Hole 17 (Space)", d.GetNextHole());
		d.SetActiveHole("Hole 17 (Space)");
		Assert.Null(d.GetNextHole());
		Assert.Equal(22, d.GetIndexOfHoleName("Hole 17 (Space)"));
		// Trivia Room is not a hole: it gets index 0 and no gold time.
		Assert.Equal(0, d.GetIndexOfHoleName("Trivia Room"));
		Assert.Equal(0f, d.GetGoldCrownTime("Trivia Room"));
	}

	[Fact]
	public void TimersOverrunStopAtZeroLengthAndFollowTheirClocks()
	{
		GameTimer t = new GameTimer(2f);
		Assert.False(t.Update(1.5f));
		t.StopTimer();
		// While stopped, a 5-second step does nothing.
		Assert.False(t.Update(5f));
		t.StartTimer();
		// 1.5 + 1 = 2.5 passes the 2-second length; the overrun stays as -0.5 seconds remaining.
		Assert.True(t.Update(1f));
		Assert.Equal(-0.5f, t.GetTimeRemaining(), 4);
		t.SetTimerLength(3f);
		// A new length clears the finished state; only Reset refills the time.
		Assert.False(t.hasFinished);
		t.Reset();
		Assert.Equal(3f, t.GetTimeRemaining());
		// A zero-length timer counts as finished at once.
		Assert.True(new GameTimer(0f).hasFinished);

		// the pause menu stops Time; GameTime follows it and its own pause, NonStopTime runs on
		Play.Start("Start Scene");
		Time.timeScale = 0f;
		EngineHost.Step(0.1f);
		Assert.Equal(0f, GameTime.deltaTime);
		Assert.Equal(0.1f, NonStopTime.deltaTime, 4);
		Time.timeScale = 1f;
		GameTime.Paused = true;
		EngineHost.Step(0.2f);
		Assert.Equal(0f, GameTime.deltaTime);
		Assert.Equal(0.2f, NonStopTime.deltaTime, 4);
		GameTime.Paused = false;
		// After unpausing, deltaTime reads the last step's 0.2 right away, with no new step taken.
		Assert.Equal(0.2f, GameTime.deltaTime, 4);
	}

	[Fact]
	public void SubjectNotifiesEachObserverOnceUntilDetached()
	{
		Play.Start("Start Scene");
		Play.Do("wait 0.1");
		List<InputEvent> seen = new List<InputEvent>();
		// The delegate is kept in a variable so Detach can be handed the same value later.
		Subject<InputEvent>.nFunc f = seen.Add;
		InputManager.Instance.Attach(f);
		InputManager.Instance.Attach(seen.Add);
		Play.Do("down", "up");
		// Attaching the same method a second time still gives one call per event, and detaching
		// removes it entirely.
		Assert.Equal(new[] { InputEvent.Mouse_LB_Down, InputEvent.Mouse_LB_Up }, seen);
		InputManager.Instance.Detach(f);
		Play.Do("down", "up");
		Assert.Equal(2, seen.Count);
	}

	[Fact]
	public void CrownThresholdsAndWorseScoreKeepsTheLowerTime()
	{
		// A time of 0 earns no crowns; matching the gold time earns three.
		Assert.Equal(0, TimeTrialCard.GetNumberOfCrowns(0f, 10f));
		Assert.Equal(3, TimeTrialCard.GetNumberOfCrowns(10f, 10f));
		Assert.Equal(2, TimeTrialCard.GetNumberOfCrowns(15f, 10f));
		// 15 is 1.5 times 10 and still gives two crowns; 15.1 drops to one.
		Assert.Equal(1, TimeTrialCard.GetNumberOfCrowns(15.1f, 10f));

		Play.Start("Start Scene");
		ScoreController.instance.saveWorseScore(20f, "t");
		ScoreController.instance.saveWorseScore(25f, "t");
		// A worse time (25) does not replace the stored 20; a better one (15) does.
		Assert.Equal(20f, PlayerPrefs.GetFloat("t", 0f));
		ScoreController.instance.saveWorseScore(15f, "t");
		Assert.Equal(15f, PlayerPrefs.GetFloat("t", 0f));
	}

	[Fact]
	public void AchievementInTheListReachesBothServicesAnUnknownOneNeither()
	{
		Play.Start("Start Scene");
		Play.Do("wait 0.1");
		AchievementController.instance.unlockAchievement("Gold Crown Time");
		Assert.Contains("Score service: achievement 1006 unlocked", Play.Log);
		Assert.Contains("Achievement service: reported gold_crown_time at 100%", Play.Log);
		// Only log text written after this point is checked below.
		int from = Play.Log.Length;
		AchievementController.instance.unlockAchievement("Hole in two");
		string s = Play.Log.Substring(from);
		Assert.Contains("unlockWithOpenFient name Hole in twoACHIEVEMENT NOT FOUND", s);
		Assert.Contains("unlockWithGamecentre.Hole in twoACHIEVEMENT NOT FOUND", s);
		// A name that is not in the list logs a not-found line on each of the two unlock paths and
		// reaches neither service.
		Assert.DoesNotContain("service:", s);
	}

	[Fact]
	public void SoundLevelsApplyToWhatPlaysMuteAndFadeOut()
	{
		Play.Start("Start Scene");
		Play.Do("wait 0.1");
		MainGame.Instance.MusicVolume = 0.8f;
		MainGame.Instance.SoundVolume = 0.5f;
		PlayMusicScript speaker = new GameObject("Speaker").AddComponent<PlayMusicScript>();
		speaker.m_musicClip = SceneKit.Sound("Theme", 60);
		// Both level checks read a quarter of MusicVolume: 0.8 gives 0.2 here and 0.4 gives 0.1
		// below; the trailing newline makes the match exact.
		Assert.Contains("Theme volume 0.2" + System.Environment.NewLine, Play.Do("wait 0.2", "screen"));
		// The click plays at the sound level itself.
		Assert.Contains("Click volume 0.5", Play.Do("click Options", "screen"));
		SoundManager.Instance.MuteAllSounds();
		string s = Play.Do("screen");
		Assert.Contains("Theme muted", s);
		// While muted, no source reports a volume.
		Assert.DoesNotContain(" volume ", s);
		SoundManager.Instance.UnmuteAllSounds();
		MainGame.Instance.MusicVolume = 0.4f;
		// A level changed while the music plays takes effect on it.
		Assert.Contains("Theme volume 0.1" + System.Environment.NewLine, Play.Do("wait 0.1", "screen"));
		speaker.Shutdown();
		// Shutdown fades the music out; within 0.6 seconds it is gone from the screen.
		Assert.DoesNotContain("Theme", Play.Do("wait 0.6", "screen"));
	}
}
