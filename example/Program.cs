using System;
using UnityEngine;
using UnityEngine.SceneManagement;

// The start: plays the host's part. It lays out a level, draws the waypoint preview as the editor
// would, plays frames, and clicks a menu button as NGUI does.
public static class Program {
	public static TrainController train;
	public static UILabel timerLabel;

	static void Main () {
		// As a saved game, the level select and the throttle would.
		PlayerPrefs.SetInt("CurrentLevel", 1);
		SceneManager.LoadScene(Constants.scenetoload = 1);
		Constants.accelInput = 10;
		Level();

		Engine.DrawGizmos();
		while (!Constants.isGameOver) {
			Engine.Play(250);
			Console.WriteLine("{0}  engine at {1}, counters {2}", timerLabel.text,
				train.TrainParts[0].position, string.Join(" ", train.counter));
		}
		Console.WriteLine("Game over, reason {0}", Constants.gameOverReason);

		GameObject[] buttons = Menu("GameOverMenu", "RestartButton", "MenuButton");
		Engine.Play();
		buttons[0].SendMessage("OnClick");
		Engine.Play();
		Console.WriteLine("Scene {0} loaded", SceneManager.GetActiveScene().buildIndex);
	}

	// A level's objects: five waypoints, the train on the first, the timer and the GameManager.
	public static void Level () {
		Transform path = new GameObject("Waypoints").transform;
		for (int i = 1; i <= 5; i++) {
			var waypoint = new GameObject("Waypoint_" + i);
			waypoint.transform.parent = path;
			waypoint.transform.position = new Vector3(0, 0, i * 10);
			waypoint.AddComponent<Renderer>().sharedMaterial = new Material { color = i == 1 ? new Color(1, 0, 0) : Color.cyan };
			waypoint.AddComponent<DrawLineToNext>().show = i == 1;
		}

		var player = new GameObject("Train") { tag = "Player" };
		train = player.AddComponent<TrainController>();
		train.waypoints = new[] { path };
		train.TrainParts = new Transform[3];
		for (int part = 0; part < 3; part++) {
			train.TrainParts[part] = new GameObject("Part" + part).transform;
			train.TrainParts[part].parent = player.transform;
			train.TrainParts[part].position = new Vector3(0, 0, 10 - part * 3);
			// Coupling points at the back of each part.
			for (int point = 0; point < 4; point++) {
				Transform coupling = new GameObject("Point" + point).transform;
				coupling.parent = train.TrainParts[part];
				coupling.position = new Vector3(0, 0, 8.5f - part * 3);
			}
		}
		train.Fire = new[] { new GameObject("Fire"), new GameObject("Fire") };
		foreach (GameObject fire in train.Fire)
			fire.SetActive(false);

		var timer = new GameObject("Timer");
		timerLabel = timer.AddComponent<UILabel>();
		timer.AddComponent<Timer>().timerLabel = timerLabel;
		new GameObject("GameManager") { tag = "GameManager" }.AddComponent<GameManager>().inGameUI = new[] { timer };
	}

	// Opens a menu as its prefab lays it out: a root named and tagged as the menu, with buttons.
	public static GameObject[] Menu (string name, params string[] buttonNames) {
		var root = new GameObject(name) { tag = name };
		return Array.ConvertAll(buttonNames, buttonName => {
			var button = new GameObject(buttonName);
			button.transform.parent = root.transform;
			button.AddComponent<SubMenuListener>();
			return button;
		});
	}
}
