/*
 * The options dialog is shown by moving it to y 0 and hidden by moving it to y 25. When it opens,
 * every control is reloaded from the current game settings. Each control change is written
 * straight into the settings, and the settings are saved only when the Close button is used. A
 * fullscreen change that the display can't honor is handled by showing an error panel or by
 * unchecking the box again.
 */
using UnityEngine;

public class DialogOptions : MonoBehaviour
{
    [SerializeField]
    OBLEVIOSlider musicSlider = null;

    [SerializeField]
    OBLEVIOSlider sfxSlider = null;

    [SerializeField]
    OBLEVIOCheckbox cursorBox = null;

    [SerializeField]
    OBLEVIOCheckbox fullscreenBox = null;

    [SerializeField]
    GameObject screenSizeErrorSmallObj = null;

    public void openDialog()
    {
        transform.position = new Vector3(0, 0, transform.position.z);

        setupMusicSlider();
        setupSFXSlider();

        setupCursorBox();
        setupFullscreenBox();
    }

    void OnToggleCursor(OBLEVIOCheckbox checkBoxObj)
    {
        Global.gameSettings.setCustomCursor(checkBoxObj.getState());
    }

    void setupCursorBox(){
        cursorBox.setState(Global.gameSettings.getCustomCursor());
    }

    void OnToggleFullscreen(OBLEVIOCheckbox checkBoxObj)
    {
        // The setting reports success or an error code, and the checkbox is corrected only on
        // failure.
        OBLEVIODisplayChangeResult result = Global.gameSettings.setFullscreen(checkBoxObj.getState());

        if(!result.wasSuccessful){
            switch(result.error){
            // Windowed mode was refused because the screen is too small, so the box is checked
            // again and the error panel is shown.
            case OBLEVIODisplayChangeError.windowResSmall:
                createErrorWindowResToSmall(checkBoxObj);
            break;

            // Fullscreen was refused, so the box is unchecked to match.
            case OBLEVIODisplayChangeError.fullResSmall:
                checkBoxObj.setState(false);
            break;
            }
        }
    }

    void createErrorWindowResToSmall(OBLEVIOCheckbox checkBoxObj)
    {
        Debug.LogWarning("Computer resolution too small for windowed mode");

        screenSizeErrorSmallObj.transform.position = new Vector3(0, 0, screenSizeErrorSmallObj.transform.position.z);
        checkBoxObj.setState(true);
    }

    void setupFullscreenBox(){
        fullscreenBox.setState(Global.gameSettings.getFullscreen());
    }

    void OnErrorScreenSizeOkBtn(){
        // Hides the error panel by moving it to y 50.
        screenSizeErrorSmallObj.transform.position = new Vector3(0, 50, screenSizeErrorSmallObj.transform.position.z);
    }

    void OnCloseBtn()
    {
        Global.gameSettings.saveSettings();

        transform.position = new Vector3(0, 25, transform.position.z);
    }

    void OnBtnCredits()
    {

    }

    void OnSliderUpdate(OBLEVIOSlider slider)
    {
        // Sliders are told apart by their GameObject name, so renaming a slider stops its setting
        // from updating.
        switch(slider.name)
        {
            case "Slider Music":
                Global.gameSettings.setMusicVolume(slider.getSliderValue());
                break;

            case "Slider SFX":
                Global.gameSettings.setSFXVolume(slider.getSliderValue());
                break;
        }
    }

    void setupMusicSlider() {
        musicSlider.setSliderValue(Global.gameSettings.getMusicVolume());
    }

    void setupSFXSlider() {
        sfxSlider.setSliderValue(Global.gameSettings.getSFXVolume());
    }
}
