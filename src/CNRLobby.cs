using UnityEngine;

public class CNRLobby : MonoBehaviour {

    // Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	   Debug.Log(transform.rotation.ToString());
       Debug.Log(transform.rotation.ToString().Split('(')[1]);
	}

    void OnGUI()
    {
        if (GUILayout.Button("Local Server (6/10)"))
        {
        }
    }
}
