/*
 * Runs the strategy guide screen. It reads the active profile's lakeDecision and levelProgress and
 * initializes every level button; 0.1 s later it shows the button group and the page for
 * Global.SGLevelToLoad. Level buttons call OnLevelBtn, which shows one page, marks one button
 * active and rewinds the page slider. Slider updates go to that page, and the arrow handlers step
 * through the button groups one at a time.
 */
using UnityEngine;

public class SGCtrl : MonoBehaviour
{
	[HideInInspector]
	public int activeLevelIndex;
	
	public SGPage[] levelPages;
	
	public GameObject[] btnGroups;
	/// <summary>
	/// Each entry is an inclusive range of level numbers, x to y, for the entry in btnGroups at the
	/// same index.
	/// </summary>
	public Vector2[] groupRanges;
	
	private Vector3 btnGroupActivePos = new Vector3(-9.5f, 0f, -0.5f);
	private Vector3 btnGroupInactivePos = new Vector3(-23f, 0f, -0.5f);
	
	private int activeGroupIndex;
	
	[HideInInspector]
	public string lakeDecision = "none";
	
	[HideInInspector]
	public int levelProgress;
	
	public SGLevelBtn[] levelBtns;
	public GameObject levelLockHover;
	
	public OBLEVIOSlider pageSlider;
	
	private void Start()
	{
		int profIndex = Global.profileManager.getActiveProfileIndex();
		lakeDecision = Global.profileManager.getDataString("lakeDecision", profIndex)[0];
		// Read before the buttons are initialized, because SGLevelBtn.initialize compares its
		// level number with levelProgress.
		levelProgress = Global.profileManager.getDataInt("levelProgress", profIndex)[0];
		
		foreach (SGLevelBtn lb in levelBtns)
		{
			lb.initialize();
		}
		
		Invoke("setStartLevel", 0.1f);
	}
	
	private void setStartLevel()
	{
		for (int i=0; i<groupRanges.Length; i++)
		{
			// Example: with ranges (1,5) and (6,10) and level 7, group 1 becomes active and group
			// 0 is moved to the inactive position. If no range contains the level,
			// activeGroupIndex keeps its previous value.
			if (Global.SGLevelToLoad >= groupRanges[i].x && Global.SGLevelToLoad <= groupRanges[i].y)
			{
				activeGroupIndex = i;
				btnGroups[i].transform.localPosition = btnGroupActivePos;
			}
			else
			{
				btnGroups[i].transform.localPosition = btnGroupInactivePos;
			}
		}
		
		OnLevelBtn(Global.SGLevelToLoad);
	}
	
	private void OnBtnBack()
	{
		if (Global.SGdestroyOnBack == true)
		{
			Destroy(this.gameObject);
		}
		else
		{
			Global.mainCtrl.openExtras();
		}
	}
	
	public void OnLevelBtn(int levelNumber)
	{
		// levelNumber is 1-based; level 3 gives activeLevelIndex 2 and shows levelPages[2].
		activeLevelIndex = levelNumber-1;
		
		// levelBtns is indexed in step with levelPages, so it needs at least as many entries.
		for (int i=0; i<levelPages.Length; i++)
		{
			if ((i+1) == levelNumber)
			{
				levelPages[i].transform.localPosition = new Vector3(3.25f, 0f, -0.5f);
				levelBtns[i].setActiveLevel(true);
			}
			else
			{
				levelPages[i].transform.localPosition = new Vector3(3.25f, -50f, 0.5f);
				levelBtns[i].setActiveLevel(false);
			}
		}
		
		// Each page switch starts the new page at slider value 0.
		pageSlider.setSliderValue(0f);
	}
	
	private void OnSliderUpdate(OBLEVIOSlider slider)
	{
		levelPages[activeLevelIndex].updateOnSlider(slider);
	}
	
	private void OnArrowDown()
	{		
		// Clamped at the last group, where the old and new index are the same; because the
		// inactive move runs first, that group ends up active.
		int newGroupIndex = Mathf.Clamp(activeGroupIndex+1, 0, (btnGroups.Length-1));
		
		btnGroups[activeGroupIndex].transform.localPosition = btnGroupInactivePos;
		btnGroups[newGroupIndex].transform.localPosition = btnGroupActivePos;
		
		activeGroupIndex = newGroupIndex;
	}
	
	private void OnArrowUp()
	{
		// Clamped at group 0 in the same way as OnArrowDown.
		int newGroupIndex = Mathf.Clamp(activeGroupIndex-1, 0, (btnGroups.Length-1));
		
		btnGroups[activeGroupIndex].transform.localPosition = btnGroupInactivePos;
		btnGroups[newGroupIndex].transform.localPosition = btnGroupActivePos;
		
		activeGroupIndex = newGroupIndex;
	}
}
