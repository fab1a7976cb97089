/*
 * Tracks the local player's health, deaths, kills and respawns, exposed through a static
 * mInstance. Damage arrives through PlayerDamage or the online string handlers, which lower blood,
 * play a hit sound and flash a blood overlay. Update then sees blood at or below zero, marks the
 * player dead, disables movement and starts a five-second respawn coroutine, while countdown
 * drives the on-screen timer. Update also copies NGUI.mInstance.curWeapon into mWeaponType, so the
 * NGUI instance must exist while this runs. Spawn points are picked by game mode and team from
 * objects named Spawn_N.
 */
using UnityEngine;
using System.Collections;

public class PlayerLogic : MonoBehaviour 
{
	public static PlayerLogic mInstance;
	
	public void GetMyFirePointPosOnline(Vector3 pos)
	{
		mFirePointPos = pos;	
	}
	
	public int PeopleNum = 0;
	public int blood = 0;
	public System.DateTime lastDateTime;
	public int killedNum;
	public int deadNum;
	
	/// <summary>
	/// Seconds, EnemyDieAudio, BulletHitAudio and IsDied must all exist when this runs, because
	/// their components are read at once.
	/// </summary>
	void Awake()
	{
		mInstance = this;
	
		PeopleNum = 10;
		blood = 100;
		killedNum = 0;
		
		goSeconds = GameObject.Find("Seconds");
		bDied = false;
		goSeconds.GetComponent<UILabel>().text = string.Empty;
		
		lastDateTime = System.DateTime.Now;
		
		audioEnemyDie = GameObject.Find("EnemyDieAudio").GetComponent<AudioSource>();
		audioBulletHit = GameObject.Find("BulletHitAudio").GetComponent<AudioSource>();
		
		goDied = GameObject.Find("IsDied");
		goDied.renderer.enabled = bDied;
		
		mStatus = PlayerStatus.idle;
		
		mFirePointPos = Vector3.zero;
	}
	
	void OnDestroy()
	{
		if(mInstance == this)
		{
			mInstance = null;	
		}
	}
	
	public Transform playerBot;
	private Vector3 playerPositon;
	private GameObject goSeconds;
	public bool bDied;
	
	public WeaponType mWeaponType = WeaponType.Deagle;
	
	//声明一个游戏物体玩家死一次的标识
	public GameObject goDied;

	public PlayerStatus mStatus;
	
	public Vector3 GetSpawnPlayerPosition()
	{
		Vector3 res = Vector3.zero;
		// Integer Range excludes its upper bound, so this yields 1 through 4 and picks one of the
		// four SpawnList positions.
		int randomIndex = Random.Range(1,5);
		switch(randomIndex)
		{
			case 1: res = GameObject.Find("SpawnList/Position1").transform.position;
			break;
			case 2: res = GameObject.Find("SpawnList/Position2").transform.position;
			break;
			case 3: res = GameObject.Find("SpawnList/Position3").transform.position;
			break;
			case 4: res = GameObject.Find("SpawnList/Position4").transform.position;
			break;
			default: res = GameObject.Find("SpawnList/Position1").transform.position;
			break;
		}
		
		return res;
	}
	
	// Use this for initialization
	void Start () 
	{
		RandomPosition();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Game.mInstance.gameMode == Game.Mode.LocalOnline)
		{
			// In LocalOnline the life count returns to 10 every frame, so a death there leaves 9,
			// and the game-over branch below cannot trigger in that mode.
			PeopleNum = 10;
		}
		
		//玩家血量小于0,说明已经死亡,需要记录次数加1
		if(bDied == false && blood <= 0)
		{
			// Runs once per death, because bDied blocks re-entry until the respawn coroutine
			// clears it.
			playPlayerDieAudio();
			
			blood = 0;
			
			//保证该逻辑只被执行一次
			bDied = true;
			
			//玩家死亡说明敌人数量和游戏人数减1,控制显示的时候便要有所改变了
			goDied.renderer.enabled = bDied;
			
			gameObject.GetComponent<CharacterController>().enabled = false;
			
			PeopleNum = PeopleNum - 1;
			deadNum++;
			// Starting from 10, the tenth death leaves 0. The eleventh goes below zero, which is
			// clamped to 0, ends the game and returns without scheduling a respawn, so bDied stays
			// set.
			if(mInstance.PeopleNum < 0)
			{
				mInstance.PeopleNum = 0;
				
				UIMenuDirectorExt.mInstance.GameOverEvent();
				
				return;
			}
			StartCoroutine(waitForGeneratePlayer(5));
			
			// countdown measures from this timestamp, which is taken in the same frame the respawn
			// wait begins.
			lastDateTime = System.DateTime.Now;
		}
		
		if(bDied)
		{
			countdown();
		}

		// Any weapon name not listed falls back to Deagle.
		switch(NGUI.mInstance.curWeapon)
		{
			case "Deagle" :
				mWeaponType = WeaponType.Deagle;
				break;
			case "M67" :
				mWeaponType = WeaponType.M67;
				break;
			case "M87T" :
				mWeaponType = WeaponType.M87T;
				break;
			case "MP5KA4" :
				mWeaponType = WeaponType.MP5KA4;
				break;
			case "RPG" :
				mWeaponType = WeaponType.RPG;
				break;
			case "STW-25" :
				mWeaponType = WeaponType.STW_25;
				break;
			case "BallisticKnife" :
				mWeaponType = WeaponType.BallisticKnife;
				break;
			case "Blaser R93":
				mWeaponType = WeaponType.AWP;
				break;
			default :
				mWeaponType = WeaponType.Deagle;
				break;
		}
	}
	
	/// <summary>
	/// Uses the seconds component of the absolute elapsed time, so 2.7 s elapsed gives 2 and shows
	/// "3"; from 5 s on, the label is cleared.
	/// </summary>
	public void countdown()
	{
		//玩家死亡以后，屏幕中间便要显示倒计时
		System.DateTime nowDatetime = System.DateTime.Now;
		
		System.TimeSpan begin = new System.TimeSpan(lastDateTime.Ticks);
		
		System.TimeSpan current = new System.TimeSpan(nowDatetime.Ticks);
		
		System.TimeSpan between = current.Subtract(begin).Duration();
		
		if(between.Seconds >= 5)
		{
			goSeconds.GetComponent<UILabel>().text = string.Empty;
		}else
		{
			if(between.Seconds == 0)
			{
				goSeconds.GetComponent<UILabel>().text = "5";
			}else if(between.Seconds == 1)
			{
				goSeconds.GetComponent<UILabel>().text = "4";
			}else if(between.Seconds == 2)
			{
				goSeconds.GetComponent<UILabel>().text = "3";
			}else if(between.Seconds == 3)
			{
				goSeconds.GetComponent<UILabel>().text = "2";
			}else if(between.Seconds == 4)
			{
				goSeconds.GetComponent<UILabel>().text = "1";
			}
		}
	}
	
	private AudioSource audioEnemyDie;
	private AudioSource audioBulletHit;
	
	public void playPlayerDieAudio()
	{
		audioEnemyDie.Play();
	}
	public void playBulletHitAudio()
	{
		audioBulletHit.Play();
	}
	
	/// <summary>
	/// 协同程序，调用后会让玩家等待指定秒数后生成在地图上
	/// </summary>
	/// <param name="seconds"></param>
	/// <returns></returns>
	private IEnumerator waitForGeneratePlayer(int seconds)
	{
		//玩家已经死亡
		mStatus = PlayerStatus.dead;
		
		// During the wait the damage handlers ignore hits, because bDied is still true.
		yield return new WaitForSeconds(seconds);
		
		// LocalOnline and Team reuse RandomPosition. Other modes pick Spawn_1 to Spawn_5 and keep
		// the current position if that object is missing.
		if(Game.mInstance != null && (Game.mInstance.gameMode == Game.Mode.LocalOnline || Game.mInstance.gameMode == Game.Mode.Team))
		{
			RandomPosition();
		}else 
		{
			int spawnIndex = Random.Range(1,6);
			if(GameObject.Find("Spawn_" + spawnIndex.ToString()) != null)
			{
				transform.position = GameObject.Find("Spawn_" + spawnIndex.ToString()).transform.position;
			}		
		}
		
		
		// Undoes every change Update made on death: movement is re-enabled, blood is refilled,
		// bDied is cleared, the death marker is hidden and the timer text is emptied.
		mStatus = PlayerStatus.idle;
		
		gameObject.GetComponent<CharacterController>().enabled = true;
		
		blood = 100;
		
		bDied = false;
		
		goDied.renderer.enabled = bDied;
		
		goSeconds.GetComponent<UILabel>().text = string.Empty;
	}
	
	public void RandomPosition()
	{
		int spawnIndex = 1;
		// In LocalOnline, cops spawn at Spawn_1 or Spawn_2 and every other team at Spawn_3 or
		// Spawn_4. Team mode uses 1 or 2 for everyone, and all other cases use 1 to 5.
		if(Game.mInstance != null && Game.mInstance.gameMode == Game.Mode.LocalOnline)
		{
			if(CNRMultiplayerManager.mInstance.myPlayerInfo.mTeam == TeamType.Cop)
			{
				spawnIndex = Random.Range(1,3);
			}else
			{
				spawnIndex = Random.Range(3,5);
			}
			
			if(GameObject.Find("Spawn_" + spawnIndex.ToString()) != null)
			{
				transform.position = GameObject.Find("Spawn_" + spawnIndex.ToString()).transform.position;
			}
		}else if(Game.mInstance != null && Game.mInstance.gameMode == Game.Mode.Team)
		{
			spawnIndex = Random.Range(1,3);
		
			if(GameObject.Find("Spawn_" + spawnIndex.ToString()) != null)
			{
				transform.position = GameObject.Find("Spawn_" + spawnIndex.ToString()).transform.position;
			}
		}else
		{
			spawnIndex = Random.Range(1,6);
		
			if(GameObject.Find("Spawn_" + spawnIndex.ToString()) != null)
			{
				transform.position = GameObject.Find("Spawn_" + spawnIndex.ToString()).transform.position;
			}
		}
		
	}
	
	public void PlayerDamage(int damage)
	{
		// Hits after death are ignored. The death itself is detected by the next Update, not here.
		if(bDied == false)
		{
			blood = blood - damage;
			
			//玩家播放被击中的声音
			playBulletHitAudio();
			
			StartCoroutine(DisplayPlayerBlood());
		}
	}
	
	public Vector3 mFirePointPos;
	
	public void PlayerDamageStrOnline(string damageInfo)
	{
		// Expects "attackerId@damage"; for example, "p2@25" gives hitFrom "p2" and damage 25.
		string[] strs = damageInfo.Split('@');
		
		int damage = int.Parse(strs[1]);
		string hitFrom = strs[0];
	
		// Outside LocalOnline the attacker is ignored and no kill credit is sent.
		if(Game.mInstance.gameMode != Game.Mode.LocalOnline) 
		{
			PlayerDamage(damage);
			return;
		}
		
		//如果处于一个团队
		bool inOne = CNRMultiplayerManager.mInstance.CheckIfInOneTeam(hitFrom);
		
		if(inOne)
		{
			return;
		}
		
		if(bDied == false)
		{
			blood = blood - damage;
			
			// Credits the attacker only on the hit that crosses zero. Blood 20 taking 25 becomes
			// -5, and since -5 + 25 > 0 it sends AddOneKill. A further hit of 10 gives -15, and
			// -15 + 10 is not positive, so no second credit is sent.
			if(blood <= 0 && blood + damage > 0)
			{
				CNRMultiplayerManager.mInstance.sendMessageToPeersAdapt(new string[]{hitFrom},"ExampleCharacter","AddOneKill",CNRMultiplayerManager.mInstance.myPlayerInfo.mId,false);
			}
			
			playBulletHitAudio();
			StartCoroutine(DisplayPlayerBlood());
		}
	}
	
	public void AddOneKill(string killTargetId)
	{
		// The kill is broadcast first and then recorded by mode: LocalWiFi pays 2 coins and
		// PhotonCloudOnline pays 3, while killedNum rises in every mode.
		CNRMultiplayerManager.mInstance.BroadcastKillEventMessageOnlineAdapt(killTargetId);
		//控制杀敌数量数据库加1
		if(CNRMultiplayerManager.mInstance.multiplayerMode == MultiMode.LocalWiFi)
		{
			CNRMultiplayerManager.mInstance.LocalMultiplayerKillDataAdd(1);
			
			//完成该函数执行完毕，表示杀死一个敌人或玩家
			UserDataKit.AddCoins(2);
		}
		
		if(CNRMultiplayerManager.mInstance.multiplayerMode == MultiMode.PhotonCloudOnline)
		{
			CNRMultiplayerManager.mInstance.WorldwideMultiplayerKillDataAdd(1);
			
			//完成该函数执行完毕，表示杀死一个敌人或玩家
			UserDataKit.AddCoins(3);
		}
		
		killedNum++;
	}

	public void PlayerDamageOnline(string damageS)
	{
		if(bDied == false)
		{
			int damage = int.Parse(damageS);
			blood = blood - damage;
			
			playBulletHitAudio();
			StartCoroutine(DisplayPlayerBlood());
		}
	}
	
	private IEnumerator DisplayPlayerBlood()
	{
		// Shows the PlayerBlood overlay for 0.12 s per hit. Overlapping hits each start their own
		// coroutine, and the first one to finish hides the overlay.
		GameObject go = GameObject.Find("PlayerBlood");
		go.GetComponent<GUITexture>().enabled = true;
		yield return new WaitForSeconds(0.12f);
		go.GetComponent<GUITexture>().enabled = false;
	}
	
	public void addKilledNum()
	{
		killedNum++;
	}
	
	public void OnGameOver()
	{
	}
}
