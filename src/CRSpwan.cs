using UnityEngine;

/// <summary>
/// Spawn points of the round: one set in the start area, one on the battle field.
/// </summary>
public class CRSpwan : MonoBehaviour {

	public static CRSpwan mInstance;

	public Transform[] mRobberPositions;
	public Transform[] mRobberBattlePositions;

	void Awake()
	{
		mInstance = this;
	}

	void OnDestroy()
	{
		if(mInstance == this)
			mInstance = null;
	}

	public Vector3 GetSpawnRobberPosition()
	{
		return mRobberPositions[Random.Range(0, mRobberPositions.Length)].position;
	}

	public Vector3 GetSpawnRobberBattlePosition()
	{
		return mRobberBattlePositions[Random.Range(0, mRobberBattlePositions.Length)].position;
	}
}
