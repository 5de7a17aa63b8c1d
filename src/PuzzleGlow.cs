using UnityEngine;

public class PuzzleGlow : MonoBehaviour
{
	private bool isPaused;
	private float timeIncrement;
	private float curTime;
	private float fadeTime = 1.5f;
	private int alphaLevel;
	
	private int fadeDirection = 1;
	
	private bool isActive;
	
	//basically fade in and out glow
	private void OnNewSceneLoaded(){
		// Alpha moves one percent per step, so a full fade in or out takes fadeTime, 1.5 seconds
		// each way.
		timeIncrement = fadeTime / 100f;
	}
	
	private void OnScenePause(bool state){
		isPaused = state;
	}
	
	// Update is called once per frame
	private void Update ()
	{
		if (!isPaused && isActive){
			curTime += Time.deltaTime;
			if (curTime >= timeIncrement){
				curTime = 0.0f;
				alphaLevel += fadeDirection;
				renderer.material.SetColor("_TintColor", new Color(1.0f, 1.0f, 1.0f, (float) alphaLevel / 100));
				
				// After reaching full alpha it fades back down and switches itself off at zero, so
				// one activation gives one glow cycle.
				if (alphaLevel == 100){
					fadeDirection = -1;
				}
				
				if (alphaLevel == 0){
					setActive(false);
				}
			}
		}
	}
	
	//glow needs to be set active for it to fade in/out
	public void setActive(bool state){
		isActive = state;
	}
	
	//special function to set glow to be invisible at game start
	public void setAlphaZero(){
		// fadeDirection is not reset here, so a second activation starts fading down from zero.
		renderer.material.SetColor("_TintColor", new Color(1.0f, 1.0f, 1.0f, 0.0f));
		alphaLevel = 0;
	}
}
