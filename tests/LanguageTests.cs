/*
 * Checks how game text follows the chosen language. One test builds a panel of language buttons
 * beside a start text, clicks each button, matches the shown word and looks up every English ID in
 * that language. One boots with a language on the config and checks lookups, plain strings passing
 * through and the "???" fallback. One marks the platform as mobile and expects the text file to
 * follow the system language.
 */
using UnityEngine;
using Xunit;

public class LanguageTests
{
	static readonly string[] german = { "menuStart\tStarten", "EasyMode_Text\tLeicht", "HardMode_Text\tSchwer" };
	static readonly string[] buttons = { "OnBtnDutch", "OnBtnFrench", "OnBtnGerman", "OnBtnJapanese", "OnBtnItalian", "OnBtnPortuguese", "OnBtnSpanish", "OnBtnEnglish" };
	/// <summary>
	/// Paired with buttons by index, so clicking buttons[i] must show starts[i]; both arrays must
	/// keep the same order and length.
	/// </summary>
	static readonly string[] starts = { "Starten", "Commencer", "Starten", "スタート", "Inizia", "Iniciar", "Empezar", "Start" };

	[Fact]
	public void everyLanguageButtonLoadsItsShippedTextWithEveryEnglishIdAndRefreshesEveryText()
	{
		MenuTests.toMainMenu();
		OBLEVIOText start = null;
		Host.Build(delegate()
		{
			GameObject panel = Scenes.obj(null, "LanguagePanel", Vector3.zero);
			Scenes.add<ChangeTextLanguage>(panel);
			foreach(string button in buttons)
			{
				Scenes.button(panel, button, panel);
			}
			start = Boot.text(panel, "StartText", "getTextFromID->menuStart");
		});
		string[] english = System.IO.File.ReadAllLines(System.IO.Path.Combine(Game.dataPath, "gameTextEN.txt"));

		for(int i = 0; i < buttons.Length; i++)
		{
			Game.clickButton(buttons[i]);
			Assert.Equal(starts[i], start.textMesh.text);
			// Begins at index 2, passing over the English file's first two lines. A lookup of a
			// missing ID logs a "does not exist" line, which the final assertion forbids.
			for(int line = 2; line < english.Length; line++)
			{
				Global.gameText.getText("getTextFromID->" + english[line].Split('\t')[0]);
			}
		}
		Assert.DoesNotContain(Host.log, delegate(string line) { return line.Contains("does not exist"); });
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
