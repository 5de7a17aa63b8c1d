/*
 * A debug dialog that outlives scene loads and edits the active profile. It reads level progress
 * when opened. It can raise or lower that progress within the regular level count, fill resources
 * in a level, unlock all map pieces and puzzles, complete all tasks, or jump to cutscenes. Closing
 * writes the progress back, saves the profile, and reopens the level map if the progress changed
 * there. Most actions close the dialog first, so their profile edits are saved through that same
 * path.
 */
using UnityEngine;

public class Cheats : MonoBehaviour
{
    public GameObject dialog;
    public OBLEVIOText levelProgressText;

    int levelProgress;
    /// <summary>
    /// Progress at open time. OnClose compares against it to decide whether the level map must be
    /// rebuilt.
    /// </summary>
    int levelProgressStart;

    /// <summary>
    /// Captured in OnOpen, so actions that use it need the dialog opened first.
    /// </summary>
    int profileIndex;

    // Use this for initialization
    void Start()
    {
        DontDestroyOnLoad(gameObject);
    }

    void OnOpen()
    {
        dialog.transform.position = new Vector3(dialog.transform.position.x, 0, dialog.transform.position.z);

        profileIndex = Global.profileManager.getActiveProfileIndex();

        // Level progress is kept as the first element of an int array.
        levelProgress = Global.profileManager.getDataInt("levelProgress", profileIndex)[0];
        levelProgressStart = levelProgress;
        levelProgressText.setText(levelProgress);
    }

    void OnClose()
    {
        OnClose(true);
    }

    /// <summary>
    /// With false, the edited progress is not written back, but the profile is still saved.
    /// </summary>
    void OnClose(bool overrideLevelProgress)
    {
        dialog.transform.position = new Vector3(dialog.transform.position.x, 24.2551f, dialog.transform.position.z);

        if (overrideLevelProgress)
        {
            Global.profileManager.setDataInt(profileIndex, "levelProgress", 0, levelProgress);
        }


        Global.profileManager.saveActiveProfile();

        // Reopening happens only in the levelMap scene, and only when the progress really changed.
        if (Application.loadedLevelName == "levelMap" && levelProgress != levelProgressStart)
        {
            Global.mainCtrl.openLevelMap();
        }
    }

    void OnCompleteLevel()
    {
        if (Global.levelManager == null) {
            return;
        }

        // Sends to whatever TaskManager is found in the scene, and the message may have no
        // receiver.
        TaskManager taskManager = (TaskManager)FindObjectOfType(typeof(TaskManager));

        taskManager.SendMessage("setAllTasksComplete", SendMessageOptions.DontRequireReceiver);

        // Closes without writing the progress counter back, so completing tasks doesn't also store
        // the edited value.
        OnClose(false);
    }

    void OnLevelProgressUp()
    {
        // Clamped to 0 through regularLevelCount. With 40 levels, pressing up at 40 stays 40 and
        // pressing down at 0 stays 0.
        levelProgress = Mathf.Clamp((levelProgress + 1), 0, Global.mainCtrl.regularLevelCount);

        levelProgressText.setText(levelProgress);
    }

    void OnLevelProgressDown()
    {
        levelProgress = Mathf.Clamp((levelProgress - 1), 0, Global.mainCtrl.regularLevelCount);

        levelProgressText.setText(levelProgress);
    }

    void OnMaxMoney()
    {
        if (Global.levelManager != null)
        {
            // Resource cheats do nothing outside a level, where Global.levelManager is null.
            Global.levelManager.setResourceAmount(ResourceType.money, 500000);
        }
    }

    void OnMaxSupplies()
    {
        if (Global.levelManager != null)
        {
            Global.levelManager.setResourceAmount(ResourceType.supplies, 90000);
        }
    }

    void OnMaxSeeds()
    {
        if (Global.levelManager != null)
        {
            Global.levelManager.setResourceAmount(ResourceType.seeds, 90000);
        }
    }

    void OnFindAllMapPieces()
    {
        bool[] allElements = Global.profileManager.getDataBool("puzzleWIPiecesUnlocked", profileIndex);
        bool[] allForest = Global.profileManager.getDataBool("puzzleBPPiecesUnlocked", profileIndex);
        bool[] allAlpine = Global.profileManager.getDataBool("puzzleHRLPiecesUnlocked", profileIndex);
        bool[] allSnowy = Global.profileManager.getDataBool("puzzleTPPiecesUnlocked", profileIndex);
        bool[] allLord = Global.profileManager.getDataBool("puzzleLORPiecesUnlocked", profileIndex);
        bool[] allMagic = Global.profileManager.getDataBool("puzzleMFPiecesUnlocked", profileIndex);
        bool[] allIsle = Global.profileManager.getDataBool("puzzleTIPiecesUnlocked", profileIndex);
        bool[] allRealm = Global.profileManager.getDataBool("puzzleROEPiecesUnlocked", profileIndex);

        // Each array keeps its stored length, and only its values are set true.
        for (int pieceIndex = 0; pieceIndex < allElements.Length; pieceIndex++)
        {
            allElements[pieceIndex] = true;
        }

        for (int pieceIndex = 0; pieceIndex < allForest.Length; pieceIndex++)
        {
            allForest[pieceIndex] = true;
        }

        for (int pieceIndex = 0; pieceIndex < allAlpine.Length; pieceIndex++)
        {
            allAlpine[pieceIndex] = true;
        }

        for (int pieceIndex = 0; pieceIndex < allSnowy.Length; pieceIndex++)
        {
            allSnowy[pieceIndex] = true;
        }

        for (int pieceIndex = 0; pieceIndex < allLord.Length; pieceIndex++)
        {
            allLord[pieceIndex] = true;
        }

        for (int pieceIndex = 0; pieceIndex < allMagic.Length; pieceIndex++)
        {
            allMagic[pieceIndex] = true;
        }

        for (int pieceIndex = 0; pieceIndex < allIsle.Length; pieceIndex++)
        {
            allIsle[pieceIndex] = true;
        }

        for (int pieceIndex = 0; pieceIndex < allRealm.Length; pieceIndex++)
        {
            allRealm[pieceIndex] = true;
        }

        Global.profileManager.setDataBool(profileIndex, "puzzleWIPiecesUnlocked", allElements);
        Global.profileManager.setDataBool(profileIndex, "puzzleBPPiecesUnlocked", allForest);
        Global.profileManager.setDataBool(profileIndex, "puzzleHRLPiecesUnlocked", allAlpine);
        Global.profileManager.setDataBool(profileIndex, "puzzleTPPiecesUnlocked", allSnowy);
        Global.profileManager.setDataBool(profileIndex, "puzzleLORPiecesUnlocked", allLord);
        Global.profileManager.setDataBool(profileIndex, "puzzleMFPiecesUnlocked", allMagic);
        Global.profileManager.setDataBool(profileIndex, "puzzleTIPiecesUnlocked", allIsle);
        Global.profileManager.setDataBool(profileIndex, "puzzleROEPiecesUnlocked", allRealm);

        // In the levelMap scene, OnClose saves the new flags before the map reopens. Anywhere
        // else, they are saved only when the dialog is later closed.
        if (Application.loadedLevelName == "levelMap")
        {
            OnClose();
            Global.mainCtrl.openLevelMap();
        }
    }

    void OnSolveAllMaps()
    {
        bool[] allPuzzles = Global.profileManager.getDataBool("puzzlesComplete", profileIndex);

        for (int puzzleIndex = 0; puzzleIndex < allPuzzles.Length; puzzleIndex++)
        {
            allPuzzles[puzzleIndex] = true;
        }

        Global.profileManager.setDataBool(profileIndex, "puzzlesComplete", allPuzzles);

        if (Application.loadedLevelName == "levelMap")
        {
            OnClose();
            Global.mainCtrl.openLevelMap();
        }
    }

    void OnBtnPlayCutscene1()
    {
        // Closing first saves the profile before the scene changes.
        OnClose();
        Global.mainCtrl.openCutsceneLevel("cutscene001");
    }

    void OnBtnPlayCutscene2()
    {
        OnClose();
        Global.mainCtrl.openCutsceneLevel("cutscene002");
    }

    void OnBtnPlayCutscene3()
    {
        OnClose();
        Global.mainCtrl.openCutsceneLevel("cutscene003");
    }

    void OnBtnPlayCutscene4()
    {
        OnClose();

        if(Global.mainCtrl.isCE){
            Global.mainCtrl.openCutsceneLevel("cutscene004SE");
        }else{
            Global.mainCtrl.openCutsceneLevel("cutscene004SE");
        }
    }

    void OnBtnPlayCutscene5()
    {
        OnClose();
        Global.mainCtrl.openCutsceneLevel("cutscene005");
    }

    void OnBtnPlayCutscene6()
    {
        OnClose();
        Global.mainCtrl.openCutsceneLevel("cutscene006");
    }

    void OnBtnPlayCutscene7()
    {
        OnClose();
        Global.mainCtrl.openCutsceneLevel("cutscene007");
    }
}
