/*
 * Shows the state of the four map puzzles for the active profile and launches them. When a map has
 * not been found, its lock stays and its label is dimmed. When it has been found but not solved,
 * the lock is removed and the button shows its image. When it has been found and solved, the
 * button's parent is destroyed and a check box appears. Each solve handler opens one fixed puzzle
 * level.
 */
using UnityEngine;

public class MapsDialog : MonoBehaviour 
{
    OBLEVIOMainCtrl mainCtrl;
    OBLEVIOProfileManager profileManager;

    public Color btnTextInactive;

    public Color btnTextActive;

    public OBLEVIOButton map1Btn;
    public OBLEVIOText map1BtnText;
    public GameObject map1LockIcon;
    public GameObject map1CheckBox;

    public OBLEVIOButton map2Btn;
    public OBLEVIOText map2BtnText;
    public GameObject map2LockIcon;
    public GameObject map2CheckBox;

    public OBLEVIOButton map3Btn;
    public OBLEVIOText map3BtnText;
    public GameObject map3LockIcon;
    public GameObject map3CheckBox;

    public OBLEVIOButton map4Btn;
    public OBLEVIOText map4BtnText;
    public GameObject map4LockIcon;
    public GameObject map4CheckBox;

    void OnNewSceneLoaded()
    {
        mainCtrl = Global.mainCtrl;
        profileManager = Global.profileManager;

        // if puzzle 1 accessible
        int profileIndex = profileManager.getActiveProfileIndex();
        // Indexes 0 to 3 of mapsFound and puzzlesComplete correspond to maps 1 to 4, so both
        // arrays need at least four entries.
        bool[] mapsFound = profileManager.getDataBool("mapsFound", profileIndex);

        if (mapsFound[0])
        {
            map1LockIcon.SetActive(false);
            if (profileManager.getDataBool("puzzlesComplete", profileIndex)[0])
            {
                // Destroying the parent removes the whole button, so a solved puzzle cannot be
                // opened from this dialog.
                GameObject.Destroy(map1Btn.transform.parent.gameObject);
                map1CheckBox.renderer.enabled = true;
            }
            else
            {
                // Sets the button's own image as the material's main texture.
                map1Btn.renderer.material.SetTexture("_MainTex", map1Btn.image);
            }
        }
        else
        {
            map1BtnText.setTextColor(btnTextInactive);
        }

        if (mapsFound[1])
        {
            map2LockIcon.SetActive(false);
            if (profileManager.getDataBool("puzzlesComplete", profileIndex)[1])
            {
                GameObject.Destroy(map2Btn.transform.parent.gameObject);
                map2CheckBox.renderer.enabled = true;
            }
            else
            {
                map2Btn.renderer.material.SetTexture("_MainTex", map2Btn.image);
            }
        }
        else
        {
            map2BtnText.setTextColor(btnTextInactive);
        }

        if (mapsFound[2])
        {
            map3LockIcon.SetActive(false);
            if (profileManager.getDataBool("puzzlesComplete", profileIndex)[2])
            {
                GameObject.Destroy(map3Btn.transform.parent.gameObject);
                map3CheckBox.renderer.enabled = true;
            }
            else
            {
                map3Btn.renderer.material.SetTexture("_MainTex", map3Btn.image);
            }
        }
        else
        {
            map3BtnText.setTextColor(btnTextInactive);
        }

        if (mapsFound[3])
        {
            map4LockIcon.SetActive(false);
            if (profileManager.getDataBool("puzzlesComplete", profileIndex)[3])
            {
                GameObject.Destroy(map4Btn.transform.parent.gameObject);
                map4CheckBox.renderer.enabled = true;
            }
            else
            {
                map4Btn.renderer.material.SetTexture("_MainTex", map4Btn.image);
            }
        }
        else
        {
            map4BtnText.setTextColor(btnTextInactive);
        }
    }

    void OnBtnClose()
    {
        // Closing moves the dialog up to y 25 and keeps its x and z.
        this.transform.position = new Vector3(this.transform.position.x, 25, this.transform.position.z);
    }

    void OnSolveMap1Btn()
    {
        mainCtrl.openPuzzleLevel("puzzleHotSprings");
    }

    void OnSolveMap2Btn()
    {
        mainCtrl.openPuzzleLevel("puzzleEgypt");
    }

    void OnSolveMap3Btn()
    {
        mainCtrl.openPuzzleLevel("puzzleMountain");
    }

    void OnSolveMap4Btn()
    {
        mainCtrl.openPuzzleLevel("puzzleCaves");
    }
}
