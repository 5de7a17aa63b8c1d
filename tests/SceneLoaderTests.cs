/*
 * Tests the messages the scene loader sends around a load, and the input state at each message. A
 * recorder component on objects in the old and new scenes adds one entry per message to a shared
 * static list, and the tests compare that list with expected sequences. One test follows a full
 * load with a loading bar and click-to-continue. The other shows that an additive load keeps the
 * current scene and sends no scene messages.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>A scene object that notes the loader's messages and whether input was on.</summary>
public class SceneMessageRecorder : MonoBehaviour
{
	public static List<string> heard = new List<string>();

	void note(string message)
	{
		// Each entry is the object name, the message word and the input state, e.g. "old begin
		// input off". Every recorder writes to the one static list.
		heard.Add(name + " " + message + (Boot.inputManager.getInputActiveState() ? " input on" : " input off"));
	}

	void OnNewSceneBeginLoad() { note("begin"); }
	void OnNewSceneLoaded() { note("loaded"); }
	void OnLoadedSceneStart() { note("start"); }
}

public class SceneLoaderTests
{
	[Fact]
	public void loadWithBarAndClickToContinueSendsMessagesAroundTheLoad()
	{
		Game.boot();
		Game.runUntilLoaded("splash");
		Boot.add<SceneMessageRecorder>(new GameObject("old"));
		Host.RegisterScene("probe", delegate() { Boot.add<SceneMessageRecorder>(new GameObject("new")); Boot.camera(); });
		// Cleared just before the load so that only this load's messages are compared.
		SceneMessageRecorder.heard.Clear();

		Global.sceneLoader.loadScene("probe", new string[] { "levelUI" }, true, true, true);
		Assert.Equal(new string[] { "old begin input off" }, SceneMessageRecorder.heard.ToArray());
		Host.RunFrames(3);

		// Index 0 is the boot's splash load, so GetRange(1, 2) holds the probe load and the
		// levelUI load that follows it.
		Assert.Equal(new string[] { "probe", "+levelUI" }, Host.levelsLoaded.GetRange(1, 2).ToArray());
		Assert.Equal(new string[] { "old begin input off", "new loaded input on" }, SceneMessageRecorder.heard.ToArray());
		// While the loader waits for the click, the continue text shows and the bar's y scale is
		// 1.
		Assert.True(Global.sceneLoader.CCText.renderer.enabled);
		Assert.Equal(1f, Global.sceneLoader.loadBar.transform.localScale.y);

		Game.click(Global.sceneLoader.inputCollider.gameObject);
		Assert.Equal("new start input on", SceneMessageRecorder.heard[2]);
		Assert.False(Global.sceneLoader.CCText.renderer.enabled);
		Assert.Equal(100f, Global.sceneLoader.transform.position.y);
	}

	[Fact]
	public void additiveLoadKeepsTheSceneAndSendsNoSceneMessages()
	{
		Game.boot();
		Game.runUntilLoaded("splash");
		Boot.add<SceneMessageRecorder>(new GameObject("old"));
		Host.RegisterScene("probe", delegate() { Boot.add<SceneMessageRecorder>(new GameObject("new")); });
		SceneMessageRecorder.heard.Clear();

		Global.sceneLoader.loadSceneAdditive("probe", false, false, false);
		// Input is off from the call, yet after the frames it is on again although no recorder
		// heard anything.
		Assert.False(Boot.inputManager.getInputActiveState());
		Host.RunFrames(3);

		Assert.Empty(SceneMessageRecorder.heard);
		Assert.True(Boot.inputManager.getInputActiveState());
		Assert.Equal("splash", Application.loadedLevelName);
		Assert.NotNull(Object.FindObjectOfType(typeof(OBLEVIOSplash)));
	}
}
