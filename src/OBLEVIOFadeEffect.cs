/*
 * Fades a renderer's material colour alpha through a list of directions: 1 fades up toward
 * alphaMax, and -1 fades down toward alphaMin. A full 0-to-1 change takes fadeTimePerDirection
 * seconds. Play resets the colour to startColor and the direction index to 0. Update steps alpha
 * each frame, moves to the next direction on reaching a limit, and loops or stops after the last
 * one. Without autoAdvance, it pauses at every limit until Resume is called.
 */
using UnityEngine;


public class OBLEVIOFadeEffect : MonoBehaviour {
    [SerializeField] GameObject fadeSprite;
    [SerializeField] string colorName = "_Color";
    [SerializeField] float fadeTimePerDirection;
    [SerializeField] int[] fadeDirections;
    int directionIndex;
    [SerializeField] bool autoAdvance = true;
    [SerializeField] Color startColor = new Color(1, 1, 1, 0);
    [SerializeField] int alphaMin = 0;
    [SerializeField] int alphaMax = 255;
    [SerializeField] bool isLoop;
    [SerializeField] bool hideOnStop;
    [SerializeField] bool playOnAwake;
    
    bool isPlaying;
    bool fadePaused;
    bool isPaused;
	
	void Start() {
		// Stop runs before any Play, so with hideOnStop the sprite stays hidden until played.
		if (fadeSprite == null) { // default
			fadeSprite = gameObject;
		}
		Stop();
		if (playOnAwake) {
			Play();	
		}
	}
	
	void Update() {
		if (!this.isPaused && this.isPlaying && !this.fadePaused) {
			Color currentColor = this.getCurrentColor();
			float alphaMinPerc = (float)alphaMin/255f;
			float alphaMaxPerc = (float)alphaMax/255f;
			// Alpha is read back from the material each frame, so changes made elsewhere carry
			// over. For example, with fadeTimePerDirection 2 and direction 1, alpha rises 0.25 per
			// 0.5 s and is clamped at alphaMax/255.
			float newAlpha = Mathf.Clamp(currentColor.a + ((Time.deltaTime/fadeTimePerDirection)*fadeDirections[directionIndex]), alphaMinPerc, alphaMaxPerc);
			currentColor = new Color(currentColor.r, currentColor.g, currentColor.b, newAlpha);
			this.setCurrentColor(currentColor);
			
			bool foundLimit = false;
			// Only 1 and -1 can reach a limit; any other direction value never moves on to the
			// next entry.
			switch (fadeDirections[directionIndex]) {
				case 1:
					if (newAlpha >= alphaMaxPerc) {
						foundLimit = true;
					}
					break;
				case -1:
					if (newAlpha <= alphaMinPerc) {
						foundLimit = true;
					}
					break;
			}
				
			if (foundLimit) {
				directionIndex ++;
				// When looping, Play resets the index to 0; otherwise Stop ends updates before the
				// out-of-range index is read again.
				if (directionIndex >= fadeDirections.Length) {
					if (isLoop) {
						Play();
					} else {
						Stop();
					}
				}
				if (! autoAdvance) {
					Pause();
				}
			}
		}
	}
	
	public void Play() {
		
		this.directionIndex = 0;
		
		this.isPlaying = true;
		this.fadePaused = false;
		
		// "color" is written through material.color, as Update reads and writes it through
		// getCurrentColor and setCurrentColor.
		if (this.colorName == "color") {
			this.fadeSprite.renderer.material.color = this.startColor;
		} else {
			this.fadeSprite.renderer.material.SetColor(this.colorName, this.startColor);
		}
		this.fadeSprite.renderer.enabled = true;
		
	}
	
	public void PlayFromCurrentState() {
		// Unlike Play, this keeps the current colour and direction index.
		this.isPlaying = true;
		this.fadePaused = false;
		this.fadeSprite.renderer.enabled = true;
	}
	
	public void Stop() {
		this.isPlaying = false;
		
		if (hideOnStop) {
			this.fadeSprite.renderer.enabled = false;
		}
	}
	
	public void Resume() {
		this.fadePaused = false;	
	}
	
	public void Pause() {
		this.fadePaused = true;	
	}
	
	public bool getIsPlaying() {
		return this.isPlaying;
	}
	
	public Color getCurrentColor() {
		if (colorName == "color") {
			return this.fadeSprite.renderer.material.color;
		} else {
			return this.fadeSprite.renderer.material.GetColor(this.colorName);	
		}
	}
	
	public void setCurrentColor(Color useColor) {
		if (colorName == "color") {
			this.fadeSprite.renderer.material.color = useColor;
		} else {
			this.fadeSprite.renderer.material.SetColor(this.colorName, useColor);	
		}
	}
	
	public void setStartColor(Color useColor) {
		this.startColor = useColor;
	}
	
	public void setAlphaMax(int useVal) {
		alphaMax = useVal;
	}
	
	public void setDirectionIndex(int useIndex) {
		// The index must lie within fadeDirections while playing, as Update reads it without a
		// range check.
		this.directionIndex = useIndex;	
	}
	
	void OnScenePause(bool state) {
		this.isPaused = state;
	}
}
