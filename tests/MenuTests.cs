/*
 * Tests the path from boot through the splash to the main menu and its dialogs: creating,
 * refusing, selecting and deleting profiles, plus credits, quit and the splash images. toMainMenu
 * and createProfile are shared steps that the map and save tests also use. createProfile expects
 * the main menu to be loaded, and leaves the new profile active.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests
{
#pragma warning disable xUnit1013
	/// <summary>
	/// Passing an earlier save folder boots onto those files; three clicks on the splash get past
	/// its images.
	/// </summary>
	public static string toMainMenu(string saves = null, System.Action setup = null, string data = null)
	{
		saves = Game.boot(saves, data, setup);
		Game.runUntilLoaded("splash");
		for(int i = 0; i < 3; i++)
		{
			Game.click(Scenes.objects["Splash"]);
		}
		Game.runUntilLoaded("mainMenu");
		return saves;
	}

	public static void createProfile(string name, string difficultyButton)
	{
		// With no profile, the name dialog is already open after boot, so the menu buttons are
		// skipped.
		if(!Game.isOpen("NameInputDialog"))
		{
			Game.clickButton("OnBtnProfiles");
			Game.clickButton("OnNewBtn");
		}
		// The typed text is taken in on the next frame, before the create button is clicked.
		GUI.typedText = name;
		Host.RunFrame();
		Game.clickButton("OnBtnCreateProfile");
		Game.clickButton(difficultyButton);
	}

	[Fact]
	public void firstProfileIsTypedChosenSavedAndShownOnTheMenu()
	{
		string saves = toMainMenu();
		Assert.True(Game.isOpen("NameInputDialog"));

		createProfile("Sam", "OnBtnDifficultyEasy");

		Assert.Equal("Sam - Easy", Game.text("ProfileNameText"));
		Assert.Equal("Sam", File.ReadAllLines(Path.Combine(saves, "activeProfile.txt"))[0]);
		string[] saved = File.ReadAllLines(Path.Combine(saves, "profile0.txt"));
		Assert.Equal(new string[] { "Sam", "easy" }, new string[] { saved[0], saved[1] });
		// Checked on the joined text, so it matches the start of the levelsTimeData line.
		Assert.Contains("levelsTimeData\tint\t0 0 0", string.Join("\n", saved));
		// The backup copy matches the primary file line for line.
		Assert.Equal(saved, File.ReadAllLines(Path.Combine(saves, "backup", "profilebackup0.txt")));
		Assert.False(Game.isOpen("NameInputDialog"));
		Assert.Empty(Host.errors);
	}
}

public class MenuRuleTests
{
	[Fact]
	public void creditsOpenAndCloseAndQuitAsksFirst()
	{
		MenuTests.toMainMenu();
		MenuTests.createProfile("Sam", "OnBtnDifficultyEasy");

		Game.clickButton("OnBtnCredits");
		Assert.True(Game.isOpen("CreditsDialog"));
		Game.clickButton("OnCloseCreditsBtn");
		Assert.False(Game.isOpen("CreditsDialog"));

		Game.clickButton("OnBtnQuit");
		Assert.True(Game.isOpen("QuitConfirmDialog"));
		Game.clickButton("OnQuitNoBtn");
		// No leaves the quit request unset; Yes sets it.
		Assert.False(Application.quitRequested);
		Game.clickButton("OnBtnQuit");
		Game.clickButton("OnQuitYesBtn");
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void splashShowsImagesInTurnAndOpensTheCEMenuWhenCE()
	{
		Game.boot();
		Boot.mainCtrl.isCE = true;
		Game.runUntilLoaded("splash");
		Material grid = Scenes.objects["Grid1"].renderer.material;
		OBLEVIOSplash splash = Scenes.objects["Splash"].GetComponent<OBLEVIOSplash>();
		Texture[] images = splash.splashImages1;
		Assert.Same(images[0], grid.GetTexture("_MainTex"));

		// After 2.1 seconds the second image shows. A click moves on to the third without leaving
		// the splash. Another 2.1 seconds then loads the CE menu, because isCE was set before the
		// splash ran.
		Host.RunSeconds(2.1f);
		Assert.Same(images[1], grid.GetTexture("_MainTex"));
		Game.click(Scenes.objects["Splash"]);
		Assert.Same(images[2], grid.GetTexture("_MainTex"));
		Assert.Equal("splash", Application.loadedLevelName);

		Host.RunSeconds(2.1f);
		Assert.Contains("mainMenuCE", Host.levelsLoaded);
	}

	[Fact]
	public void splashWithNoImagesGoesStraightOnToTheMainMenu()
	{
		Game.boot();
		// With an empty image list, the splash goes on to the main menu by itself.
		Scenes.objects["Splash"].GetComponent<OBLEVIOSplash>().splashImages1 = new Texture2D[0];

		Game.runUntilLoaded("mainMenu");
	}
}

public class ProfileRuleTests
{
	[Fact]
	public void takenNameInAnyCaseAndEmptyNameAreRefused()
	{
		MenuTests.toMainMenu();
		MenuTests.createProfile("Sam", "OnBtnDifficultyHard");
		Assert.Equal("Sam - Hard", Game.text("ProfileNameText"));
		Game.clickButton("OnBtnProfiles");
		Game.clickButton("OnNewBtn");

		// Leading spaces are dropped and names are compared without regard to case, so "sAM"
		// clashes with "Sam" and creation is refused.
		GUI.typedText = "  sAM";
		Host.RunFrame();
		Assert.True(Scenes.objects["ErrorNameExists"].renderer.enabled);
		Assert.Equal("sAM", Scenes.objects["NameInput"].GetComponent<OBLEVIOInputText>().getText());
		Game.clickButton("OnBtnCreateProfile");
		Assert.False(Game.isOpen("DifficultyDialog"));

		// Three backspaces empty the name. The clash error hides, but an empty name is refused
		// too, leaving one profile.
		GUI.typedText = "\b\b\b";
		Host.RunFrame();
		Assert.False(Scenes.objects["ErrorNameExists"].renderer.enabled);
		Game.clickButton("OnBtnCreateProfile");
		Assert.False(Game.isOpen("DifficultyDialog"));
		Assert.Equal(1, Global.profileManager.getProfileCount());
	}

	[Fact]
	public void noProfileTurnsCancelOffAndASixteenthProfileIsRefused()
	{
		MenuTests.toMainMenu();
		// With no profile, Cancel leaves the name dialog open.
		Game.clickButton("OnBtnCancelProfile");
		Assert.True(Game.isOpen("NameInputDialog"));
		// Fifteen profiles made directly reach the cap: asking for a new one opens
		// MaxProfilesDialog, and its OK moves that dialog to y 50.
		for(int i = 0; i < 15; i++)
		{
			Global.profileManager.createNewProfile("player" + i, OBLEVIOProfileFieldDifficulty.easy);
		}

		Game.clickButton("OnBtnProfiles");
		Game.clickButton("OnNewBtn");

		Assert.True(Game.isOpen("MaxProfilesDialog"));
		Game.clickButton("OnBtnOkMaxProfiles");
		Assert.Equal(50f, Scenes.objects["MaxProfilesDialog"].transform.position.y);
	}

	[Fact]
	public void selectAnotherProfileThenDeleteOneButNeverTheActive()
	{
		string saves = MenuTests.toMainMenu();
		MenuTests.createProfile("Ann", "OnBtnDifficultyEasy");
		MenuTests.createProfile("Bob", "OnBtnDifficultyHard");
		MenuTests.createProfile("Cid", "OnBtnDifficultyEasy");
		Assert.Equal("Cid - Easy", Game.text("ProfileNameText"));
		Game.clickButton("OnBtnProfiles");
		OBLEVIOSliderBoxElement[] rows = Scenes.objects["ProfilesDialog"].transform.GetComponentsInChildren<OBLEVIOSliderBoxElement>();
		// Rows list the profiles in creation order.
		Assert.Equal(new string[] { "Ann", "Bob", "Cid" }, System.Array.ConvertAll(rows, delegate(OBLEVIOSliderBoxElement row) { return row.textObjs[0].getText(); }));

		Game.click(rows[1].gameObject);
		Game.clickButton("OnSelectBtn");
		Assert.Equal("Bob - Hard", Game.text("ProfileNameText"));
		Assert.Equal("Bob", File.ReadAllLines(Path.Combine(saves, "activeProfile.txt"))[0]);

		Game.clickButton("OnBtnProfiles");
		// Bob, now active, cannot be deleted.
		Game.clickButton("OnDeleteBtn");
		Assert.True(Game.isOpen("DeleteErrorDialog"));
		Game.clickButton("OnErrorNoDeleteOkBtn");

		rows = Scenes.objects["ProfilesDialog"].transform.GetComponentsInChildren<OBLEVIOSliderBoxElement>();
		Game.click(rows[0].gameObject);
		Game.clickButton("OnDeleteBtn");
		Assert.True(Game.isOpen("DeleteDialog"));
		Assert.Equal("Ann", Game.text("DeleteNameText"));
		// Deleting Ann shifts the files down: Bob becomes profile0 and Cid profile1, and the third
		// primary and backup files are removed. Bob stays active.
		Game.clickButton("OnDeleteYesBtn");

		Assert.Equal(2, Global.profileManager.getProfileCount());
		Assert.Equal("Bob", File.ReadAllLines(Path.Combine(saves, "profile0.txt"))[0]);
		Assert.Equal("Cid", File.ReadAllLines(Path.Combine(saves, "profile1.txt"))[0]);
		Assert.False(File.Exists(Path.Combine(saves, "profile2.txt")));
		Assert.False(File.Exists(Path.Combine(saves, "backup", "profilebackup2.txt")));
		Assert.Equal("Bob", Global.profileManager.getDataName(Global.profileManager.getActiveProfileIndex()));
	}
}
