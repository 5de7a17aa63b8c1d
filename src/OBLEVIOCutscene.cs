/*
 * Runs a cutscene as a sequence of panels. When the loaded scene starts, it turns on click and/or
 * timed advance, starts music and a looping sound, and activates the first panel. Clicks, the
 * timer, the skip button or the panels themselves move the shared activePanelIndex through
 * advanceToPanel. That method swaps panel positions and calls each panel's inactive and active
 * hooks. After the last panel, endCutscene stops music, optionally sends a configured message,
 * saves the profile, and then either opens trophies or loads the next scene.
 */
using UnityEngine;

public class OBLEVIOCutscene : MonoBehaviour {
	OBLEVIOSceneLoader sceneLoader;
	OBLEVIOProfileManager profileManager;
	OBLEVIOMusicManager musicManager;
	
	public OBLEVIOCutscenePanel[] storyPanels;
	int activePanelIndex;
	
	[SerializeField] AudioClip musicClip;
	[SerializeField] OBLEVIOAudioTransmitter loopingSFX;
	
	public Vector3 panelActivePos;
	public Vector3 panelInactivePos;

	[SerializeField] string sceneToLoadOnEnd;
	[SerializeField] bool overrideTrophyCheck;
	
	bool isClickActive;
	[SerializeField] bool useClickAdvance = true;
	[SerializeField] GameObject clickTextObj;
	
	[SerializeField] bool useTimingAdvance;
	bool isTimeActive;
	float timeSinceLast;
	[SerializeField] float[] storyPanelTimes;
	
	[SerializeField] OBLEVIOInputReceiver skipBtn;
	[SerializeField] bool useSkipToPanel;
	[SerializeField] int skipToPanelIndex;
	
	[SerializeField] string onEndFunctionCall;
	[SerializeField] GameObject endFunctionCallOnObj;
	
	void Awake() {
		sceneLoader = Global.sceneLoader;
		profileManager = Global.profileManager;
		musicManager = Global.musicManager;
		
		renderer.enabled = false;
	}
	
	void OnLoadedSceneStart() {
		setTimeActive(useTimingAdvance);
		setClickActive(useClickAdvance);
		
		if (musicClip != null) {
			playMusicClip(musicClip, true);
		}
		if (loopingSFX != null) {
			loopingSFX.Play();
		}
		startCutscene();
	}
	
	void startCutscene() {
		// activePanelIndex starts at 0, so the first panel gets its active hook here; its position
		// is left as placed in the scene.
		storyPanels[activePanelIndex].OnPanelActive();
	}
	
	void Update() {
		if (isTimeActive) {
			timeSinceLast += Time.deltaTime;
			// With timing on, storyPanelTimes needs an entry for every panel index. For example, a
			// time of 3 advances once more than 3 seconds have passed since the last step.
			if(this.timeSinceLast > storyPanelTimes[activePanelIndex]) {
				advanceToNextStep();	
			}
		}
	}
	
	public void setTimeActive(bool state) {
		isTimeActive = state;
	}
	
	public void setClickActive(bool state) {
		isClickActive = state;
		clickTextObj.renderer.enabled = state;
	}
	
	void OnInputUpReceived(bool didHit) {		
		if (didHit && isClickActive) {
			if(useTimingAdvance) {
				timeSinceLast = 0f;	
			}
			advanceToNextStep();
		}
	}
	
	public void advanceToNextStep() {
		timeSinceLast = 0f;
		// On the last panel a step ends the cutscene instead, so the index never passes
		// storyPanels.Length-1 through this path.
		if(activePanelIndex == storyPanels.Length-1) {
			endCutscene();	
		} else {
			advanceToNextPanel();
		}
	}
	
	public void advanceToNextPanel() {
		advanceToPanel(activePanelIndex + 1);
	}
	
	public void advanceToPanel(int useIndex) {
		// Only the outgoing and incoming panels move. If useIndex equals the active index, that
		// panel is placed inactive, then active, and ends at panelActivePos.
		for(int i = 0; i<this.storyPanels.Length; i++) {
			if(i == activePanelIndex) {
				storyPanels[i].transform.position = panelInactivePos;	
			}
			if(i == useIndex) {
				storyPanels[i].transform.position = panelActivePos;	
			}
		}
		
		// The old panel's hook runs before the new one's, and the index is updated last, so hooks
		// calling getActivePanelIndex still see the old index.
		storyPanels[activePanelIndex].OnPanelInactive();
		storyPanels[useIndex].OnPanelActive();
		activePanelIndex = useIndex;
	}
	
	public int getActivePanelIndex() {
		return this.activePanelIndex;
	}
	
	public void endCutscene() {
		musicManager.stopAllMusic(1f);
		
		if (onEndFunctionCall != null && onEndFunctionCall != string.Empty) {
			if (endFunctionCallOnObj != null) {
				// RequireReceiver makes Unity log an error if nothing on the target has a method
				// with this name.
				endFunctionCallOnObj.SendMessage(onEndFunctionCall, SendMessageOptions.RequireReceiver);
			} else {
				this.SendMessage(onEndFunctionCall, SendMessageOptions.RequireReceiver);
			}
		}
		
		profileManager.saveActiveProfile();
		
		// The trophy room takes priority over sceneToLoadOnEnd unless overrideTrophyCheck is set;
		// only "betaPromo" is loaded with false as the second argument.
		if (Global.trophyManager.checkOpenTrophyRoom() && !overrideTrophyCheck) {
			Global.trophyManager.openLevelMapOnClose = true;
			Global.mainCtrl.openTrophies();
		} else if (sceneToLoadOnEnd == "betaPromo") {
			sceneLoader.loadScene(sceneToLoadOnEnd, false, false, false);
		} else {
			sceneLoader.loadScene(sceneToLoadOnEnd, true, false, false);
		}
	}
	
	public void setSkipEnabled(bool state) {
		this.skipBtn.setInputActiveState(state);
		
		if(state) {
			this.skipBtn.transform.parent.transform.position = new Vector3(this.skipBtn.transform.parent.transform.position.x, -7.149486f, this.skipBtn.transform.parent.transform.position.z);	
		} else {
			this.skipBtn.transform.parent.transform.position = new Vector3(this.skipBtn.transform.parent.transform.position.x, -20, this.skipBtn.transform.parent.transform.position.z);	
		}
	}
	
	void OnBtnSkip() {
		if(this.useSkipToPanel) {
			timeSinceLast = 0f;
			advanceToPanel(this.skipToPanelIndex);		
		} else {
			endCutscene();	
		}
	}
	
	public void playMusicClip(AudioClip useClip, bool isLoop) {
		// The clip held in musicClip is stopped before the field is overwritten; at scene start
		// the same clip is passed in, so it is stopped and replayed.
		musicManager.stopMusicClip(musicClip, 0.5f);
		this.musicClip = useClip; 
		musicManager.playMusicClip(useClip, isLoop, 0.5f);
	}
}
