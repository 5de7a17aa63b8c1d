/*
 * Drives one challenge level button. ChallengesCtrl calls initialize to fix whether the button is
 * unlocked and which medals and border it shows. The input callbacks then swap the button texture,
 * play sounds and move the shared levelLockHover marker. Locked buttons still react to hover but
 * ignore press and release. A release over an unlocked button asks challengesCtrl to open
 * levelToLoad.
 */
using UnityEngine;

public class LevelBtnChallenge : MonoBehaviour
{
	public ChallengesCtrl challengesCtrl;
	public string levelToLoad;
	
	public Renderer mainBg;
	public OBLEVIOText text;
	public Renderer btnImage;
	
	public Renderer medalGold;
	public Renderer medalSilver;
	public Renderer medalBronze;
	public Renderer borderGold;
	public Renderer borderSilver;
	public Renderer borderBronze;
	public Renderer borderRed;
	
	private bool isActive;
	
	public Texture image;
	public Texture image_d;
	public Texture image_h;
	
	private OBLEVIOAudioTransmitter audioEffect;
	public AudioClip sfx_d;
	public AudioClip sfx_h;
	
	private void Start()
	{
		// The hover and press handlers call PlayClip on this without a null check, so the
		// component is expected on the same GameObject.
		audioEffect = (OBLEVIOAudioTransmitter)GetComponent(typeof(OBLEVIOAudioTransmitter));
	}
	
	public void initialize(bool activeState, int timeData)
	{
		isActive = activeState;
	
		// A locked button is drawn at half alpha on its background, its red border and its text.
		if (isActive == false)
		{
			mainBg.material.SetColor("_Color", new Color(1f, 1f, 1f, 0.5f));
			borderRed.material.SetColor("_Color", new Color(1f, 1f, 1f, 0.5f));
			
			Color cText = text.getTextColor();
			cText.a = 0.5f;
			text.setTextColor(cText);
		}
		else
		{
			// Medals stack: gold enables all three medals, silver enables silver and bronze, and
			// bronze enables only bronze, and each of these hides the red border. Any other value
			// leaves the red border and the medal renderers as they are.
			switch(timeData)
			{
				case (int)timeMedalType.gold:
					medalGold.enabled = true;
					medalSilver.enabled = true;
					medalBronze.enabled = true;
					borderGold.enabled = true;
					borderRed.enabled = false;
					break;
				case (int)timeMedalType.silver:
					medalSilver.enabled = true;
					medalBronze.enabled = true;
					borderSilver.enabled = true;
					borderRed.enabled = false;
					break;
				case (int)timeMedalType.bronze:
					medalBronze.enabled = true;
					borderBronze.enabled = true;
					borderRed.enabled = false;
					break;
			}
		}
	}
	
	private void OnInputHoverReceived(bool isOver)
	{
		if (isOver)
		{	
			// Only a locked button brings levelLockHover up to y -7.05; leaving any button sends
			// it back to y -15.
			if (isActive == false)
			{
				challengesCtrl.levelLockHover.transform.position = new Vector3(0f, -7.05f, challengesCtrl.levelLockHover.transform.position.z);
			}
			
			btnImage.material.SetTexture("_MainTex", image_h);
			
			audioEffect.PlayClip(sfx_h, false);
		}
		else
		{
			challengesCtrl.levelLockHover.transform.position = new Vector3(0f, -15f, challengesCtrl.levelLockHover.transform.position.z);
			
			btnImage.material.SetTexture("_MainTex", image);
		}
	}
	
	private void OnInputDownReceived(bool didHit)
	{
		// Locked buttons ignore presses, so they never show the pressed texture or play the press
		// sound.
		if (isActive == false)
		{
			return;
		}
	
		if (didHit)
		{
			audioEffect.PlayClip(sfx_d, false);
			
			btnImage.material.SetTexture("_MainTex", image_d);
		}
		else
		{
			btnImage.material.SetTexture("_MainTex", image);
		}
	}

	private void OnInputUpReceived(bool didHit)
	{
		if (isActive == false)
		{
			return;
		}
	
		if (didHit)
		{
			challengesCtrl.OnBtnLevel(levelToLoad);
		}
			
		// The texture is reset on every release, whether the release hit the button or not.
		btnImage.material.SetTexture("_MainTex", image);
	}
}
