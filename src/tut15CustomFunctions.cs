using UnityEngine;


public class tut15CustomFunctions : MonoBehaviour {

	public TutorialManager tutorial1Manager;
	
	public TutorialManager tutorial2Manager;
	
	//holds an arrow to panel 1
	public GameObject panel1Arrow;
	
	//holds all level plots
	public Plot[] levelPlots;
	
	private Plot factoryPlot;
	
	private bool checkFactory=true;
	
	private void Update () {
		
		// The factory search runs until a factory is finished or the first tutorial is skipped.
		if(checkFactory){
			
			//check if first tutorial skipped
			if(tutorial1Manager.tutorialSkipped){
				checkFactory=false;
				return;
			}
			
			for(int i=0; i<levelPlots.Length;i++){
				
				if(levelPlots[i].elementType==PlotElementType.factory){
					//getfactory progress
					if(levelPlots[i].getJobPrefabScript().baseElementDone){
						// Stored for OnPanel1Activated, which needs a factory found first or it
						// dereferences null.
						factoryPlot=levelPlots[i];
						tutorial2Manager.startTutorial();
						checkFactory=false;
					}
				}
			}
		}
	}
	
	
	//on panel 1 active, we need to point our arrow to the factory.
	private void OnPanel1Activated(){
		//get factory pos
		float xPos= factoryPlot.transform.position.x-1.68908f;
		float yPos= factoryPlot.transform.position.y+1.4314518f;
		
		panel1Arrow.transform.position=new Vector3(xPos, yPos,panel1Arrow.transform.position.z);
	}
	
}
