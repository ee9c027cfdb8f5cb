/*
 * Counts down from the current level's time limit and shows it as minutes:seconds:hundredths. Once
 * under a second remains, it sends GameOver to the Player-tagged object and stops counting.
 */
using UnityEngine;
public class Timer : MonoBehaviour {

	public UILabel timerLabel;
		public float remainingTime;
	private float minutes;
	private float seconds;
	private float fraction;
	bool isTimeUp;
	int currentLevelTime;
	// Use this for initialization
	void Start () {
		isTimeUp = false;
		// CurrentLevel is treated as 1-based, so level 1 reads the first entry of timePerLevel.
		currentLevelTime =Constants.timePerLevel[(PlayerPrefs.GetInt("CurrentLevel",0)-1)];
	}
	
	void FixedUpdate () {
	}

	// Update is called once per frame
	void Update () {
	if(Constants.isGameOver==false && Constants.isMissionComplete==false && Constants.isGamePause==false && isTimeUp==false){
			CountDown();

			if(remainingTime<1f){

				GameObject.FindGameObjectWithTag("Player").SendMessage("GameOver");

				timerLabel.text= "00:00:00";			

				Constants.gameOverReason = 1;
				isTimeUp = true;
			}
		}
	}

	void CountDown(){
		// Remaining time is recomputed from time since level load rather than decremented: with a
		// limit of 120 and 30.25 seconds elapsed, 89.75 shows as 01:29:75.
		remainingTime = Mathf.Abs( Time.timeSinceLevelLoad - currentLevelTime);
		minutes = Mathf.FloorToInt(remainingTime/60);
		seconds = Mathf.FloorToInt(remainingTime%60);
		fraction = Mathf.FloorToInt(remainingTime*100 %100);

		

		timerLabel.text= string.Format("{0:00}:{1:00}:{2:00}", minutes, seconds, fraction);

	}


}
