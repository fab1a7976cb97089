using UnityEngine;

public enum CRPropType
{
    PropHand = 0,
    PropClub = 1,
    PropSword = 2,
    PropBow = 3,
    PropLadder = 4,
    PropValve = 5,

    PropFood1 = 20,
    PropFood2 = 21,
}

public enum CRPropState
{
	PropInFree = 0,
	PropInPlayer = 1,
}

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

	void OnTriggerEnter(Collider other) {
		if(m_Propstate == CRPropState.PropInFree) {
			if(other.gameObject.tag == "Player") {

				m_Propstate = CRPropState.PropInPlayer;
				int proptype = (int) m_Proptype;

				// 0--Master 1--Client
				switch(CRMultiplayerManager.mInstance.myPlayerInfo.mServerOrClient) {
        			case 0:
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
