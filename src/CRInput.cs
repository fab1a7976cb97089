using UnityEngine;

public class CRInput : MonoBehaviour {

	//CR_Input CR游戏状态下文件
	public static CRInput mInstance;

	public bool m_bFire;
	public bool m_bJump;
	public bool m_bUse;
	public bool m_bSwitch;
	public string m_PropIconName;
	public bool m_bRun;
	
	void Awake()
	{
		mInstance = this;
		m_bFire = false;
		m_bJump = false;
		m_bUse = false;
		m_bSwitch = false;
		m_PropIconName = string.Empty;
		m_bRun = false;
	}
	
	// Use this for initialization
	void Start () {
	
	}

	void OnDestroy()
	{

		if(mInstance == this)
		{
			mInstance = null;	
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
