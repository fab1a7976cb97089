/*
 * Caches a closed rotation and an open rotation, turned 90 degrees about world Z, when the door
 * wakes, then swaps the transform between them on DoorOpen and DoorClose. Every tenth frame,
 * Update reapplies the rotation for the current state.
 */
using UnityEngine;
using System.Collections;

public class CRDoor : MonoBehaviour {

	public CRDoorState m_Doorstate;
	public CRDoorID m_DoorID;

	private Quaternion m_OpenRotation;
	private Quaternion m_CloseRotation;
	private int m_RefreshFrameCount;
    
	private void Init()
	{
		m_Doorstate = CRDoorState.DoorClose;

		m_CloseRotation = gameObject.transform.rotation;

		// The door is turned only to record the open rotation and is restored at once, so it
		// starts closed.
		gameObject.transform.Rotate(new Vector3(0,0,90), Space.World);
		m_OpenRotation = gameObject.transform.rotation;

		gameObject.transform.rotation = m_CloseRotation;

		// Spreads refreshes across frames: ID 7 gives 7 / 3 = 2, so Update reapplies the rotation
		// on frames where frameCount % 10 is 2.
		m_RefreshFrameCount = (int)m_DoorID / 3;

	}
	private void Awake()
	{
		Init();	
	}

	public void DoorOpen()
	{
		if( m_Doorstate == CRDoorState.DoorClose )
		{
			m_Doorstate = CRDoorState.DoorOpen;
			gameObject.transform.rotation = m_OpenRotation;
		}
	}

	public void DoorClose()
	{
		if( m_Doorstate == CRDoorState.DoorOpen )
		{
			m_Doorstate = CRDoorState.DoorClose;
			gameObject.transform.rotation = m_CloseRotation;
		}
	}

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		if( Time.frameCount % 10 == m_RefreshFrameCount )
		{
			if( m_Doorstate == CRDoorState.DoorClose )
			{
				gameObject.transform.rotation = m_CloseRotation;
			}
			else if ( m_Doorstate == CRDoorState.DoorOpen )
			{
				gameObject.transform.rotation = m_OpenRotation;
			}
		}
	}

	/// <summary>
	/// Run as a coroutine, this closes the door after the given number of seconds.
	/// </summary>
	IEnumerator WaitForExcute(int seconds)
	{
		yield return new WaitForSeconds(seconds);
		DoorClose();
	}
}
