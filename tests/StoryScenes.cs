using UnityEngine;

/// <summary>What the story cutscenes hold: the intro (001), the lake decision (004), a timed middle part (005) and the ending (007).</summary>
public static class StoryScenes
{
	public static void register()
	{
		Host.RegisterScene("cutscene001", intro);
		Host.RegisterScene("cutscene004SE", lakeDecision);
		Host.RegisterScene("cutscene005", timedMiddle);
		Host.RegisterScene("cutscene007", ending);
	}

	/// <summary>An intro panel, the choice panel with its two buttons, and a closing panel.</summary>
	static void lakeDecision()
	{
		OBLEVIOCutscene cutscene = Tutorials.cutscene(3, "levelMap");
		foreach(OBLEVIOCutscenePanel panel in cutscene.storyPanels)
		{
			Scenes.add<customStory004>(panel.gameObject).cutsceneCtrl = cutscene;
			Levels.fill(panel.GetComponent<customStory004>(), panel.gameObject, 1);
		}
		cutscene.storyPanels[0].onActiveFunctions = new string[] { "enableSkip" };
		cutscene.storyPanels[1].onActiveFunctions = new string[] { "onChoicePanelActive" };
		Scenes.button(cutscene.storyPanels[1].gameObject, "OnBtnClean", cutscene.storyPanels[1].gameObject);
		Scenes.button(cutscene.storyPanels[1].gameObject, "OnBtnDrain", cutscene.storyPanels[1].gameObject);
	}

	/// <summary>Two panels on a timer; the second ends the cutscene itself.</summary>
	static void ending()
	{
		OBLEVIOCutscene cutscene = Tutorials.cutscene(2, "levelMap");
		Boot.set(cutscene, "useTimingAdvance", true);
		Boot.set(cutscene, "useClickAdvance", false);
		Boot.set(cutscene, "storyPanelTimes", new float[] { 2f, 2f });
		Scenes.add<customStory007>(cutscene.gameObject).cutsceneCtrl = cutscene;
		cutscene.storyPanels[1].onActiveFunctions = new string[] { "endCutscene" };
	}

	/// <summary>Ten panels; panel 1 fades into the jump to panel 8, and panel 8 into the jump to panel 9.</summary>
	static void intro()
	{
		OBLEVIOCutscene cutscene = Tutorials.cutscene(10, "levelMap");
		foreach(OBLEVIOCutscenePanel panel in cutscene.storyPanels)
		{
			Scenes.add<customStory001>(panel.gameObject).cutsceneCtrl = cutscene;
			Levels.fill(panel.GetComponent<customStory001>(), panel.gameObject, 1);
		}
		cutscene.storyPanels[1].onActiveFunctions = new string[] { "preSegmentDone" };
		cutscene.storyPanels[8].onActiveFunctions = new string[] { "nextSegementStarted" };
	}

	/// <summary>Panel 1 runs on time for a second; panel 2 takes clicks again only after its fade.</summary>
	static void timedMiddle()
	{
		OBLEVIOCutscene cutscene = Tutorials.cutscene(3, "levelMap");
		Boot.set(cutscene, "storyPanelTimes", new float[] { 1f, 1f, 1f });
		foreach(OBLEVIOCutscenePanel panel in cutscene.storyPanels)
		{
			Scenes.add<customStory005>(panel.gameObject).cutsceneCtrl = cutscene;
			Levels.fill(panel.GetComponent<customStory005>(), panel.gameObject, 1);
		}
		cutscene.storyPanels[1].onActiveFunctions = new string[] { "OnPanel07Active" };
		cutscene.storyPanels[2].onActiveFunctions = new string[] { "OnPanel08Active" };
	}
}
