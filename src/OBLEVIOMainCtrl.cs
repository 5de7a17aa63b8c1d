/*
 * Survives scene loads and acts as the game's hub. Start prepares music and profiles, applies
 * stored fullscreen and cursor settings on non-mobile platforms, tells the input manager whether
 * the screen is touch, loads the splash scene, then reads config.txt in Application.dataPath to
 * decide on the cheats scene and fetch a product id. The open methods pair music calls with
 * sceneLoader loads or load dialog scenes additively, skipping a dialog whose tagged object
 * already exists. Pause is broadcast to every GameObject as OnScenePause, and an app suspend
 * during a level opens the level menu.
 */
using UnityEngine;
using System.IO;

public class OBLEVIOMainCtrl : MonoBehaviour 
{
	public OBLEVIOGameSettings gameSettings;
	public OBLEVIOSceneLoader sceneLoader ;
	public OBLEVIOGameText gameText;	
	public OBLEVIOProfileManager profileManager;
	public OBLEVIOMusicManager musicManager;
	public AudioClip mainMenuMusic;
	public OBLEVIOInputManager inputManager;	
		
	public bool isMobilePlatform;
		
	private bool loadCheats;
	private bool loadMenuOnUnpause;

	public bool isCE;
	
	public int regularLevelCount;
	public string settingsScene = "settings";
	public string creditsScene = "credits";	
	public string profilesScene = "profiles";
	public string levelMenuScene = "levelMenu";
	
	private string loadCheatsTrue= "visfuwbasxmzkaisyfsqwesdlvmkdijaqaspp28574ggs";
	
	private OBLEVIOInputText activeInputText;
	
	private string GUIWorkAroundName=string.Empty;
	
	public void workAroundUnityGUIBug(OBLEVIOInputText useInputText , string useName)
	{
		this.activeInputText  = useInputText;
		GUIWorkAroundName = useName;
	}
	
	/// <summary>
	/// Returns while an input text is registered or no name is stored; otherwise gives the stored
	/// name to a 1x1 label at (-500,-2000), off any screen, so a control with that name exists
	/// without being seen.
	/// </summary>
	private void OnGUI()
	{
		if(this.activeInputText  != null ||GUIWorkAroundName == string.Empty)
		{
			return ;
		}
		GUI.SetNextControlName(GUIWorkAroundName);
		Rect rect = new Rect(-500,-2000,1,1);	
		GUI.Label(rect,"unityGUIBug");
	}
	
	private void Start () 
	{	
		// Keeps this object and its manager references alive across later scene loads.
		DontDestroyOnLoad (this.gameObject);
		
		this.musicManager.setupTracks();
		this.musicManager.OnVolumeUpdate();
		this.profileManager.loadProfiles();
		
		if(!this.isMobilePlatform)
		{
			// Writing each setting back to itself applies the stored value to the running game.
			this.gameSettings.setFullscreen(this.gameSettings.getFullscreen());	
			this.gameSettings.setCustomCursor(this.gameSettings.getCustomCursor());
			// Polls every 0.2 s until Screen.fullScreen matches the setting, then calls
			// setGameLoadDone; it never starts on mobile.
			this.checkGameFullscreen();
		}
		
		this.inputManager.setIsTouchScreen(this.isMobilePlatform);
		
		this.sceneLoader.loadScene ("splash",true,false,false );	
		
		// get console stuff 			
			using (StreamReader reader = File.OpenText(Application.dataPath + "/config.txt"))
			{
				// The whole first line must equal loadCheatsTrue; an empty file gives null, so
				// cheats stay off. The second line is skipped and the third goes to
				// Global.fullUnlockProductID.
				string fileText =  reader.ReadLine();
				if(fileText == this.loadCheatsTrue )
				{
					this.loadCheats = true ;
				}
				else
				{
					this.loadCheats = false ;					
				}
				fileText =  reader.ReadLine();
				Global.fullUnlockProductID = reader.ReadLine();							
			}		
			if(this.loadCheats )
			{
				// Loaded additively, so the cheats scene sits on top of the splash scene.
				Application.LoadLevelAdditive("cheats");			
			}		
		// get console stuff end
	}
	
	private void checkGameFullscreen()
	{
		if(Screen.fullScreen == this.gameSettings.getFullscreen()) 
		{
			this.gameSettings.setGameLoadDone();
		}
		else
		{
			this.Invoke("checkGameFullscreen",0.2f); 
		}
	}

	private void OnApplicationQuit() 
	{	
	}
	
	//CHECKS
	private bool checkCanGameQuit ()
	{
		bool success = true ;
		
		// Quitting is refused only while the profile manager reports a save in progress.
		if(this.profileManager.getIsSaving())
		{
			success =  false;		
		}
		
		return success;
	}
	
	//pausewhenInactive
	private void OnApplicationPause(bool  state)
	{					
		
		// On suspend during a started, unpaused, unfinished level, the level menu is opened
		// without pausing. The next resume pauses the scene and clears the flag.
		if(state && Global.levelManager != null && Global.levelManager.uiManager.uiTimeManager  != null)
		{
			this.loadMenuOnUnpause  = true; 	
			if(!Global.levelManager.getLevelStarted())
			{
				this.loadMenuOnUnpause  = false; 	
			}
			if(Global.levelManager.uiManager.uiTimeManager.isPaused)
			{
				this.loadMenuOnUnpause  = false; 	
			}
			if(Global.levelManager.uiManager.uiTimeManager.isLevelDone)
			{
				this.loadMenuOnUnpause  = false; 	
			}	
			if(this.loadMenuOnUnpause)
			{
				this.openLevelMenuNoPause();
			}			

		}
		else if(this.loadMenuOnUnpause)
		{
			this.loadMenuOnUnpause  = false;
			this.setScenePause(true);
		}
	}
		
	public void setScenePause (bool state)
	{
		// Only active objects are found, so inactive ones miss this pause or unpause message.
		GameObject[] gos = FindObjectsOfType(typeof(GameObject)) as GameObject[];		
		for(int i = 0; i < gos.Length; i ++)
		{
			gos[i].SendMessage("OnScenePause",state,SendMessageOptions.DontRequireReceiver )	;
		}
	}
	
	//DIALOGS
	public void openSettingsDialog()
	{	
		// The tag check keeps the dialog scene from loading twice.
		if(GameObject.FindGameObjectWithTag("SettingsDialog") != null   )
		{			
			return ;
		}
		Application.LoadLevelAdditive(this.settingsScene);
	}	
	public void openCreditsDialog()
	{	
		if(GameObject.FindGameObjectWithTag("CreditsDialog") != null   )
		{			
			return ;
		}
		Application.LoadLevelAdditive(this.creditsScene);
	}	
	
	
	public void openProfilesDialog()
	{	
		if(GameObject.FindGameObjectWithTag("ProfilesDialog") != null   )
		{			
			return ;
		}
		Application.LoadLevelAdditive(this.profilesScene);
	}
	
	//LEVELS/SCENES
	public void openMainMenu()
	{	
		// stopAllMusic is called only when the main menu clip is not playing, so moving between
		// menus keeps that track running.
		if(!this.musicManager.getIsClipPlaying(this.mainMenuMusic))
		{
			this.musicManager.stopAllMusic(1.0f);
		}	
		// isCE selects the mainMenuCE scene instead of mainMenu.
		if(!isCE)
			this.sceneLoader.loadScene("mainMenu",true,false,false );
		else
			this.sceneLoader.loadScene("mainMenuCE",true,false,false );
	}
	
	public void openLevelMap()
	{
		if(!this.musicManager.getIsClipPlaying(this.mainMenuMusic))
		{
			this.musicManager.stopAllMusic(1.0f);
		}	
		this.musicManager.playMusicClip(this.mainMenuMusic,true,1.0f);
		this.sceneLoader.loadScene("levelMap",true,false,false );
	}
	
	public void openExtras()
	{
		if(!this.musicManager.getIsClipPlaying(this.mainMenuMusic))
		{
			this.musicManager.stopAllMusic(1.0f);
		}	
		this.musicManager.playMusicClip(this.mainMenuMusic,true,1.0f);
		this.sceneLoader.loadScene("extrasMain",false,false,false );		
	}
	public void openChallenges()
	{
		if(!this.musicManager.getIsClipPlaying(this.mainMenuMusic))
		{
			this.musicManager.stopAllMusic(1.0f);
		}	
		this.musicManager.playMusicClip(this.mainMenuMusic,true,1.0f);
		this.sceneLoader.loadScene("extrasChallenges",true,false,false );		
	}
	public void openArtGallery()
	{
		if(!this.musicManager.getIsClipPlaying(this.mainMenuMusic))
		{
			this.musicManager.stopAllMusic(1.0f);
		}	
		this.musicManager.playMusicClip(this.mainMenuMusic,true,1.0f);
		this.sceneLoader.loadScene("extrasArt",true,false,true );		
	}
	public void openStrategyGuide(int  levelToLoad, bool destroyOnBack)
	{
		// Values are left on Global for the strategy guide scene; with destroyOnBack it loads
		// additively over the current scene, otherwise it replaces it.
		Global.SGLevelToLoad =  levelToLoad;
		Global.SGdestroyOnBack  = destroyOnBack;
		if(destroyOnBack)
		{
			Global.sceneLoader.loadSceneAdditive("extrasSG",false,false,false );
		}
		else
		{
			Global.sceneLoader.loadScene("extrasSG",false,false,false );
		}
	}
	
	public void openRegularLevel(string levelName)
	{
		string[] cleanUp =  {"levelUI"}; 
		// Uses the loadScene overload that also takes a list of scene names, here only levelUI.
		this.sceneLoader.loadScene(levelName,cleanUp,true,false,true );
	}
	
	public void openPuzzleLevel (string levelName)
	{		
		this.sceneLoader.loadScene(levelName,true,false,true );
	}
	
	public void openCutsceneLevel (string levelName)
	{		
		this.musicManager.stopAllMusic(1.0f);
		this.sceneLoader.loadScene(levelName,true,false,true );
	}
	
	public void openTrophies ()
	{		
		this.sceneLoader.loadScene("trophyRoom",true,false,false );
	}	
	
	//LEVELMENU
	public void openLevelMenu()
	{
		if(GameObject.FindGameObjectWithTag("LevelMenuDialog") != null   )
		{			
			return ;
		}
		// Pauses before the menu loads; openLevelMenuNoPause leaves pausing to the next resume.
		this.setScenePause(true);
		Application.LoadLevelAdditive(this.levelMenuScene);
	}
	private void openLevelMenuNoPause()
	{
		if(GameObject.FindGameObjectWithTag("LevelMenuDialog") != null   )
		{			
			return ;
		}
		Application.LoadLevelAdditive(this.levelMenuScene);
	}
	
	public void closeLevelMenu ()
	{
		// Destroys every tagged menu object and unpauses even when none were found.
		GameObject[] gos = GameObject.FindGameObjectsWithTag("LevelMenuDialog");
		
		for(int i =0; i < gos.Length; i ++)
		{
			Destroy(gos[i]);
		}
		this.setScenePause(false);
	}
	public void openBetaPage()
	{
		if(!this.musicManager.getIsClipPlaying(this.mainMenuMusic))
		{
			this.musicManager.stopAllMusic(1.0f);
		}	
		this.musicManager.playMusicClip(this.mainMenuMusic,true,1.0f);
		this.sceneLoader.loadScene("betaPromo",true,false,false );
	}

}
