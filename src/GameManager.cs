using UnityEngine;

/// <summary>
/// On the GameManager object of each level: hides and shows the in-game UI for the menus.
/// </summary>
public class GameManager : MonoBehaviour {

	public GameObject[] inGameUI;

	// Use this for initialization
	void Start () {
		// Constants outlive a scene load, so each level starts afresh.
		Constants.isGameOver = false;
		Constants.isMissionComplete = false;
		Constants.isGamePause = false;
		Constants.gameOverReason = 0;
	}

	void HideEveryThing () {
		foreach (GameObject ui in inGameUI)
			ui.SetActive(false);
	}

	void ShowEveryThing () {
		foreach (GameObject ui in inGameUI)
			ui.SetActive(true);
	}
}
