/*
 * A toggle that flips on a release over it, shows imageOn or imageOff, and sends toggleFunction
 * with itself as the argument to callOnObj.
 */
using UnityEngine;

[RequireComponent(typeof(OBLEVIOInputReceiver))]

public class OBLEVIOCheckbox : MonoBehaviour
{
	public Texture imageOn;
	public Texture imageOff;

	[SerializeField] string toggleFunction;
	/// <summary>
	/// Starts off; the texture only matches once setState or a toggle has run.
	/// </summary>
	bool isOn;

	public GameObject callOnObj;
	
	void Start()
	{
		// Defaults the message target to this object.
		if (callOnObj == null) callOnObj = gameObject;
	}
	
	void OnInputUpReceived(bool didHit)
	{
		if (didHit) {
			toggleState();
			callFunction();
		}
	}
	
	void toggleState()
	{
		setState(!isOn);
	}
	
	void callFunction()
	{
		if (toggleFunction != null) {
			callOnObj.SendMessage(toggleFunction, this, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	void setStateTexture()
	{
		if (!isOn) {
			renderer.material.SetTexture("_MainTex", imageOff);
		} else {
			renderer.material.SetTexture("_MainTex", imageOn);
		}
	}
	
	public void setState(bool state)
	{
		isOn = state;
		setStateTexture();
	}

	public bool getState()
	{
		return isOn;
	}
}
