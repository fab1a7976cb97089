/*
 * Runs the local player's survival state each frame: health, hunger, prop inventory, death
 * handling, round timers for spawn and room status, and the spectator camera after death. Awake
 * registers the component in mInstance, and Init allocates the inventory arrays before PreInitProp
 * fills them, so code that reads props or blood depends on Awake having run. During InGame, Update
 * applies height and fall damage first, then mirrors m_STProps into m_Propslist, runs regeneration
 * and hunger, and handles a death once by moving to Null; while the player is not Died it copies
 * the state into the CRPlayerInfo on the same object. Damage from the network arrives as an
 * "id@amount" string, and pickups raise counts in the same arrays that Update mirrors into the
 * list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CRPlayer : MonoBehaviour {
	
	/// <summary>
	/// Last CRPlayer whose Awake ran; OnDestroy clears it only when it still points at the instance
	/// being destroyed.
	/// </summary>
	public static CRPlayer				mInstance = null;
    public CRPlayerType                 m_Playertype;

	/// <summary>
	/// Goes from Live to Died when blood reaches zero or below in Update, then to Null once the
	/// death side effects have run, so those effects fire a single time.
	/// </summary>
	private CRLifeState 				m_Lifestate = CRLifeState.Live;
	/// <summary>
	/// Health. Regeneration caps it at 100 and Update clamps it at 0, but DamageToPlayer, fall
	/// damage and setBlood change it directly, so between those points it can sit below zero.
	/// </summary>
	private int 						m_Blood;
    /// <summary>
    /// Hunger from 1 to 100 scales regeneration: every 10 seconds blood gains int(10 × hunger /
    /// 100), so hunger 100 gives +10 and hunger 35 gives +3.
    /// </summary>
    public int                          m_Hunger;
    /// <summary>
    /// Seconds since hunger last dropped; it keeps accumulating outside InGame, so the first
    /// in-game frame can apply a drop at once.
    /// </summary>
    private float 						m_HungerTimeCount;
	/// <summary>
	/// Seconds since the last regeneration tick; reset to zero when a tick applies.
	/// </summary>
	private float 						m_TimeCount;
    /// <summary>
    /// Seconds since the last low-height damage tick; it is reset only when that tick fires, so on
    /// first dropping below the height limit the damage can apply immediately.
    /// </summary>
    private float                       m_WaterBloodTimeCount;
	
	/// <summary>
	/// Weapon slots indexed by CRPropType value, one each for hand, club, sword, bow, ladder and
	/// valve as set in PreInitProp.
	/// </summary>
	public 	CRSTProp[]					m_STProps;
    /// <summary>
    /// Food slots; PreInitProp fills the entries at PropFood1 - 20 and PropFood2 - 20, while
    /// pickups and EatFood index by type minus PropFood1.
    /// </summary>
    public CRSTProp[] m_STPropFoods;
    /// <summary>
    /// Owned weapons other than the hand, in pickup order; Update refreshes it every in-game frame
    /// while the player is Live.
    /// </summary>
    public List<CRSTProp>				m_Propslist;
	
	/// <summary>
	/// CRPlayerInfo component on the same object; WriteToPlayerInfo copies the player's state into
	/// it every in-game frame unless the player is Died.
	/// </summary>
	private CRPlayerInfo 				mPlayerInfo;

    /// <summary>
    /// Assigned by getWeaponType, which looks it up again on every call.
    /// </summary>
    GameObject goweaponmanager;
	
	// Player Health Use
	public AudioClip					RobberCopDieVoice;
	
	public AudioClip					BeAttackedAudio;
	
	// Fall Damage Use
	public CharacterController			controller;
    /// <summary>
    /// Time.time of the last frame that was not part of a fast fall; a negative value makes
    /// UpdateFallDamage restart the measurement instead of applying damage.
    /// </summary>
    public float                        lastFallTime = 0.0f;
    /// <summary>
    /// Height on the previous UpdateFallDamage call, used together with velocity to tell a real
    /// fall from standing still.
    /// </summary>
    private float                       lastHeightPosition = 0.0f;

	
	// Low Precision Lighting
	private CRThemeType					m_ThemeType;

    //sprint
    private int m_SprintNum = 0;
    private float m_RestoreSprintNumTime = 0.0f;


    // Respawn flag
    private bool m_bPositionFree = false;
    /// <summary>
    /// True at start; WaitForStartBattle clears it, and the next UpdateSpawnBattlePosition
    /// teleports the player and sets it back, so the move happens once.
    /// </summary>
    private bool m_bPositionBattle;

    // Room Status Flag
    private bool m_bRoomNotJoinAble = false;
    private bool m_bRoomJoinAble = false;

    // New Start New Fighting Prop
    private bool m_bDeathMatchTimeCountStart = false;

	private List<CRPlayerInfo>			m_LivePlayerInfoList;
	
	/// <summary>
	/// Refilled from CRMultiplayerManager on each camera update; every entry needs FollowCamera and
	/// BloodBar children, or the camera methods throw.
	/// </summary>
	private List<GameObject>			m_LivePlayerGameObjectList;
	/// <summary>
	/// Spectated player index; it is not bounded here and is reduced modulo the list count, so
	/// index 7 with 3 live players watches entry 1.
	/// </summary>
	public int							m_CameraIndex = 0;
	
	public Transform					m_mainCamera;
	
	/// <summary>
	/// Takes the prop type as a decimal string; int.Parse throws on anything else. Values below 6
	/// count as weapon slots, values from PropFood1 up count as food at offset type minus
	/// PropFood1, and values in between are ignored.
	/// </summary>
	public void PickUpOneProp(string propType) {
		int proptype = int.Parse(propType);
		if(proptype < 6) {
			m_STProps[proptype].PropNum++;
		} else if(proptype >= (int) CRPropType.PropFood1) {
			int k = proptype - (int) CRPropType.PropFood1;
			m_STPropFoods[k].PropNum++;
		}
	}
	
   /// <summary>
   /// Registers the instance and initialises in Awake, before any Start runs, so other components
   /// can read it from their Start.
   /// </summary>
   void Awake() {
		mInstance = this;	
		Init();
	}
		
	void OnDestroy () {
		// Leaves the reference alone if a newer instance has already replaced it.
		if(mInstance == this) {
		   mInstance = null;
		}
	}

	/// <summary>
	/// Allocates the prop arrays before calling PreInitProp, which writes into them; calling
	/// PreInitProp first would hit null arrays.
	/// </summary>
	void Init() {
        mPlayerInfo = gameObject.GetComponent<CRPlayerInfo>();
        m_Lifestate = CRLifeState.Live;
        m_Playertype = CRPlayerType.PlayerRobber;
		
		m_STProps = new CRSTProp[6];
        m_STPropFoods = new CRSTProp[10];
        m_Propslist = new List<CRSTProp>();
		
		PreInitProp();
		
		InitBlood();
		
		// Starts full, giving the maximum regeneration rate.
		m_Hunger = 100;
		m_HungerTimeCount = 0f;
		
		m_TimeCount = 0.0f;
        m_WaterBloodTimeCount = 0.0f;
		
        controller = gameObject.GetComponent<CharacterController>();
        // Starting the fall clock at the current time means the first non-falling frame measures
        // from spawn and does not see a long elapsed time that would count as a fall.
        lastFallTime = Time.time;
        lastHeightPosition = transform.position.y;
		
		// Low Precision Lighting
		m_ThemeType = GrowthManagerKit.GetCurTheme();
		
		// Sprint
		m_SprintNum = 0;
		m_RestoreSprintNumTime = 0f;
		
		
        // Respawn flag
        m_bPositionFree = false;
        // Starts true so no battle teleport happens until WaitForStartBattle clears it.
        m_bPositionBattle = true;
		
		// New Room Flag
		m_bRoomNotJoinAble = false;
        m_bRoomJoinAble = false;
		
		// Prop for DeathMatch
        m_bDeathMatchTimeCountStart = false;
		
		// Camera Index
        m_CameraIndex = 0;
        // The observer camera methods dereference this, so the player prefab must contain this
        // child path.
        m_mainCamera = transform.Find("LookObject/Main Camera");
	}

	void UnInit() {
		m_STProps = null;
		m_Propslist = null;
        m_STPropFoods = null;

	}
	
	// Use this for initialization
	void Start () {
    }

    /// <summary>
    /// Maps the joystick controller's action state to the matching network action status; any state
    /// without a case returns Idle. CRJoyStickController is looked up on each call.
    /// </summary>
    CRActionStatus getActionStatus() {
        playerActionState curplayerState = gameObject.GetComponent<CRJoyStickController>().actionState;

        CRActionStatus actionResult = CRActionStatus.Idle;
        switch (curplayerState)
        {
            case playerActionState.idle:
                actionResult = CRActionStatus.Idle;
                break;
            case playerActionState.walk:
                actionResult = CRActionStatus.Walk;
                break;
            case playerActionState.idleattack:
                actionResult = CRActionStatus.IdleAttack;
                break;
            case playerActionState.walkattack:
                actionResult = CRActionStatus.WalkAttack;
                break;
            case playerActionState.jump:
                actionResult = CRActionStatus.Jump;
                break;
			case playerActionState.onladder:
                actionResult = CRActionStatus.Onladder;
				break;
			case playerActionState.sitDown:
                actionResult = CRActionStatus.SitDown;
				break;
			case playerActionState.crouch:
                actionResult = CRActionStatus.Crouch;
				break;
			case playerActionState.pushup:
                actionResult = CRActionStatus.PushUp;
				break;
			case playerActionState.dance:
                actionResult = CRActionStatus.Dance;
				break;
			case playerActionState.happy:
                actionResult = CRActionStatus.Happy;
				break;
			case playerActionState.hug:
                actionResult = CRActionStatus.Hug;
				break;
			case playerActionState.sitDownComplete:
                actionResult = CRActionStatus.SitDownComplete;
				break;
			case playerActionState.crouchComplete:
                actionResult = CRActionStatus.CrouchComplete;
				break;
			case playerActionState.hugComplete:
                actionResult = CRActionStatus.HugComplete;
				break;
			case playerActionState.pushupComplete:
                actionResult = CRActionStatus.PushupComplete;
				break;
            case playerActionState.idleattackComplete:
                actionResult = CRActionStatus.IdleAttackComplete;
                break;
            case playerActionState.walkattackComplete:
                actionResult = CRActionStatus.WalkAttackComplete;
                break;

            default:
                break;
        }
        return actionResult;
    }


    /// <summary>
    /// Finds the weapon manager by its path under the camera on every call and maps the selected
    /// weapon's name to a handheld status; any name other than the six listed gives Hand. A missing
    /// path makes the lookup throw.
    /// </summary>
    CRHandheldStatus getWeaponType() {
        goweaponmanager = transform.Find("LookObject/Main Camera/Weapon Camera/WeaponManager").gameObject;
        string weaponname = goweaponmanager.GetComponent<CRWeaponManager>().SelectedWeapon.weaponName;
        CRHandheldStatus weaponResult = CRHandheldStatus.Hand;
        switch (weaponname)
        {
            case "hand":
                weaponResult = CRHandheldStatus.Hand;
                break;
            case "sword":
                weaponResult = CRHandheldStatus.Sword;
                break;
            case "bow":
                weaponResult = CRHandheldStatus.Bow;
                break;
            case "club":
                weaponResult = CRHandheldStatus.Club;
                break;
            case "ladder":
                weaponResult = CRHandheldStatus.Ladder;
                break;
            case "valve":
                weaponResult = CRHandheldStatus.Valve;
                break;
            default:
                weaponResult = CRHandheldStatus.Hand;
                break;
        }
        return weaponResult;
	}

    /// <summary>
    /// Copies blood, weapon, life status, position, rotation, action and theme into mPlayerInfo.
    /// Only Live and Died map to a survival status, so in the Null state after death mStatus keeps
    /// whatever was last written.
    /// </summary>
    void WriteToPlayerInfo() {
        mPlayerInfo.mHp = m_Blood;
        // write weapon info.
        mPlayerInfo.mWeaponType = getWeaponType();
        if (m_Lifestate == CRLifeState.Live) {
            mPlayerInfo.mStatus = CRSurvivalStatus.Alive;
        } else if (m_Lifestate == CRLifeState.Died) {
            mPlayerInfo.mStatus = CRSurvivalStatus.Dead;
        }
        mPlayerInfo.mPosition = transform.position;
        mPlayerInfo.mBodyRotation = transform.rotation;
        if (mPlayerInfo.mTeam == CRTeamType.Cop) {
            m_Playertype = CRPlayerType.PlayerRobber;
        } else if (mPlayerInfo.mTeam == CRTeamType.Robber) {
            m_Playertype = CRPlayerType.PlayerRobber;
        }
        mPlayerInfo.mActionStatus = getActionStatus();
        mPlayerInfo.mThemeType = m_ThemeType;
    }
	
	void UpdateSprintNum() {
		if(m_RestoreSprintNumTime >= 3f) {
			if(m_SprintNum < 100) {
				m_SprintNum++;
			}
			
			m_RestoreSprintNumTime = 0f;
		}
	}

    /// <summary>
    /// Applies two kinds of damage. While y lies between -100 and -0.85, the player loses 5 blood
    /// per elapsed second of m_WaterBloodTimeCount, never going below 0. Separately it times how
    /// long the player has been falling fast and, on the first frame the fall ends, subtracts 110 ×
    /// seconds / 7 if the fall lasted over 0.5 s; this can push blood below zero until Update
    /// clamps it.
    /// </summary>
    void UpdateFallDamage() {
        if (transform.position.y <= (-0.85f))
        {
            if (transform.position.y >= (-100.0f))
            {
                if (m_WaterBloodTimeCount >= 1.0f)
                {
                    if (m_Blood >= 5)
                    {
                        m_Blood -= 5;
                    }
                    else
                    {
                        m_Blood = 0;
                    }
                    m_WaterBloodTimeCount = 0.0f;
                }
            }
        }

        // A falling frame means downward speed above 9 and a height change since the last call;
        // lastFallTime is left untouched, so it keeps the time of the last frame before the fall.
        if (controller.velocity.y < -9.0f && lastHeightPosition != transform.position.y)
        { }
        else if (lastFallTime < 0.0f) {
            lastFallTime = Time.time;
        }
        else{
            // Every non-falling frame resets lastFallTime below, so this is the fall's length only
            // on the first frame after a fall and otherwise about one frame. Example: a 1.4 s fall
            // gives percent 0.2 and damage 22.
            float lastTime = Time.time - lastFallTime;
            if (lastTime > 0.5f)
            {
                float percent = lastTime / 7.0f;
                float damage = 110.0f * percent;
                m_Blood -= (int)damage;

                GetComponent<AudioSource>().PlayOneShot(BeAttackedAudio);
            }
            lastFallTime = Time.time;
        }
        lastHeightPosition = transform.position.y;
    }
	
	// Update is called once per frame
	void Update () {
		
		// All three timers advance every frame, even outside InGame and after death.
		m_WaterBloodTimeCount += Time.deltaTime;
		m_TimeCount += Time.deltaTime;
		m_HungerTimeCount += Time.deltaTime;
        // Fall damage runs before the life-state check, so during InGame a fatal fall is handled
        // as a death in this same frame.
        UpdateFallDamage();
        if (CRGame.mInstance.m_Gamestate == CRGameState.InGame)
        {
            if (m_Lifestate == CRLifeState.Live)
            {
                // Mirrors owned weapons into m_Propslist: a slot with a count refreshes the list
                // entry with the same icon name or is appended (except the hand), and a slot at
                // zero removes the first entry with its name.
                for (int i = 0; i < m_STProps.Length; i++)
                {
                    if (m_STProps[i].PropNum > 0)
                    {
                        bool inList = false;
                        for (int j = 0; j < m_Propslist.Count; j++)
                        {
                            if (m_Propslist[j].PropIconName == m_STProps[i].PropIconName)
                            {
                                // Overwrites the entry so the list carries the array's current
                                // count.
                                m_Propslist[j] = m_STProps[i];
                                inList = true;
                                break;
                            }
                        }
                        if (!inList)
                        {
                            if (m_STProps[i].PropIconName != "hand")
                            {
                                m_Propslist.Add(m_STProps[i]);
                            }
                        }
                    }
                    else
                    {
                        // The count is captured in j before the loop, and the loop stops right
                        // after RemoveAt, so the shrunken list is never indexed past its end.
                        for (int j = m_Propslist.Count, k = 0; k < j; k++)
                        {
                            if (m_STProps[i].PropIconName == m_Propslist[k].PropIconName)
                            {
                                m_Propslist.RemoveAt(k);
                                break;
                            }
                        }
                    }
                }
            }

            // The cop and robber branches apply the same rules: death check, regeneration every 10
            // s capped at 100, and a hunger loss of 5 every 60 s.
            if (m_Playertype == CRPlayerType.PlayerCop)
            {
                if (m_Lifestate == CRLifeState.Live)
                {
                    if (m_Blood <= 0)
                    {
                        m_Lifestate = CRLifeState.Died;
                    }
                    if (m_TimeCount >= 10.0f)
                    {
                        m_Blood += (int)(10.0f * m_Hunger / 100.0f);
                        m_TimeCount = 0.0f;
                        if (m_Blood >= 100)
                        {
                            m_Blood = 100;
                        }
                    }
                    if (m_HungerTimeCount >= 60.0f)
                    {
                        // Hunger above 5 drops by 5 and at 5 or below it stays, so from 7 it goes
                        // to 2 and then stops there.
                        if (m_Hunger > 5)
                        {
                            m_Hunger -= 5;
                        }
                        m_HungerTimeCount = 0.0f;
                        // Keeps the regeneration multiplier at least 1 even if the public m_Hunger
                        // was set lower from outside.
                        if (m_Hunger < 1)
                        {
                            m_Hunger = 1;
                        }
                    }
                }
            }
            else if (m_Playertype == CRPlayerType.PlayerRobber)
            {
                if (m_Lifestate == CRLifeState.Live)
                {
                    if (m_Blood <= 0)
                    {
                        m_Lifestate = CRLifeState.Died;
                    }
                    if (m_TimeCount >= 10.0f)
                    {
                        m_Blood += (int)(10.0f * m_Hunger / 100.0f);
                        m_TimeCount = 0.0f;
                        if (m_Blood >= 100)
                        {
                            m_Blood = 100;
                        }
                    }
                    if (m_HungerTimeCount >= 60.0f)
                    {
                        if (m_Hunger > 5)
                        {
                            m_Hunger -= 5;
                        }
                        m_HungerTimeCount = 0.0f;
                        if (m_Hunger < 1)
                        {
                            m_Hunger = 1;
                        }
                    }
                }
            }

            // Clamped before WriteToPlayerInfo below, so the value published for a live player is
            // never negative.
            if (m_Blood <= 0)
            {
                m_Blood = 0;
            }

            // Death side effects run once: each branch sets m_Lifestate to Null, so on the next
            // frame the player is neither Live nor Died and this block is skipped.
            if (m_Lifestate == CRLifeState.Died)
            {
                if (m_Playertype == CRPlayerType.PlayerCop)
                {
                    // A cop death spawns a prop, records robbers as winners and cops as losers,
                    // ends this player's game as a loss and moves the body to the dead-cop
                    // position.
                    CRSpwanProp.mInstance.SpwanOneProp();
                    CRMultiplayerManager.mInstance.SetRobberWinOrLoseState(true);
                    CRMultiplayerManager.mInstance.SetCopWinOrLoseState(false);
                    CRMultiplayerManager.mInstance.mWinOrLose = (int)CRWinOrLoseStatus.CRLose;
                    CRMultiplayerManager.mInstance.myPlayerInfo.mConnnectStatus = CRConnectStatus.EndGame;
                    CRMultiplayerManager.mInstance.myPlayerInfo.mWinOrLose = (int)CRWinOrLoseStatus.CRLose;
                    m_Lifestate = CRLifeState.Null;
                    transform.position = GameObject.Find("SpawnPosition/PositionDeadCop").transform.position;


                    GetComponent<AudioSource>().clip = RobberCopDieVoice;
                    GetComponent<AudioSource>().Play();

                }
                else if (m_Playertype == CRPlayerType.PlayerRobber)
                {
                    // A robber death spawns a prop, marks this player dead and lost, raises
                    // game-over event 2, parks the player at the dead position and announces the
                    // kill to the room.
                    CRSpwanProp.mInstance.SpwanOneProp();

                    CRMultiplayerManager.mInstance.myPlayerInfo.mStatus = CRSurvivalStatus.Dead;
                    CRMultiplayerManager.mInstance.myPlayerInfo.mWinOrLose = (int)CRWinOrLoseStatus.CRLose;
                    UIMenuDirectorExt.mInstance.CRGameOverEvent(2);

                    transform.position = GameObject.Find("SpawnPosition/PositionDead").transform.position;
                    m_Lifestate = CRLifeState.Null;

                    GetComponent<AudioSource>().clip = RobberCopDieVoice;
                    GetComponent<AudioSource>().Play();

                    CRMultiplayerManager.mInstance.BroadcastMessageOnline(CRMultiplayerManager.mInstance.GetMyNickName() + " was killed!");
                }

            }
            else
            {
                // Runs for Live and for Null, so after death the player's position and action keep
                // being published.
                WriteToPlayerInfo();
            }
			
			// 1. Respawn player in safe house.
			UpdateSpawnFreePosition();

			// 2. Respawn at battle field.
			UpdateSpawnBattlePosition();
			
			// 3. Room: not joinable
			if (Time.frameCount % 20 == 0)
            {
				// Checked every 20th frame; UpdateRoomStatus acts only once.
				UpdateRoomStatus();
			}

			// 4 Camera
			if(m_Lifestate != CRLifeState.Live) {
				// While spectating, the camera target is refreshed every 50 frames so it follows
				// changes in the live player list.
				if(Time.frameCount % 50 == 0) {
					UpdateObserverCamera();
				}
			}
			
			// 5 Decide the Game Result
			if(CRMultiplayerManager.mInstance.mGameRoundTimeRest < 6f) {
				if(m_Playertype == CRPlayerType.PlayerCop) {
					CRMultiplayerManager.mInstance.SetRobberWinOrLoseState(false);
					CRMultiplayerManager.mInstance.SetCopWinOrLoseState(true);
					CRMultiplayerManager.mInstance.myPlayerInfo.mConnnectStatus = CRConnectStatus.EndGame;
					CRMultiplayerManager.mInstance.myPlayerInfo.mWinOrLose = (int)CRWinOrLoseStatus.CRWin;
				} else if(m_Playertype == CRPlayerType.PlayerRobber) {
					CRMultiplayerManager.mInstance.myPlayerInfo.mConnnectStatus = CRConnectStatus.EndGame;
					CRMultiplayerManager.mInstance.myPlayerInfo.mWinOrLose = (int)CRWinOrLoseStatus.CRLose;
				}
			}
			
        }
    }
	
	// Observer Camera
	public void ChangeObserverCamera() {
		// Switches the view to the chosen live player: the player's own main and weapon cameras go
		// off, the target's follow camera goes on with its blood bar and name hidden, and the
		// control panel is closed. With nobody live it returns without change. Other players'
		// follow cameras are not turned off here; UpdateObserverCamera resets those.
		m_LivePlayerGameObjectList = CRMultiplayerManager.mInstance.GetTmpPlayerInfoGameObjectList();
		if(m_LivePlayerGameObjectList.Count == 0) {
			return;
		}
		int finalIndex = m_CameraIndex % m_LivePlayerGameObjectList.Count;
		m_mainCamera.GetComponent<Camera>().enabled = false;
		m_mainCamera.transform.Find("Weapon Camera").GetComponent<Camera>().enabled = false;
		m_LivePlayerGameObjectList[finalIndex].transform.Find("FollowCamera").GetComponent<Camera>().enabled = true;

		// Stop Drawing blood & player name
		m_LivePlayerGameObjectList[finalIndex].transform.Find("BloodBar/blood").GetComponent<MeshRenderer>().enabled = false;
		m_LivePlayerGameObjectList[finalIndex].transform.Find("BloodBar/Name").GetComponent<MeshRenderer>().enabled = false;
		
		UICRSceneDirector.mInstance.SetControlPanelActive(false);
	}
		
	/// <summary>
	/// Any non-negative index works, because ChangeObserverCamera reduces it modulo the live player
	/// count.
	/// </summary>
	public void ChangeObserverIndexAndCamera(int indexResult) {
		m_CameraIndex = indexResult;
		ChangeObserverCamera();
	}
	
	/// <summary>
	/// Once the remaining round time falls below the maximum minus 120 s, which is two minutes into
	/// the round, the room is closed to new players; m_bRoomNotJoinAble keeps this from repeating.
	/// </summary>
	public void UpdateRoomStatus() {
		if(m_bRoomNotJoinAble == false) {
            if (CRMultiplayerManager.mInstance.mGameRoundTimeRest < CRMultiplayerManager.CR_MAX_GAME_ROUND_TIME - 120f) {
				CRMultiplayerManager.mInstance.SetRoomJoinableStatus(false);
				m_bRoomNotJoinAble = true;
			}
		}
	}
	
	/// <summary>
	/// Turns every live player's follow camera off and shows their blood bar and name, then turns
	/// the chosen player's camera on and hides that player's overlays. The player's own main and
	/// weapon cameras are switched off. With an empty list it does nothing.
	/// </summary>
	public void UpdateObserverCamera() {
		m_LivePlayerGameObjectList = CRMultiplayerManager.mInstance.GetTmpPlayerInfoGameObjectList();
		if(m_LivePlayerGameObjectList.Count > 0) {
			int finalIndex = m_CameraIndex % m_LivePlayerGameObjectList.Count;
			m_mainCamera.GetComponent<Camera>().enabled = false;
			m_mainCamera.transform.Find("Weapon Camera").GetComponent<Camera>().enabled = false;
			for(int i = 0; i < m_LivePlayerGameObjectList.Count; ++ i) {
				m_LivePlayerGameObjectList[i].transform.Find("FollowCamera").GetComponent<Camera>().enabled = false;

				// Draw blood & player name
				m_LivePlayerGameObjectList[i].transform.Find("BloodBar/blood").GetComponent<MeshRenderer>().enabled = true;
				m_LivePlayerGameObjectList[i].transform.Find("BloodBar/Name").GetComponent<MeshRenderer>().enabled = true;
			}
			m_LivePlayerGameObjectList[finalIndex].transform.Find("FollowCamera").GetComponent<Camera>().enabled = true;
			
			// Stop drawing the blood & player name
			m_LivePlayerGameObjectList[finalIndex].transform.Find("BloodBar/blood").GetComponent<MeshRenderer>().enabled = false;
			m_LivePlayerGameObjectList[finalIndex].transform.Find("BloodBar/Name").GetComponent<MeshRenderer>().enabled = false;
		}
	}
		
    /// <summary>
    /// Started once by UpdateSpawnBattlePosition; after 20 s it clears m_bPositionBattle to request
    /// the battle teleport, matching the 20 s counter shown by the server.
    /// </summary>
    IEnumerator WaitForStartBattle()
    {
        yield return new WaitForSeconds(20.0f);
        m_bPositionBattle = false;
    }
    /// <summary>
    /// When 320 s or less remain, the deathmatch countdown starts once: the server shows a 20 s
    /// counter and every player starts WaitForStartBattle, after which the next call moves the
    /// player to a robber battle position.
    /// </summary>
    void UpdateSpawnBattlePosition()
    {

        if (m_bDeathMatchTimeCountStart == false)
        {
            if (CRMultiplayerManager.mInstance.mGameRoundTimeRest <= 320f)
            {
                m_bDeathMatchTimeCountStart = true;
            }

            if (m_bDeathMatchTimeCountStart == true)
            {
                if (CRMultiplayerManager.mInstance.myPlayerInfo.mServerOrClient == (int)CRServerOrClient.Server)
                {
					UICRSceneDirector.mInstance.ArenaDeathMatchCounter(20);
                }
                StartCoroutine(WaitForStartBattle());
            }
        }

        if (m_bPositionBattle == false)
        {
            this.transform.position = CRSpwan.mInstance.GetSpawnRobberBattlePosition();
            m_bPositionBattle = true;
        }
    }

    /// <summary>
    /// Thirty seconds into the round, turns off the box colliders of the ten StartRoof pieces once;
    /// if any piece is missing, the lookup throws.
    /// </summary>
    void UpdateSpawnFreePosition()
    {
        if (m_bPositionFree == false)
        {
            if (CRMultiplayerManager.mInstance.mGameRoundTimeRest < CRMultiplayerManager.CR_MAX_GAME_ROUND_TIME - 30f)
            {
                GameObject.Find("StartRoof/Roof").transform.GetComponent<BoxCollider>().enabled = false;
                GameObject.Find("StartRoof/Roof1").transform.GetComponent<BoxCollider>().enabled = false;
                GameObject.Find("StartRoof/Roof2").transform.GetComponent<BoxCollider>().enabled = false;
                GameObject.Find("StartRoof/Roof3").transform.GetComponent<BoxCollider>().enabled = false;
                GameObject.Find("StartRoof/Roof4").transform.GetComponent<BoxCollider>().enabled = false;
                GameObject.Find("StartRoof/Roof5").transform.GetComponent<BoxCollider>().enabled = false;
                GameObject.Find("StartRoof/Roof6").transform.GetComponent<BoxCollider>().enabled = false;
                GameObject.Find("StartRoof/Roof7").transform.GetComponent<BoxCollider>().enabled = false;
                GameObject.Find("StartRoof/Roof8").transform.GetComponent<BoxCollider>().enabled = false;
                GameObject.Find("StartRoof/Roof9").transform.GetComponent<BoxCollider>().enabled = false;

                m_bPositionFree = true;
            }
        }
    }
	
	/// <summary>
	/// Subtracts with no clamp or state check; Update clamps the value and checks for death on the
	/// next in-game frame.
	/// </summary>
	public void DamageToPlayer(int blood) {
		m_Blood -= blood;
	}
	
	/// <summary>
	/// Expects "sourceId@amount", so "12@15" takes 15 blood. Fewer than two parts, a non-numeric or
	/// negative amount, or a call outside InGame do nothing, and fields after the second are
	/// ignored. Damage applies only while the entrance door status is DoorClose.
	/// </summary>
	public void DamageToPlayerStrOnline(string damageInfo) {
		if(CRGame.mInstance.m_Gamestate == CRGameState.InGame) {
			string[] myArr = damageInfo.Split('@');
			if (myArr.Length < 2) {
				return;
			}
			
			int blood;
			if (!int.TryParse(myArr[1], out blood) || blood < 0) {
				return;
			}
			string sourcePhotonPlayerId = myArr[0];

            if (CRMultiplayerManager.mInstance.mEDoorOpenOrClose == (int)CREntranceDoorStatus.DoorClose)
            {
                m_Blood -= blood;
                GetComponent<AudioSource>().PlayOneShot(BeAttackedAudio);
            }
		}
	}
	
	// One Kill
	public void AddOneKill(string killTargetId) {
	}

	public int getBlood() {
		return m_Blood;
	}

	/// <summary>
	/// No range check; Update clamps values below 0, but a value above 100 stays until the next
	/// regeneration tick caps it.
	/// </summary>
	public void setBlood(int blood) {
		m_Blood = blood;
	}

	public CRLifeState getLifeState() {
		return m_Lifestate;
	}
	
	/// <summary>
	/// Setting Died for a cop or robber triggers the death branch on the next in-game Update.
	/// </summary>
	public void setLifeState(CRLifeState lifestate) {
		m_Lifestate = lifestate;
	}

	public CRPlayerInfo getPlayerInfo() {
		return mPlayerInfo;
	}
	
	/// <summary>
	/// Resets the six weapon slots to a bare hand (hand count 1, all others 0) and rebuilds
	/// m_Propslist, which comes out empty because the hand is excluded. It then clears the two food
	/// slots. Needs the arrays that Init allocates.
	/// </summary>
	public void PreInitProp() {
        m_STProps[(int)CRPropType.PropHand].proptype = CRPropType.PropHand;
        m_STProps[(int)CRPropType.PropHand].PropNum = 1;
        m_STProps[(int)CRPropType.PropHand].PropIconName = "hand";
        m_STProps[(int)CRPropType.PropHand].PropSelected = false;

        m_STProps[(int)CRPropType.PropClub].proptype = CRPropType.PropClub;
        m_STProps[(int)CRPropType.PropClub].PropNum = 0;
        m_STProps[(int)CRPropType.PropClub].PropIconName = "club";
        m_STProps[(int)CRPropType.PropClub].PropSelected = false;

        m_STProps[(int)CRPropType.PropSword].proptype = CRPropType.PropSword;
        m_STProps[(int)CRPropType.PropSword].PropNum = 0;
        m_STProps[(int)CRPropType.PropSword].PropIconName = "sword";
        m_STProps[(int)CRPropType.PropSword].PropSelected = false;

        m_STProps[(int)CRPropType.PropBow].proptype = CRPropType.PropBow;
        m_STProps[(int)CRPropType.PropBow].PropNum = 0;
        m_STProps[(int)CRPropType.PropBow].PropIconName = "bow";
        m_STProps[(int)CRPropType.PropBow].PropSelected = false;

        m_STProps[(int)CRPropType.PropLadder].proptype = CRPropType.PropLadder;
        m_STProps[(int)CRPropType.PropLadder].PropNum = 0;
        m_STProps[(int)CRPropType.PropLadder].PropIconName = "ladder";
        m_STProps[(int)CRPropType.PropLadder].PropSelected = false;

        m_STProps[(int)CRPropType.PropValve].proptype = CRPropType.PropValve;
        m_STProps[(int)CRPropType.PropValve].PropNum = 0;
        m_STProps[(int)CRPropType.PropValve].PropIconName = "valve";
        m_STProps[(int)CRPropType.PropValve].PropSelected = false;

        m_Propslist.Clear();
        for (int i = 0; i < m_STProps.Length; i++)
        {
            if (m_STProps[i].PropNum > 0 && m_STProps[i].PropIconName != "hand")
            {
                m_Propslist.Add(m_STProps[i]);
            }
        }

        m_STPropFoods[(int)CRPropType.PropFood1 - 20].proptype = CRPropType.PropFood1;
        m_STPropFoods[(int)CRPropType.PropFood1 - 20].PropNum = 0;
        m_STPropFoods[(int)CRPropType.PropFood1 - 20].PropIconName = "apple";
        m_STPropFoods[(int)CRPropType.PropFood1 - 20].PropSelected = false;

        m_STPropFoods[(int)CRPropType.PropFood2 - 20].proptype = CRPropType.PropFood2;
        m_STPropFoods[(int)CRPropType.PropFood2 - 20].PropNum = 0;
        m_STPropFoods[(int)CRPropType.PropFood2 - 20].PropIconName = "carrot";
        m_STPropFoods[(int)CRPropType.PropFood2 - 20].PropSelected = false;
	}

	/// <summary>
	/// Performs the same reset as PreInitProp; the cop and robber branches are identical, and for
	/// any other player type the weapon slots keep their counts while the list and food slots are
	/// still reset.
	/// </summary>
	public void InitProp() {
		if(m_Playertype == CRPlayerType.PlayerCop) {
            m_STProps[(int)CRPropType.PropHand].proptype = CRPropType.PropHand;
            m_STProps[(int)CRPropType.PropHand].PropNum = 1;
            m_STProps[(int)CRPropType.PropHand].PropIconName = "hand";
            m_STProps[(int)CRPropType.PropHand].PropSelected = false;

            m_STProps[(int)CRPropType.PropClub].proptype = CRPropType.PropClub;
            m_STProps[(int)CRPropType.PropClub].PropNum = 0;
            m_STProps[(int)CRPropType.PropClub].PropIconName = "club";
            m_STProps[(int)CRPropType.PropClub].PropSelected = false;

            m_STProps[(int)CRPropType.PropSword].proptype = CRPropType.PropSword;
            m_STProps[(int)CRPropType.PropSword].PropNum = 0;
            m_STProps[(int)CRPropType.PropSword].PropIconName = "sword";
            m_STProps[(int)CRPropType.PropSword].PropSelected = false;

            m_STProps[(int)CRPropType.PropBow].proptype = CRPropType.PropBow;
            m_STProps[(int)CRPropType.PropBow].PropNum = 0;
            m_STProps[(int)CRPropType.PropBow].PropIconName = "bow";
            m_STProps[(int)CRPropType.PropBow].PropSelected = false;

            m_STProps[(int)CRPropType.PropLadder].proptype = CRPropType.PropLadder;
            m_STProps[(int)CRPropType.PropLadder].PropNum = 0;
            m_STProps[(int)CRPropType.PropLadder].PropIconName = "ladder";
            m_STProps[(int)CRPropType.PropLadder].PropSelected = false;

            m_STProps[(int)CRPropType.PropValve].proptype = CRPropType.PropValve;
            m_STProps[(int)CRPropType.PropValve].PropNum = 0;
            m_STProps[(int)CRPropType.PropValve].PropIconName = "valve";
            m_STProps[(int)CRPropType.PropValve].PropSelected = false;
        }
        else if (m_Playertype == CRPlayerType.PlayerRobber)
        {
            m_STProps[(int)CRPropType.PropHand].proptype = CRPropType.PropHand;
            m_STProps[(int)CRPropType.PropHand].PropNum = 1;
            m_STProps[(int)CRPropType.PropHand].PropIconName = "hand";
            m_STProps[(int)CRPropType.PropHand].PropSelected = false;

            m_STProps[(int)CRPropType.PropClub].proptype = CRPropType.PropClub;
            m_STProps[(int)CRPropType.PropClub].PropNum = 0;
            m_STProps[(int)CRPropType.PropClub].PropIconName = "club";
            m_STProps[(int)CRPropType.PropClub].PropSelected = false;

            m_STProps[(int)CRPropType.PropSword].proptype = CRPropType.PropSword;
            m_STProps[(int)CRPropType.PropSword].PropNum = 0;
            m_STProps[(int)CRPropType.PropSword].PropIconName = "sword";
            m_STProps[(int)CRPropType.PropSword].PropSelected = false;

            m_STProps[(int)CRPropType.PropBow].proptype = CRPropType.PropBow;
            m_STProps[(int)CRPropType.PropBow].PropNum = 0;
            m_STProps[(int)CRPropType.PropBow].PropIconName = "bow";
            m_STProps[(int)CRPropType.PropBow].PropSelected = false;

            m_STProps[(int)CRPropType.PropLadder].proptype = CRPropType.PropLadder;
            m_STProps[(int)CRPropType.PropLadder].PropNum = 0;
            m_STProps[(int)CRPropType.PropLadder].PropIconName = "ladder";
            m_STProps[(int)CRPropType.PropLadder].PropSelected = false;

            m_STProps[(int)CRPropType.PropValve].proptype = CRPropType.PropValve;
            m_STProps[(int)CRPropType.PropValve].PropNum = 0;
            m_STProps[(int)CRPropType.PropValve].PropIconName = "valve";
            m_STProps[(int)CRPropType.PropValve].PropSelected = false;
        }

        m_Propslist.Clear();
        for (int i = 0; i < m_STProps.Length; i++)
        {
            if (m_STProps[i].PropNum > 0 && m_STProps[i].PropIconName != "hand")
            {
                m_Propslist.Add(m_STProps[i]);
            }
        }

        m_STPropFoods[(int)CRPropType.PropFood1 - 20].proptype = CRPropType.PropFood1;
        m_STPropFoods[(int)CRPropType.PropFood1 - 20].PropNum = 0;
        m_STPropFoods[(int)CRPropType.PropFood1 - 20].PropIconName = "apple";
        m_STPropFoods[(int)CRPropType.PropFood1 - 20].PropSelected = false;

        m_STPropFoods[(int)CRPropType.PropFood2 - 20].proptype = CRPropType.PropFood2;
        m_STPropFoods[(int)CRPropType.PropFood2 - 20].PropNum = 0;
        m_STPropFoods[(int)CRPropType.PropFood2 - 20].PropIconName = "carrot";
        m_STPropFoods[(int)CRPropType.PropFood2 - 20].PropSelected = false;
    }

    /// <summary>
    /// Eats only if a unit is held: the count drops by one and hunger rises by 35 for PropFood1 or
    /// 25 for PropFood2, capped at 100, so 80 + 35 gives 100. Other food types use up the unit
    /// without raising hunger. A type below PropFood1 gives a negative index and throws.
    /// </summary>
    public void EatFood(CRPropType proptype) {
        int k = proptype - CRPropType.PropFood1;
        if (m_STPropFoods[k].PropNum > 0)
        {
            m_STPropFoods[k].PropNum--;
            switch (proptype)
            {
                case CRPropType.PropFood1:
                    m_Hunger += 35;
                    break;

                case CRPropType.PropFood2:
                    m_Hunger += 25;
                    break;

                default:
                    break;
            }
            if (m_Hunger >= 100)
            {
                m_Hunger = 100;
            }
        }
    }
	
	private void InitBlood() {
		m_Blood = 100;
	}

	public CRThemeType GetThemeType() {
		return m_ThemeType;
	}
	
	public int GetSprintNum() {
		return m_SprintNum;
	}
	
	public void SetSprintNum(int sprintnum) {
		m_SprintNum = sprintnum;
	}
}
