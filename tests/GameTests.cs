/*
 * Drives the level that Program.Level builds through Engine frames and scripted menu clicks,
 * checking the waypoint preview, the train's run, the countdown, the menus and the scene loads.
 * The constructor resets the static engine and game state that each test depends on. It also sends
 * console output into a StringWriter, so lines from Debug.Log, DrawLine and OpenURL can be
 * asserted. A frame lasts 0.02 s at time scale 1, so 50 frames make one game second.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's state is static, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {
	/// <summary>
	/// Holds everything written to the console since the test began; a test clears it when it wants
	/// to check only later output.
	/// </summary>
	StringWriter log = new StringWriter();

	// Each test loads level 1 of scene 1 as the example does.
	public GameTests () {
		Console.SetOut(log);
		// Engine.Play leaves isPlaying set, so each test starts again in edit mode, which the
		// preview test's first gizmo pass needs.
		Application.isPlaying = false;
		Time.timeScale = 1;
		AudioListener.pause = false;
		PlayerPrefs.SetInt("CurrentLevel", 1);
		SceneManager.LoadScene(Constants.scenetoload = 1);
		Constants.accelInput = 10;
		Program.Level();
	}

	static Vector3 EnginePosition { get { return Program.train.TrainParts[0].position; } }

	static void Click (string menu, string button) {
		GameObject clicked = Program.Menu(menu, button)[0];
		// The first frame starts the button's script before the click; the second gives whatever
		// the click set up its own frame before the asserts run.
		Engine.Play();
		clicked.SendMessage("OnClick");
		Engine.Play();
	}

	[Fact]
	public void PreviewDrawsTheChainInEditModeOnly () {
		Transform path = Program.train.waypoints[0];
		Engine.DrawGizmos();
		// Five waypoints at z 10 to 50 give four segments, the first running from the red first
		// waypoint to the second.
		Assert.Equal(4, log.ToString().Split("DrawLine").Length - 1);
		Assert.Contains("DrawLine (0.00, 0.00, 10.00) -> (0.00, 0.00, 20.00) RGB(1, 0, 0)", log.ToString());
		// The fifth waypoint was built cyan with show off, so these asserts expect the gizmo pass
		// to have changed it.
		Assert.Equal(new Color(1, 0, 0), path.GetChild(4).GetComponent<Renderer>().sharedMaterial.color);
		Assert.True(path.GetChild(4).GetComponent<DrawLineToNext>().show);

		// Play sets Application.isPlaying, after which the preview is expected to draw nothing.
		Engine.Play();
		log.GetStringBuilder().Clear();
		Engine.DrawGizmos();
		Assert.DoesNotContain("DrawLine", log.ToString());
	}

	[Fact]
	public void TrainFollowsThePathAndStopsAtTheLastWaypoint () {
		// This extra child is expected to be left out, since the assert below still counts only
		// the five waypoints.
		new GameObject("Waypoint_original").transform.parent = Program.train.waypoints[0];
		Engine.Play(400);
		Assert.Equal(5, Program.train.waypointsArray.Count);
		Assert.Equal(new[] { 5, 4, 4 }, Program.train.counter);
		Assert.True(Vector3.Distance(EnginePosition, new Vector3(0, 0, 50)) < 0.5f);
		Vector3 stopped = EnginePosition;
		Engine.Play(10);
		Assert.Equal(stopped, EnginePosition);
	}

	[Fact]
	public void ActivateFireSwitchesBothFiresOn () {
		Program.train.ActivateFire();
		Assert.All(Program.train.Fire, fire => Assert.True(fire.activeSelf));
	}

	[Fact]
	public void CountdownShowsTheLevelTimeAndFreezes () {
		PlayerPrefs.SetInt("CurrentLevel", 2);
		Engine.Play(100);
		// Level 2 gets 35 s; 100 frames at 0.02 s use 2 s, leaving 33.
		Assert.StartsWith("00:33:", Program.timerLabel.text);
		// At time scale 0 each frame's deltaTime is 0 and FixedUpdate is skipped, so the label
		// must not move; after that, the pause flag alone must hold it too.
		Time.timeScale = 0;
		Engine.Play(100);
		Assert.StartsWith("00:33:", Program.timerLabel.text);
		Time.timeScale = 1;
		Constants.isGamePause = true;
		Engine.Play(100);
		Assert.StartsWith("00:33:", Program.timerLabel.text);
	}

	[Fact]
	public void TimeUpEndsTheGameAndStopsTheTrain () {
		Constants.accelInput = 1;
		// 1500 frames are 30 s, the whole of level 1's time; at accelInput 1 the engine is
		// expected to stop still short of z 45.
		Engine.Play(1500);
		Assert.Equal("00:00:00", Program.timerLabel.text);
		Assert.Equal(1, Constants.gameOverReason);
		Assert.True(Constants.isGameOver);
		Vector3 stopped = EnginePosition;
		Assert.True(stopped.z < 45);
		Engine.Play(10);
		Assert.Equal(stopped, EnginePosition);
	}

	[Fact]
	public void MenuFreezesTimeAndAudioAndHidesTheUiButRateUsDoesNot () {
		// RateUsMenu is expected to leave the clock and the UI alone and PauseMenu to stop both;
		// each menu's script starts on the frame after it is made.
		Program.Menu("RateUsMenu", "LikeButton");
		Engine.Play();
		Assert.Equal(1, Time.timeScale);
		Assert.True(Program.timerLabel.gameObject.activeSelf);

		Program.Menu("PauseMenu", "ResumeButton");
		Engine.Play();
		Assert.Equal(0, Time.timeScale);
		Assert.True(AudioListener.pause);
		Assert.False(Program.timerLabel.gameObject.activeSelf);
	}

	[Fact]
	public void NextButtonUnlocksOnlyWhileUnlockedTrailsCurrentLevel () {
		PlayerPrefs.SetInt("CurrentLevel", 3);
		PlayerPrefs.SetInt("UnlockedLevels", 2);
		Program.Menu("LevelCompleteMenu", "NextButton");
		// Both menus run Start: the first raises UnlockedLevels from 2 to 3, and the second then
		// finds it equal to CurrentLevel 3 and leaves it, so the result is 3, not 4.
		Program.Menu("LevelCompleteMenu", "NextButton");
		Engine.Play();
		Assert.Equal(3, PlayerPrefs.GetInt("UnlockedLevels", 0));
	}

	[Fact]
	public void ResumeRestartsTimeAndShowsTheUiButKeepsMutedAudioPaused () {
		// With MusicStatus 1, audio is expected to stay paused while time and the UI come back.
		PlayerPrefs.SetInt("MusicStatus", 1);
		Constants.isGamePause = true;
		Click("PauseMenu", "ResumeButton");
		Assert.False(Constants.isGamePause);
		Assert.Equal(1, Time.timeScale);
		Assert.True(AudioListener.pause);
		Assert.True(Program.timerLabel.gameObject.activeSelf);
		Assert.Null(GameObject.FindGameObjectWithTag("PauseMenu"));
	}

	[Fact]
	public void RestartReloadsTheSameSceneAfresh () {
		PlayerPrefs.SetInt("MusicStatus", 0);
		Constants.scenetoload = 2;
		// 1500 frames use up level 1's 30 s, so the game is over before Restart; the reloaded
		// scene is expected to be 2, following scenetoload rather than the level.
		Engine.Play(1500);
		Click("GameOverMenu", "RestartButton");
		Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
		Assert.Null(GameObject.FindGameObjectWithTag("Player"));
		Assert.Equal(1, Time.timeScale);
		Assert.False(AudioListener.pause);

		Program.Level();
		// GameManager.Start clears isGameOver on the rebuilt level and the level clock restarts
		// from 0, so 2 s in shows 28 of CurrentLevel 1's 30 s.
		Engine.Play(100);
		Assert.False(Constants.isGameOver);
		Assert.StartsWith("00:28:", Program.timerLabel.text);
	}

	[Fact]
	public void MenuButtonLoadsTheMainMenu () {
		Click("PauseMenu", "MenuButton");
		Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
		Assert.Null(GameObject.FindGameObjectWithTag("PauseMenu"));
	}

	[Fact]
	public void NextWrapsTheLevelAndCyclesTheScenes () {
		// CurrentLevel at totalLevels (10) is expected to wrap to 1 while scene 3 gives way to
		// scene 1; from there the next click gives level 2 and scene 2.
		PlayerPrefs.SetInt("CurrentLevel", Constants.totalLevels);
		Constants.scenetoload = 3;
		Click("LevelCompleteMenu", "NextButton");
		Assert.Equal(1, PlayerPrefs.GetInt("CurrentLevel", 0));
		Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);

		Program.Level();
		Click("LevelCompleteMenu", "NextButton");
		Assert.Equal(2, PlayerPrefs.GetInt("CurrentLevel", 0));
		Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
	}

	[Fact]
	public void LikeAndDisLikeAnswerTheRateUsMenu () {
		// Both answers are expected to set RateUsStatus to 10 and close the menu; only Like is
		// checked for the store link.
		PlayerPrefs.SetInt("RateUsStatus", 0);
		Click("RateUsMenu", "LikeButton");
		Assert.Contains("OpenURL market://details?id=com.example.game", log.ToString());
		Assert.Equal(10, PlayerPrefs.GetInt("RateUsStatus", 0));
		Assert.Null(GameObject.FindGameObjectWithTag("RateUsMenu"));

		PlayerPrefs.SetInt("RateUsStatus", 0);
		Click("RateUsMenu", "DisLikeButton");
		Assert.Equal(10, PlayerPrefs.GetInt("RateUsStatus", 0));
		Assert.Null(GameObject.FindGameObjectWithTag("RateUsMenu"));
	}
}
