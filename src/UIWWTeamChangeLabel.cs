using UnityEngine;

public class UIWWTeamChangeLabel : MonoBehaviour {
	
	private int frame;
	
	// Use this for initialization
	void Start () {
		frame = 0;
		gameObject.GetComponent<UILabel>().text = string.Empty;
	}
	
	// Update is called once per frame
	void Update () {
		frame = gameObject.GetComponent<UILabel>().text == string.Empty ? 0 : frame + 1;
		// Clears the label once it has shown for more than 256 frames, so the delay depends on
		// frame rate.
		if(gameObject.GetComponent<UILabel>().text != string.Empty && frame > 256)
		{
			gameObject.GetComponent<UILabel>().text = string.Empty;
			frame = 0;
		}
	}
}
