/*
 * Runs a scene-loading sequence and keeps itself alive across the loads it starts. A public load
 * call reaches loadSceneWork, which turns input off, shows or hides the load-screen pieces, moves
 * the loader to positionActive and starts the main load plus any extra additive scenes. Update
 * polls each frame until every load reports done. It then turns input back on and calls
 * setEndLoadType, which either waits for a click-to-continue or goes straight to endLoadSequence.
 * For non-additive loads every GameObject found is messaged three times, in this order:
 * OnNewSceneBeginLoad, OnNewSceneLoaded and OnLoadedSceneStart.
 */
using UnityEngine;

public class OBLEVIOSceneLoader : MonoBehaviour 
{
	public OBLEVIOGameText gameText;
	public OBLEVIOInputManager inputManager;
	
	private bool isLoadingScene = false;
	private bool isLoadClickToContinue = false;
	
	public Vector3 positionActive;
	public Vector3 positionInactive;
	
	public OBLEVIOText CCText;
	public OBLEVIOText LoadText;
	
	public GameObject ceText;
	public GameObject[] backgrounds;
	public OBLEVIOInputReceiver inputCollider;
	private bool isUseLoadScreen = false;
	
	private bool usingAsyncLoad = true;
	private bool isUseLoadBar = false;
	public GameObject loadBar;
	public GameObject[] loadBarAccessories;
	private AsyncOperation asyncLoad;
	private AsyncOperation[] additiveAsyncLoads;
	/// <summary>
	/// Count of async operations started (main scene plus extras), used as the load bar's
	/// full-scale divisor.
	/// </summary>
	private float totalAsyncLoad;
	
	private bool usingAdditiveLoad = false;
	
	private void Awake()
	{
		// Without this the loader would be destroyed by the non-additive load it starts, and
		// nothing would poll for the end of the load.
		DontDestroyOnLoad(gameObject);
	}
	
	private void Update()
	{
		if(isLoadingScene)
		{
		    if(usingAsyncLoad)
		    {
				bool isOtherLoadDone = true;
			    // The main load's progress is summed with each extra load's progress. With one
			    // extra scene, 0.9 + 0.5 = 1.4, and over totalAsyncLoad 2 that gives a bar height
			    // of 0.7.
			    float asyncProgress = asyncLoad.progress;
			    if((additiveAsyncLoads!=null)&&(additiveAsyncLoads.Length>0))
			    {
				    for(int loop=0;loop<additiveAsyncLoads.Length;loop++)
				    {
					   asyncProgress = asyncProgress + additiveAsyncLoads[loop].progress;
					   if(!additiveAsyncLoads[loop].isDone)
					    {
							isOtherLoadDone = false;
					    }
				    }
			    }
			    // Input comes back only once the main load and every extra load report isDone.
			    if((asyncLoad.isDone)&&(isOtherLoadDone))
			    {
				    inputManager.setInputActiveState(true);
				    isLoadingScene = false;
				    setEndLoadType();
			    }
			    if(isUseLoadBar)
			    {
				    float loadPer = asyncProgress/totalAsyncLoad;
				    loadBar.transform.localScale = new Vector3(loadBar.transform.localScale.x,loadPer,1.0f);
			    }
		    }
		    else
		    {
			    // The synchronous path has no operation to poll, so it waits until Unity reports
			    // that no level is loading.
			    if( !Application.isLoadingLevel )
				{				    
				    inputManager.setInputActiveState(true);
				    isLoadingScene = false;
				    setEndLoadType();
		    	}
		    }
		}
	}
	
	private void OnInputUpReceived(bool didHit)
	{
		// Ends the sequence on any release that hits, without checking isLoadClickToContinue
		// itself.
		if(didHit)
		{
			endLoadSequence();
		}
	}
	
	public void loadSceneAdditive(string sceneName, bool showLoadScreen, bool clickToContinue, bool showLoadBar)
	{
		// "none" in slot 0 is the marker for no extra scenes; loadSceneWork checks only that slot, or
		// an empty array.
		string[] noAdditiveScenes = new string[1];
		noAdditiveScenes[0] = "none";
		loadSceneWork(sceneName, noAdditiveScenes, showLoadScreen, clickToContinue, showLoadBar, true);
	}
	/// <summary>
	/// additiveScenes may be empty or hold "none" in slot 0 to mean no extras; otherwise each name
	/// is loaded additively after the main scene.
	/// </summary>
	public void loadScene(string sceneName, string[] additiveScenes, bool showLoadScreen, bool clickToContinue, bool showLoadBar)
	{
		loadSceneWork(sceneName, additiveScenes, showLoadScreen, clickToContinue, showLoadBar, false);
	}
	public void loadScene(string sceneName, bool showLoadScreen, bool clickToContinue, bool showLoadBar)
	{
		string[] noAdditiveScenes = new string[1];
		noAdditiveScenes[0] = "none";
		loadSceneWork(sceneName, noAdditiveScenes, showLoadScreen, clickToContinue, showLoadBar, false);
	}
	private void loadSceneWork(string sceneName, string[] additiveScenes, bool showLoadScreen, bool clickToContinue, bool showLoadBar, bool loadAdditive)
	{
		// Input stays off for the whole load; Update turns it back on when loading completes.
		inputManager.setInputActiveState(false);		
		
		usingAdditiveLoad = loadAdditive;
			
		isUseLoadScreen = showLoadScreen;
		
		ceText.renderer.enabled = showLoadScreen;
		
		if(isUseLoadScreen)
		{
			// Click-to-continue and the load bar are recorded only when a load screen is used;
			// otherwise both keep their previous values.
			isLoadClickToContinue = clickToContinue;
			
			LoadText.renderer.enabled = isUseLoadScreen;
			
			isUseLoadBar = showLoadBar;
			
			if(isUseLoadBar)
			{
				loadBar.renderer.enabled = true;
				// The bar starts at zero height, and Update grows its y scale toward 1 as progress
				// accumulates.
				loadBar.transform.localScale = new Vector3(loadBar.transform.localScale.x,0.0f,1.0f);
				for(int loop=0;loop<loadBarAccessories.Length;loop++)
				{
					loadBarAccessories[loop].renderer.enabled = true;
				}
			}
			else
			{
				loadBar.renderer.enabled = false;
				for(int loop=0;loop<loadBarAccessories.Length;loop++)
				{
					loadBarAccessories[loop].renderer.enabled = false;
				}
			}
			
			// backgrounds needs at least two entries; both are shown or hidden together.
			backgrounds[0].renderer.enabled = true;
			backgrounds[1].renderer.enabled = true;
		}
		else
		{
			backgrounds[0].renderer.enabled = false;
			backgrounds[1].renderer.enabled = false;
			loadBar.renderer.enabled = false;
			for(int loop=0;loop<loadBarAccessories.Length;loop++)
			{
				loadBarAccessories[loop].renderer.enabled = false;
			}
		}
		
		transform.position = positionActive;
		
		if(!usingAdditiveLoad)
		{
			// Each GameObject found gets the message, including this loader. Additive loads skip
			// this because the current scene stays in place.
			GameObject[] sceneObjs = FindObjectsOfType(typeof(GameObject)) as GameObject[];
			for(int oloop=0;oloop<sceneObjs.Length;oloop++)
			{
				sceneObjs[oloop].SendMessage("OnNewSceneBeginLoad",SendMessageOptions.DontRequireReceiver);
			}
		}
		
		// Set before loading starts so the next Update begins polling.
		isLoadingScene = true;
		
		// showLoadBar, not showLoadScreen, decides between async and synchronous loading.
		if(showLoadBar)
		{
			usingAsyncLoad = true;
			if(loadAdditive)
			{
		    	asyncLoad = Application.LoadLevelAdditiveAsync(sceneName);
			}
			else
			{
				asyncLoad = Application.LoadLevelAsync(sceneName);
			}
			// Starts at 1 for the main scene, and each extra adds 1; two extras give 3.
			totalAsyncLoad = 1.0f;
			
			if(additiveScenes.Length > 0 && additiveScenes[0] != "none")
			{
				additiveAsyncLoads = new AsyncOperation[additiveScenes.Length];
				for(int loop=0;loop<additiveScenes.Length;loop++)
				{
					additiveAsyncLoads[loop] = Application.LoadLevelAdditiveAsync(additiveScenes[loop]);
					totalAsyncLoad = totalAsyncLoad+1.0f;
				}
			}
			else
			{
				// Cleared so Update doesn't poll extra operations left over from an earlier load.
				additiveAsyncLoads = null;
			}
		}
		else
		{
			usingAsyncLoad = false;
			if(loadAdditive)
			{
				Application.LoadLevelAdditive(sceneName);
			}
			else
			{
				Application.LoadLevel(sceneName);
			}
			if(additiveScenes.Length > 0 && additiveScenes[0] != "none")
			{
				for(int loop=0;loop<additiveScenes.Length;loop++)
				{
					Application.LoadLevelAdditive(additiveScenes[loop]);
				}
			}
		}
	}
	
	private void setEndLoadType()
	{		
		if(!usingAdditiveLoad)
		{		
			GameObject[] sceneObjs = FindObjectsOfType(typeof(GameObject)) as GameObject[];
			for(int oloop=0;oloop<sceneObjs.Length;oloop++)
			{
				sceneObjs[oloop].SendMessage("OnNewSceneLoaded",SendMessageOptions.DontRequireReceiver);
			}
		}
		
		if(isUseLoadScreen)
		{					 		
			// Update clears isLoadingScene before calling this method, so this hides the load
			// text.
			LoadText.renderer.enabled = isLoadingScene;
			
			if(isLoadClickToContinue)
			{
				CCText.renderer.enabled = true;
				// RequireReceiver makes Unity report an error if inputCollider has no
				// setInputActiveState.
				inputCollider.SendMessage("setInputActiveState", true, SendMessageOptions.RequireReceiver);
			}
			else
			{
				endLoadSequence();
			}
		}
		else
		{
			endLoadSequence();
		}
	}
	
	private void endLoadSequence()
	{
		// Moves the loader back to its resting position and clears the click-to-continue prompt
		// before telling the scene to start.
		transform.position = positionInactive;
		isLoadClickToContinue = false;
		CCText.renderer.enabled = false;
	
		if(!usingAdditiveLoad)
		{
			GameObject[] sceneObjs = FindObjectsOfType(typeof(GameObject)) as GameObject[];
			for(int oloop=0;oloop<sceneObjs.Length;oloop++)
			{		
				sceneObjs[oloop].SendMessage("OnLoadedSceneStart",SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
