using UnityEngine;


public class tut2CustomFunctions : MonoBehaviour {

	//track the tutorial input lock
	public TutorialManager tutorialManager;
	
	//panel 8 arrow
	public GameObject panel8Arrow;
	
	//panel 8 ui
	public TutorialPanel panel8;
	
	
	
	
	//panel 8 needs to be updated to indicate the player 
	//to click on the factory.
	private void OnPanel8Activated(){
		//find the factory
		Plot[] plots= Global.levelManager.getLevelPlots();
		
		for(int i=0;i<plots.Length;i++){
			// Only the first factory plot found is used.
			if(plots[i].elementType==PlotElementType.factory){
			
				//shift the arrow
				panel8.selectPlots= new Plot[1];
				panel8.selectPlots[0]=plots[i];
				
				GameObject[] useObjs= new GameObject[1];
				
				useObjs[0]= plots[i].gameObject;    
				
				// Fixed offsets set the arrow above the factory plot in world units.
				panel8Arrow.transform.position= new Vector3(	plots[i].transform.position.x+0.542f, 
															    plots[i].transform.position.y+3.17f, 
																panel8Arrow.transform.position.z);
		
				// Only the factory accepts input while panel 8 is shown.
				panel8.setObjsInputState(true, useObjs);
																
				break;
			}
		}
		
	}
}
