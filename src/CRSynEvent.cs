using UnityEngine;

/// <summary>
/// Keeps the props of the room's players alike: a prop picked up goes for every player, found by
/// its m_DynamicIndex, and the master credits a client's pickup back to that client. A prop dropped
/// at a death is dropped in every player's scene.
/// </summary>
public class CRSynEvent : MonoBehaviour {

	public static CRSynEvent mInstance;

	private const byte EVENT_PROP_DESTROY = 2;
	private const byte EVENT_PROP_PICKUP = 3;
	private const byte EVENT_PROP_SPAWN = 6;

	void Awake()
	{
		mInstance = this;
	}

	void OnEnable()
	{
		PhotonNetwork.OnEventCall += OnEvent;
	}

	void OnDisable()
	{
		PhotonNetwork.OnEventCall -= OnEvent;
	}

	void OnDestroy()
	{
		if(mInstance == this)
			mInstance = null;
	}

	public void GenPropDestroyEvent(CRProp prop)
	{
		PhotonNetwork.RaiseEvent(EVENT_PROP_DESTROY, new int[] { prop.m_DynamicIndex, (int)prop.m_Proptype }, true, null);
		Destroy(prop.gameObject);
	}

	public void GenPropSpawnEvent(int prefabIndex, Vector3 position, int dynamicIndex)
	{
		PhotonNetwork.RaiseEvent(EVENT_PROP_SPAWN, new object[] { prefabIndex, position, dynamicIndex }, true, null);
	}

	private void OnEvent(byte eventCode, object content, int senderId)
	{
		if(eventCode == EVENT_PROP_DESTROY)
		{
			int[] propInfo = (int[])content;
			foreach(CRProp prop in FindObjectsOfType(typeof(CRProp)))
			{
				if(prop.m_DynamicIndex == propInfo[0])
					Destroy(prop.gameObject);
			}
			if(PhotonNetwork.isMasterClient)
			{
				RaiseEventOptions options = new RaiseEventOptions();
				options.TargetActors = new int[] { senderId };
				PhotonNetwork.RaiseEvent(EVENT_PROP_PICKUP, propInfo[1].ToString(), true, options);
			}
		}
		else if(eventCode == EVENT_PROP_PICKUP)
		{
			CRPlayer.mInstance.PickUpOneProp((string)content);
		}
		else if(eventCode == EVENT_PROP_SPAWN)
		{
			object[] spawn = (object[])content;
			CRSpwanProp.mInstance.SpwanProp((int)spawn[0], (Vector3)spawn[1], (int)spawn[2]);
		}
	}
}
