using UnityEngine;

public class Global : MonoBehaviour {

	public static OBLEVIOMainCtrl mainCtrl;
	
	public static OBLEVIOProfileManager profileManager;
	
	public static OBLEVIOGameSettings gameSettings;
	
	public static OBLEVIOGameText gameText;
	
	public static OBLEVIOMusicManager musicManager;
	
	public static OBLEVIOSceneLoader sceneLoader;
	
	public static TrophyManager trophyManager;
	
	public static LevelManager levelManager;
	
	
	public static bool runWMMapsTut;			// added for windmill maps tutorial
	
	public static bool SGdestroyOnBack;		// added for sheepguard full unlock; triggers destroy on back button if unlocked
	
	public static bool profileDeleted; //true if the user has deleted any profiles; skips intro movie
	
	
	public static string fullUnlockProductID = string.Empty;
	
	
	public static string gameLanguage = string.Empty;
	
	
	public static int SGLevelToLoad = 1;		// # of level to be loaded --added for SG
	
	
	public static string OBLEVIOPersistentDataPath = string.Empty;		//Application.persistentDatapath

	public static string OBLEVIOPersistentDataPathOld = string.Empty;	//Application.persistentDatapath for Windows
	
	
	void Awake() {
		// Persistent data paths are worked out in Awake so they are ready before any Start reads
		// them.
		OBLEVIOPersistentDataPath = Application.persistentDataPath;
		
		if(Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor) {
			// On Windows the current path is kept as it is and the old path is rebuilt from it by
			// dropping "Local Settings/" or swapping LocalLow for Roaming.
			OBLEVIOPersistentDataPathOld = Application.persistentDataPath;
			if(OBLEVIOPersistentDataPathOld.Contains("Local Settings"))
				OBLEVIOPersistentDataPathOld = OBLEVIOPersistentDataPathOld.Replace("Local Settings/", string.Empty);
			else
				OBLEVIOPersistentDataPathOld = OBLEVIOPersistentDataPathOld.Replace("LocalLow", "Roaming"); //Sometimes windows determines StreamingAssets path differently
			//remove whitespaces in filepath
			OBLEVIOPersistentDataPathOld = OBLEVIOPersistentDataPathOld.Replace(" ", string.Empty);
		}
		else {
			// On other platforms the current path itself loses its spaces, e.g. "My Game" becomes
			// "MyGame".
			OBLEVIOPersistentDataPath = Application.persistentDataPath.Replace(" ", string.Empty); //remove whitespaces in filepath
		}
	}

	// Use this for initialization
	void Start () {
		// These lookups take the first active object of each type in the scene and leave the field
		// null when there is none. levelManager is never set here.
		mainCtrl = (OBLEVIOMainCtrl)FindObjectOfType(typeof(OBLEVIOMainCtrl));
		
		profileManager = (OBLEVIOProfileManager)FindObjectOfType(typeof(OBLEVIOProfileManager));
		
		gameSettings = (OBLEVIOGameSettings)FindObjectOfType(typeof(OBLEVIOGameSettings));
		
		gameText = (OBLEVIOGameText)FindObjectOfType(typeof(OBLEVIOGameText));
		
		musicManager = (OBLEVIOMusicManager)FindObjectOfType(typeof(OBLEVIOMusicManager));
		
		sceneLoader = (OBLEVIOSceneLoader)FindObjectOfType(typeof(OBLEVIOSceneLoader));
		
		trophyManager = (TrophyManager)FindObjectOfType(typeof(TrophyManager));
	}
}
