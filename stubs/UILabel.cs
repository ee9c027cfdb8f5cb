// Stand-in for NGUI's UILabel: a script that holds the text it shows.
public class UILabel : UnityEngine.MonoBehaviour {
	public string text;
}
