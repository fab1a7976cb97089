using UnityEngine;
using System.IO;

/// <summary>
/// Writes a skin's image where the player can take it from the device (persistentDataPath).
/// </summary>
public class ExportSkin : MonoBehaviour {

	public static ExportSkin mInstance;

	public Texture2D[] mSkinTextures;

	void Awake()
	{
		mInstance = this;
	}

	void OnDestroy()
	{
		if(mInstance == this)
			mInstance = null;
	}

	public void ExportCurSkin(int index)
	{
		string path = Path.Combine(Application.persistentDataPath, GrowthManagerKit.GetAllSkinNameList()[index] + ".png");
		File.WriteAllBytes(path, mSkinTextures[index].EncodeToPNG());
		Debug.Log("Skin exported : " + path);
	}
}
