/*
 * When this object is destroyed, unloads every loaded AudioClip, Mesh and AnimationClip that
 * Resources.FindObjectsOfTypeAll returns, even ones other objects still use. Each mesh has its
 * data cleared before it is unloaded.
 */
using UnityEngine;

public class UnloadResource : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnDestroy()
	{
		Object[] res = Resources.FindObjectsOfTypeAll(typeof(AudioClip));
		foreach(Object obj in res)
		{
			Resources.UnloadAsset(obj);
		}
	
		res = Resources.FindObjectsOfTypeAll(typeof(Mesh));
		foreach(Object obj in res)
		{
			(obj as Mesh).Clear();
			Resources.UnloadAsset(obj);
		}
		
		res = Resources.FindObjectsOfTypeAll(typeof(AnimationClip));
		foreach(Object obj in res)
		{
			Resources.UnloadAsset(obj);
		}
	}
}
