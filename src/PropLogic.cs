/*
 * Every 15 seconds, spawns a copy of goPropBullet at one of four marker objects that Start finds
 * under PropBullet/1 to PropBullet/4, and destroys each copy 30 seconds later.
 */
using UnityEngine;

public class PropLogic : MonoBehaviour 
{
	private GameObject go1 = null;
	private GameObject go2 = null;
	private GameObject go3 = null;
	private GameObject go4 = null;
	
	private GameObject go1Position = null;
	private GameObject go2Position = null;
	private GameObject go3Position = null;
	private GameObject go4Position = null;
	
	private GameObject go1BackupPosition = null;
	private GameObject go2BackupPosition = null;
	private GameObject go3BackupPosition = null;
	private GameObject go4BackupPosition = null;
	public GameObject goPropBullet;

	void Start()
	{
		go1Position = GameObject.Find("PropBullet/1/PropBulletPosition");
		go2Position = GameObject.Find("PropBullet/2/PropBulletPosition");
		go3Position = GameObject.Find("PropBullet/3/PropBulletPosition");
		go4Position = GameObject.Find("PropBullet/4/PropBulletPosition");
	}
	
	private float mOldTime;
	private float mCurTime;
	private int m_framecountNum = 1000;
	
	void Update()
	{
		mCurTime = Time.time;
		
		// mOldTime starts at 0, so the first spawn comes once Time.time reaches 15. Because it is
		// reset to the current time rather than advanced by 15, small frame delays add up over
		// time.
		if(mCurTime - mOldTime >= 15f)
		{
			mOldTime = mCurTime;
			
			// Integer Range excludes 5, so i runs from 1 to 4 and the default case is never taken.
			int i = Random.Range(1,5);
			
			switch(i)
			{
				case 1:
					GameObject tempObject1 = Instantiate(goPropBullet,go1Position.transform.position,go1Position.transform.rotation) as GameObject;
					Destroy(tempObject1,30f);
					break;
				case 2:
					GameObject tempObject2 = Instantiate(goPropBullet,go2Position.transform.position,go2Position.transform.rotation) as GameObject;
					Destroy(tempObject2,30f);
					break;
				case 3:
					GameObject tempObject3 = Instantiate(goPropBullet,go3Position.transform.position,go3Position.transform.rotation) as GameObject;
					Destroy(tempObject3,30f);
					break;
				case 4:
					GameObject tempObject4 = Instantiate(goPropBullet,go4Position.transform.position,go4Position.transform.rotation) as GameObject;
					Destroy(tempObject4,30f);
					break;
				default:
					break;
			}
		}
	}
}
