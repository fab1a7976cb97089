/*
 * Drives one bot, enemy or friendly, in a Unity scene: each frame it picks a target, turns its 1_3
 * body node and fires bullets on a randomized frame interval. Targeting depends on the mode held
 * by Game.mInstance: Bloodbath always follows the player's position, while Team mode picks a
 * random unit of the opposing tag and sometimes the player. Damage arrives through ReceiveDamage
 * or decreaseBlood, which can switch the bot into escape mode, where it heads for a hide point
 * instead. At zero blood they update kill counters, play the death animation and destroy the
 * object two seconds later.
 */
using UnityEngine;
using System.Collections;
 

public class enemyLogic : MonoBehaviour { 

	/// <summary>
	/// Holds the most recently awakened instance, so with several bots alive it refers to only one
	/// of them; OnDestroy clears it only if it still points at this one.
	/// </summary>
	public static enemyLogic mInstance;

	public Transform firePoint;

	public Transform bullet;

	/// <summary>
	/// Set to 100 in Start; the escape windows and death checks in ReceiveDamage and decreaseBlood
	/// read it.
	/// </summary>
	public int blood;

	private float attackDistance = 15;

	/// <summary>
	/// While true, Update re-runs RefreshTeamTarget every frame in Team mode; setAnotherTarget
	/// clears it so the assigned target is kept.
	/// </summary>
	private bool bFindNewTarget=true;
		
	public Transform target;

	public Transform muzzleFlash;

	public Transform enemyAnimation; 
	
	private bool bDead;


	/// <summary>
	/// When set, Update stops normal targeting and aims at a hide point; nothing in this class
	/// clears it.
	/// </summary>
	public bool bEscape;

	/// <summary>
	/// Escape latch: 0 until the first escaping frame picks a hide position, then 1 so that choice
	/// is not re-rolled.
	/// </summary>
	private int ctrl;

	private bool bTargetIsPlayer;

	/// <summary>
	/// Index into the opposing tag's object list; the value 100 tells RefreshTeamTarget to aim at
	/// the player instead.
	/// </summary>
	private int intRandomNum;

	private AudioSource audioEnemyDie;

	private AudioSource audioBulletHit;
	
	private AudioSource audioBotFire;

	/// <summary>
	/// One [min, max) pair per bot type, used by getRangePowerRange as the range for the firing
	/// divisor.
	/// </summary>
	private int[][] shootRate;

	private int shootWallNum = 0;

	private Transform LauncherBullet;

	private bool lastTargetReached;




	

	
	void Awake() {


		shootWallNum = 0;


		mInstance = this;
		// GameObject.Find returns null for a missing scene object, and the GetComponent call on it
		// then throws.
		audioEnemyDie = GameObject.Find ("EnemyDieAudio").GetComponent<AudioSource>();
		audioBulletHit = GameObject.Find ("BulletHitAudio").GetComponent<AudioSource>();
		audioBotFire=transform.Find("Audio").GetComponent<AudioSource>();
		// Only Enemy4 clones get the launcher round that onfire hides after each shot.
		if(gameObject.name =="Enemy4(Clone)")
		{
			LauncherBullet = transform.Find("EnemyAnimation/1_3/qiang_5_bullet"); 
		}
		lastTargetReached =false;
		// Running Init in Awake ensures shootRate exists before the first Update.
		Init();
	}




	public void OnDestroy(){

		if (mInstance == this) {
			mInstance = null;
		}
	}

	private void Init(){
	
		// Rows 0 to 3 serve the Enemy1 to Enemy4 clones and row 4 both Friend clones; integer
		// Random.Range excludes the maximum, so Enemy1 rolls 25 to 30.
		shootRate = new int[5][];
		for(int i=0;i<5;i++)
		{
			shootRate[i] =new int[2];
		}
		
		shootRate[0][0]=25;
		shootRate[0][1]=31;
		
		shootRate[1][0]=22;
		shootRate[1][1]=28;
		
		shootRate[2][0]=38;
		shootRate[2][1]=41;
		
		shootRate[3][0]=57;
		shootRate[3][1]=63;
		
		shootRate[4][0]=32;
		shootRate[4][1]=50;
		
	}

	void Start () { 

		firePoint =transform.Find("FirePoint");
		muzzleFlash =transform.Find("FirePoint/MuzzleFlash");
		enemyAnimation =transform.Find("EnemyAnimation"); 

		blood = 100; 

		// An EnemyTag bot picks among FriendTag objects, with a chance of the player, and a
		// FriendTag bot picks among EnemyTag objects.
		if(Game.mInstance.gameMode==Game.Mode.Team)
		{
			if("EnemyTag"==transform.tag)
			{
				setFriendRandomNum();
			}
			else if("FriendTag"==transform.tag)
			{
				setEnemyRandomNum();
			}
		}
	}





	public void AddShootWallNum(int num){
	
		shootWallNum+=num;
	}

	public int GetShootWallNum(){

		return shootWallNum;
	}

	public void ResetShootWallNum(){
		shootWallNum=0;
	
	}

	public int getBlood(){

		return blood;
	}



	void Update () {

		// Pausing and death both freeze the bot entirely, firing included.
		if (Game.mInstance != null && Game.mInstance.PauseState) {
			return;
		} 

		if(bDead)
		{
			return;
		} 

		if(!bEscape)
		{
			if (Game.mInstance.gameMode == Game.Mode.Bloodbath) {
					
						target = GameObject.Find ("ExampleCharacter/PlayerPosition").GetComponent<Transform> ();
			} else if (Game.mInstance.gameMode == Game.Mode.Team) {
					// While the player is dead this runs every frame, re-rolling the index and
					// forcing a fresh RefreshTeamTarget.
					if(PlayerLogic.mInstance.bDied)
					{
						bTargetIsPlayer=false;
						bFindNewTarget=true;			
						
						if(transform.tag=="EnemyTag")
						{
							setFriendRandomNum();
						}
						else if(transform.tag=="FriendTag")
						{
							setEnemyRandomNum();
						}
					}
					// Unity's overloaded == makes a destroyed target equal null, so a target set
					// by setAnotherTarget is kept until it dies.
					if (!bTargetIsPlayer) {
							if(bFindNewTarget)
							{
								RefreshTeamTarget();
							}
							else if(target==null)
							{
								RefreshTeamTarget();
							}
					} else {
						target = GameObject.Find ("ExampleCharacter/PlayerPosition").GetComponent<Transform> ();
					}
			}

		}
		else{
						if(ctrl==0)
						{
							RefreshHidePosition();
						
						} 
						ctrl =1;
			}

		
		float distance=0;

		// Reading target.position throws when target is null or destroyed; returning here skips
		// the rest of the frame, firing included.
		try{
			  distance = Vector3.Distance(gameObject.transform.position ,target.position);
		}
		catch(System.Exception)
		{
			return;
		}
		//rotate 
		Quaternion pq;
		Transform enemyAnimation23 = transform.Find("EnemyAnimation/1_3");
		Transform  firepoint1 = transform.Find("FirePoint"); 

			
			if(target.name=="PlayerPosition")
			{ 
				
			  	// The look direction is the offset from the fire point to the 1_3 node, not toward
			  	// the target, and both branches compute it the same way; Slerp with deltaTime*2.5
			  	// eases toward it over several frames.
			  	pq = Quaternion.LookRotation(transform.Find("EnemyAnimation/1_3").position - firepoint1.position);  
				enemyAnimation23.rotation = Quaternion.Slerp(enemyAnimation23.rotation, pq, Time.deltaTime * 2.5f); 
			}
			else
			{  
				pq = Quaternion.LookRotation(transform.Find("EnemyAnimation/1_3").position - firepoint1.position); 
				enemyAnimation23.rotation = Quaternion.Slerp(enemyAnimation23.rotation, pq, Time.deltaTime * 2.5f);

				
			}
			








		int rangepowerRange= getRangePowerRange(); 
		// The divisor is re-rolled every frame, so any frame whose count is a multiple of that
		// frame's roll fires: at frame 270 an Enemy1 roll of 27 fires, while a roll of 26 does
		// not.
		if (Time.frameCount % rangepowerRange == 0) 	//shoot bullet
		{
			enemyAnimation.animation.Stop("walkway");
			playAudioBotFire();
			onfire ();
		}


			// Called every frame, so walkway restarts right after being stopped on a firing frame.
			enemyAnimation.animation.Play("walkway");



		
	}

		public void playAudioBotFire()
		{
			
			audioBotFire.Play();
		}


	//setup the range power of bullet by bot name
	public int getRangePowerRange()
	{
	
		// Any object name not listed keeps the divisor 60.
		int randNum=60;
		switch (gameObject.name) {
		
		case "Enemy1(Clone)":
			randNum = Random.Range (shootRate[0][0], shootRate[0][1]);
			break;
		case "Enemy2(Clone)":
			randNum = Random.Range (shootRate[1][0], shootRate[1][1]);
			break;
		case "Enemy3(Clone)":
			randNum = Random.Range (shootRate[2][0], shootRate[2][1]);
			break;
		case "Enemy4(Clone)":
			randNum = Random.Range (shootRate[3][0], shootRate[3][1]);
			break;
		case "Friend(Clone)":
			randNum = Random.Range (shootRate[4][0], shootRate[4][1]);
			break;

		case "Friend2(Clone)":
			randNum = Random.Range (shootRate[4][0], shootRate[4][1]);
			break;
		}
		return randNum;
	}

	public void RefreshCloseHidePosition()
	{

		// Starts from EscapePosition1 and switches to any EscapePositionTag object closer to this
		// bot, ending on the nearest.
		target = GameObject.Find("EscapePositionBloodMap/EscapePosition1").GetComponent<Transform>();
		GameObject[] hidePositions=GameObject.FindGameObjectsWithTag("EscapePositionTag");

		foreach (GameObject hideP in hidePositions) {

			float distance1=Vector3.Distance(gameObject.transform.position ,target.transform.position);
			float  distance2=Vector3.Distance(gameObject.transform.position ,hideP.transform.position);
			
			if(distance2<distance1)
			{
				target = hideP.GetComponent<Transform>();
			}
		}

	}
	public void RefreshHidePosition()
	{
		// Yields 1 to 8, one per named escape point.
		int randNum = Random.Range (1, 9);
		switch (randNum) {

		case 1:
			target = GameObject.Find ("EscapePositionBloodMap/EscapePosition1").GetComponent<Transform> ();
			break;
		case 2:
			target = GameObject.Find ("EscapePositionBloodMap/EscapePosition2").GetComponent<Transform> ();
			break;
		case 3:
			target = GameObject.Find ("EscapePositionBloodMap/EscapePosition3").GetComponent<Transform> ();
			break;
		case 4:
			target = GameObject.Find ("EscapePositionBloodMap/EscapePosition4").GetComponent<Transform> ();
			break;
		case 5:
			target = GameObject.Find ("EscapePositionBloodMap/EscapePosition5").GetComponent<Transform> ();
			break;
		case 6:
			target = GameObject.Find ("EscapePositionBloodMap/EscapePosition6").GetComponent<Transform> ();
			break;
		case 7:
			target = GameObject.Find ("EscapePositionBloodMap/EscapePosition7").GetComponent<Transform> ();
			break;
		case 8:
			target = GameObject.Find ("EscapePositionBloodMap/EscapePosition8").GetComponent<Transform> ();
			break;
		default:
			target = GameObject.Find ("EscapePositionBloodMap/EscapePosition1").GetComponent<Transform> ();
			break;
		}
	}
	public void RefreshRandomTeamTarget()
	{
		
		if ("EnemyTag" == transform.tag) {
			
			GameObject[]  friendList = GameObject.FindGameObjectsWithTag ("FriendTag");
			// With an empty list Random.Range(0, 0) returns 0, and the index then throws.
			int randNum = Random.Range (0, friendList.Length);
			target = friendList [randNum].transform.Find ("TargetPosition");
			
		} else if ("FriendTag" == transform.tag) {
			GameObject[]  enemyList = GameObject.FindGameObjectsWithTag ("EnemyTag");
			int randNum = Random.Range (0, enemyList.Length);
			target = enemyList [randNum].transform.Find ("TargetPosition");
		}
	}

	private void setFriendRandomNum()
	{
	
		GameObject[]  friendList = GameObject.FindGameObjectsWithTag ("FriendTag");
		intRandomNum = Random.Range (0, friendList.Length);
		// Gives 0, 1 or 2, so about one call in three replaces the index with the player value
		// 100.
		int randNum3= Random.Range (0, 3);
		if(randNum3==0)
		{
			intRandomNum=100;
		}
	}
	private void setEnemyRandomNum()
	{
		
		GameObject[]  enemyList = GameObject.FindGameObjectsWithTag ("EnemyTag");
		intRandomNum = Random.Range (0, enemyList.Length);
	}
	public void RefreshTeamTarget()
	{
			
		if ("EnemyTag" == transform.tag) { 
			
			GameObject[]  friendList = GameObject.FindGameObjectsWithTag ("FriendTag"); 



			if(intRandomNum==100)
			{
				target = GameObject.Find ("ExampleCharacter/PlayerPosition").GetComponent<Transform> ();
			}
			else
			{ 
				// The stored index is out of range if the FriendTag list has shrunk since it was
				// rolled; the catch re-rolls against the current list.
				try
				{
					target = friendList [intRandomNum].transform.Find ("TargetPosition");
				}
				catch(System.Exception)
				{
					setFriendRandomNum();
					if(intRandomNum==100)
					{
						target = GameObject.Find ("ExampleCharacter/PlayerPosition").GetComponent<Transform> ();
					}
					else if(friendList.Length > 0)
					{
						target = friendList [intRandomNum].transform.Find ("TargetPosition");
					}
				}


			} 
			
		} else if ("FriendTag" == transform.tag) {
			GameObject[]  enemyList = GameObject.FindGameObjectsWithTag ("EnemyTag"); 

			try{
						target = enemyList [intRandomNum].transform.Find ("TargetPosition");
			}
			catch(System.Exception)
			{
				setEnemyRandomNum();
			
				if(enemyList.Length > 0)
				{
					target = enemyList [intRandomNum].transform.Find ("TargetPosition");
				}

			} 

			
			
		}

	
	}


	public void RefreshTeamTarget_old()
	{
		// Starts with the first FriendTag object and keeps the nearest, skipping any at exactly
		// this bot's position, then takes the player if nearer still.
		if ("EnemyTag" == transform.tag) {
		
			GameObject[]  friendList = GameObject.FindGameObjectsWithTag ("FriendTag");

			foreach (GameObject friend in friendList) {
				target = friend.transform.Find ("TargetPosition");
				break;
			}

			Transform playerPosition = GameObject.Find("ExampleCharacter/PlayerPosition").GetComponent<Transform>();  
						foreach (GameObject friend in friendList) {

							if(friend.transform.position == gameObject.transform.position)
							{
								continue; 
							}
							
							float distance1=Vector3.Distance(gameObject.transform.position ,target.transform.position); 
							float  distance2=Vector3.Distance(gameObject.transform.position ,friend.transform.position);
							
							if(distance2<distance1)
							{
								target = friend.transform.Find ("TargetPosition");
							}
						}

						float distance3=Vector3.Distance(gameObject.transform.position ,target.transform.position);  
						float  distance4=Vector3.Distance(gameObject.transform.position ,playerPosition.position);
							
						if(distance4<distance3)
						{
							target = playerPosition;
						}

		} else if ("FriendTag" == transform.tag) {
			GameObject[]  enemyList = GameObject.FindGameObjectsWithTag ("EnemyTag");
			
			foreach (GameObject enemy in enemyList) {
				target = enemy.transform.Find ("TargetPosition");
				break;
			}
			
			foreach (GameObject enemy in enemyList) {
				
				float distance1=Vector3.Distance(gameObject.transform.position ,target.transform.position);
				float  distance2=Vector3.Distance(gameObject.transform.position ,enemy.transform.position);
				
				if(distance2<distance1)
				{
					target = enemy.transform.Find ("TargetPosition");
				}
			}
			
			
		}

	
	}


	public void RefreshKillTarget()
	{ 
		

		// Starting at the player means an empty EnemyTag list leaves the player targeted.
		// Distances use each enemy's root, but the chosen target is its TargetPosition child.
		target = GameObject.Find("ExampleCharacter/PlayerPosition").GetComponent<Transform>();
		
		Transform playerPosition = GameObject.Find("ExampleCharacter/PlayerPosition").GetComponent<Transform>();  
		
		
		GameObject[]  enemyList = GameObject.FindGameObjectsWithTag ("EnemyTag");
		foreach (GameObject enemy in enemyList) {
			
			// Position equality is how this bot skips itself in its own tag list.
			if(enemy.transform.position == gameObject.transform.position)
			{
				continue; 
			}
			
			
			float distance1=Vector3.Distance(gameObject.transform.position ,target.transform.position); 
			float  distance2=Vector3.Distance(gameObject.transform.position ,enemy.transform.position);
			
			if(distance2<distance1)
			{
				target = enemy.transform.Find ("TargetPosition");
			}
		} 
		
		float distance3=Vector3.Distance(gameObject.transform.position ,target.transform.position);  
		float  distance4=Vector3.Distance(gameObject.transform.position ,playerPosition.position);
		
		if(distance4<distance3)
		{
			target = playerPosition;
		}

	}
	//setup the launcher bullet display 
	private void hideLauncherBulletForEnemy()
	{
		
		// Hides the launcher round for one second per shot.
		LauncherBullet.renderer.enabled = false;
		StartCoroutine(waitForDisplayGunLauncher(1));
	} 
	
	IEnumerator waitForDisplayGunLauncher(int seconds) {
		
		yield return new WaitForSeconds(seconds);
		
		LauncherBullet.renderer.enabled = true;
		
	}
	private void onfire ()
	{
		Transform firePoint = transform.Find("FirePoint");

		Vector3 pos1=firePoint.position;
		// The bullet spawns with the FirePoint rotation from before the snap below.
		Transform bulletClone = Instantiate(bullet,pos1 , firePoint.rotation) as Transform;
		
		bulletClone.GetComponent<BulletEnemy>().SetTarget(target.gameObject);
		bulletClone.GetComponent<BulletEnemy>().SetParent(transform.tag);
		bulletClone.GetComponent<BulletEnemy>().SetParentGameObject(gameObject);
		

		Quaternion pq;

		Transform enemyAnimation23 = transform.Find("EnemyAnimation/1_3");
		Transform  firepoint1 = transform.Find("FirePoint");
		
		if(target.name=="PlayerPosition")
		{  
			
						Vector3 v3pos1 = transform.Find("EnemyAnimation/1_3").position - firepoint1.position;
						// Unlike Update, this snaps the node at once, with the direction raised
						// 0.2 units.
						v3pos1.y += 0.2f;
			
						pq = Quaternion.LookRotation(v3pos1);
						enemyAnimation23.rotation = pq ; 
			
		}
		else
		{  

						Vector3 v3pos2 = transform.Find("EnemyAnimation/1_3").position - firepoint1.position;
						v3pos2.y += 0.2f;
			
						pq = Quaternion.LookRotation(v3pos2);
						enemyAnimation23.rotation = pq ;
			
			
		}
		

		// A MuzzleFlash child that was not found converts to false, so the flash is skipped.
		if (muzzleFlash) {
			StartCoroutine(muzzleFlashEffect());
		}
		
		if(gameObject.name =="Enemy4(Clone)")
		{
			hideLauncherBulletForEnemy();
		}
		
	}


	//flash effect when bullet fire 
	private IEnumerator muzzleFlashEffect() {
		
		muzzleFlash.renderer.enabled = true;
		
		yield return new WaitForSeconds(0.04f);
	    
		muzzleFlash.renderer.enabled = false;
		
	}

	public void setAnotherTarget(GameObject go)
	{
		// If go has no TargetPosition child, target becomes null, and Team mode then calls
		// RefreshTeamTarget.
		target = go.transform.Find ("TargetPosition");
		bFindNewTarget = false;
	}

	public void ReceiveDamage(int damageBlood)
	{ 
		// The blood > 0 guard stops a dying bot from counting another kill during its two-second
		// destroy delay.
		if(blood>0)
		{ 
			blood -= damageBlood;
			// Escape triggers only if the new value lands in 75 to 85: from 100, 20 damage gives
			// 80 and triggers, 30 gives 70 and does not.
			if(blood>=75 && blood<=85)
			{
				bEscape=true;
			}
			if(blood<=0){ 
				// A FriendTag death counts for the enemy side and an EnemyTag death for ours;
				// either way the player's kill count rises too.
				if(transform.tag=="FriendTag")
				{
					Game.mInstance.EnemyKillWeNumInTeamMode++;
				}
				else if(transform.tag=="EnemyTag")
				{
					Game.mInstance.WeKillEnemyNumInTeamMode++;
				}
				bDead = true;
				PlayerLogic.mInstance.addKilledNum();
				enemyAnimation.animation.wrapMode=WrapMode.Once;
				enemyAnimation.animation.Play("dead"); 
				StartCoroutine(waitForSecondsToDestroy(2));
			
			} 
		}
	}

	public void decreaseBlood(int nblood)
	{
				// This path plays the hit sound, uses a 45 to 55 escape window, and always credits
				// the player with the kill and a coin, whatever this bot's tag.
				if(blood>0)
				{
					playBulletHitAudio();
					blood -= nblood;

					if(blood>=45 && blood <= 55)
					{
						bEscape=true;
					
					}

					if(blood<=0){
							Game.mInstance.IKillEnemyNum++;
							UserDataKit.AddCoins(1);
							Game.mInstance.WeKillEnemyNumInTeamMode++;
							bDead = true;
							enemyAnimation.animation.wrapMode=WrapMode.Once;
							enemyAnimation.animation.Play("dead"); 
							playEnemyDieAudio();
							StartCoroutine(waitForSecondsToDestroy(2));

					}
						
						 

				}
	}

	public void playEnemyDieAudio()
	{
		audioEnemyDie.Play();
	}

	public void playBulletHitAudio()
	{
		audioBulletHit.Play();
	}

	public void setTargetIsPlayer(bool btarget)
	{
	
		// While true, Update in Team mode aims at the player each frame until the player dies.
		bTargetIsPlayer = btarget;
	}

	IEnumerator waitForSecondsToDestroy(int seconds) {

		// The delay lets the dead animation play, and bDead keeps Update idle meanwhile.
		yield return new WaitForSeconds(seconds);

		Destroy(gameObject);
		 
	} 
}
