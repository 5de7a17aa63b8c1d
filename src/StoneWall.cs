/*
 * When the effect-done message arrives, marks the wall done and plays doneEffect.
 */
using UnityEngine;

public class StoneWall : MonoBehaviour
{
	public bool isDone;
	
	public OBLEVIOEffect doneEffect;
	
	private void OnOBLEVIOEffectDone()
	{
		isDone = true;
		doneEffect.Play();
	}
}
