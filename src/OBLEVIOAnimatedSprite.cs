/*
 * Plays a flip-book animation by swapping the renderer material's main texture through animImages.
 * FixedUpdate advances frames at frameRate, skipping frames when time has piled up, then stops,
 * loops or ping-pongs at the ends, plays one random clip per pass once a set frame is reached, and
 * can send OnAnimationEnded. In edit mode Update can resize the object to its texture and reorder
 * frames by the number in their names. Play, Stop and OnScenePause control playback state.
 */
using UnityEngine;

[ExecuteInEditMode]

public class OBLEVIOAnimatedSprite : MonoBehaviour
{
	/// <summary>
	/// Copied from frameRate in Start so callers can scale speed relative to it.
	/// </summary>
	[HideInInspector] public int baseFrameRate;

	[SerializeField] int frameRate = 30;
	[SerializeField] OBLEVIOAnimWrapMode wrapMode;
	
	[SerializeField] Texture[] animImages;
	int playDirection = 1;

	[SerializeField] bool setScaleFromImageSize;
	public bool hideOnStop = true;

	bool isPlaying;
	bool isPaused;
	int activeFrame;
	float timeSinceLastFrame;

	public bool sortByName;
	public string baseName;
	
	public bool playOnAwake;

	public bool onEndCallback;
	public GameObject callbackOnObj;
	
	public AudioClip[] sfxClips;
	public int sfxPlayFrame;
	public OBLEVIOAudioTransmitter audioEffect;
	bool sfxClipPlayed;
	
	void Start()
	{
	    if (Application.isPlaying) {
			sfxClipPlayed = false;
			Stop();
			if (playOnAwake) {
				Play(0);
			}
			baseFrameRate = frameRate;
		}
	}
	
	void setScaleByImage()
	{
		Texture img = renderer.sharedMaterial.GetTexture("_MainTex");
		const float uniVizMultiplier = 0.026041666f;
		// Scale is texture pixel size times a fixed factor; example: a 100 by 50 image gives about
		// 2.6 by 1.3.
		Vector3 newScale = new Vector3(img.width * uniVizMultiplier, img.height * uniVizMultiplier, 1f);
		transform.localScale = newScale;
	}
	
	void sortImagesByName()
	{
		Texture[] tempTexArray = new Texture2D[animImages.Length];

		for (int i=0; i<tempTexArray.Length; i++) {
			tempTexArray[i] = animImages[i];
		}
		
		char[] prefix = baseName.ToCharArray();
		
		for (int i=0; i<animImages.Length; i++) {
			for (int j=0; j<tempTexArray.Length; j++) {
				// TrimStart with a char array strips any leading characters in that set, not an
				// exact prefix; example: baseName "run" and name "run3" give 3, placed into slot
				// 3.
				int index = System.Convert.ToInt16( tempTexArray[j].name.TrimStart(prefix) );
				if ( index == i ) {
					animImages[i] = tempTexArray[j];
					break;
				}
			}
		}
	}

	void Update()
	{
	    if (!Application.isPlaying) {
			if (setScaleFromImageSize) {
		        setScaleByImage();
			}
			if (sortByName) {
				sortImagesByName();
			}
			return;
		}
	}

	void FixedUpdate()
	{
		if (!isPlaying || isPaused) return;
		
		timeSinceLastFrame += Time.fixedDeltaTime;
		float useFrameRate = 1f / frameRate;
		
		if (timeSinceLastFrame >= useFrameRate) {
			// check if we need to skip frames in the case of high load
			int framesToSkip = Mathf.RoundToInt(timeSinceLastFrame / (useFrameRate));

			// set the time since last frame
			timeSinceLastFrame -= Mathf.Clamp((useFrameRate * framesToSkip), 0f, float.PositiveInfinity);
			
			activeFrame += playDirection * framesToSkip;
			
			checkPlayAudio();
			
			// Passing the last index counts as the end, so the last image is shown before a loop
			// restarts.
			if (activeFrame > animImages.Length-1 || activeFrame < 0) {
				sfxClipPlayed = false;
				
				switch (wrapMode)
				{
					case OBLEVIOAnimWrapMode.once :
						Stop();
						// do next animation callback
						checkOnEndCallback();
						return;
					case OBLEVIOAnimWrapMode.loop :
						activeFrame = 0;
						break;
					case OBLEVIOAnimWrapMode.pingPong :
						// Example: with 5 images, stepping to 5 flips direction and lands on 3;
						// stepping to -1 lands on 1.
						playDirection = -playDirection;
						activeFrame += playDirection * 2;
						break;
				}
			}
			
			renderer.material.SetTexture("_MainTex", animImages[activeFrame]);
		}
	}
	
	void checkPlayAudio()
	{
		// Plays once per pass; sfxClipPlayed is reset when the animation wraps.
		if (sfxClips == null || sfxClips.Length == 0) return;
		if (activeFrame >= sfxPlayFrame && !sfxClipPlayed) {
			sfxClipPlayed = true;
			int ranIndex = Random.Range(0, sfxClips.Length);
			audioEffect.PlayClip(sfxClips[ranIndex], false);
		}
	}
	
	public bool getIsPlaying()
	{
		return isPlaying;
	}
	
	public int getFrame()
	{
		return activeFrame;
	}
	
	public int getFrameCount()
	{
		return animImages.Length;
	}

	public void Stop()
	{
		isPlaying = false;
		if (hideOnStop) {
			renderer.enabled = false;
		}
	}

	void OnScenePause(bool state)
	{
		isPaused = state;
	}
	
	public void Play( int startFrame )
	{
		isPlaying = true;
		playDirection = 1;
		timeSinceLastFrame = 0f;
		
		if (startFrame >= animImages.Length) startFrame = animImages.Length-1;
		activeFrame = startFrame;
		
		renderer.enabled = true;
		renderer.material.SetTexture("_MainTex", animImages[activeFrame]);
		checkPlayAudio();
	}

	public void setFrame( int frameIndex )
	{
		// An out-of-range index is ignored and the current frame is redrawn.
		if (frameIndex < animImages.Length) {
			activeFrame = frameIndex;
		}

		if (Application.isPlaying) {
			renderer.material.SetTexture("_MainTex", animImages[activeFrame]);
		}
	}

	public void setFrameRate(int newFrameRate, bool updateBaseFrameRate)
	{
		frameRate = newFrameRate;
		if (updateBaseFrameRate) baseFrameRate = newFrameRate;
	}

	public void setWrapMode(OBLEVIOAnimWrapMode useMode)
	{
		wrapMode = useMode;
	}

	void checkOnEndCallback()
	{
		if (!onEndCallback) return;
		
		if (callbackOnObj != null) {
			callbackOnObj.SendMessage("OnAnimationEnded", this, SendMessageOptions.DontRequireReceiver);
		} else {
			SendMessage("OnAnimationEnded", this, SendMessageOptions.DontRequireReceiver);
		}
	}
}
