/*
 * Sets up the challenge level buttons from the active profile. Below levelProgress 40, only the
 * locked object is moved; otherwise each button is initialized with its unlock state and its
 * stored time result. A button's OnBtnLevel call opens the chosen level through Global.mainCtrl.
 */
using UnityEngine;

public class ChallengesCtrl : MonoBehaviour
{
	public LevelBtnChallenge[] levelBtns;
	public GameObject lockedObj;
	public GameObject levelLockHover;
	
	private void OnNewSceneLoaded()
	{
		int profIndex = Global.profileManager.getActiveProfileIndex();
		int levelProgress = Global.profileManager.getDataInt("levelProgress", profIndex)[0];
		
		if (levelProgress < 40)
		{
			lockedObj.transform.position = new Vector3(0f, 0f, 20f);
		}
		else
		{
			int bonusLevelProgress = Global.profileManager.getDataInt("bonusLevelProgress", profIndex)[0];
			int[] bonusLevelsTimeData = Global.profileManager.getDataInt("bonusLevelsTimeData", profIndex);
		
			for (int i=0; i<levelBtns.Length; i++)
			{
				bool initState = false;
			
				// Buttons 0 to bonusLevelProgress inclusive are unlocked; with a progress of 2,
				// buttons 0, 1 and 2 are active.
				if (i <= bonusLevelProgress)
				{
					initState = true;
				}
			
				// Reads one time entry per button, so bonusLevelsTimeData needs at least
				// levelBtns.Length entries or the indexing throws.
				levelBtns[i].initialize(initState, bonusLevelsTimeData[i]);
			}
		}
	}
	
	public void OnBtnLevel(string levelToLoad)
	{
		Global.mainCtrl.openRegularLevel(levelToLoad) ;
	}
	
	public void openExtrasMain()
	{
		Global.mainCtrl.openExtras();
	}
}
