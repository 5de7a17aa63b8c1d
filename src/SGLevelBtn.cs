/*
 * Represents one level entry in the strategy guide. SGCtrl calls initialize to fetch the audio
 * component, set the localized title and decide whether the level is locked, and it calls
 * setActiveLevel whenever the shown page changes. The active level ignores all input. A locked
 * level only moves SGCtrl's shared lock marker on hover and plays the hover sound. An available
 * level highlights its text and, on a release over it, asks SGCtrl to show its page.
 */
using UnityEngine;

public class SGLevelBtn : MonoBehaviour
{
	public SGCtrl sgCtrl;
	public OBLEVIOText btnText;
	
	private OBLEVIOAudioTransmitter audioEffect;
	public AudioClip sfx_d;
	public AudioClip sfx_h;
	
	public int levelNumber;
	
	public Color textColor;
	public Color textColor_h;
	public Color textColor_i;
	
	private bool isActiveLevel;
	private bool isAvailable = true;
	
	public void initialize()
	{
		audioEffect = (OBLEVIOAudioTransmitter)GetComponent(typeof(OBLEVIOAudioTransmitter));
		
		setText();
		
		// Levels up to one past levelProgress stay available; with levelProgress 4, levels 1 to 5
		// are open and level 6 is locked.
		if (levelNumber > (sgCtrl.levelProgress+1))
		{
			isAvailable = false;
			
			btnText.setTextColor(textColor_i);
		}
	}
	
	public void setText()
	{
		string levelText = string.Empty;
		
		// Level 1 uses the Level1_Title text with <COUNT_1> and every later level uses
		// Level2_Title with <COUNT_2>; the placeholder is replaced by the level number.
		if (levelNumber > 1)
		{
			levelText = Global.gameText.getText("getTextFromID->Level2_Title").Replace("<COUNT_2>", levelNumber.ToString());
		}
		else
		{
			levelText = Global.gameText.getText("getTextFromID->Level1_Title").Replace("<COUNT_1>", levelNumber.ToString());
		}
		
		btnText.setText(levelText);
	}
	
	private void OnInputHoverReceived(bool isOver)
	{	
		if (isActiveLevel == true)
		{
			return;
		}
	
		if (isOver)
		{
			if (isAvailable == false)
			{
				// Puts the marker beside this button, 1.51 left of SGCtrl's x and at this button's
				// height.
				sgCtrl.levelLockHover.transform.position = new Vector3(sgCtrl.transform.position.x-1.51f, this.transform.position.y, sgCtrl.levelLockHover.transform.position.z);
			}
			else
			{
				btnText.setTextColor(textColor_h);
			}
		}
		else
		{
			if (isAvailable == false)
			{
				// Moves the marker down to y -15 when the pointer leaves.
				sgCtrl.levelLockHover.transform.position = new Vector3(sgCtrl.transform.position.x+1.735f, -15f, sgCtrl.levelLockHover.transform.position.z);
			}
			else
			{
				btnText.setTextColor(textColor);
			}
		}
		
		// The hover sound plays for locked and available levels alike.
		if (isOver == true)
		{
			audioEffect.PlayClip(sfx_h, false);
		}
	}
	
	private void OnInputDownReceived(bool didHit)
	{
		if (isActiveLevel == true)
		{
			return;
		}
	
		if (isAvailable == false)
		{
			return;
		}

		if (didHit)
		{
			audioEffect.PlayClip(sfx_d, false);
		}
	}

	private void OnInputUpReceived(bool didHit)
	{
		if (isActiveLevel == true)
		{
			return;
		}
	
		if (isAvailable == false)
		{
			return;
		}
		
		if (didHit)
		{
			sgCtrl.OnLevelBtn(levelNumber);
		}
	}
	
	public void setActiveLevel(bool state)
	{
		isActiveLevel = state;
		
		// The active level keeps the hover colour, so it stays highlighted while its hover events
		// are ignored.
		if (state == true)
		{
			btnText.setTextColor(textColor_h);
		}
		else
		{
			btnText.setTextColor(textColor);
		}
	}
}
