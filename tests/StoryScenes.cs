using UnityEngine;

/// <summary>What the story cutscenes hold: the lake decision (004) and the ending (007).</summary>
public static class StoryScenes
{
	public static void register()
	{
		Host.RegisterScene("cutscene004SE", lakeDecision);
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
}
