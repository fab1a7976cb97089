using UnityEngine;

/// <summary>
/// The free-run game: its mode, set in the scene, its pause, and the kill counters.
/// </summary>
public class Game : MonoBehaviour {

	public static Game mInstance;

	public enum Mode
	{
		LocalOnline,
		Team,
		Bloodbath
	}

	public Mode gameMode;
	public bool PauseState = false;
	public int EnemyKillWeNumInTeamMode = 0;
	public int WeKillEnemyNumInTeamMode = 0;
	public int IKillEnemyNum = 0;

	void Awake()
	{
		mInstance = this;
	}

	void OnEnable()
	{
		UIMenuDirector.OnGamePaused += OnGamePaused;
		UIMenuDirector.OnGameResume += OnGameResume;
	}

	void OnDisable()
	{
		UIMenuDirector.OnGamePaused -= OnGamePaused;
		UIMenuDirector.OnGameResume -= OnGameResume;
	}

	void OnDestroy()
	{
		if(mInstance == this)
			mInstance = null;
	}

	void OnGamePaused()
	{
		PauseState = true;
	}

	void OnGameResume()
	{
		PauseState = false;
	}
}
