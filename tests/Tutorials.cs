/*
 * Builds scene objects for tutorials and cutscenes. A scaled clickable backdrop carries the
 * controller, and one object is created per panel and linked back to that controller. Tutorial
 * panels start at y 40 and use the origin as their active position, while cutscene panels sit at
 * either the cutscene's active or inactive position.
 */
using UnityEngine;

/// <summary>A tutorial as scenes hold it: a full-screen input blocker with panels in turn.</summary>
public static class Tutorials
{
	public static TutorialManager make(string name, TutorialStart start, params TutorialAdvance[] advances)
	{
		// The default depth of -8 places the blocker one unit off the panels' fixed z of -9.
		return make(name, -8f, start, advances);
	}

	/// <summary>The blocker's depth decides what stays clickable in front of it.</summary>
	public static TutorialManager make(string name, float depth, TutorialStart start, params TutorialAdvance[] advances)
	{
		GameObject go = Scenes.clickable(null, name, new Vector3(0f, 0f, depth));
		go.transform.localScale = new Vector3(40f, 30f, 1f);
		TutorialManager manager = Scenes.add<TutorialManager>(go);
		manager.startType = start;
		// Each advance gets one panel; with no advances the array is empty and the loop makes
		// nothing.
		manager.panels = new TutorialPanel[advances.Length];
		for(int i = 0; i < advances.Length; i++)
		{
			// Panels keep z -9 whatever depth was passed in, so the depth only moves the blocker.
			GameObject panelObj = Scenes.obj(null, name + "Panel" + i, new Vector3(0f, 40f, -9f));
			TutorialPanel panel = Scenes.add<TutorialPanel>(panelObj);
			// This back-reference is how each panel reaches its manager.
			panel.tutorialManager = manager;
			panel.advanceType = advances[i];
			panel.activePos = new Vector3(0f, 0f, -9f);
			panel.panelTime = 1f;
			Levels.fill(panel, panelObj, 2);
			panel.speechCtrl = Scenes.add<TutorialSpeech>(panelObj);
			Levels.fill(panel.speechCtrl, panelObj, 1);
			manager.panels[i] = panel;
		}
		return manager;
	}

	/// <summary>A cutscene whose panels advance on a click anywhere; the skip button sits in its own group.</summary>
	public static OBLEVIOCutscene cutscene(int panelCount, string loadOnEnd)
	{
		// Resets Scenes.buttonSlot to 0 before the skip button is made below.
		Scenes.buttonSlot = 0;
		Boot.camera();
		GameObject go = Scenes.clickable(null, "Cutscene", new Vector3(0f, 0f, 5f));
		go.transform.localScale = new Vector3(30f, 20f, 1f);
		OBLEVIOCutscene cutscene = Scenes.add<OBLEVIOCutscene>(go);
		cutscene.panelActivePos = new Vector3(0f, 0f, 1f);
		cutscene.panelInactivePos = new Vector3(0f, 50f, 1f);
		Boot.set(cutscene, "sceneToLoadOnEnd", loadOnEnd);
		GameObject skipGroup = Scenes.obj(null, "SkipGroup", new Vector3(0f, -20f, 0f));
		Boot.set(cutscene, "skipBtn", Scenes.button(skipGroup, "OnBtnSkip", go).GetComponent<OBLEVIOInputReceiver>());
		cutscene.storyPanels = new OBLEVIOCutscenePanel[panelCount];
		for(int i = 0; i < panelCount; i++)
		{
			// Only the first panel starts at panelActivePos (0, 0, 1); the rest wait 50 units up
			// at panelInactivePos.
			GameObject panelObj = Scenes.obj(null, "StoryPanel" + i, i == 0 ? cutscene.panelActivePos : cutscene.panelInactivePos);
			cutscene.storyPanels[i] = Scenes.add<OBLEVIOCutscenePanel>(panelObj);
			Boot.set(cutscene.storyPanels[i], "cutsceneCtrl", cutscene);
		}
		// Runs after the loop, once storyPanels has been filled.
		Levels.fill(cutscene, go, 1);
		return cutscene;
	}
}
