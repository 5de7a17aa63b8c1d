/*
 * Cutscene hooks for a choice between cleaning and draining the lake. While the choice panel is
 * up, clicking and skipping are off, so a button must be pressed. Each button writes its answer
 * under "lakeDecision" in the active profile, saves, advances one step and turns clicking back on,
 * leaving skip off.
 */
using UnityEngine;

public class customStory004 : MonoBehaviour {
	public OBLEVIOCutscene cutsceneCtrl;

	public OBLEVIOMovement panel03ManMove;
	
	private void OnPanel03Active(){
		panel03ManMove.Play();
	}
	
	private void onChoicePanelActive(){
		cutsceneCtrl.setClickActive(false);
		cutsceneCtrl.setSkipEnabled(false);
	}
	
	private void OnBtnClean(){
		int activeIndex = Global.profileManager.getActiveProfileIndex();
		Global.profileManager.setDataString(activeIndex,"lakeDecision",0,"clean");
		Global.profileManager.saveActiveProfile();
		cutsceneCtrl.advanceToNextStep();
		cutsceneCtrl.setClickActive(true);
	}
	
	private void OnBtnDrain(){
		int activeIndex = Global.profileManager.getActiveProfileIndex();
		Global.profileManager.setDataString(activeIndex,"lakeDecision",0,"drain");
		Global.profileManager.saveActiveProfile();
		cutsceneCtrl.advanceToNextStep();
		cutsceneCtrl.setClickActive(true);
	}
}
