/*
 * Keeps the music volume, sound volume, fullscreen and custom-cursor settings, stored as four
 * lines in settings.txt under the persistent data path. Awake records the desktop resolution and
 * loads the file, writing defaults first if the file does not exist. Setters update the in-memory
 * value and notify the music manager, sound transmitters or input manager; only saveSettings
 * writes the file. After setGameLoadDone, Update follows fullscreen changes made outside these
 * setters and saves them.
 */
using UnityEngine;
using System;

public class OBLEVIODisplayChangeResult {
	public Boolean wasSuccessful;
	public OBLEVIODisplayChangeError error;
}

public class OBLEVIOGameSettings : MonoBehaviour {
	string sSettingsPath = "/settings.txt";
	public OBLEVIOInputManager inputManager;
	public OBLEVIOMusicManager musicManager;
	
	// default settings
	public float defaultMusic = 0.8f;
	public float defaultSFX = 0.8f;
	public bool defaultFullscreen = true;
	public bool defaultCustomCursor = false;

	Resolution desktopScreenRes;
	
	float volumeMusic;
	float volumeSFX;
	Boolean isFullscreen;
	Boolean isCustomCursor;
	
	bool gameLoadDone = false;
	
	int[] windowResToUse = new int[2];
	
	void Awake() {
		this.desktopScreenRes = Screen.currentResolution;
		this.loadSettings();	
	}
	
	public void setGameLoadDone() {
		this.gameLoadDone = true;	
	}
	
	void Update() {
		if (!this.gameLoadDone) {
			return; // menu may not be loaded yet
		}
		
		// If switching to windowed fails, isFullscreen stays unchanged, so the same mismatch is
		// found again next frame.
		if (this.isFullscreen != Screen.fullScreen) {
			this.setFullscreen(Screen.fullScreen);
			Global.gameSettings.saveSettings();
		}
	}
	
	public void saveSettings() {
		string filePath = Global.OBLEVIOPersistentDataPath + this.sSettingsPath;
		using (System.IO.StreamWriter sw = System.IO.File.CreateText(filePath)) {
			// Line order must match the reads in loadSettings.
			sw.WriteLine(this.volumeMusic);
			sw.WriteLine(this.volumeSFX);
			sw.WriteLine(this.isFullscreen);
			sw.WriteLine(this.isCustomCursor);
		}
	}
	
	public void loadSettings() {
		if (!System.IO.Directory.Exists(Global.OBLEVIOPersistentDataPath)) {
		 	System.IO.Directory.CreateDirectory(Global.OBLEVIOPersistentDataPath);
		}
		
		string filePath = Global.OBLEVIOPersistentDataPath + this.sSettingsPath;
		if (!System.IO.File.Exists(filePath)) { // first pass
			using (System.IO.StreamWriter sw = System.IO.File.CreateText(filePath)) {
				sw.WriteLine(this.defaultMusic);
				sw.WriteLine(this.defaultSFX);
				sw.WriteLine(this.defaultFullscreen);
				sw.WriteLine(this.defaultCustomCursor);
			}
		}
		// A missing line makes ReadLine return null, which Convert turns into 0 or false rather
		// than throwing.
		using (System.IO.StreamReader sr = System.IO.File.OpenText(filePath)) {
			this.volumeMusic = Convert.ToSingle(sr.ReadLine());
			this.volumeSFX = Convert.ToSingle(sr.ReadLine());
			this.isFullscreen = Convert.ToBoolean(sr.ReadLine());
			this.isCustomCursor = Convert.ToBoolean(sr.ReadLine());
		}
	}
	
	public void setMusicVolume(float volume) {
		this.volumeMusic = volume;
		this.musicManager.OnVolumeUpdate();
	}
	
	public void setSFXVolume(float volume) {
		this.volumeSFX = volume;
		
		// Every transmitter present in the scene is told to reread the volume.
		OBLEVIOAudioTransmitter[] trans = (OBLEVIOAudioTransmitter[])FindObjectsOfType(typeof(OBLEVIOAudioTransmitter));
		foreach(OBLEVIOAudioTransmitter tran in trans) {
			tran.OnVolumeUpdate();
		}
	}
	
	public OBLEVIODisplayChangeResult setFullscreen(Boolean fullscreen) {
		
		OBLEVIODisplayChangeResult result = new OBLEVIODisplayChangeResult();
		
		if (fullscreen) {
			// Fullscreen uses the resolution captured in Awake and returns before the OSX recheck
			// is scheduled.
			Resolution res = this.desktopScreenRes;
			Screen.SetResolution(res.width, res.height, true);
			this.isFullscreen = fullscreen;
			result.wasSuccessful = true;
			result.error = OBLEVIODisplayChangeError.noError;
			return result;
		} else {
			
			// the desktop resolution
			Resolution res = this.desktopScreenRes;
			
			// widths (x)
			int[] resX = new int[]{1024, 800, 640};
			int[] resY = new int[]{768, 600, 480};
			
			int mobileUIRoomHeight = 80;
			
			int resToUse = -1;
			for (int i = 0; i<resY.Length; i++) {
				// Picks the first size whose height plus 80 is below the desktop height. A
				// 900-tall desktop gives 1024x768 (848 < 900), and a 768-tall desktop gives
				// 800x600 (680 < 768). At 560 or less, none fits and the call fails.
				if (res.height > resY[i]+mobileUIRoomHeight) {
					
					// we are in i
					resToUse = i;
					break;
				}
			}
			
			if (resToUse == -1) {
				result.wasSuccessful = false;
				result.error = OBLEVIODisplayChangeError.windowResSmall;
				return result;
			} 

			windowResToUse[0] = resX[resToUse];
			windowResToUse[1] = resY[resToUse];
			
			Screen.SetResolution(resX[resToUse], resY[resToUse], false);
			
			this.isFullscreen = fullscreen;
		}
		
		// check again
		if (Application.platform == RuntimePlatform.OSXPlayer) {
			Invoke("checkRes", 1);
		}
		
		result.wasSuccessful = true;
		result.error = OBLEVIODisplayChangeError.noError;
		return result;
	}
	
	void checkRes() {
		// Reapplies the chosen window size every second until the screen reports it.
		if (Screen.width != windowResToUse[0] || Screen.height != windowResToUse[1]) {
			Screen.SetResolution(windowResToUse[0], windowResToUse[1], false);
			Invoke("checkRes", 1);
		}
	}
	
	public void setCustomCursor(Boolean useCustomCursor) {
		this.isCustomCursor = useCustomCursor;
		inputManager.setCustomCursor(useCustomCursor);
	}
	
	public float getMusicVolume() {
		return this.volumeMusic;
	}
	
	public float getSFXVolume() {
		return this.volumeSFX;
	}
	
	public Boolean getFullscreen() {
		return this.isFullscreen;
	}
	
	public Boolean getCustomCursor() {
		return this.isCustomCursor;
	}
}
