/*
 * Plays music clips across every AudioSource on the GameObject, treating each source as a track
 * with its own fade state. setupTracks must run first to collect the sources and size the fade
 * arrays, because Start does nothing. playMusicClip and stopMusicClip choose tracks and set a fade
 * direction and time. Update then steps those volumes toward zero or the settings' music volume
 * until the fades end.
 */
using UnityEngine;

public class OBLEVIOMusicManager : MonoBehaviour {

	[SerializeField] private OBLEVIOGameSettings gameSettings;
	[SerializeField] private AudioClip[] musicClips;
	private AudioSource[] audioTracks;
	/// <summary>
	/// For each track, 1 means fading in, -1 fading out and 0 idle; fadeTimes holds the seconds for
	/// the whole fade.
	/// </summary>
	private int[] fadeDirection;
	private float[] fadeTimes;
	private bool isFading;
	
	void Start () {
	
	}
	
	public void setupTracks () {
		audioTracks = GetComponents<AudioSource>();
		fadeDirection = new int[audioTracks.Length];
		fadeTimes = new float[audioTracks.Length];
		for (int i = 0; i < audioTracks.Length; i++) {
			fadeDirection[i] = 0;
			fadeTimes[i] = 0;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(isFading) {
			fadeVolumes();
		}
	}
	
	public void OnVolumeUpdate() {
		float mVol = gameSettings.getMusicVolume();
		for(int i = 0; i < audioTracks.Length; i++) {
			// Fading tracks are skipped; fadeVolumes clamps them to the new volume on its next
			// step.
			if(fadeDirection[i] == 0) {
				audioTracks[i].volume = mVol;
            }
        }
    }
	
	private void fadeVolumes() {
		float mVol = gameSettings.getMusicVolume();
		bool isFd = false;
		for(int i = 0; i < audioTracks.Length; i++) {
			if(fadeDirection[i] != 0) {
				// The step is mVol * deltaTime / fadeTime: volume 0.8, a 2 s fade and 0.02 s
				// frames move 0.008 per frame, about 100 frames end to end.
				audioTracks[i].volume = Mathf.Clamp(audioTracks[i].volume + ((mVol / (fadeTimes[i] / Time.deltaTime)) * fadeDirection[i]), 0f, mVol);
				if(audioTracks[i].volume > 0 && audioTracks[i].volume < mVol) {
					isFd = true;
                }
                else {
					// A finished fade-out stops the track and clears its clip so clip lookups no
					// longer find it; a finished fade-in just goes idle.
					if(audioTracks[i].volume <= 0 && fadeDirection[i] == -1) {
						audioTracks[i].Stop();
						audioTracks[i].clip = null;
                    }
					fadeDirection[i] = 0;
					fadeTimes[i] = 0;
                }
            }
        }
		// Fading stays on only while some track is strictly between silence and full volume.
		isFading = isFd;
    }
	
	public bool playMusicClip(AudioClip clip, bool isLoop, float fadeInTime) {
		int clipIndex = getClipIndex(clip);
		if(clipIndex == -1) { return false; }

		if(getIsClipPlaying(clip)) {
			int trackIndex = getTrackIndexByClip(clip);
			// A clip that is fading out is turned around to fade back in from its current volume;
			// any other clip that is already playing is refused.
			if(fadeDirection[trackIndex] == -1) {
				fadeDirection[trackIndex] = 1;
				fadeTimes[trackIndex] = fadeInTime;
				isFading = true;
				audioTracks[trackIndex].loop = isLoop;
				return true;
            }
			else {
				return false;
            }
        }
		// The first track that is not playing gets reused; when every track is busy the call
		// fails.
		int open = getOpenAudioTrack();
		if(open == -1) { return false; }
		audioTracks[open].clip = musicClips[clipIndex];
		audioTracks[open].loop = isLoop;
		if(fadeInTime > 0) {
			fadeDirection[open] = 1;
			fadeTimes[open] = fadeInTime;
			isFading = true;
			audioTracks[open].volume = 0;
        }
        else {
			// A track freed by an immediate stop may still hold the direction of its old fade.
			fadeDirection[open] = 0;
			audioTracks[open].volume = gameSettings.getMusicVolume();
        }
		audioTracks[open].Play();
		return true;
    }
	
	public bool stopMusicClip(AudioClip clip, float fadeOutTime) {
		if(!getIsClipPlaying(clip)) { return false; }
		int trackIndex = getTrackIndexByClip(clip);
		if(trackIndex == -1) { return false; }

		if(fadeOutTime > 0) {
			fadeDirection[trackIndex] = -1;
			fadeTimes[trackIndex] = fadeOutTime;
			isFading = true;
        }
        else {
			// Stops at once but leaves the clip assigned to the track, unlike stopAllMusic.
			audioTracks[trackIndex].Stop();
		}		
		return true;
    }
	
	public void stopAllMusic(float fadeOutTime) {
		for(int i = 0; i < audioTracks.Length; i++) {
			if(audioTracks[i].isPlaying) {
				if(fadeOutTime > 0) {
					fadeDirection[i] = -1;
					fadeTimes[i] = fadeOutTime;
					isFading = true;
                }
                else {
					audioTracks[i].Stop();
					audioTracks[i].clip = null;
                }
            }
        }
    }
	
	private int getClipIndex(AudioClip clip) {
		for(int i = 0; i < musicClips.Length; i++) {
			if(musicClips[i] == clip) {
				return i;
            }
        }
		return -1;
    }
	
	public bool getIsClipPlaying(AudioClip clip) {
		for(int i = 0; i < audioTracks.Length; i++) {
			if(audioTracks[i].clip == clip && audioTracks[i].isPlaying) {
				return true;
            }
        }
		return false;
    }
	
	private int getOpenAudioTrack() {
		for(int i = 0; i < audioTracks.Length; i++) {
			if(!audioTracks[i].isPlaying) {
				return i;
            }
        }
		return -1;
    }
	
	private int getTrackIndexByClip(AudioClip clip) {
		for(int i = 0; i < audioTracks.Length; i++) {
			if(audioTracks[i].clip == clip) {
				return i;
            }
        }
		return -1;
    }
	
	public void OnScenePause(bool state) {
		
	}
}
