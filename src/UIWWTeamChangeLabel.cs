using UnityEngine;

public class UIWWTeamChangeLabel : MonoBehaviour {
	
	private int frame;
	
	// Use this for initialization
	void Start () {
		frame = 0;
		(gameObject.GetComponent<UILabel>()).text = string.Empty;
	}
	
	// Update is called once per frame
	void Update () {
		frame ++;
		// Clears the label once more than 256 frames have passed since Start or the last clear, so
		// the delay depends on frame rate.
		if((gameObject.GetComponent<UILabel>()).text != string.Empty && frame > 256)
		{
			(gameObject.GetComponent<UILabel>()).text = string.Empty;
			frame = 0;
		}
	}
}
