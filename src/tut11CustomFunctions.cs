using UnityEngine;


public class tut11CustomFunctions : MonoBehaviour {
	
	//check if this is the boost tut panel
	public bool isBoostTutorialPanel;
	
	public TutorialManager tutorialManager;
	public shamanJobs shamanPlot;
	
	//check when the boost objects are game complete
	bool checkBoostRemoved;
	
	
	
	private void Update () {
	
		if(isBoostTutorialPanel){
			
			//try for boost
			if(shamanPlot.boostObjOnPlot){
			
				// Starts the boost dialog once, on the first frame a boost is seen on the plot.
				if(!checkBoostRemoved){
						//next dialog
						tutorialManager.startTutorial();
						checkBoostRemoved=true;
				}	
			}
		
		
			//boost has been finished. advance screen
			if(checkBoostRemoved){
				//check if the level has been passed
				if(!shamanPlot.boostObjOnPlot){
				//advance tut
				tutorialManager.advanceToNextPanel();
				// advance once; later boosts neither restart nor advance the tutorial
				isBoostTutorialPanel=false;
				}
					
			}
		
		}
	}
	
	
	
	
}
