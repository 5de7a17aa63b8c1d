using UnityEngine;


public class tut4CustomFunctions : MonoBehaviour {

		//track the tutorial input lock, dialog boxes, and sceen switch
		public TutorialManager tutorialManager;
		
		//track treasure jobs
		public treasureJobs treasure;
		
		//track level manager for treasure pos dialogs
		public LevelManager levelManager;	
		
		//arrow point to the horshoe treasure
		public GameObject treasureArrow;
		
		//show or hide the horshoe treasure arrow if preconditions met
		
		//check if the initial 10 seconds have passed to start the timer.
		private bool treasureCheckInitiated;
		
		
		//attempt to skip if the difficulty is easy
		private void OnTutorialStart(){
			//get profile
			if(Global.profileManager.getDataDifficulty(Global.profileManager.getActiveProfileIndex()) ==
			   OBLEVIOProfileFieldDifficulty.easy){
				//skip tut
				tutorialManager.skipTutorial();
			}
		}
		
		private void Update () {
			//catch the 10 second mark to fire a 20 seconds to arrow show timeer mark
			if(levelManager.getLevelStarted() && !treasureCheckInitiated){
				// The arrow check fires 10 seconds after the level starts and is scheduled only
				// once.
				Invoke("checkTreasureShowArrow",10);
				treasureCheckInitiated=true;
			}
		
			
			//check for hide treasure pre conditions
			if(treasureArrow.renderer.enabled ){
				// The arrow hides once the treasure is dug or a job is working on its plot.
				if(treasure.isDug || treasure.controllingPlot.getIsJobActive()){
					treasureArrow.renderer.enabled=false;
				}
			}
		
		}
		
		private void checkTreasureShowArrow(){
			//show the treasure dig is horse shoe plot has no job and no progress
			if(	treasure.controllingPlot.getJobProgress()==0 && !treasure.controllingPlot.getIsJobActive() 
				&& !treasure.isDug	){
					treasureArrow.renderer.enabled=true;
			}
		}

	
}
