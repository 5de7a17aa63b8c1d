/*
 * Runs the main menu. On load it caches global services, shows a pending profile-deleted notice
 * and fills the profile header. On start it plays music and the slide-in animations. Dialogs are
 * shown by moving their objects to the origin and hidden by moving them away. Button handlers
 * either open those dialogs or hand off to the main controller to load another scene.
 */
using UnityEngine;

public class MainMenuCtrl : MonoBehaviour
{
    OBLEVIOMainCtrl mainCtrl;
    OBLEVIOProfileManager profileManager;
    OBLEVIOGameText gameText;
    OBLEVIOMusicManager musicManager;

    public AudioClip menuMusic;

    public OBLEVIOText profileNameText;

    public DialogProfiles profilesDialog;
    public DialogOptions optionsDialog;

    public GameObject creditsDialog;
    public GameObject profileDeletedDialog;
    public GameObject quitConfirmDialog;

    public Animation UISlideAnim;
    public Animation logoSlideAnim;
    public OBLEVIOEffect playBtnEffect;

    void OnNewSceneLoaded()
    {
        mainCtrl = Global.mainCtrl;
        profileManager = Global.profileManager;
        gameText = Global.gameText;
		musicManager = Global.musicManager;

        if (Global.profileDeleted)
        {
            profileDeletedDialog.transform.position = new Vector3(0, 0, profileDeletedDialog.transform.position.z);
        }

        setProfileText();
    }

    void OnLoadedSceneStart()
    {
        musicManager.playMusicClip(menuMusic, true, 1f);
        
        UISlideAnim.Play("slideIn");
        // Each sway is queued after a delay: 2.43 s for the UI and 1.33 s for the logo.
        Invoke("PlayUISway", 2.43f);
        logoSlideAnim.Play("slideIn");
        Invoke("PlayLogoSway", 1.33f);

        playPlayBtnEffect();
    }

	void PlayUISway()
    {
        UISlideAnim.Play("sway");
    }

    void PlayLogoSway()
    {
        logoSlideAnim.Play("sway");
    }

    /// <summary>
    /// Reschedules itself through Invoke after each play, so the effect repeats at a random gap of
    /// 5.6 to 9.6 seconds.
    /// </summary>
    void playPlayBtnEffect()
    {
        playBtnEffect.Play();
        float repeatTime = Random.Range(5.6f, 9.6f);
        Invoke("playPlayBtnEffect", repeatTime);
    }

    public void setProfileText()
    {
        // With no profiles, the name dialog opens so that one can be created. When the
        // profile-deleted notice is up, this step is left to OnBtnProfileDeletedOk instead.
        if (Global.profileManager.getProfileCount() <= 0)
        {
            if (!Global.profileDeleted)
                profilesDialog.openNameDialog();
            return;
        }
        int profileIndex = profileManager.getActiveProfileIndex();

        // difficulty
        string difficulty = string.Empty;
        string lngText = gameText.getTextFromIDTag();
        // Any difficulty other than easy or hard leaves the label empty.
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
    }

    void OnBtnPlay()
    {
        int profileIndex = Global.profileManager.getActiveProfileIndex();
        bool[] runIntroCutscene = Global.profileManager.getDataBool("runIntroCutscene", profileIndex);

        // A new profile sees the intro cutscene first, and the level map clears this flag when its
        // initial tutorial runs.
        if (runIntroCutscene[0])
        {
            mainCtrl.openCutsceneLevel("cutscene001");
        }
        else
        {
            mainCtrl.openLevelMap();
        }
    }

    void OnBtnExtras()
    {
        mainCtrl.openExtras();
    }

    void OnBtnProfiles()
    {
        profilesDialog.openMainDialog();
    }

    void OnBtnOptions()
    {
        optionsDialog.openDialog();
    }

    void OnBtnCredits()
    {
        creditsDialog.transform.position = new Vector3(0, 0, creditsDialog.transform.position.z);
    }

    void OnCloseCreditsBtn()
    {
        creditsDialog.transform.position = new Vector3(0, 25, creditsDialog.transform.position.z);
    }

    void OnBtnTrophies()
    {
        mainCtrl.openTrophies();
    }

    void OnBtnQuit()
    {
        quitConfirmDialog.transform.position = new Vector3(0, 0, quitConfirmDialog.transform.position.z);
    }

    void OnQuitYesBtn()
    {
        Application.Quit();
    }

    void OnQuitNoBtn()
    {
        quitConfirmDialog.transform.position = new Vector3(-45, 70, quitConfirmDialog.transform.position.z);
    }

    void OnBtnPuzzle()
    {
        mainCtrl.openPuzzleLevel("puzzle_level_template");
    }

    /// <summary>
    /// Dismissing the notice clears the global flag and, if no profile remains, opens the name
    /// dialog that setProfileText skipped.
    /// </summary>
    void OnBtnProfileDeletedOk()
    {
        Global.profileDeleted = false;
        profileDeletedDialog.transform.position = new Vector3(-50, 70, profileDeletedDialog.transform.position.z);
        if(Global.profileManager.getProfileCount() <= 0)
            profilesDialog.openNameDialog();
    }
}
