using UnityEngine;

/// <summary>
/// The end panels: the round's die panel with its win (0), lose (1) and killed (2) panels, and
/// the free run's game over panel.
/// </summary>
public class UIMenuDirectorExt : MonoBehaviour {

	public static UIMenuDirectorExt mInstance;

	public GameObject mCRDiePanel;
	public GameObject[] mCRGameOverPanels = new GameObject[3];
	public GameObject mGameOverPanel;

	void Awake()
	{
		mInstance = this;
	}

	void OnDestroy()
	{
		if(mInstance == this)
			mInstance = null;
	}

	public void CRDiePanelPushEvent()
	{
		mCRDiePanel.SetActive(true);
	}

	public void CRGameOverEvent(int iWinOrLose)
	{
		for(int i = 0; i < mCRGameOverPanels.Length; i++)
		{
			mCRGameOverPanels[i].SetActive(i == iWinOrLose);
		}
	}

	public void GameOverEvent()
	{
		mGameOverPanel.SetActive(true);
	}
}
