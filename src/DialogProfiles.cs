/*
 * The profile menu lists profiles in a slider box. It lets the player select, delete or create a
 * profile, and creation goes through a name step and then a difficulty step. The selected index,
 * the pending name and the pending difficulty are kept in the profile manager's shared
 * profileDialogData between these steps. Sub-dialogs are shown by moving them to y 0 and hidden by
 * moving them off to y 25, or y 50 for the max-profiles notice. Creating or deleting a profile
 * rebuilds the list, so it always matches the profile manager.
 */
using UnityEngine;

public class DialogProfiles : MonoBehaviour
{
    public GameObject nameInputDialog;

    public GameObject deleteDialog;

    public GameObject deleteErrorDialog;

    public GameObject difficultyDialog;

    public GameObject maxProfilesDialog;

    public OBLEVIOSliderBox profileSliderBox;

    public OBLEVIOText deleteNameText;

    [SerializeField]
    GameObject errorNameExistsText;

    [SerializeField]
    OBLEVIOInputText nameInputText;

    [SerializeField]
    OBLEVIOInputReceiver cancelCreateBtnInput;

    OBLEVIOProfileManager profileManager;
    MainMenuCtrl mainMenuCtrl;

    int maxProfiles = 15; //can only be odd if we want to have a perfectly center button at all times

	// Use this for initialization
	void Start ()
    {
        profileManager = Global.profileManager;

        mainMenuCtrl = (MainMenuCtrl)FindObjectOfType(typeof(MainMenuCtrl));

        if(profileManager == null) {
            Debug.LogWarning("ERROR: No OBLEVIOProfileManager object found; Object name -> " + name);
        }

        // The shared dialog data starts with the active profile selected and holds this object's
        // slider box.
        profileManager.profileDialogData.selectedProfileIndex = profileManager.getActiveProfileIndex();
        profileManager.profileDialogData.profileSliderBox = (OBLEVIOSliderBox)GetComponent(typeof(OBLEVIOSliderBox));
	}

    public void openMainDialog()
    {
        transform.position = new Vector3(0, 0, transform.position.z);
        populateProfilesList();
    }

    public void closeMainDialog()
    {
        nameInputText.setText(string.Empty);

        transform.position = new Vector3(0, 25, transform.position.z);
    }

    public void openNameDialog()
    {
        // At 15 profiles or more, only the limit notice opens.
        if(Global.profileManager.getProfileCount() >= maxProfiles){
            openMaxProfilesDialog();
            return;
        }

        // With no profiles yet, the cancel button's input is turned off while the name dialog is
        // open.
        if(Global.profileManager.getProfileCount() <= 0 && cancelCreateBtnInput != null){
            cancelCreateBtnInput.setInputActiveState(false);
        }

        errorNameExistsText.GetComponent<Renderer>().enabled = false;
        nameInputDialog.transform.position = new Vector3(0, 0, nameInputDialog.transform.position.z);
        nameInputText.setActiveState(true);
    }

    void closeNameDialog()
    {
        nameInputDialog.transform.position = new Vector3(0, 25, nameInputDialog.transform.position.z);
        nameInputText.setActiveState(false);
    }

    void openDeleteDialog()
    {
        setDeleteName();
        deleteDialog.transform.position = new Vector3(0, 0, deleteDialog.transform.position.z);
    }

    void closeDeleteDialog()
    {
        deleteDialog.transform.position = new Vector3(0, 25, deleteDialog.transform.position.z);
    }

    void openDeleteErrorDialog()
    {
        deleteErrorDialog.transform.position = new Vector3(0, 0, deleteErrorDialog.transform.position.z);
    }

    void closeDeleteErrorDialog()
    {
        deleteErrorDialog.transform.position = new Vector3(0, 25, deleteErrorDialog.transform.position.z);
    }

    void openDifficultyDialog()
    {
        difficultyDialog.transform.position = new Vector3(0, 0, difficultyDialog.transform.position.z);
    }

    void closeDifficultyDialog()
    {
        difficultyDialog.transform.position = new Vector3(0, 25, difficultyDialog.transform.position.z);
    }

    void openMaxProfilesDialog()
    {
        maxProfilesDialog.transform.position = new Vector3(0, 0, maxProfilesDialog.transform.position.z);
    }

    void closeMaxProfilesDialog()
    {
        maxProfilesDialog.transform.position = new Vector3(0, 50, maxProfilesDialog.transform.position.z);
    }

    void populateProfilesList()
    {
        int profileCount = profileManager.getProfileCount();

        // One slider element per profile, each with one text string, the profile name, and a white
        // select color.
        OBLEVIOSliderBoxElementInfo[] elementsInfo = new OBLEVIOSliderBoxElementInfo[profileCount];

        for(int profileIndex = 0; profileIndex < profileCount; profileIndex++)
        {
            elementsInfo[profileIndex] = new OBLEVIOSliderBoxElementInfo();

            elementsInfo[profileIndex].textStrings = new string[1];
            elementsInfo[profileIndex].textStrings[0] = profileManager.getDataName(profileIndex);

            elementsInfo[profileIndex].textSelectColors = new Color[1];
            elementsInfo[profileIndex].textSelectColors[0] = Color.white;
        }

        profileSliderBox.setElementsInfo(elementsInfo);
        profileSliderBox.populate();
        // The active profile is both selected and centered after each rebuild.
        profileSliderBox.setSelectedElement(profileManager.getActiveProfileIndex()); 
        profileSliderBox.centerSelectedElement();
    }

    void OnSliderBoxElementSelected(int profileIndex)
    {
        profileManager.profileDialogData.selectedProfileIndex = profileIndex;
    }

    void OnSelectBtn()
    {
        // The rest runs only when the profile manager reports a change. Otherwise the dialog stays
        // open.
        bool profileChanged = profileManager.setActiveProfile(profileManager.profileDialogData.selectedProfileIndex);

        if(profileChanged)
        {
            mainMenuCtrl.setProfileText();
            profileManager.saveActivePath();
            OnCloseBtn();
        }
    }

    void OnDeleteBtn(){
        // The manager decides whether deletion is allowed, and a refusal shows the error dialog
        // instead.
        if(profileManager.checkCanDeleteProfile(profileManager.profileDialogData.selectedProfileIndex))
        {
            openDeleteDialog();
        }
        else
        {
            openDeleteErrorDialog();
        }
    }

    void setDeleteName()
    {
        deleteNameText.setText(profileManager.getDataName(profileManager.profileDialogData.selectedProfileIndex));
    }

    void OnDeleteYesBtn(){

        // Deletes the profile held in the shared selection, then rebuilds the list.
        profileManager.deleteProfile(profileManager.profileDialogData.selectedProfileIndex);
        closeDeleteDialog();
        populateProfilesList();
    }

    void OnDeleteNoBtn(){
        closeDeleteDialog();
    }

    void OnErrorNoDeleteOkBtn(){
        closeDeleteErrorDialog();
    }

    void OnBtnOkMaxProfiles()
    {
        closeMaxProfilesDialog();
    }

    void OnCloseBtn()
    {
        closeMainDialog();
    }

    public void OnNewBtn()
    {
        openNameDialog();
    }

    void OnOBLEVIOInputTextUpdate(OBLEVIOInputText inputTextObj)
    {
        // Leading spaces are removed from the field itself, so typing can't start with a space.
        // Trailing spaces stay in the field so words can still be separated.
        string removedLeadingSpaceStr = inputTextObj.getText().TrimStart(new char[] {' '});
        inputTextObj.setText(removedLeadingSpaceStr);

        // The duplicate check ignores trailing spaces: a field holding "Ann " is compared as
        // "Ann".
        string processedName = removedLeadingSpaceStr.TrimEnd(new char[] {' '});

        if(profileManager.doesProfileNameExist(processedName))
        {
            errorNameExistsText.GetComponent<Renderer>().enabled = true;
        }
        else
        {
            errorNameExistsText.GetComponent<Renderer>().enabled = false;
        }
    }

    public void OnBtnCancelProfile()
    {
        closeNameDialog();
    }

    public void OnBtnCreateProfile()
    {
        // Trimming the same way as the live check keeps the two checks in agreement. An empty or
        // duplicate name leaves the dialog open without a message.
        string processedName = nameInputText.text.TrimEnd(new char[] {' '});

        if(!profileManager.doesProfileNameExist(processedName) && processedName != string.Empty)
        {
            profileManager.profileDialogData.newProfileName = processedName;
            openDifficultyDialog();
            closeNameDialog();
        }
    }

    void OnBtnDifficultyEasy()
    {
        // The difficulty button stores the choice before createProfile reads it from the shared
        // data.
        profileManager.profileDialogData.newProfileDifficulty = OBLEVIOProfileFieldDifficulty.easy;

        createProfile();
        
        mainMenuCtrl.setProfileText();

        closeDifficultyDialog();
        closeMainDialog();
    }

    void OnBtnDifficultyHard()
    {
        profileManager.profileDialogData.newProfileDifficulty = OBLEVIOProfileFieldDifficulty.hard;

        createProfile();

        mainMenuCtrl.setProfileText();

        closeDifficultyDialog();
        closeMainDialog();
    }

    void createProfile()
    {
        // The new profile becomes active and is saved at once. The selection is then synced so the
        // rebuilt list highlights it.
        int profileIndex = profileManager.createNewProfile(profileManager.profileDialogData.newProfileName, profileManager.profileDialogData.newProfileDifficulty);

        profileManager.setActiveProfile(profileIndex);
        profileManager.saveActiveProfile();

        profileManager.profileDialogData.selectedProfileIndex = profileManager.getActiveProfileIndex();

        populateProfilesList();
    }
}
