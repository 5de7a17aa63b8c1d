using UnityEngine;
using Xunit;

public class LanguageTests
{
	static readonly string[] german = { "menuStart\tStarten", "EasyMode_Text\tLeicht", "HardMode_Text\tSchwer" };

	[Fact]
	public void languageButtonReloadsTheTextAndRefreshesEveryText()
	{
		string data = Game.dataWithLanguage("DE", german);
		System.IO.File.WriteAllLines(System.IO.Path.Combine(data, "config.txt"), new string[] { "cheats off", "EN", string.Empty });
		MenuTests.toMainMenu(null, null, data);
		MenuTests.createProfile("Sam", "OnBtnDifficultyEasy");
		Assert.Equal("Sam - Easy", Game.text("ProfileNameText"));
		OBLEVIOText start = null;
		Host.Build(delegate()
		{
			GameObject panel = Scenes.obj(null, "LanguagePanel", Vector3.zero);
			Scenes.add<ChangeTextLanguage>(panel);
			Scenes.button(panel, "OnBtnGerman", panel);
			start = Boot.text(panel, "StartText", "getTextFromID->menuStart");
		});
		Assert.Equal("Start", start.textMesh.text);

		Game.clickButton("OnBtnGerman");

		Assert.Equal("Starten", start.textMesh.text);
		Assert.Equal("Starten", Global.gameText.getText("getTextFromID->menuStart"));
	}

	[Fact]
	public void configLineTwoPicksTheFileAndUnknownIdsShowQuestionMarks()
	{
		Game.boot(null, Game.dataWithLanguage("DE", german));

		Assert.Equal("DE", Global.gameLanguage);
		Assert.Equal("Schwer", Global.gameText.getText("getTextFromID->HardMode_Text"));
		Assert.Equal("plain words", Global.gameText.getText("plain words"));
		Assert.Equal("???", Global.gameText.getText("getTextFromID->Progress_Text"));
		Assert.Contains(Host.log, delegate(string line) { return line.Contains("\"Progress_Text\" does not exist"); });
	}

	[Fact]
	public void mobileTakesTheSystemLanguage()
	{
		Game.boot(null, Game.dataWithLanguage("FR", new string[] { "menuStart\tCommencer" }));
		Boot.mainCtrl.isMobilePlatform = true;
		Application.systemLanguage = SystemLanguage.French;
		OBLEVIOGameText text = null;
		Host.Build(delegate()
		{
			text = Boot.add<OBLEVIOGameText>(new GameObject("MobileText"));
			text.mainCtrl = Boot.mainCtrl;
		});

		Assert.Equal("/gameTextFR.txt", text.textFile);
		Assert.Equal("Commencer", text.getText("getTextFromID->menuStart"));
	}
}
