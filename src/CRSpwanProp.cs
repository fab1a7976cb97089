using UnityEngine;

/// <summary>
/// Drops a prop where the local player died, for the others to pick up.
/// </summary>
public class CRSpwanProp : MonoBehaviour {

	public static CRSpwanProp mInstance;

	public GameObject[] mPropPrefabs;

	// Dropped props are numbered after the scene's own, per player, so that CRSynEvent finds them.
	private int mDroppedNum = 0;

	void Awake()
	{
		mInstance = this;
	}

	void OnDestroy()
	{
		if(mInstance == this)
			mInstance = null;
	}

	public void SpwanOneProp()
	{
		int prefabIndex = Random.Range(0, mPropPrefabs.Length);
		int dynamicIndex = 1000 + PhotonNetwork.player.ID * 100 + mDroppedNum;
		mDroppedNum++;
		SpwanProp(prefabIndex, CRPlayer.mInstance.transform.position, dynamicIndex);
		CRSynEvent.mInstance.GenPropSpawnEvent(prefabIndex, CRPlayer.mInstance.transform.position, dynamicIndex);
	}

	// A prop dropped here, or by another player of the room through CRSynEvent.
	public void SpwanProp(int prefabIndex, Vector3 position, int dynamicIndex)
	{
		GameObject prefab = mPropPrefabs[prefabIndex];
		GameObject prop = Instantiate(prefab, position, prefab.transform.rotation) as GameObject;
		CRProp crProp = prop.GetComponent<CRProp>();
		crProp.m_Propstate = CRPropState.PropInGround;
		crProp.m_DynamicIndex = dynamicIndex;
	}
}
