/*
 * Builds what the splash and main-menu scenes hold when the host loads them, and registers those
 * builders and the other scene builders under their level names. Helpers stack components onto new
 * objects: obj names and places an object and records it in the shared objects map, clickable adds
 * a renderer, collider and input receiver, and button, text, dialog, slider and checkbox build on
 * those two. Because the map is keyed by name, a later object with the same name replaces the
 * earlier entry. Each scene builder resets buttonSlot so its buttons start in the first grid slot.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What the menu scenes hold, built as the engine loads them (Host.RegisterScene). Objects that the
/// tests click or read are kept by name in objects; buttons by their function name.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// register clears this map. A duplicate name overwrites the entry, so a test sees the object
	/// of that name built last.
	/// </summary>
	public static Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();
	/// <summary>
	/// Next free grid slot for button. Each button takes one slot, and splash and mainMenu reset
	/// the counter to 0.
	/// </summary>
	public static int buttonSlot;

	/// <summary>Adds a component and points any sound transmitter on the object at its audio source.</summary>
	public static T add<T>(GameObject go) where T : Component
	{
		return (T)add(go, typeof(T));
	}

	/// <summary>
	/// Used by add&lt;T&gt;. After adding the component, it hands the object's AudioSource to
	/// Boot.set as audioTrack on every OBLEVIOAudioTransmitter the object holds. It does this on
	/// every add, so a transmitter added before its AudioSource is wired by a later add.
	/// </summary>
	public static Component add(GameObject go, System.Type type)
	{
		Component component = go.AddComponent(type);
		foreach(OBLEVIOAudioTransmitter transmitter in go.transform.GetComponents<OBLEVIOAudioTransmitter>())
		{
			Boot.set(transmitter, "audioTrack", go.GetComponent<AudioSource>());
		}
		return component;
	}

	public static GameObject obj(GameObject parent, string name, Vector3 localPosition)
	{
		// With no parent, the object is made at the root and localPosition becomes its world
		// position. With a parent, Boot.child places it.
		GameObject go = parent == null ? new GameObject(name) : Boot.child(parent, name, localPosition);
		if(parent == null)
		{
			go.transform.position = localPosition;
		}
		objects[name] = go;
		return go;
	}

	/// <summary>A drawn object that takes clicks: renderer, collider and input receiver.</summary>
	public static GameObject clickable(GameObject parent, string name, Vector3 localPosition)
	{
		GameObject go = obj(parent, name, localPosition);
		add<MeshRenderer>(go);
		add<Collider>(go);
		add<OBLEVIOInputReceiver>(go);
		return go;
	}

	/// <summary>A button in its own slot of a grid across the top of the screen, so none overlap.</summary>
	public static OBLEVIOButton button(GameObject parent, string function, GameObject callOn)
	{
		// Eleven slots per row, 1.2 apart, from x -6 and y 4.4, with integer division giving the
		// row. For example, slot 12 is column 1, row 1: x = -6 + 1.2 = -4.8, y = 4.4 - 1.2 = 3.2.
		Vector3 slot = new Vector3(-6f + (buttonSlot % 11) * 1.2f, 4.4f - (buttonSlot / 11) * 1.2f, -1f);
		buttonSlot++;
		// Root buttons sit at z -1. Buttons inside a dialog keep the grid x and y but take local z
		// -0.1.
		GameObject go = clickable(parent, function, parent == null ? slot : new Vector3(slot.x, slot.y, -0.1f));
		OBLEVIOButton button = add<OBLEVIOButton>(go);
		button.buttonFunction = function;
		button.callFunctionOn = callOn;
		return button;
	}

	public static OBLEVIOText text(GameObject parent, string name)
	{
		GameObject go = obj(parent, name, Vector3.zero);
		add<TextMesh>(go);
		OBLEVIOText text = add<OBLEVIOText>(go);
		text.textString = string.Empty;
		return text;
	}

	/// <summary>A dialog: hidden above the screen until the game moves it to y 0.</summary>
	public static GameObject dialog(string name, float z)
	{
		// Dialogs are root objects built at y 25, and z layers them: -1 for menu dialogs, -2 for
		// the profiles and options dialogs, -3 for the dialogs these open.
		return obj(null, name, new Vector3(0f, 25f, z));
	}

	public static void register()
	{
		// mainMenuCE reuses the mainMenu builder.
		objects.Clear();
		Host.RegisterScene("splash", splash);
		Host.RegisterScene("mainMenu", mainMenu);
		Host.RegisterScene("mainMenuCE", mainMenu);
		Levels.reset();
		MapScenes.register();
		ExtraScenes.register();
		StoryScenes.register();
	}

	public static Texture2D[] textures(int count)
	{
		Texture2D[] images = new Texture2D[count];
		for(int i = 0; i < count; i++)
		{
			// Each image is a 1 × 1 texture named by its index: image0, image1 and so on.
			images[i] = new Texture2D(1, 1);
			images[i].name = "image" + i;
		}
		return images;
	}

	static void splash()
	{
		// Without this reset, the splash buttons would continue the grid of the scene built
		// before.
		buttonSlot = 0;
		Boot.camera();
		GameObject splash = clickable(null, "Splash", new Vector3(0f, 0f, 0f));
		splash.transform.localScale = new Vector3(12f, 9f, 1f);
		OBLEVIOSplash splashCtrl = add<OBLEVIOSplash>(splash);
		splashCtrl.grid1 = obj(splash, "Grid1", Vector3.zero);
		splashCtrl.grid2 = obj(splash, "Grid2", Vector3.zero);
		add<MeshRenderer>(splashCtrl.grid1);
		add<MeshRenderer>(splashCtrl.grid2);
		// The two image sets and timePerImage each hold three entries.
		splashCtrl.splashImages1 = textures(3);
		splashCtrl.splashImages2 = textures(3);
		splashCtrl.timePerImage = new float[] { 2f, 2f, 2f };
		splashCtrl.onEndFunction = "openMainMenu";
	}

	static void mainMenu()
	{
		buttonSlot = 0;
		Boot.camera();
		GameObject menu = obj(null, "MainMenu", Vector3.zero);
		MainMenuCtrl menuCtrl = add<MainMenuCtrl>(menu);
		menuCtrl.menuMusic = Boot.mainMenuMusic;
		menuCtrl.profileNameText = text(menu, "ProfileNameText");
		menuCtrl.UISlideAnim = add<Animation>(obj(menu, "UISlide", Vector3.zero));
		menuCtrl.logoSlideAnim = add<Animation>(obj(menu, "LogoSlide", Vector3.zero));
		menuCtrl.playBtnEffect = add<OBLEVIOEffect>(obj(menu, "PlayBtnEffect", Vector3.zero));
		// Eight root buttons, each named after its handler and called on the menu object, fill
		// slots 0 to 7. Later buttons, including those in the profiles dialog, keep counting, so
		// the grid wraps to a second row at slot 11.
		foreach(string function in new string[] { "OnBtnPlay", "OnBtnExtras", "OnBtnProfiles", "OnBtnOptions", "OnBtnCredits", "OnBtnTrophies", "OnBtnQuit", "OnBtnPuzzle" })
		{
			button(null, function, menu);
		}
		menuCtrl.creditsDialog = dialog("CreditsDialog", -1f);
		button(menuCtrl.creditsDialog, "OnCloseCreditsBtn", menu);
		menuCtrl.quitConfirmDialog = dialog("QuitConfirmDialog", -1f);
		button(menuCtrl.quitConfirmDialog, "OnQuitYesBtn", menu);
		button(menuCtrl.quitConfirmDialog, "OnQuitNoBtn", menu);
		menuCtrl.profileDeletedDialog = dialog("ProfileDeletedDialog", -1f);
		button(menuCtrl.profileDeletedDialog, "OnBtnProfileDeletedOk", menu);
		menuCtrl.profilesDialog = profilesDialog();
		menuCtrl.optionsDialog = optionsDialog();
	}

	static DialogProfiles profilesDialog()
	{
		GameObject dialogObj = dialog("ProfilesDialog", -2f);
		DialogProfiles profiles = add<DialogProfiles>(dialogObj);
		OBLEVIOSliderBox sliderBox = add<OBLEVIOSliderBox>(dialogObj);
		profiles.profileSliderBox = sliderBox;
		sliderBox.isDynamicPopulate = true;
		sliderBox.boxAlignment = SliderBoxAlignment.top;
		sliderBox.boxSize = new Vector3(6f, 3f, 0f);
		sliderBox.selectElementCallOnObj = dialogObj;
		GameObject slider = clickable(dialogObj, "ProfileSlider", new Vector3(4f, 0f, -0.1f));
		sliderBox.sliderCtrl = add<OBLEVIOSlider>(slider);
		sliderBox.sliderCtrl.sliderRail = dialogObj.transform;
		sliderBox.sliderCtrl.minX = 3f;
		sliderBox.sliderCtrl.maxX = 5f;
		// The element template comes from Host.CreatePrefab instead of obj, so it is not in the
		// objects map. Its collider and elementSize share the same 6 × 0.5 footprint.
		GameObject template = Host.CreatePrefab("ProfileElement");
		add<MeshRenderer>(template);
		add<Collider>(template).size = new Vector3(6f, 0.5f, 1f);
		add<OBLEVIOInputReceiver>(template);
		OBLEVIOSliderBoxElement element = add<OBLEVIOSliderBoxElement>(template);
		element.elementSize = new Vector3(6f, 0.5f, 0f);
		element.textObjs = new OBLEVIOText[] { Boot.text(template, "ElementText", string.Empty) };
		element.sliderBoxParent = sliderBox;
		sliderBox.elementTemplate = element;
		foreach(string function in new string[] { "OnNewBtn", "OnSelectBtn", "OnDeleteBtn", "OnCloseBtn" })
		{
			button(dialogObj, function, dialogObj);
		}

		profiles.nameInputDialog = dialog("NameInputDialog", -3f);
		button(profiles.nameInputDialog, "OnBtnCreateProfile", dialogObj);
		// Boot.set assigns a DialogProfiles member by name. For the cancel button it stores the
		// button's input receiver, not the button.
		Boot.set(profiles, "cancelCreateBtnInput", button(profiles.nameInputDialog, "OnBtnCancelProfile", dialogObj).GetComponent<OBLEVIOInputReceiver>());
		GameObject errorNameExists = obj(profiles.nameInputDialog, "ErrorNameExists", Vector3.zero);
		add<MeshRenderer>(errorNameExists);
		Boot.set(profiles, "errorNameExistsText", errorNameExists);
		OBLEVIOInputText nameInput = add<OBLEVIOInputText>(obj(profiles.nameInputDialog, "NameInput", Vector3.zero));
		nameInput.GUIInputTextName = "profileName";
		nameInput.callUpdateOnObj = dialogObj;
		nameInput.characterLimit = 20;
		Boot.set(profiles, "nameInputText", nameInput);

		// The difficulty, delete, delete-error and max-profiles dialogs share z -3 with the
		// name-input dialog, and all their buttons call the profiles dialog object.
		profiles.difficultyDialog = dialog("DifficultyDialog", -3f);
		button(profiles.difficultyDialog, "OnBtnDifficultyEasy", dialogObj);
		button(profiles.difficultyDialog, "OnBtnDifficultyHard", dialogObj);
		profiles.deleteDialog = dialog("DeleteDialog", -3f);
		profiles.deleteNameText = text(profiles.deleteDialog, "DeleteNameText");
		button(profiles.deleteDialog, "OnDeleteYesBtn", dialogObj);
		button(profiles.deleteDialog, "OnDeleteNoBtn", dialogObj);
		profiles.deleteErrorDialog = dialog("DeleteErrorDialog", -3f);
		button(profiles.deleteErrorDialog, "OnErrorNoDeleteOkBtn", dialogObj);
		profiles.maxProfilesDialog = dialog("MaxProfilesDialog", -3f);
		button(profiles.maxProfilesDialog, "OnBtnOkMaxProfiles", dialogObj);
		return profiles;
	}

	public static DialogOptions optionsDialog()
	{
		GameObject dialogObj = dialog("OptionsDialog", -2f);
		DialogOptions options = add<DialogOptions>(dialogObj);
		// The sliders sit at dialog y -1 and -2 and the checkboxes at x 3, y 1 and 2. All four are
		// stored through Boot.set under the named DialogOptions fields.
		Boot.set(options, "musicSlider", slider(dialogObj, "Slider Music", -1f));
		Boot.set(options, "sfxSlider", slider(dialogObj, "Slider SFX", -2f));
		Boot.set(options, "cursorBox", checkbox(dialogObj, "CursorBox", "OnToggleCursor", 1f));
		Boot.set(options, "fullscreenBox", checkbox(dialogObj, "FullscreenBox", "OnToggleFullscreen", 2f));
		// The screen-size error is its own root dialog, and its OK button calls back into the
		// options dialog.
		GameObject error = dialog("ScreenSizeError", -3f);
		Boot.set(options, "screenSizeErrorSmallObj", error);
		button(error, "OnErrorScreenSizeOkBtn", dialogObj);
		button(dialogObj, "OnCloseBtn", dialogObj);
		return options;
	}

	/// <summary>A slider knob on a rail from x -2 to 2 of its dialog.</summary>
	static OBLEVIOSlider slider(GameObject dialogObj, string name, float y)
	{
		GameObject go = clickable(dialogObj, name, new Vector3(0f, y, -0.1f));
		// The knob is built at half scale. The dialog's own transform serves as the rail, and
		// updates call the dialog object.
		go.transform.localScale = new Vector3(0.5f, 0.5f, 1f);
		OBLEVIOSlider slider = add<OBLEVIOSlider>(go);
		slider.sliderRail = dialogObj.transform;
		slider.minX = -2f;
		slider.maxX = 2f;
		slider.updateCallOnObj = dialogObj;
		return slider;
	}

	static OBLEVIOCheckbox checkbox(GameObject dialogObj, string name, string function, float y)
	{
		GameObject go = clickable(dialogObj, name, new Vector3(3f, y, -0.1f));
		OBLEVIOCheckbox box = add<OBLEVIOCheckbox>(go);
		// toggleFunction is set by name. callOnObj is the dialog that the named function is called
		// on.
		Boot.set(box, "toggleFunction", function);
		box.callOnObj = dialogObj;
		return box;
	}
}
