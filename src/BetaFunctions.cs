/*
 * When a scene loads, it stops all music and starts musicClip through the music manager; the
 * button handlers quit the application or open the main menu.
 */
using UnityEngine;

public class BetaFunctions : MonoBehaviour 
{
    public AudioClip musicClip;
    
    private void OnNewSceneLoaded()
    {
		Global.musicManager.stopAllMusic(1f);
		Global.musicManager.playMusicClip(musicClip, true, 1f);
	}
	
	private void OnBtnQuit()
	{
	    Application.Quit();
    }
    
    private void OnBtnMainMenu()
    {
	    Global.mainCtrl.openMainMenu();
    }
}
