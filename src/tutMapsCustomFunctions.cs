/*
 * Advances the tutorial once the maps dialog sits near y zero, and moves the tutorial manager's
 * object to z 18 or 42.
 */
using UnityEngine;


public class tutMapsCustomFunctions : MonoBehaviour {

	public TutorialManager tutorialManager;
	
	public MapsDialog mapsDialog;
	
	
	private void checkMapsOpen(){
		// Both checks together accept a y from -0.1 to 0.1 inclusive, so y 0.05 advances the
		// tutorial while y 0.2 does not.
		if(mapsDialog.transform.position.y<=0.1f){
			if(mapsDialog.transform.position.y>=-0.1f){
				tutorialManager.advanceToNextPanel ();
			}
		}	
	}
	
	
	private void setInputPosClose(){
		tutorialManager.transform.position=new Vector3(0,0,18f);	
	}
	
	
	private void setInputPosFar(){
		tutorialManager.transform.position=new Vector3(0,0,42f);	
	}
	
	
}
