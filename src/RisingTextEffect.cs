/*
 * Shows an icon and a text label while a legacy Animation plays, and can fade both in and out.
 * Play resets the fade timer, shows the renderers and starts the animation and sound. Update
 * drives the shared alpha. Once neither the animation nor the sound is playing, Update either
 * destroys the object (if Play set waitingToDestroy) or hides the renderers.
 */
using UnityEngine;
using System;


public class RisingTextEffect : MonoBehaviour 
{
	[SerializeField]
	private OBLEVIOAudioTransmitter audioSFX;

	[SerializeField]
	private GameObject iconSprite;
	
	[SerializeField]
	private OBLEVIOText risingText;

	[SerializeField]
	private Animation unityAnim;
	
	[SerializeField]
	private bool destroyOnDone   = true;

	[SerializeField]
	private bool useFade         = true;

	[SerializeField]
	private float fadeOutTime       = 0.8f;

	[SerializeField]
	private float startFadeOutTime  = 0.5f;

	[SerializeField]
	private float fadeInTime        = 0.2f;

	private bool isPlaying = false;

	private bool waitingToDestroy = false;

	/// <summary>
	/// Working copies of the colours. Start replaces these white defaults with the real colours,
	/// and the fade changes only their alpha before writing them back.
	/// </summary>
	private Color textColor = new Color(1f, 1f, 1f, 1f);
	private Color iconColor = new Color(1f, 1f, 1f, 1f);
	private float timeCounter = 0f;

	public Color goodTextColor;
	public Color badTextColor;

	private void Awake()
	{
		if(iconSprite != null)
		{
			iconSprite.renderer.enabled = false;
		}

		if(risingText != null)
		{
			risingText.renderer.enabled = false;
		}
	}

	private void Start()
	{
		if(risingText != null)
		{
			textColor = risingText.getTextColor();
		}

		if(iconSprite != null)
		{
			iconColor = iconSprite.renderer.material.color;
		}

	}

	private void Update()
	{
		if(isPlaying && useFade)
		{
			timeCounter += Time.deltaTime;
			// Alpha rises from 0 to 1 over fadeInTime, and from startFadeOutTime the next branch
			// replaces it with a fall over fadeOutTime. With 0.2, 0.5 and 0.8: at 0.1s alpha is
			// 0.5, at 0.9s it is 1 - 0.4/0.8 = 0.5, and from 1.3s it stays at 0.
			iconColor.a = Mathf.Clamp01(timeCounter / fadeInTime);
			
			if(timeCounter >= startFadeOutTime)
			{
				iconColor.a = Mathf.Clamp01(1f - ((timeCounter - startFadeOutTime) / fadeOutTime));
			}
				
			textColor.a = iconColor.a;
			
			if(iconSprite != null)
			{
				iconSprite.renderer.material.color = iconColor;
			}
			
			if(risingText != null)
			{
				risingText.setTextColor(textColor);
			}
		}
		
		// This runs every frame, even before Play. The object is destroyed only after Play has set
		// waitingToDestroy and both the animation and any sound have ended.
		if(!unityAnim.isPlaying)
		{
			bool okToFinish = true;
			
			if(audioSFX != null && audioSFX.getIsPlaying())
			{
				okToFinish = false;
			}
			
			if(okToFinish)
			{
				if(waitingToDestroy)
				{
					Destroy(this.gameObject);
				}
				else
				{ 
					if(iconSprite != null)
					{
						iconSprite.renderer.enabled = false;
					}
		
					if(risingText != null)
					{
						risingText.renderer.enabled = false;
					}
				}
			}
		}
	}

	public void setText(String useText)
	{
		risingText.setText(useText);
	}

	public void setIcon(Texture useTexture)
	{
		iconSprite.renderer.material.SetTexture("_MainTex", useTexture);

	}

	public void setTextColorGood()
	{
		// Keeps the current alpha, so changing colour mid-fade leaves transparency unchanged.
		Color tempColor = new Color(goodTextColor.r, goodTextColor.g, goodTextColor.b, textColor.a);

		textColor = tempColor;
		risingText.setTextColor(textColor);
	}

	public void setTextColorBad()
	{
		Color tempColor = new Color(badTextColor.r, badTextColor.g, badTextColor.b, textColor.a);

		textColor = tempColor;
		risingText.setTextColor(textColor);
	}

	public void Play()
	{
		// Stop runs first, so waitingToDestroy reflects only this call's destroyOnDone.
		Stop();

		if(destroyOnDone)
		{
			waitingToDestroy = true;
		}

		timeCounter = 0f;
		isPlaying = true;

		if(iconSprite != null)
		{
			iconSprite.renderer.enabled = true;
		}
	
		if(risingText != null)
		{
			risingText.renderer.enabled = true;
		}

		unityAnim.Play();

		if(audioSFX != null)
		{
			audioSFX.Play();
		}
	}

	public void Stop()
	{
		unityAnim.Stop();
		waitingToDestroy = false;
		isPlaying = false;

		if(iconSprite != null)
		{
			iconSprite.renderer.enabled = false;
		}
	
		if(risingText != null)
		{
			risingText.renderer.enabled = false;
		}
	}

	public bool getIsPlaying()
	{
		return isPlaying;
	}

}
