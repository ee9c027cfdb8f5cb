using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The script of the Menu/Loading prefab, the loading screen that the menus open.
/// </summary>
public class Loading : MonoBehaviour {

	// Use this for initialization
	void Start () {
		SceneManager.LoadScene(Constants.scenetoload);
	}
}
