/*
 * Buttons of the in-level pause menu. Map, menu and restart each first show a confirm dialog at y
 * 0. Yes carries out the action, and No hides the dialog at y -50. Globals are cached in Start,
 * before any button is used.
 */
using UnityEngine;

public class FunctionsLevelMenu : MonoBehaviour 
{
    OBLEVIOMainCtrl mainCtrl;
    LevelManager levelManager;

    public DialogOptions optionsDialog;

    public GameObject confirmMapDialog;
    public GameObject confirmMenuDialog;
    public GameObject confirmRestartDialog;

    void Start()
    {
        mainCtrl = Global.mainCtrl;
        levelManager = Global.levelManager;
    }

    void OnBtnLevelMenu()
    {
        mainCtrl.openLevelMenu();
    }

    void OnBtnResume()
    {
        mainCtrl.closeLevelMenu();
    }

    void OnBtnOptions()
    {
        optionsDialog.openDialog();
    }

    void OnBtnLevelMap()
    {
        confirmMapDialog.transform.position = new Vector3(0, 0, confirmMapDialog.transform.position.z);
    }

    void OnBtnMainMenu()
    {
        confirmMenuDialog.transform.position = new Vector3(0, 0, confirmMenuDialog.transform.position.z);
    }

    void OnBtnRestart()
    {
        confirmRestartDialog.transform.position = new Vector3(0, 0, confirmRestartDialog.transform.position.z);
    }

    void OnBtnMapYes()
    {
        // Leaving a bonus level returns to challenges, and any other level type returns to the
        // level map.
        if(levelManager.levelType == LevelType.bonus){
            mainCtrl.openChallenges();
        }else{
            mainCtrl.openLevelMap();
        }
        
    }

    void OnBtnMapNo()
    {
        confirmMapDialog.transform.position = new Vector3(0, -50, confirmMapDialog.transform.position.z);
    }

    void OnBtnMenuYes()
    {
        mainCtrl.openMainMenu();
    }

    void OnBtnMenuNo()
    {
        confirmMenuDialog.transform.position = new Vector3(0, -50, confirmMenuDialog.transform.position.z);
    }

    void OnBtnRestartYes()
    {
        // Restart reloads the level by its current name through the regular-level path.
        mainCtrl.openRegularLevel(levelManager.getLevelName());
    }

    void OnBtnRestartNo()
    {
        confirmRestartDialog.transform.position = new Vector3(0, -50, confirmRestartDialog.transform.position.z);
    }
}
