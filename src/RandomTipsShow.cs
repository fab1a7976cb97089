using UnityEngine;

public class RandomTipsShow : MonoBehaviour 
{
	
	// Use this for initialization
	void Start () 
	{
		this.gameObject.GetComponent<UILabel>().text = UserDataController.GetRandomTips();
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
}
