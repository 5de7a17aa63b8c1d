/*
 * Builds the object trees for the level map, the two map puzzles and the challenges screen, so
 * that tests can load them by name through Host. register ties each scene name to a builder. Each
 * builder resets Scenes.buttonSlot, makes a root object and adds the controller, then wires
 * buttons, dialogs and tutorials, and runs Levels.fill on the controller last. levelMap also keeps
 * the controller and its button arrays in static fields, which MapTests reads after each load;
 * every build of the level map replaces them.
 */
using UnityEngine;

/// <summary>What the level map, the map puzzles and the challenges screen hold.</summary>
public static class MapScenes
{
	/// <summary>
	/// Replaced on every levelMap build; tests read it once the scene has loaded.
	/// </summary>
	public static LevelMapCtrl map;
	/// <summary>
	/// Index 0 to 39 hold levels 1 to 40; index 40 to 43 repeat levels 19 to 22 for the "clean"
	/// route.
	/// </summary>
	public static LevelMapLvlBtn[] levelBtns;
	public static LevelMapLvlBtn[] secretBtns;

	public static void register()
	{
		Host.RegisterScene("levelMap", levelMap);
		// Both puzzle scenes share one builder; only the puzzle index differs, 0 here and 3 for
		// the template scene.
		Host.RegisterScene("puzzleHotSprings", delegate() { puzzle(0); });
		Host.RegisterScene("puzzle_level_template", delegate() { puzzle(3); });
		Host.RegisterScene("extrasChallenges", challenges);
	}

	/// <summary>
	/// Gives a clickable object an OBLEVIOButton carrying the named function.
	/// </summary>
	static GameObject clickableButton(GameObject parent, string name, Vector3 localPosition, string function)
	{
		GameObject go = Scenes.clickable(parent, name, localPosition);
		OBLEVIOButton button = Scenes.add<OBLEVIOButton>(go);
		button.buttonFunction = function;
		return go;
	}

	/// <summary>A map button; its click area is a child that the map turns off while the level is locked.</summary>
	static LevelMapLvlBtn levelButton(GameObject parent, string name, int number, Vector3 localPosition)
	{
		GameObject go = Scenes.obj(parent, name, localPosition);
		LevelMapLvlBtn btn = Scenes.add<LevelMapLvlBtn>(go);
		// Reads MapScenes.map, so levelMap must assign the controller before it creates any
		// button.
		btn.levelMapCtrl = map;
		btn.levelNumber = number;
		// callFunctionOn points the click area at the parent object, the one holding the
		// LevelMapLvlBtn, not at the input child itself.
		GameObject input = clickableButton(go, name + "Input", Vector3.zero, "OnLevelBtn");
		input.GetComponent<OBLEVIOButton>().callFunctionOn = go;
		btn.inputCollider = input.GetComponent<Collider>();
		Levels.fill(btn, go, 2);
		// Gives the sprite five textures; MapTests reads frames 0 to 4 back through getFrame.
		Boot.set(btn.btnSprite, "animImages", Scenes.textures(5));
		return btn;
	}

	/// <summary>
	/// Levels 1 to 40 in rows of ten, levels 19 to 22 a second time for the "clean" lake route,
	/// the four secret levels, and the maps dialog. Level 5 holds map 0.
	/// </summary>
	static void levelMap()
	{
		Scenes.buttonSlot = 0;
		Boot.camera().GetComponent<Camera>().orthographicSize = 10f;
		GameObject root = Scenes.obj(null, "LevelMap", Vector3.zero);
		map = Scenes.add<LevelMapCtrl>(root);
		FunctionsLevelMap functions = Scenes.add<FunctionsLevelMap>(root);
		Boot.set(functions, "levelMapCtrl", map);
		levelBtns = new LevelMapLvlBtn[44];
		for(int i = 0; i < 44; i++)
		{
			// Index 0 to 39 become levels 1 to 40, and index 40 to 43 become levels 19 to 22
			// through i - 21: index 43 gives level 22.
			int number = i < 40 ? i + 1 : i - 21;
			// Ten per row, 2.5 apart, each row 3 lower: index 43 sits at (-3.5, -6).
			levelBtns[i] = levelButton(root, "LevelBtn" + i, number, new Vector3(-11f + (i % 10) * 2.5f, 6f - (i / 10) * 3f, 0f));
			levelBtns[i].levelName = "level" + number.ToString("00");
			// Levels 19 to 22 get "drain" among the first forty buttons and "clean" in the repeat;
			// every other level gets "none".
			levelBtns[i].lakeDecision = number >= 19 && number <= 22 ? (i < 40 ? "drain" : "clean") : "none";
		}
		// Index 4 is level 5.
		levelBtns[4].hasMap = true;
		secretBtns = new LevelMapLvlBtn[4];
		for(int i = 0; i < 4; i++)
		{
			// Secret buttons are numbered 0 to 3 and sit in one row at y -9.
			secretBtns[i] = levelButton(root, "SecretBtn" + i, i, new Vector3(-11f + i * 2.5f, -9f, 0f));
			secretBtns[i].levelName = "secret" + i;
		}
		Boot.set(map, "levelBtns", levelBtns);
		Boot.set(map, "secretLvlBtns", secretBtns);

		// Scaled to 30 by 22 and set to drag, this is the surface the map is dragged on; the
		// scroll controller keeps the map between (-10, -5) and (10, 5), and the drag test reaches
		// the y limit of -5.
		GameObject scroll = Scenes.clickable(null, "ScrollInput", new Vector3(0f, 0f, 10f));
		scroll.transform.localScale = new Vector3(30f, 22f, 1f);
		scroll.GetComponent<OBLEVIOInputReceiver>().useDrag = true;
		LevelMapScrollCtrl scrollCtrl = Scenes.add<LevelMapScrollCtrl>(scroll);
		Boot.set(scrollCtrl, "levelMapCtrl", map);
		Boot.set(scrollCtrl, "scrollDistanceMin", new Vector3(-10f, -5f, 0f));
		Boot.set(scrollCtrl, "scrollDistanceMax", new Vector3(10f, 5f, 0f));
		Boot.set(map, "cameraCtrl", scrollCtrl);
		map.scrollInput = scroll.GetComponent<OBLEVIOInputReceiver>();
		map.playBtnInput = Scenes.button(null, "OnBtnPlay", root).GetComponent<OBLEVIOInputReceiver>();
		map.mapsBtnInput = Scenes.button(null, "OnBtnMaps", root).GetComponent<OBLEVIOInputReceiver>();
		Scenes.button(null, "OnBtnMenu", root);
		map.profileNameText = Scenes.text(null, "MapProfileText");
		map.progressText = Scenes.text(null, "ProgressText");

		GameObject dialog = Scenes.dialog("MapsDialog", -2f);
		functions.mapsDialog = Scenes.add<MapsDialog>(dialog);
		Scenes.button(dialog, "OnBtnClose", dialog);
		// Creates Map1Holder to Map4Holder, each with an OnSolveMapNBtn button that is set as
		// mapNBtn on the dialog; the maps test looks up Map2Holder by this name.
		for(int i = 1; i <= 4; i++)
		{
			GameObject holder = Scenes.obj(dialog, "Map" + i + "Holder", Vector3.zero);
			Boot.set(functions.mapsDialog, "map" + i + "Btn", Scenes.button(holder, "OnSolveMap" + i + "Btn", dialog));
		}
		Levels.fill(functions.mapsDialog, dialog, 2);
		map.initialTutManager = Tutorials.make("InitialTut", TutorialStart.onCall, TutorialAdvance.click);
		map.initialTutManager.onEndCustomFunction = "OnTutorialEnd";
		Scenes.add<tutInitialCustomFunctions>(map.initialTutManager.gameObject);
		// Made with two click advances, and its panels[1] is used below, so this tutorial needs at
		// least two panels.
		map.endTutManager = Tutorials.make("EndTut", TutorialStart.onCall, TutorialAdvance.click, TutorialAdvance.click);
		Scenes.add<tutEndCustomFunctions>(map.endTutManager.panels[1].gameObject).tutorialManager = map.endTutManager;
		map.endTutManager.panels[1].customStartFunction = "OnPanel2Active";
		map.mapsTutManager = Tutorials.make("MapsTut", TutorialStart.onCall, TutorialAdvance.customFunction, TutorialAdvance.click);
		TutorialPanel mapsPanel = map.mapsTutManager.panels[0];
		tutMapsCustomFunctions maps = Scenes.add<tutMapsCustomFunctions>(mapsPanel.gameObject);
		maps.tutorialManager = map.mapsTutManager;
		maps.mapsDialog = functions.mapsDialog;
		// While this panel shows, only the maps button stays clickable; checkMapsOpen decides when
		// the panel advances, as the maps tutorial test shows.
		mapsPanel.clickEnableObjs = new GameObject[] { map.mapsBtnInput.gameObject };
		mapsPanel.customStartFunction = "setInputPosClose";
		mapsPanel.customCheckFunction = "checkMapsOpen";
		mapsPanel.customEndFunction = "setInputPosFar";
		map.secretLvl1TutManager = Tutorials.make("Secret1Tut", TutorialStart.onCall, TutorialAdvance.click);
		map.secretLvl2TutManager = Tutorials.make("Secret2Tut", TutorialStart.onCall, TutorialAdvance.click);
		// Fills the controller only after every button, dialog and tutorial above exists.
		Levels.fill(map, root, 1);
		map.ambientSFX.setClip(new AudioClip("ambient"), true);
	}

	/// <summary>Two pieces that belong side by side, 2 apart, lying 8 apart.</summary>
	static void puzzle(int index)
	{
		Scenes.buttonSlot = 0;
		Boot.camera().GetComponent<Camera>().orthographicSize = 10f;
		GameObject root = Scenes.obj(null, "Puzzle", Vector3.zero);
		Scenes.add<AudioSource>(root);
		PuzzleManager manager = Scenes.add<PuzzleManager>(root);
		Scenes.add<OBLEVIOAudioTransmitter>(root);
		// 0 is the hot springs map and 3 is the fourth map, opened in the template scene.
		manager.puzzleIndex = index;
		manager.connectDistance = 0.5f;
		manager.fieldMin = new Vector2(-12f, -9f);
		manager.fieldMax = new Vector2(12f, 9f);
		manager.puzzlePieces = new PuzzlePiece[2];
		for(int i = 0; i < 2; i++)
		{
			// Pieces start at x -4 and 4. Their completePos values put piece 1 two units right of
			// piece 0, so a drag must bring them to that offset within connectDistance 0.5.
			GameObject go = Scenes.clickable(null, "Piece" + i, new Vector3(-4f + 8f * i, 0f, 0f));
			manager.puzzlePieces[i] = Scenes.add<PuzzlePiece>(go);
			manager.puzzlePieces[i].completePos = new Vector3(2f * i, 0f, 0f);
		}
		// Each piece lists the other, so either one can be dropped onto its partner.
		manager.puzzlePieces[0].connectToPieces = new PuzzlePiece[] { manager.puzzlePieces[1] };
		manager.puzzlePieces[1].connectToPieces = new PuzzlePiece[] { manager.puzzlePieces[0] };
		GameObject speech = Scenes.clickable(null, "DoneSpeech", new Vector3(0f, 30f, -1f));
		// Clicks on the speech go to root, which holds the PuzzleManager.
		speech.GetComponent<OBLEVIOInputReceiver>().callOnObj = root;
		manager.doneSpeech = Scenes.add<TutorialSpeech>(speech);
		manager.doneDialog = Scenes.dialog("PuzzleDoneDialog", -2f);
		Scenes.button(manager.doneDialog, "OnBtnOk", root);
		Scenes.button(null, "OnBtnExit", root);
		manager.completeGlow = Scenes.add<PuzzleGlow>(Scenes.obj(root, "Glow", Vector3.zero));
		Scenes.add<MeshRenderer>(manager.completeGlow.gameObject);
		Levels.fill(manager.doneSpeech, speech, 1);
		Levels.fill(manager, root, 1);
	}

	static void challenges()
	{
		Scenes.buttonSlot = 0;
		Boot.camera();
		GameObject root = Scenes.obj(null, "Challenges", Vector3.zero);
		ChallengesCtrl ctrl = Scenes.add<ChallengesCtrl>(root);
		ctrl.levelBtns = new LevelBtnChallenge[10];
		for(int i = 0; i < 10; i++)
		{
			// Two rows of five, 2.5 apart: index 7 sits at (0, -3.5).
			GameObject go = Scenes.clickable(null, "Challenge" + i, new Vector3(-5f + (i % 5) * 2.5f, -1f - (i / 5) * 2.5f, 0f));
			Scenes.add<AudioSource>(go);
			Scenes.add<OBLEVIOAudioTransmitter>(go);
			ctrl.levelBtns[i] = Scenes.add<LevelBtnChallenge>(go);
			ctrl.levelBtns[i].challengesCtrl = ctrl;
			// Gives bonus01 to bonus10.
			ctrl.levelBtns[i].levelToLoad = "bonus" + (i + 1).ToString("00");
			Levels.fill(ctrl.levelBtns[i], go, 2);
			// The six medal and border renderers start off; borderRed is not among them.
			foreach(Renderer medal in new Renderer[] { ctrl.levelBtns[i].medalGold, ctrl.levelBtns[i].medalSilver, ctrl.levelBtns[i].medalBronze, ctrl.levelBtns[i].borderGold, ctrl.levelBtns[i].borderSilver, ctrl.levelBtns[i].borderBronze })
			{
				medal.enabled = false;
			}
		}
		Scenes.button(null, "openExtrasMain", root);
		Levels.fill(ctrl, root, 1);
	}
}
