using UnityEngine;

public class MainMenuDirector : MonoBehaviour {
	
	public static MainMenuDirector mInstance = null;
	
	// Use this for initialization
	void Awake ()
	{
		mInstance = this;
	}	
	
	void Start ()
	{
	
	}
	
	void OnDisable(){
		mInstance = null;	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	public GameObject MainMenuPanel=null;
	public GameObject RatingPopPanel=null;

}
