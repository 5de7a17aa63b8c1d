using UnityEngine;


public class tutEndCustomFunctions : MonoBehaviour {

	//check dialogs
	public TutorialManager tutorialManager;
	
	
	//skip for non CE builds.
	private void OnPanel2Active(){
		// The panel is only kept for builds where isCE is set.
		if(!Global.mainCtrl.isCE){
			tutorialManager.skipTutorial();
		}	
	}	
}
