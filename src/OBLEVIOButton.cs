/*
 * A textured button driven by input messages: it swaps images for hover and press, plays matching
 * clips, and on a release over it sends buttonFunction by message to callFunctionOn or, when that
 * is unset, to its own object.
 */
using UnityEngine;

[RequireComponent(typeof(OBLEVIOAudioTransmitter))]

public class OBLEVIOButton : MonoBehaviour
{
	public Texture image;
	public Texture image_d;
	public Texture image_h;
	public Texture image_i;

	public OBLEVIOText btnText;
	public string buttonFunction;
	public GameObject callFunctionOn;
	
	OBLEVIOAudioTransmitter audioEffect;
	public AudioClip sfx_d;
	public AudioClip sfx_h;
	public AudioClip sfx_u;

	void Start()
	{
		audioEffect = (OBLEVIOAudioTransmitter) GetComponent(typeof(OBLEVIOAudioTransmitter));
	}

	public void setText(string newText)
	{
		btnText.setText(newText);
	}
	
	void OnInputHoverReceived(bool isOver)
	{
		if (isOver) {
			if (image_h != null) renderer.material.SetTexture("_MainTex", image_h);
			// Uses Unity's object-to-bool test, true for an assigned clip.
			if (sfx_h) audioEffect.PlayClip(sfx_h, false);
		} else {
			if (image != null) renderer.material.SetTexture("_MainTex", image);
		}
	}
	
	void OnInputDownReceived(bool didHit)
	{
		// A press that misses the button restores the normal image.
		if (!didHit) {
			if (image != null) renderer.material.SetTexture("_MainTex", image);
			return;
		}
		
		if (image_d != null) renderer.material.SetTexture("_MainTex", image_d);
		if (sfx_d != null) audioEffect.PlayClip(sfx_d, false);
	}
	
	void OnInputUpReceived(bool didHit)
	{
		if (didHit) {
			if (callFunctionOn != null) {
				callFunctionOn.SendMessage(buttonFunction, SendMessageOptions.DontRequireReceiver);
			} else {
				SendMessage(buttonFunction, SendMessageOptions.DontRequireReceiver);
			}
			if (sfx_u != null) audioEffect.PlayClip(sfx_u, false);
		}
		
		// Every release restores the normal image, hit or not.
		if (image != null) renderer.material.SetTexture("_MainTex", image);
	}
}
