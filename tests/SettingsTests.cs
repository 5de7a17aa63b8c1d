/*
 * Drives the options dialog, the settings file and the music manager through the running game. The
 * first test moves both volume sliders, toggles the cursor and fullscreen boxes, checks their
 * effects, closes the dialog to write settings.txt, and reboots from the same save folder to read
 * the settings back. The second shows windowed mode refused on a small desktop. The third test and
 * MusicRuleTests cover how music clips fade, loop, stop and restart.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class SettingsTests
{
	static AudioSource[] musicTracks()
	{
		return Global.musicManager.GetComponents<AudioSource>();
	}

	[Fact]
	public void optionsChangeVolumesCursorAndWindowAndAreSavedOnClose()
	{
		string saves = MenuTests.toMainMenu();
		MenuTests.createProfile("Sam", "OnBtnDifficultyEasy");
		Host.RunSeconds(1.2f);
		Game.clickButton("OnBtnOptions");
		GameObject musicSlider = Scenes.objects["Slider Music"];
		// Before any drag, the music knob sits at x 1.2, matching the 0.8 music volume that boot
		// writes by default.
		Assert.Equal(1.2f, musicSlider.transform.localPosition.x, 3);

		Game.drag(musicSlider, new Vector3(-1f, -1f, 0f));
		Game.drag(Scenes.objects["Slider SFX"], new Vector3(2f, -2f, 0f));
		Game.click(Scenes.objects["CursorBox"]);
		Game.click(Scenes.objects["FullscreenBox"]);

		Assert.Equal(0.25f, musicTracks()[0].volume, 3);
		Assert.Equal(1f, Scenes.objects["OnBtnPlay"].GetComponent<AudioSource>().volume, 3);
		Assert.Same(Boot.inputManager.hoverTex, Cursor.current);
		Assert.False(Screen.fullScreen);
		Assert.Equal(1024, Screen.width);
		Game.clickButton("OnCloseBtn");
		// The first two lines hold the music and SFX volumes as the sliders left them, followed by
		// the two box states.
		Assert.Equal(new string[] { "0.25", "1", "False", "True" }, File.ReadAllLines(Path.Combine(saves, "settings.txt")));

		// Booting again from the same folder shows the values come back from the file.
		Game.boot(saves);
		Assert.Equal(0.25f, Global.gameSettings.getMusicVolume());
		Assert.False(Screen.fullScreen);
		Assert.True(Global.gameSettings.getCustomCursor());
	}

	[Fact]
	public void windowedModeIsRefusedWhenNoWindowFitsTheDesktop()
	{
		// With the desktop height set to 560 before boot, clearing the fullscreen box opens
		// ScreenSizeError and leaves fullscreen on in the box, in the settings and on the screen.
		MenuTests.toMainMenu(null, delegate() { Screen.currentResolution.height = 560; });
		MenuTests.createProfile("Sam", "OnBtnDifficultyEasy");
		Game.clickButton("OnBtnOptions");

		Game.click(Scenes.objects["FullscreenBox"]);

		Assert.True(Game.isOpen("ScreenSizeError"));
		Assert.True(Scenes.objects["FullscreenBox"].GetComponent<OBLEVIOCheckbox>().getState());
		Assert.True(Global.gameSettings.getFullscreen());
		Assert.True(Screen.fullScreen);
		Game.clickButton("OnErrorScreenSizeOkBtn");
		// OK moves the error dialog to y 50, not back to the y 25 it was built at.
		Assert.Equal(50f, Scenes.objects["ScreenSizeError"].transform.position.y);
	}

	[Fact]
	public void menuMusicFadesInLoopsAndFadesOutWhenTheGameMovesOn()
	{
		MenuTests.toMainMenu();
		MenuTests.createProfile("Sam", "OnBtnDifficultyEasy");
		AudioSource track = musicTracks()[0];
		Assert.Same(Boot.mainMenuMusic, track.clip);
		Assert.True(track.volume < 0.8f);

		// After 61 seconds, the looping menu track plays at the full 0.8.
		Host.RunSeconds(61f);
		Assert.True(track.isPlaying);
		Assert.True(track.loop);
		Assert.Equal(0.8f, track.volume, 3);

		Game.clickButton("OnBtnPlay");
		// Half a second into the fade-out, the track still plays below 0.8. A second later it has
		// stopped, its clip is cleared and cutscene001 has been loaded.
		Host.RunSeconds(0.5f);
		Assert.True(track.isPlaying);
		Assert.True(track.volume < 0.8f);
		Host.RunSeconds(1f);
		Assert.False(track.isPlaying);
		Assert.Null(track.clip);
		Assert.Contains("cutscene001", Host.levelsLoaded);
	}
}

public class MusicRuleTests
{
	[Fact]
	public void clipThatDoesNotLoopStopsAndAFadingClipTurnsBackToAFadeIn()
	{
		Game.boot();
		OBLEVIOMusicManager music = Global.musicManager;
		AudioClip clip = Boot.mainMenuMusic;
		Assert.False(music.playMusicClip(new AudioClip("unknown"), false, 0f));

		Assert.True(music.playMusicClip(clip, false, 0f));
		Assert.Equal(0.8f, music.GetComponents<AudioSource>()[0].volume, 3);
		// Played without loop, the clip is no longer playing after 61 seconds.
		Host.RunSeconds(61f);
		Assert.False(music.getIsClipPlaying(clip));

		music.playMusicClip(clip, true, 0f);
		music.stopMusicClip(clip, 2f);
		Host.RunSeconds(1f);
		// One second into a two-second fade-out, a play call returns true and turns the clip back
		// into a one-second fade-in. A second call during that fade-in returns false.
		Assert.True(music.playMusicClip(clip, true, 1f));
		Assert.False(music.playMusicClip(clip, true, 1f));
		Host.RunSeconds(2f);
		Assert.True(music.getIsClipPlaying(clip));
		Assert.Equal(0.8f, music.GetComponents<AudioSource>()[0].volume, 3);

		music.stopMusicClip(clip, 2f);
		Host.RunSeconds(0.5f);
		// stopAllMusic with 0 during a fade-out lets the next play start the clip again, reaching
		// 0.8 a second later.
		music.stopAllMusic(0f);
		Assert.True(music.playMusicClip(clip, true, 0f));
		Host.RunSeconds(1f);
		Assert.True(music.getIsClipPlaying(clip));
		Assert.Equal(0.8f, music.GetComponents<AudioSource>()[0].volume, 3);
	}

	[Fact]
	public void transmitterThatWakesBeforeTheSettingsStillSetsItsLoop()
	{
		// With the host reset and gameSettings null, the transmitter wakes with no settings object
		// but still sets loop on its AudioSource.
		Host.Reset();
		Global.gameSettings = null;
		AudioSource track = null;
		Host.Build(delegate()
		{
			GameObject go = new GameObject("LoadScreenLoop");
			track = Boot.add<AudioSource>(go);
			OBLEVIOAudioTransmitter transmitter = Scenes.add<OBLEVIOAudioTransmitter>(go);
			Boot.set(transmitter, "isLoop", true);
		});

		Assert.True(track.loop);
	}
}
