using UnityEngine;

/// <summary>A tutorial as scenes hold it: a full-screen input blocker with panels in turn.</summary>
public static class Tutorials
{
	public static TutorialManager make(string name, TutorialStart start, params TutorialAdvance[] advances)
	{
		GameObject go = Scenes.clickable(null, name, new Vector3(0f, 0f, -8f));
		go.transform.localScale = new Vector3(40f, 30f, 1f);
		TutorialManager manager = Scenes.add<TutorialManager>(go);
		manager.startType = start;
		manager.panels = new TutorialPanel[advances.Length];
		for(int i = 0; i < advances.Length; i++)
		{
			GameObject panelObj = Scenes.obj(null, name + "Panel" + i, new Vector3(0f, 40f, -9f));
			TutorialPanel panel = Scenes.add<TutorialPanel>(panelObj);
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
}
