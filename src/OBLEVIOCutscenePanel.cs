/*
 * Holds one cutscene panel's hooks. On activation and deactivation, it sends each named message to
 * its own GameObject, and the private helpers here let those names switch the owning cutscene's
 * click, time and skip controls or end it. Entering a panel can also replace the cutscene music
 * and start a sound, which stops on exit only if endSFXOnInactive is set.
 */
using UnityEngine;


public class OBLEVIOCutscenePanel : MonoBehaviour {
	[SerializeField] OBLEVIOCutscene cutsceneCtrl;
	
	public string[] onActiveFunctions;
	public string[] onInactiveFunctions;

	[SerializeField] AudioClip musicClip;
	[SerializeField] OBLEVIOAudioTransmitter panelSFX;
	[SerializeField] bool endSFXOnInactive;
	
	public void OnPanelActive() {
		for(int i = 0; i<this.onActiveFunctions.Length; i++) {
			// SendMessage without options requires a receiver, so each name must match a method on
			// this GameObject.
			this.SendMessage(this.onActiveFunctions[i]);	
		}
		
		if (this.musicClip != null) {
			cutsceneCtrl.playMusicClip(this.musicClip, true);
		}
		if (panelSFX != null) {
			panelSFX.Play();
		}
	}
	
	public void OnPanelInactive() {
		for(int i = 0; i<this.onInactiveFunctions.Length; i++) {
			this.SendMessage(this.onInactiveFunctions[i]);
		}
		if (panelSFX != null && endSFXOnInactive) {
			panelSFX.Stop();
		}
	}
	
	void disableClickAdvance() {
		cutsceneCtrl.setClickActive(false);
	}
	
	void enableClickAdvance() {
		cutsceneCtrl.setClickActive(true);	
	}
	
	void disableTimeAdvance() {
		cutsceneCtrl.setTimeActive(false);
	}
	
	void enableTimeAdvance() {
		cutsceneCtrl.setTimeActive(true);	
	}
	
	void disableSkip() {
		cutsceneCtrl.setSkipEnabled(false);
	}
	
	void enableSkip() {
		cutsceneCtrl.setSkipEnabled(true);
	}
	
	void endCutscene() {
		cutsceneCtrl.endCutscene();
	}
}
