/*
 * Level map buttons: play the active level, go back to the main menu, or show the maps dialog by
 * moving it to y 0.
 */
using UnityEngine;

public class FunctionsLevelMap : MonoBehaviour
{
	[SerializeField]
	LevelMapCtrl levelMapCtrl;

    OBLEVIOMainCtrl mainCtrl;

    public MapsDialog mapsDialog;

    void OnNewSceneLoaded()
    {
        mainCtrl = Global.mainCtrl;
    }
    
    void OnBtnPlay()
    {
        string activeLevelName = levelMapCtrl.getActiveLevelName();

        // Play does nothing when no level is active, whether the name is null or empty.
        if(activeLevelName != string.Empty && activeLevelName != null)
        {
			mainCtrl.openRegularLevel(activeLevelName);
        }
    }

    void OnBtnMenu()
    {
        mainCtrl.openMainMenu();
    }

    void OnBtnMaps()
    {
        mapsDialog.transform.position = new Vector3(mapsDialog.transform.position.x, 0, mapsDialog.transform.position.z);
    }
}
