/*
 * Plays a timeline of sprite animations, Unity animations, fades, movements, sounds and timed
 * object visibility, starting each element once its own offset from Play has passed. Update
 * advances playTime while playing and not paused, and per-element has-played flags stop anything
 * starting twice. One local flag records whether anything is still waiting or running. When
 * nothing is, the effect stops and clears every flag, then restarts if looping, or otherwise sends
 * OnOBLEVIOEffectDone to callbackOnObjWhenDone. Fade elements can be replaced or removed at
 * runtime.
 */
using UnityEngine;


public class OBLEVIOEffect : MonoBehaviour {

	[SerializeField] GameObject[] objectsToHideOnStop;
	[SerializeField] float[] unhideObjectsTimeOffsets;
	[SerializeField] float[] hideObjectsTimeOffsets;
	
	[SerializeField] OBLEVIOAnimatedSprite[] animations;
	[SerializeField] float[] animTimeOffsets;
	bool[] animHasPlayed;
	
	[SerializeField] Animation[] unityAnimations;
	[SerializeField] float[] unityAnimTimeOffsets;
	bool[] unityAnimHasPlayed;

	[SerializeField] OBLEVIOFadeEffect[] fadeEffects;
	[SerializeField] float[] fadeTimeOffset;
	bool[] fadeHasPlayed;
	
	[SerializeField] bool isLoop;
	[SerializeField] bool playOnAwake;
	
	[SerializeField] OBLEVIOMovement[] moveEffects;
	[SerializeField] float[] moveTimeOffset;
	bool[] moveHasPlayed;
	
	[SerializeField] OBLEVIOAudioTransmitter[] sounds;
	[SerializeField] float[] sfxTimeOffsets;
	bool[] sfxHasPlayed;
	
	[SerializeField] public GameObject callbackOnObjWhenDone;
	
	bool isPlaying;
	bool isPaused;
	float playTime;
	
	void Awake() {
		// Flag arrays are sized from the element arrays. Each offsets array must be at least as
		// long as its element array, because Update indexes both with the same i.
		animHasPlayed = new bool[animations.Length];
		sfxHasPlayed = new bool[sounds.Length];
		
		fadeHasPlayed = new bool[fadeEffects.Length];
		moveHasPlayed = new bool[moveEffects.Length];
		unityAnimHasPlayed = new bool[unityAnimations.Length];
		
		for(int i = 0; i<animations.Length; i++) {
			animations[i].renderer.enabled = false;
		}
		for(int i = 0; i<objectsToHideOnStop.Length; i++) {
			objectsToHideOnStop[i].renderer.enabled = false;	
		}
		if (playOnAwake) {
			this.Play();
		}
	}
	
	void Update() {
		if (isPlaying && !isPaused) {
			// Set true whenever any element is still waiting for its offset or still playing, so
			// false at the end means all have finished. For example, with an animation at 0.5 and
			// a sound at 1.0, at playTime 0.6 the sound is pending and the effect keeps running.
			bool allSoundsDone = false;
			
			this.playTime += Time.deltaTime;
			
			for(int i = 0; i<animations.Length; i++) {
				
				if (!animHasPlayed[i]) {
					if (playTime >= animTimeOffsets[i]) {
						animHasPlayed[i] = true;
						animations[i].Play(0);
					}
					
					allSoundsDone = true;
				}
				
				if (animations[i].getIsPlaying()) {
					allSoundsDone = true;	
				}
			}
			
			for (int i = 0; i<unityAnimations.Length; i++) {
				if(!unityAnimHasPlayed[i])
				{
					if(playTime >= unityAnimTimeOffsets[i])
					{
						unityAnimHasPlayed[i] = true;
						unityAnimations[i].Play();
					}
					allSoundsDone = true;
				}
				if(unityAnimations[i].isPlaying)
				{
					allSoundsDone = true;
				}
			}
			
			if (fadeEffects != null) {
				for(int i = 0; i<fadeEffects.Length; i++) {
				
					if (!fadeHasPlayed[i]) {
						if (playTime >= fadeTimeOffset[i]) {
							fadeHasPlayed[i] = true;
							fadeEffects[i].Play();
						}
					
						allSoundsDone = true;
					}
				
					if (fadeEffects[i].getIsPlaying()) {
						allSoundsDone = true;	
					}
				}
			}

			if (moveEffects != null) {
				for(int i = 0; i<moveEffects.Length; i++) {
					if (!moveHasPlayed[i]) {
						if (playTime >= moveTimeOffset[i]) {
							moveHasPlayed[i] = true;
							moveEffects[i].Play();
						}
					
						allSoundsDone = true;
					}
				
					if (moveEffects[i].getIsPositionPlaying()) {
						allSoundsDone = true;	
					}
				}
			}
			

			// Shown objects never keep the effect running. A hide offset of 0 means never hide
			// during play. Once both offsets have passed, the object is enabled and then hidden
			// again in the same frame.
			for(int i = 0; i<objectsToHideOnStop.Length; i++) {
				if (playTime >= unhideObjectsTimeOffsets[i]) {
					objectsToHideOnStop[i].renderer.enabled = true;
				}
				
				if (hideObjectsTimeOffsets.Length > 0 && hideObjectsTimeOffsets[i] > 0 && playTime >= hideObjectsTimeOffsets[i] && objectsToHideOnStop[i].renderer.enabled == true) {
					objectsToHideOnStop[i].renderer.enabled = false;
				}
			}
			
			for(int i = 0; i<sounds.Length; i++) {
				
				if (!sfxHasPlayed[i]) {
					if (playTime >= sfxTimeOffsets[i]) {
						sfxHasPlayed[i] = true;
						sounds[i].Play();
					}
					
					allSoundsDone = true;
				}
				
				if (sounds[i].getIsPlaying()) {
					allSoundsDone = true;	
				}
			}
			
			// Stop must run before Play on loop, since Play only resets the clock and the
			// has-played flags are cleared only in Stop.
			if (!allSoundsDone) {
				this.Stop();
				if (isLoop) {
					this.Play();	
				} else {
					if (callbackOnObjWhenDone != null) {
						callbackOnObjWhenDone.SendMessage("OnOBLEVIOEffectDone", SendMessageOptions.DontRequireReceiver);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Calling this again without Stop leaves already-started elements flagged, so they do not
	/// start again.
	/// </summary>
	public void Play() {
		this.isPlaying = true;
		
		this.playTime = 0;
	}
	
	/// <summary>
	/// While paused, playTime is frozen, so every pending offset is delayed by the pause length.
	/// </summary>
	void OnScenePause(bool state) {
		this.isPaused = state;
	}
	
	public void Stop() {
		this.isPlaying = false;
		
		for(int i = 0; i<animations.Length; i++) {
			animations[i].Stop();
			animations[i].renderer.enabled = false;
			animHasPlayed[i] = false;
		}
			
		for(int i = 0; i<unityAnimations.Length; i++)
		{
			unityAnimations[i].Stop();
			unityAnimHasPlayed[i] = false;
		}
			
		
		if (fadeEffects != null) {
			
			for(int i = 0; i<fadeEffects.Length; i++) {
				fadeEffects[i].Stop();
				fadeHasPlayed[i] = false;
			}
		}
			
		if (moveEffects != null) {
			for(int i = 0; i<moveEffects.Length; i++) {
				moveEffects[i].Stop();
				moveHasPlayed[i] = false;
			}
		}
			
		
		for(int i = 0; i<sounds.Length; i++) {
			sounds[i].Stop();
			sfxHasPlayed[i] = false;
		}
		
		for(int i = 0; i<objectsToHideOnStop.Length; i++)
		{
			objectsToHideOnStop[i].renderer.enabled = false;
		}
	}
	
	public bool getIsPlaying() {
		return this.isPlaying;	
	}
	
	public void setFadeElements(OBLEVIOFadeEffect useEffect, float timeOffset) {
		
		OBLEVIOFadeEffect[] usesEffects = new OBLEVIOFadeEffect[1];
		usesEffects[0] = useEffect;
		
		float[] timeOffsets = new float[1];
		timeOffsets[0] = timeOffset;
		
		setFadeElements(usesEffects, timeOffsets);
	}
	
	/// <summary>
	/// With a null list, the null checks in Update and Stop skip fades entirely.
	/// </summary>
	public void setFadeElementsNone() {
		fadeEffects = null;
	}
		
	public void setFadeElements(OBLEVIOFadeEffect[] useEffects, float[] timeOffsets) {
		fadeEffects = useEffects;
		fadeTimeOffset = timeOffsets;
		
		// The flags are resized to the new list; the offsets passed in must be at least as long as
		// useEffects.
		fadeHasPlayed = new bool[fadeEffects.Length];
	}
}
