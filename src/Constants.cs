/// <summary>
/// The game's state and level data, shared by every script and kept across scene loads.
/// </summary>
public static class Constants {
	public static bool isGameOver;
	public static bool isMissionComplete;
	public static bool isGamePause;
	/// <summary>Why the game ended: 1 when time ran out.</summary>
	public static int gameOverReason;
	/// <summary>The build index that the loading screen loads; 0 is the main menu.</summary>
	public static int scenetoload;
	/// <summary>The speed that the throttle asks of the train.</summary>
	public static float accelInput;
	public static int totalLevels = 10;
	/// <summary>Seconds for each level, CurrentLevel 1 first.</summary>
	public static int[] timePerLevel = {30, 35, 40, 45, 50, 55, 60, 65, 70, 75};
}
