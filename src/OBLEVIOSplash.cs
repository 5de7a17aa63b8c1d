/*
 * Plays a timed sequence of splash image pairs when the OnLoadedSceneStart message arrives. Each
 * frame adds deltaTime and advances when the current timePerImage is reached; a hit release also
 * advances. After the last image, continueGame sends onEndFunction to endFunctionCallOnObj, or to
 * this object when none is set. splashImages2 and timePerImage are indexed like splashImages1 and
 * need at least as many entries.
 */
using UnityEngine;

public class OBLEVIOSplash : MonoBehaviour
{
	public GameObject grid1;
	public GameObject grid2;
	public Texture2D[] splashImages1;
	public Texture2D[] splashImages2;
	public float[] timePerImage;
	public string onEndFunction;
	public GameObject endFunctionCallOnObj;
	
	private bool isActive = false;
	private int activeSplashIndex;
	private float timeSinceLast;
	
	private void OnLoadedSceneStart()
	{
		if(splashImages1.Length>0)
		{
			isActive = true;
			setSplash(0);
		}
		else
		{
			// isActive is set so continueGame sends the end message at once.
			isActive = true;
			continueGame();
		}
	}
	
	private void Update()
	{
		if(isActive)
		{
			timeSinceLast = timeSinceLast + Time.deltaTime;
			if(timeSinceLast>=timePerImage[activeSplashIndex])
			{
				checkForNextStep();
			}
		}
	}
	
	private void checkForNextStep()
	{
		// Stops advancing at the last image of splashImages1.
		if(activeSplashIndex< splashImages1.Length-1)
		{
			setSplash(activeSplashIndex+1);
		}
		else
		{
			continueGame();
		}
	}
	
	private void setSplash(int splashIndex)
	{
		grid1.renderer.material.SetTexture("_MainTex",splashImages1[splashIndex]);
		grid2.renderer.material.SetTexture("_MainTex",splashImages2[splashIndex]);
		timeSinceLast = 0.0f;
		activeSplashIndex = splashIndex;
	}
	
	private void continueGame()
	{
		// The isActive check sends the end message once, even if the timer and a click both reach
		// this point.
		if(isActive)
		{
			isActive = false;
			if(endFunctionCallOnObj != null)
			{
				// RequireReceiver makes Unity report an error if no component handles
				// onEndFunction.
				endFunctionCallOnObj.SendMessage(onEndFunction,SendMessageOptions.RequireReceiver);	
			}
			else
			{
				SendMessage(onEndFunction,SendMessageOptions.RequireReceiver);
			}
		}
	}
	
	private void OnInputUpReceived(bool didHit)
	{
		if(didHit && isActive)
		{
			checkForNextStep();
		}
	}
	
	private void openMainMenu()
	{
		Global.mainCtrl.openMainMenu();
	}
}
