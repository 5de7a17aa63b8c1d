using UnityEngine;


public class tut6CustomFunctions : MonoBehaviour {

	//check dialogs
	public TutorialManager tutorialManager;
	
	
	//attempt to skip if the difficulty is easy
	private void OnPanel3Active(){
		//get profile
		if(Global.profileManager.getDataDifficulty(Global.profileManager.getActiveProfileIndex()) ==
		   OBLEVIOProfileFieldDifficulty.easy){
			//skip part 3
			tutorialManager.skipTutorial();
		}
	}
}
