/*
 * Hands panel 7 to the cutscene's timer with clicks off. Panel 8 stops the timer, starts its fade
 * and three movements, and gives clicking back two seconds later through Invoke.
 */
using UnityEngine;

public class customStory005 : MonoBehaviour {
	public OBLEVIOCutscene cutsceneCtrl;
	
	public OBLEVIOFadeEffect panel07FadeEffect;
	public OBLEVIOFadeEffect panel08FadeEffect;
	
	public OBLEVIOMovement panel09FGMove;
	public OBLEVIOMovement panel09FogRMove;
	public OBLEVIOMovement panel09FogLMove;
	
	public void OnPanel07Active(){
		panel07FadeEffect.Play();
		cutsceneCtrl.setTimeActive(true);
		cutsceneCtrl.setClickActive(false);
	}
	
	public void OnPanel08Active(){
		cutsceneCtrl.setTimeActive(false);
		Invoke("continuePanel08Active",2.0f);
		panel08FadeEffect.Play();
		panel09FGMove.Play();
		panel09FogRMove.Play();
		panel09FogLMove.Play();
	}
	
	private void continuePanel08Active(){
		cutsceneCtrl.setClickActive(true);
	}
}
