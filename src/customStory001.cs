/*
 * Cutscene hooks that play a panel fade and, two seconds later, jump to panel 8 or 9. The index
 * checks only ever move forward, so a player who already clicked past that panel is not sent back.
 */
using UnityEngine;

public class customStory001 : MonoBehaviour {
	public OBLEVIOCutscene cutsceneCtrl;
	public OBLEVIOMovement panelMove;
	public OBLEVIOFadeEffect panelFade;
	
	private void startPanelFade(){
		if(panelMove != null){
			panelMove.Play();
		}
		
		if(panelFade != null){
			panelFade.Play();
		}
	}
	private void preSegmentDone(){
		panelFade.Play();
		Invoke("startNextSequence",2f);
	}
	
	private void startNextSequence(){
		if(cutsceneCtrl.getActivePanelIndex() < 8){
			cutsceneCtrl.advanceToPanel(8);
		}
	}
	
	private void nextSegementStarted(){
		panelFade.Play();
		Invoke("advanceFromFade",2f);
	}
	
	private void advanceFromFade(){
		if(cutsceneCtrl.getActivePanelIndex() < 9){
			cutsceneCtrl.advanceToPanel(9);
		}
	}
}
