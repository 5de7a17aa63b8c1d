using UnityEngine;


public class tut16CustomFunctions : MonoBehaviour {

	//track the tutorialManager
	public TutorialManager tutorialManager;
	
	//track when the player builds the hot dog.
	public Plot hotDogPlot;
	
	private void Update () {
	
		//advance when building is built.
		if(hotDogPlot.getIsJobActive()){
			// Building the hot dog ends the tutorial by skipping it, and is called every frame
			// while the job is active.
			tutorialManager.skipTutorial();
		}
	}
}
