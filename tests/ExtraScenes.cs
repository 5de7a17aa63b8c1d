/*
 * Builds the trophy room, extras hub, art gallery, strategy guide, beta promo and cheats scenes in
 * code and registers each builder with Host under a scene name. Five builders start from root,
 * which resets the shared button slot counter and calls Boot.camera before making the scene
 * object. Each builder then adds a controller, fills its fields and arrays by hand, and adds
 * buttons named after the functions they call on that object. The cheats builder resets the slot
 * counter itself and wires its own dialog and open button.
 */
using UnityEngine;

/// <summary>What the trophy room, the extras screens and the cheats console hold.</summary>
public static class ExtraScenes
{
	public static void register()
	{
		// These names are the ones the tests wait on with Game.runUntilLoaded, such as trophyRoom
		// and extrasSG.
		Host.RegisterScene("trophyRoom", trophyRoom);
		Host.RegisterScene("extrasMain", extras);
		Host.RegisterScene("extrasArt", art);
		Host.RegisterScene("extrasSG", strategyGuide);
		Host.RegisterScene("betaPromo", beta);
		Host.RegisterScene("cheats", cheats);
	}

	static GameObject root(string name)
	{
		// Each scene's buttons start again from slot 0; strategyGuide overrides this afterwards.
		Scenes.buttonSlot = 0;
		Boot.camera();
		return Scenes.obj(null, name, Vector3.zero);
	}

	static void buttons(GameObject callOn, params string[] functions)
	{
		// Each button is made without a parent and targets callOn; Game.clickButton finds it
		// through Scenes.objects under the same function name.
		foreach(string function in functions)
		{
			Scenes.button(null, function, callOn);
		}
	}

	/// <summary>One trophy for each index of the saved trophy arrays; trophy 9 counts mine progress.</summary>
	static void trophyRoom()
	{
		GameObject go = root("TrophyRoom");
		TrophyRoomCtrl room = Scenes.add<TrophyRoomCtrl>(go);
		room.trophies = new Trophy[18];
		for(int i = 0; i < 18; i++)
		{
			// Two rows of nine: x runs from -6 to 6 in steps of 1.5 and each row drops 2, so
			// trophy 10 (i % 9 = 1, i / 9 = 1) sits at (-4.5, -3).
			GameObject trophyObj = Scenes.clickable(go, "Trophy" + i, new Vector3(-6f + (i % 9) * 1.5f, -1f - (i / 9) * 2f, 0f));
			room.trophies[i] = Scenes.add<Trophy>(trophyObj);
			room.trophies[i].trophyRoomCtrl = room;
			Levels.fill(room.trophies[i], trophyObj, 2);
		}
		// Index 9 takes its count from the saved mineTrophyProgress field, which the trophy room
		// test sets to 99250.
		room.trophies[9].isProgressTrophy = true;
		room.trophies[9].progressSaveField = "mineTrophyProgress";
		room.trophies[9].hoverTextID = "trophyAchievedMine_Text";
		buttons(go, "OnBtnBack");
	}

	static void extras()
	{
		GameObject go = root("Extras");
		Scenes.add<ExtrasCtrl>(go);
		buttons(go, "OnBtnSG", "OnBtnChallenges", "OnBtnArt", "openMainMenu");
	}

	static void art()
	{
		GameObject go = root("ArtGallery");
		ArtGalleryCtrl gallery = Scenes.add<ArtGalleryCtrl>(go);
		// All three pages start at pageInactivePos, 50 units down; the tests expect the page being
		// shown to sit at pageActivePos.
		gallery.pageActivePos = new Vector3(0f, 0f, 1f);
		gallery.pageInactivePos = new Vector3(0f, -50f, 1f);
		gallery.artPages = new GameObject[] { Scenes.obj(go, "Page0", gallery.pageInactivePos), Scenes.obj(go, "Page1", gallery.pageInactivePos), Scenes.obj(go, "Page2", gallery.pageInactivePos) };
		Levels.fill(gallery, go, 1);
		buttons(go, "OnBtnNext", "OnBtnPrevious", "openExtrasMain");
	}

	/// <summary>Ten levels in two groups of five, a page and a button for each.</summary>
	static void strategyGuide()
	{
		GameObject go = root("StrategyGuide");
		Camera.main.orthographicSize = 10f;
		// This replaces the 0 that root just set, so this scene's buttons take slots from 30 on.
		Scenes.buttonSlot = 30;
		SGCtrl guide = Scenes.add<SGCtrl>(go);
		guide.btnGroups = new GameObject[] { Scenes.obj(go, "Group0", Vector3.zero), Scenes.obj(go, "Group1", Vector3.zero) };
		// The ranges match the i / 5 grouping below: buttons 0 to 4 (levels 1 to 5) go in Group0
		// and buttons 5 to 9 (levels 6 to 10) go in Group1.
		guide.groupRanges = new Vector2[] { new Vector2(1f, 5f), new Vector2(6f, 10f) };
		guide.levelPages = new SGPage[10];
		guide.levelBtns = new SGLevelBtn[10];
		for(int i = 0; i < 10; i++)
		{
			GameObject pageObj = Scenes.obj(go, "SGPage" + i, Vector3.zero);
			guide.levelPages[i] = Scenes.add<SGPage>(pageObj);
			guide.levelPages[i].levelNumber = i + 1;
			guide.levelPages[i].levelText = Scenes.text(pageObj, "SGPageText" + i);
			// Boot.set gets each list's name and a single text named from it, for example
			// singleLineTitles3 on page 3.
			foreach(string list in new string[] { "singleLineTitles", "singleLineTexts", "doubleLineTitles", "doubleLineTexts" })
			{
				Boot.set(guide.levelPages[i], list, new OBLEVIOText[] { Scenes.text(pageObj, list + i) });
			}
			// Within a group the buttons step down from y 4 by 1.5 (4, 2.5, 1, -0.5, -2), and
			// level 6 starts again at 4 in Group1.
			GameObject btnObj = Scenes.clickable(guide.btnGroups[i / 5], "SGLevelBtn" + i, new Vector3(0f, 4f - (i % 5) * 1.5f, -0.1f));
			Scenes.add<AudioSource>(btnObj);
			Scenes.add<OBLEVIOAudioTransmitter>(btnObj);
			guide.levelBtns[i] = Scenes.add<SGLevelBtn>(btnObj);
			guide.levelBtns[i].sgCtrl = guide;
			guide.levelBtns[i].levelNumber = i + 1;
			guide.levelBtns[i].textColor_i = new Color(0.5f, 0.5f, 0.5f, 1f);
			Levels.fill(guide.levelBtns[i], btnObj, 2);
		}
		// The handle starts at x 9, midway between minX 8 and maxX 10, and has the guide object as
		// its update target.
		GameObject slider = Scenes.clickable(go, "SGSlider", new Vector3(9f, 0f, -0.1f));
		guide.pageSlider = Scenes.add<OBLEVIOSlider>(slider);
		guide.pageSlider.sliderRail = go.transform;
		guide.pageSlider.minX = 8f;
		guide.pageSlider.maxX = 10f;
		guide.pageSlider.updateCallOnObj = go;
		Levels.fill(guide, go, 1);
		buttons(go, "OnBtnBack", "OnArrowDown", "OnArrowUp");
	}

	static void beta()
	{
		GameObject go = root("BetaPromo");
		Scenes.add<BetaFunctions>(go).musicClip = Boot.promoMusic;
		buttons(go, "OnBtnQuit", "OnBtnMainMenu");
	}

	static void cheats()
	{
		// This builder uses no root, so it resets the slot counter itself, skips Boot.camera and
		// places the object at z -9.
		Scenes.buttonSlot = 0;
		GameObject go = Scenes.obj(null, "Cheats", new Vector3(0f, 0f, -9f));
		Cheats console = Scenes.add<Cheats>(go);
		// The cheat tests expect the dialog back at y 24.2551 (z -9, from the parent) after a
		// level is completed from the console.
		console.dialog = Scenes.obj(go, "CheatsDialog", new Vector3(0f, 24.2551f, 0f));
		console.levelProgressText = Scenes.text(console.dialog, "CheatsProgressText");
		// The open button is wired by hand and parented to the root rather than the dialog, so it
		// stays at (6, -4.5) wherever the dialog moves; the other console buttons go on the
		// dialog.
		GameObject open = Scenes.clickable(go, "OnOpen", new Vector3(6f, -4.5f, 0f));
		Scenes.add<OBLEVIOButton>(open).buttonFunction = "OnOpen";
		open.GetComponent<OBLEVIOButton>().callFunctionOn = go;
		foreach(string function in new string[] { "OnClose", "OnLevelProgressUp", "OnLevelProgressDown", "OnCompleteLevel", "OnMaxMoney", "OnMaxSupplies",
			"OnMaxSeeds", "OnFindAllMapPieces", "OnSolveAllMaps", "OnBtnPlayCutscene4" })
		{
			Scenes.button(console.dialog, function, go);
		}
	}
}
