/*
 * Drives a health bar and name label from the parent's CRPlayerInfo each frame. Awake registers
 * the static instance and sets both values to 100; Start caches the info and TextMesh; Update
 * copies name and hp, resizes the bar and turns it toward the object tagged LookObject.
 */
using UnityEngine;

public class CRBloodBar : MonoBehaviour {

	public static  CRBloodBar mInstance;

	public int m_totalNum;
	public int m_blood;

	public Transform looktTarget;
	public CRPlayerInfo mCRPlayerInfo;

	public Transform mBloodTransform;
	public Transform mNameTransform;

	private TextMesh mNameTextMesh;

	void Awake() {
		mInstance = this;
		m_totalNum = 100;
		m_blood = 100;
	}

	void Start () {
		mCRPlayerInfo = transform.parent.GetComponent<CRPlayerInfo>();
		mNameTextMesh = mNameTransform.GetComponent<TextMesh>();
	}
	
	void OnDestroy()
	{
		if (mInstance == this) mInstance = null;
	}

	void Update () {

		mNameTextMesh.text = mCRPlayerInfo.mNickName;
		m_blood = mCRPlayerInfo.mHp;

		// Example: hp 40 of 100 gives ratio 0.4 and offset -0.3; for a unit-wide bar centred on
		// its pivot, the left edge stays at -0.5.
		float bloodRatio = (float)m_blood / m_totalNum;
		float offset = -(1 - bloodRatio) / 2;

		mBloodTransform.localPosition = new Vector3(offset,mBloodTransform.localPosition.y,mBloodTransform.localPosition.z);
		mBloodTransform.localScale = new Vector3(bloodRatio,mBloodTransform.localScale.y,mBloodTransform.localScale.z);
		
		if(looktTarget == null)
		{
			looktTarget = GameObject.FindWithTag("LookObject").transform;
		}

		transform.LookAt(looktTarget);
	}

	public void SetTotalBloodNum(int totalbloodnum)
	{
		m_totalNum = totalbloodnum;
	}

	/// <summary>
	/// Update overwrites m_blood from mHp every frame, so a value set here lasts only until then.
	/// </summary>
	public void SetBloodNum(int bloodnum)
	{
		m_blood = bloodnum;
	}

}
