/*
 * Wraps the required AudioSource, setting its volume from the global game settings by music or sfx
 * type and pausing and resuming it on scene pause messages.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]

public class OBLEVIOAudioTransmitter : MonoBehaviour
{
	OBLEVIOGameSettings gameSettings;
	
	[SerializeField] AudioSource audioTrack;
	[SerializeField] bool isLoop;
	[SerializeField] OBLEVIOAudioType audioType = OBLEVIOAudioType.sfx;
	
	bool playOnUnpause;
	
	void Awake()
	{
		gameSettings = Global.gameSettings;
		
		if (gameSettings == null) {
			Debug.LogWarning("ERROR: No OBLEVIOGameSettings object found; AudioTransmitter name -> "+name);
		} else {
			// Volume is applied once here; later settings changes need OnVolumeUpdate to be
			// called.
			OnVolumeUpdate();
		}
		audioTrack.loop = isLoop;
	}
	
	public void setClip(AudioClip newClip, bool loopClip)
	{
		audioTrack.clip = newClip;
		audioTrack.loop = loopClip;
	}
	
	public void setAudioType(OBLEVIOAudioType newAudioType)
	{
		audioType = newAudioType;
	}
	
	public void PlayClip(AudioClip newClip, bool loopClip)
	{
		audioTrack.clip = newClip;
		audioTrack.loop = loopClip;
		audioTrack.Play();
	}
	
	public void Play()
	{
		audioTrack.Play();
	}
	
	public void Stop()
	{
		audioTrack.Stop();
	}
	
	public void OnVolumeUpdate()
	{
		switch (audioType)
		{
			case OBLEVIOAudioType.music :
				audioTrack.volume = gameSettings.getMusicVolume();
				// Priority 0 is the highest AudioSource priority.
				audioTrack.priority = 0;
				break;
			case OBLEVIOAudioType.sfx :
				audioTrack.volume = gameSettings.getSFXVolume();
				break;
		}
	}
	
	void OnScenePause(bool state)
	{
		// Remembers whether the track was playing, so unpausing restarts only tracks that were
		// playing.
		if (state == true) {
			if (audioTrack.isPlaying) {
				playOnUnpause = true;
				audioTrack.Pause();
			} else {
				playOnUnpause = false;
			}
		} else {
			if (playOnUnpause) {
				playOnUnpause = false;
				audioTrack.Play();
			}
		}
	}
	
	public bool getIsPlaying()
	{
		return audioTrack.isPlaying;
	}
}
