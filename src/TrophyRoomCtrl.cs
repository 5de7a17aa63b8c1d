/*
 * Runs the trophy room. On scene start it hides every unrevealed trophy, schedules reveals for the
 * ones now achieved, and saves them as revealed. It holds the single hover object currently shown,
 * which each Trophy reads and replaces. On back it returns to challenges, the level map or the
 * main menu, depending on TrophyManager's flags.
 */
using UnityEngine;

public class TrophyRoomCtrl : MonoBehaviour
{
    GameObject activeHover;
    public Trophy[] trophies;
    
    // Use this for initialization
    void OnLoadedSceneStart()
    {
        activeHover = null;

        int profileIndex = Global.profileManager.getActiveProfileIndex();
        bool[] achievedTrophies = Global.profileManager.getDataBool("trophiesAchieved", profileIndex);
        bool[] revealedTrophies = Global.profileManager.getDataBool("trophiesRevealed", profileIndex);
        int addTime = 0;
        for (int i = 0; i < revealedTrophies.Length; i++)
        {
            if (!revealedTrophies[i])
            {
                trophies[i].hideTrophy();
                if (achievedTrophies[i])
                {
                    // Reveals start at 0.5 s and are spaced 0.8 s apart: the first at 0.5 s, the
                    // second at 1.3 s, the third at 2.1 s.
                    trophies[i].Invoke("PlayReveal", 0.5f + (float)addTime * 0.8f);
                    revealedTrophies[i] = true;
                    addTime += 1;
                }
            }
        }
        Global.profileManager.setDataBool(profileIndex, "trophiesRevealed", revealedTrophies);
        Global.profileManager.saveProfile(profileIndex);
    }

    void OnBtnBack()
    {
        if (Global.trophyManager.openChallengesOnClose)
        {
            Global.trophyManager.openChallengesOnClose = false;
            Global.mainCtrl.openChallenges();
        }
        else if (Global.trophyManager.openLevelMapOnClose)
        {
            Global.trophyManager.openLevelMapOnClose = false;
            Global.mainCtrl.openLevelMap();
        }
        else
        {
            Global.mainCtrl.openMainMenu();
        }
    }

    public GameObject getActiveHover()
    {
        return activeHover;
    }

    public void setActiveHover(GameObject useObj)
    {
        activeHover = useObj;
    }
}
