/*
 * Handles pause, result and rate-us menu buttons, choosing what to do from the clicked object's
 * name. Menus other than the rate-us menu freeze time and audio when they start and hide the game.
 * Resume restores them and removes the pause menu. Restart, menu and next remove the open menu,
 * reset the time scale and spawn the Loading prefab after updating progress in PlayerPrefs and
 * Constants.
 */
using UnityEngine;

public class SubMenuListener : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
		// Each time a NextButton starts, unlocked levels grows by one, but only while it is below
		// the current level.
		if(name=="NextButton"){

			if(PlayerPrefs.GetInt("UnlockedLevels",0)<PlayerPrefs.GetInt("CurrentLevel",0))
				PlayerPrefs.SetInt("UnlockedLevels",PlayerPrefs.GetInt("UnlockedLevels",0)+1);
		}
		
		// The rate-us menu is left out here, so it does not freeze time or hide the game.
		if(!transform.root.name.Contains("RateUsMenu")){
			StopEverything();
			
			GameObject.FindGameObjectWithTag("GameManager").SendMessage("HideEveryThing");
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
	
	void  OnClick () {

		switch (gameObject.name){

		case "ResumeButton":
			Constants.isGamePause = false;
			StartEverything();
			
			GameObject.FindGameObjectWithTag("GameManager").SendMessage("ShowEveryThing");
			
			// Only the pause menu is removed here; time and audio were already restored by
			// StartEverything.
			Destroy(GameObject.FindGameObjectWithTag("PauseMenu").gameObject);
			
			Resources.UnloadUnusedAssets();
			
			break;

		case "RestartButton":
			StartEverything();
			RestartGame();
			break;

		case "MenuButton":
			StartEverything();
			InitializeMainMenu();
			break;

		case "NextButton":
			StartEverything();
			LoadNextLevel();
			break;

		case "LikeButton":
			Like();
			break;

		case "DisLikeButton":
			DisLike();
			break;
		}
	}

	void Like(){
		Application.OpenURL ("market://details?id=com.example.game");

		// Both rate-us answers store the same status value, 10.
		PlayerPrefs.SetInt("RateUsStatus",10);
		Destroy(GameObject.FindGameObjectWithTag("RateUsMenu").gameObject);
	}

	void DisLike(){
		PlayerPrefs.SetInt("RateUsStatus",10);
		Destroy(GameObject.FindGameObjectWithTag("RateUsMenu").gameObject);
	}

	void RestartGame(){

		Time.timeScale =1f;

		// Only the first menu found is destroyed, checked in pause, level-complete, game-over
		// order.
		if(GameObject.FindGameObjectWithTag("PauseMenu")!=null){
			Destroy(GameObject.FindGameObjectWithTag("PauseMenu").gameObject);
		}else
			if(GameObject.FindGameObjectWithTag("LevelCompleteMenu")!=null){
			Destroy(GameObject.FindGameObjectWithTag("LevelCompleteMenu").gameObject);
		}else
			if(GameObject.FindGameObjectWithTag("GameOverMenu")!=null){
			Destroy(GameObject.FindGameObjectWithTag("GameOverMenu").gameObject);
		}
		
		Resources.UnloadUnusedAssets();

		Instantiate(Resources.Load("Menu/Loading") as GameObject);
	}

	void InitializeMainMenu(){

		Time.timeScale =1f;

		if(GameObject.FindGameObjectWithTag("PauseMenu")!=null){
			Destroy(GameObject.FindGameObjectWithTag("PauseMenu").gameObject);
		}else
			if(GameObject.FindGameObjectWithTag("LevelCompleteMenu")!=null){
			Destroy(GameObject.FindGameObjectWithTag("LevelCompleteMenu").gameObject);
		}else
			if(GameObject.FindGameObjectWithTag("GameOverMenu")!=null){
			Destroy(GameObject.FindGameObjectWithTag("GameOverMenu").gameObject);
		}
		
		Resources.UnloadUnusedAssets();
		
		// Scene index 0 is set before the Loading prefab is created; RestartGame leaves this value
		// unchanged.
		Constants.scenetoload = 0;

		Instantiate(Resources.Load("Menu/Loading") as GameObject);
	}

	void LoadNextLevel(){

		Time.timeScale =1f;
		
		if(GameObject.FindGameObjectWithTag("PauseMenu")!=null){
			Destroy(GameObject.FindGameObjectWithTag("PauseMenu").gameObject);
		}else
			if(GameObject.FindGameObjectWithTag("LevelCompleteMenu")!=null){
			Destroy(GameObject.FindGameObjectWithTag("LevelCompleteMenu").gameObject);
		}else
			if(GameObject.FindGameObjectWithTag("GameOverMenu")!=null){
			Destroy(GameObject.FindGameObjectWithTag("GameOverMenu").gameObject);
		}
		
		Resources.UnloadUnusedAssets();

			PlayerPrefs.SetInt("CurrentLevel",PlayerPrefs.GetInt("CurrentLevel",0)+1);

		// The level wraps to 1 after the last one: with totalLevels 10, level 10 becomes 11 and is
		// reset to 1.
		if(PlayerPrefs.GetInt("CurrentLevel",0)>Constants.totalLevels)
			PlayerPrefs.SetInt("CurrentLevel",1);
		
		// The scene index cycles 1, 2, 3, 1; from 0, as set by InitializeMainMenu, it goes to 1.
		if(Constants.scenetoload >=3)
			Constants.scenetoload = 1;
		else
			Constants.scenetoload++;

		Instantiate(Resources.Load("Menu/Loading") as GameObject);
	}

	void StopEverything(){
		Time.timeScale = 0;
		AudioListener.pause = true;
	}

	void StartEverything(){
		Time.timeScale = 1;
		// Audio stays paused unless MusicStatus is 0.
		if(PlayerPrefs.GetInt("MusicStatus",0)==0)
			AudioListener.pause = false;
	}
}
