/*
 * Builds the level-map screen from the active profile and decides what the map shows first.
 * OnNewSceneLoaded reads profile data, initializes every regular and secret level button, and
 * hides route buttons that do not match the stored lake decision. It then marks the active level
 * and fills the header texts. OnLoadedSceneStart relies on the profileManager that
 * OnNewSceneLoaded caches, starts at most one tutorial or reveal, and positions the map. Level
 * buttons report clicks back through setActiveLevel, other code reads the choice through the two
 * getters, and each tutorial disables input colliders before it starts.
 */
using UnityEngine;

public class LevelMapCtrl : MonoBehaviour
{
    /// <summary>
    /// Cached from Global in OnNewSceneLoaded, and the other methods here assume it is already set.
    /// </summary>
    OBLEVIOProfileManager profileManager;
    OBLEVIOGameText gameText;

    public OBLEVIOAudioTransmitter ambientSFX;

    /// <summary>
    /// Moves the map so that a given world position comes into view. It is used for the active
    /// level, for revealed secret levels and for the end tutorial.
    /// </summary>
    [SerializeField]
    LevelMapScrollCtrl cameraCtrl = null;
    /// <summary>
    /// Added to the active button's world position to place the indicator, so with the default zero
    /// offset the indicator sits exactly on the button.
    /// </summary>
    [SerializeField]
    Vector3 lvlIndicatorOffset = new Vector3(0, 0, 0);
    [SerializeField]
    GameObject activeLevelIndicator = null;
    /// <summary>
    /// Regular level buttons, whose levelNumber is one-based, since each medal is read at
    /// levelNumber-1.
    /// </summary>
    [SerializeField]
    LevelMapLvlBtn[] levelBtns = null;
    /// <summary>
    /// Secret level buttons. Array position i lines up with puzzlesComplete[i] and
    /// secretLevelsReveal[i], while each medal index comes from the button's own levelNumber.
    /// </summary>
    [SerializeField]
    LevelMapLvlBtn[] secretLvlBtns = null;

    /// <summary>
    /// Copies of the button chosen last through setActiveLevel, exposed by the getters below.
    /// </summary>
    int activeLevelNumber;
    string activeLevelName;
    LevelMapLvlBtn activeLevelBtn;

    public OBLEVIOText profileNameText;
    public OBLEVIOText progressText;

    public OBLEVIOInputReceiver scrollInput;
    public OBLEVIOInputReceiver playBtnInput;
    public OBLEVIOInputReceiver mapsBtnInput;

    // initial tutorial
    public Animation fingerScrollAnim;
    public TutorialManager initialTutManager;
    public OBLEVIOMovement initialTutMove;

    // end tutorial
    public TutorialManager endTutManager;

    // maps tutorial
    public TutorialManager mapsTutManager;
    public GameObject arrowWI;
    public GameObject arrowBP;

    // secret level 1 tutorial
    public TutorialManager secretLvl1TutManager;
    public GameObject arrowSecretLvl1;

    // secret level 2 tutorial
    public TutorialManager secretLvl2TutManager;
    public GameObject arrowSecretLvl2;

    public TutorialManager choice1BPTutManager;

    void OnNewSceneLoaded()
    {
        // Starts the menu music only when that clip is not already playing, so arriving from the
        // main menu keeps the track running instead of restarting it.
        if (!Global.musicManager.getIsClipPlaying(Global.mainCtrl.mainMenuMusic))
        {
            Global.musicManager.playMusicClip(Global.mainCtrl.mainMenuMusic, true, 1);
        }

        profileManager = Global.profileManager;
        gameText = Global.gameText;
        int profileIndex = profileManager.getActiveProfileIndex();

        // Profile values come back as arrays, and single settings live at index 0.
        int activeLevel = profileManager.getDataInt("activeLevel", profileIndex)[0];
        // Caps the active level at 40, the same total shown in the progress text. Example: a
        // stored 41 becomes 40, so the last regular button is selected.
        if (activeLevel > 40)
        {
            activeLevel = 40;
        }

        int progress = profileManager.getDataInt("levelProgress", profileIndex)[0];

        bool[] puzzlesComplete = profileManager.getDataBool("puzzlesComplete", profileIndex);
		
        // Each secret button gets the same levelProgress as the regular buttons and reads its
        // medal from secretLevelsTimeData at its own levelNumber.
        foreach (LevelMapLvlBtn btn in secretLvlBtns)
        {
            btn.initialize(progress, (timeMedalType)profileManager.getDataInt("secretLevelsTimeData", profileIndex)[btn.levelNumber]);
        }
		
        // A secret button is shown only once the puzzle at the same index is complete, so every
        // index of puzzlesComplete needs a matching entry in secretLvlBtns.
        for (int i = 0; i < puzzlesComplete.Length; ++i)
        {
            if (puzzlesComplete[i])
            {
                secretLvlBtns[i].gameObject.SetActive(true);
            }
            else
            {
                secretLvlBtns[i].gameObject.SetActive(false);
            }
        }
        
        LevelMapLvlBtn useLvlBtn = null;

        string lakeDecision = Global.profileManager.getDataString("lakeDecision", profileIndex)[0];

        // Picks the button whose number equals the capped active level. If several buttons match,
        // the last one in array order wins.
        foreach(LevelMapLvlBtn btn in levelBtns)
        {
            if (btn.levelNumber == activeLevel)
            {
                useLvlBtn = btn;
            }
            // Regular medals are stored zero-based, so level 1 reads levelsTimeData[0].
            btn.initialize(progress, (timeMedalType)profileManager.getDataInt("levelsTimeData", profileIndex)[btn.levelNumber-1]);

			// Buttons for levels 19 to 22 carry a lakeDecision tag. Once a decision is stored,
			// only buttons with that tag stay visible. While the decision is still "none", buttons
			// tagged "clean" are hidden. Example: a stored decision of "clean" hides a level-20
			// button tagged "none".
			if (btn.levelNumber >= 19 && btn.levelNumber <= 22)
            {
	            if (lakeDecision != "none" && btn.lakeDecision != lakeDecision)
	            {
	                btn.gameObject.SetActive(false);
	            }

	            if (lakeDecision == "none" && btn.lakeDecision == "clean") // unclean route
	            {
	                btn.gameObject.SetActive(false);
	            }
			}
        }

        // Runs after all buttons are initialized, so the indicator lands on the button for the
        // capped active level.
        setActiveLevel(useLvlBtn);

        setText();
    }

    /// <summary>
    /// Checks run in order: the initial tutorial, then the end tutorial, then secret reveals.
    /// Either tutorial returns early, which skips the reveal check and the save at the end of this
    /// method.
    /// </summary>
    void OnLoadedSceneStart()
    {
        ambientSFX.Play();

        int profileIndex = profileManager.getActiveProfileIndex();

        bool[] runInitialTut = profileManager.getDataBool("runInitialTut", profileIndex);
        if (runInitialTut[0])
        {
            runInitialTutorial(profileIndex);
            return;
        }

        bool[] runEndTut = profileManager.getDataBool("runEndTut", profileIndex);
        if (runEndTut[0])
        {
            runEndTutorial(profileIndex);
            return;
        }

        // check for reveal
        bool[] secretReveal = profileManager.getDataBool("secretLevelsReveal", profileIndex);
        // Set when a reveal takes over the camera, so the default centering on the active level is
        // skipped.
        bool isPlayTut = false;
        for (int i = 0; i < secretReveal.Length; ++i)
        {
            if (secretReveal[i])
            {
                isPlayTut = true;
                secretLvlBtns[i].playRevealEffect();
                // The flag is cleared in the local array and written back below, so this reveal
                // plays only once. The profile is then saved at the end of the method.
                secretReveal[i] = false;

                cameraCtrl.setCameraPosition(secretLvlBtns[i].gameObject.transform.position);

                // A button numbered 1 or lower gets the first secret tutorial, and all other
                // buttons get the second.
                if (secretLvlBtns[i].levelNumber <= 1)
                {
                    runSecretLevel1Tutorial(secretLvlBtns[i]);
                }
                else
                {

                    runSecretLevel2Tutorial(secretLvlBtns[i]);
                }

                profileManager.setDataBool(profileIndex, "secretLevelsReveal", secretReveal);
                // Only the first pending reveal is handled, and any later flags stay set for a
                // following visit.
                break;
            }
        }

        if (!isPlayTut)
        {
            // activeLevelBtn was set in OnNewSceneLoaded, so that method must have run before this
            // one.
            cameraCtrl.setCameraPosition(activeLevelBtn.gameObject.transform.position);
        }

        profileManager.saveActiveProfile();
    }

    void setText()
    {
        int profileIndex = profileManager.getActiveProfileIndex();

        // difficulty
        string difficulty = string.Empty;
        // Language prefix that is prepended to text IDs, as in prefix + "EasyMode_Text".
        string lngText = gameText.getTextFromIDTag();
        // Only easy and hard get a label; any other difficulty leaves the string empty, so the
        // header reads "name - ".
        switch (profileManager.getDataDifficulty(profileIndex))
        {
            case OBLEVIOProfileFieldDifficulty.easy:
                difficulty = gameText.getText(lngText + "EasyMode_Text");
                break;
            case OBLEVIOProfileFieldDifficulty.hard:
                difficulty = gameText.getText(lngText + "HardMode_Text");
                break;
        }

        string profileStr = profileManager.getDataName(profileIndex) + " - " + difficulty;
        profileNameText.setText(profileStr);

        int progressNum = profileManager.getDataInt("levelProgress", profileIndex)[0];

        // Example: a progress of 12 gives the localized label followed by " 12/40".
        string progressStr = gameText.getText(lngText + "Progress_Text") + " " + progressNum.ToString() + "/" + 40;
        progressText.setText(progressStr);
    }

    /// <summary>
    /// Called once at load and again by a button's click handler. It stores the button's number and
    /// name, and moves the indicator when one is assigned.
    /// </summary>
    public void setActiveLevel(LevelMapLvlBtn useBtn)
    {
        activeLevelNumber = useBtn.levelNumber;
        activeLevelName = useBtn.levelName;
        activeLevelBtn = useBtn;

        if (activeLevelIndicator != null)
        {
            setActiveLevelIndicator();
        }

    }

    /// <summary>
    /// Relies on activeLevelBtn having already been set by setActiveLevel.
    /// </summary>
    void setActiveLevelIndicator()
    {
        if (activeLevelIndicator == null)
        {
            Debug.LogWarning("No active level indicator object is set");
            return;
        }

        activeLevelIndicator.transform.position = lvlIndicatorOffset + activeLevelBtn.transform.position;
    }

    public int getActiveLevelNumber()
    {
        return activeLevelNumber;
    }

    public string getActiveLevelName()
    {
        return activeLevelName;
    }

    void runInitialTutorial(int profileIndex)
    {
        // Clears the runIntroCutscene flag and saves at once, so the main menu's play button now
        // opens this map directly.
        profileManager.setDataBool(profileIndex, "runIntroCutscene", 0, false);
        profileManager.saveActiveProfile();

        // Scrolling stays off while the tutorial runs.
        scrollInput.getCollider().enabled = false;

        initialTutManager.startTutorial();
    }

    void startInitialTutScroll()
    {
        initialTutMove.Play();
    }

    /// <summary>
    /// Parks the finger animation at a fixed spot and stops it, then starts the initial tutorial
    /// with scrolling disabled.
    /// </summary>
    void OnPositionTarget()
    {
        fingerScrollAnim.gameObject.transform.position = new Vector3(0, -35, 18);
        fingerScrollAnim.Stop();
        scrollInput.getCollider().enabled = false;
        initialTutManager.startTutorial();
    }

    void runEndTutorial(int profileIndex)
    {
        // The flag is cleared and saved before the tutorial shows, so the end tutorial plays only
        // once.
        profileManager.setDataBool(profileIndex, "runEndTut", 0, false);
        profileManager.saveActiveProfile();

        cameraCtrl.setCameraPosition(levelBtns[40].transform.position);

        scrollInput.getCollider().enabled = false;

        endTutManager.startTutorial();
    }

    /// <summary>
    /// Clears the global flag, then locks scroll, play and maps input before the tutorial starts.
    /// </summary>
    void runMapsTutorial(int profileIndex)
    {
        Global.runWMMapsTut = false;

        scrollInput.getCollider().enabled = false;
        playBtnInput.getCollider().enabled = false;
        mapsBtnInput.getCollider().enabled = false;

        mapsTutManager.startTutorial();
    }

    void runSecretLevel1Tutorial(LevelMapLvlBtn useLvlBtn)
    {
        scrollInput.getCollider().enabled = false;
        playBtnInput.getCollider().enabled = false;
        mapsBtnInput.getCollider().enabled = false;

        secretLvl1TutManager.startTutorial();
        // Places the arrow 1.8 units above the revealed button while keeping the arrow's own
        // depth.
        arrowSecretLvl1.transform.position = new Vector3(useLvlBtn.transform.position.x, useLvlBtn.transform.position.y + 1.8f, arrowSecretLvl1.transform.position.z);
    }

    void runSecretLevel2Tutorial(LevelMapLvlBtn useLvlBtn)
    {
        scrollInput.getCollider().enabled = false;
        playBtnInput.getCollider().enabled = false;
        mapsBtnInput.getCollider().enabled = false;

        secretLvl2TutManager.startTutorial();
        arrowSecretLvl2.transform.position = new Vector3(useLvlBtn.transform.position.x, useLvlBtn.transform.position.y + 1.8f, arrowSecretLvl2.transform.position.z);
    }
}
