using UnityEngine;


public class tutInitialCustomFunctions : MonoBehaviour {
	
	
	
	//set the save data on completion of the tutorial
	void OnTutorialEnd(){
		// Clears the flag so the initial tutorial is not run again for this profile.
		Global.profileManager.setDataBool(Global.profileManager.getActiveProfileIndex(),"runInitialTut",
		0, false);
		
		
		//save
		Global.profileManager.saveActiveProfile();
	}
	
	
}
