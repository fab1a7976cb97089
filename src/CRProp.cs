/*
 * Lets a prop lying on the ground be collected by the first object tagged Player that touches it.
 * The server adds it to that player's counts, and every peer sends the destroy event and plays the
 * pickup sound.
 */
using UnityEngine;

public class CRProp : MonoBehaviour {
    public CRPropType m_Proptype;
    public CRPropState m_Propstate;
	
	public int m_DynamicIndex = 0;
	
    public AudioClip				m_EatPropVoice;

    void Init()
    {
    }

    void Awake()
    {
        Init();
    }

    // Use this for initialization
    void Start () {
	}
	
	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// The state moves to PropInPlayer first, so later triggers on this prop do nothing; the index
	/// rules match CRPlayer.PickUpOneProp.
	/// </summary>
	void OnTriggerEnter(Collider other) {
		if(m_Propstate == CRPropState.PropInGround) {
			if(other.gameObject.tag == "Player") {

				m_Propstate = CRPropState.PropInPlayer;
				int proptype = (int) m_Proptype;

				// 0--Master 1--Client
				switch(CRMultiplayerManager.mInstance.myPlayerInfo.mServerOrClient) {
        			case (int)CRServerOrClient.Server:
						if(proptype < 6) {
							other.gameObject.GetComponent<CRPlayer>().m_STProps[proptype].PropNum++;
						} else if(proptype >= (int) CRPropType.PropFood1) {
							int k = proptype - (int) CRPropType.PropFood1;
							other.gameObject.GetComponent<CRPlayer>().m_STPropFoods[k].PropNum++;
						}
						break;

					default:
						break;
				}

				// 此处进行网络同步
				CRSynEvent.mInstance.GenPropDestroyEvent(this);

				GetComponent<AudioSource>().PlayOneShot(m_EatPropVoice);
			}
		}

	}
}
