/*
 * Pages through the art pages by moving the one active page to pageActivePos and every other page
 * to pageInactivePos. When a scene loads and the profile's levelProgress is below 40, only the
 * locked object is moved, to (0, 0, 20), and no page is chosen. Otherwise one OnBtnNext call shows
 * the first page. Next and previous wrap around both ends of artPages.
 */
using UnityEngine;

public class ArtGalleryCtrl : MonoBehaviour
{
	public GameObject[] artPages;
	public GameObject lockedObj;
	
	public Vector3 pageActivePos;
	public Vector3 pageInactivePos;
	
	/// <summary>
	/// Starts at -1 so that the first OnBtnNext lands on index 0.
	/// </summary>
	private int activePageIndex = -1;
	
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
			OnBtnNext();
		}
	}
	
	private void OnBtnNext()
	{
		activePageIndex += 1;
		
		// Example with three pages: index 2 becomes 3, which is past the last index, so it wraps
		// to 0.
		if (activePageIndex > (artPages.Length-1))
		{
			activePageIndex = 0;
		}
		
		for (int i=0; i<artPages.Length; i++)
		{
			if (i == activePageIndex)
			{
				artPages[i].transform.position = pageActivePos;
			}
			else
			{
				artPages[i].transform.position = pageInactivePos;
			}
		}
	}
	
	private void OnBtnPrevious()
	{
		activePageIndex -= 1;
		
		// Stepping back from index 0 wraps to the last page.
		if (activePageIndex < 0)
		{
			activePageIndex = (artPages.Length-1);
		}
		
		for (int i=0; i<artPages.Length; i++)
		{
			if (i == activePageIndex)
			{
				artPages[i].transform.position = pageActivePos;
			}
			else
			{
				artPages[i].transform.position = pageInactivePos;
			}
		}
	}
	
	public void openExtrasMain()
	{
		Global.mainCtrl.openExtras();
	}
}
