/*
 * When the effect-done message arrives, unlocks the stored nav layer and plays doneEffect.
 */
using UnityEngine;

public class StoneBridge : MonoBehaviour
{
	public int navBitValueLocked;
	public OBLEVIOEffect doneEffect;
	
	private void OnOBLEVIOEffectDone()
	{
		Global.levelManager.unlockNavLayer(navBitValueLocked);
		doneEffect.Play();
	}
}
