/*
 * Sets "runEndTut" to true in the active profile as soon as this cutscene starts, without saving
 * it here. Panel 2 starts moving and fades after five seconds; leaving it stops the move and puts
 * the sprite back to a fixed scale. Panel 3 turns clicking back on and the timer off.
 */
using UnityEngine;

public class customStory007 : MonoBehaviour {
	public OBLEVIOCutscene cutsceneCtrl;
	public OBLEVIOMovement panel02Move;
	public GameObject panel02Sprite;
	public OBLEVIOFadeEffect panel02Fade;
	public OBLEVIOFadeEffect panel03Fade;
	
	void Start(){
		int activeIndex = Global.profileManager.getActiveProfileIndex();
		Global.profileManager.setDataBool(activeIndex,"runEndTut",0,true);
	}
	
	public void onPanel02Active(){
		panel02Move.Play();
		Invoke("playPanel2Fade",5.0f);
	}
	public void onPanel02Inactive(){
		panel02Move.Stop();
		panel02Sprite.transform.localScale = new Vector3(26.667f,13.333f,1f);
	}
	public void onPanel03Active(){
		cutsceneCtrl.setClickActive(true);
		cutsceneCtrl.setTimeActive(false);
		panel03Fade.Play();
	}
	public void playPanel2Fade(){
		panel02Fade.Play();
	}
}
