/*
 * Buttons on the level-done dialog. Globals are cached when a new scene loads, so that must happen
 * before any button is pressed. OK picks the next scene in this order: a story cutscene, then the
 * trophy room, then challenges for bonus levels, and otherwise the level map. Restart reloads the
 * current level. Both then close the done dialog.
 */
using UnityEngine;

public class FunctionsLevelDialogs : MonoBehaviour
{
    public UIManager uiManager;

    LevelManager levelManager;
    OBLEVIOMainCtrl mainCtrl;
    OBLEVIOProfileManager profileManager;

    void OnNewSceneLoaded()
    {
        levelManager = Global.levelManager;
        mainCtrl = Global.mainCtrl;
        profileManager = Global.profileManager;
    }

    void OnBtnDoneOk()
    {
        int profileIndex = profileManager.getActiveProfileIndex();
        bool openCutScene = false;
        string cutSceneName = string.Empty;

        if(levelManager.levelType == LevelType.regular)
        {
            int[] levelProgress = profileManager.getDataInt("levelProgress", profileIndex);

            // A cutscene plays only when the finished level's number equals stored progress. For
            // example, level 10 with progress 10 opens cutscene003, but replaying level 10 at
            // progress 15 opens none.
            if(levelManager.levelNumber == 4 && levelProgress[0] == 4)
            {
                openCutScene = true;
                cutSceneName = "cutscene002";
            }

            if(levelManager.levelNumber == 10 && levelProgress[0] == 10)
            {
                openCutScene = true;
                cutSceneName = "cutscene003";
            }

            if(levelManager.levelNumber == 18 && levelProgress[0] == 18)
            {
                openCutScene = true;
                if(Global.mainCtrl.isCE){cutSceneName = "cutscene004SE";}
                else{cutSceneName = "cutscene004SE";}
            }

            if(levelManager.levelNumber == 22 && levelProgress[0] == 22)
            {
                openCutScene = true;
                cutSceneName = "cutscene005";
            }

            if(levelManager.levelNumber == 31 && levelProgress[0] == 31)
            {
                openCutScene = true;
                cutSceneName = "cutscene006";
            }

            if(levelManager.levelNumber == 40 && levelProgress[0] == 40)
            {
                openCutScene = true;
                cutSceneName = "cutscene007";
            }
        }

        // Without a cutscene, the trophy room opens if the trophy manager asks for it. A flag then
        // records where to go when it closes: challenges after a bonus level, otherwise the level
        // map.
        if(openCutScene){
            mainCtrl.openCutsceneLevel(cutSceneName);
        }else if(Global.trophyManager.checkOpenTrophyRoom()){

            if(levelManager.levelType == LevelType.bonus){
                Global.trophyManager.openChallengesOnClose = true;
            }else{
                Global.trophyManager.openLevelMapOnClose = true;
            }

            mainCtrl.openTrophies();
        }else if(levelManager.levelType == LevelType.bonus){
            mainCtrl.openChallenges();
        }else{
            mainCtrl.openLevelMap();
        }

        uiManager.closeDoneDialog();
    }

    void OnBtnDoneRestart()
    {
        // Restart always goes through openRegularLevel with the current level's name, whatever the
        // level type.
        mainCtrl.openRegularLevel(levelManager.getLevelName());
        uiManager.closeDoneDialog();
    }
}
