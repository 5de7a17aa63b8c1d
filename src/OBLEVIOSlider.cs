/*
 * A draggable knob on a rail. A press that hits starts a drag; while dragging, each frame maps the
 * mouse into sliderRail's local space, clamps its x to minX..maxX, moves the knob there and sends
 * OnSliderUpdate to updateCallOnObj (this object unless one is set). setSliderValue and
 * getSliderValue convert between that position and a 0-to-1 value whose 0 end is picked by
 * sliderMaxSide.
 */
using UnityEngine;

[RequireComponent(typeof(OBLEVIOInputReceiver))]
public class OBLEVIOSlider : MonoBehaviour
{
	public Texture image;
	public Texture image_d;
	public Texture image_h;
	public AudioClip sfx_u;
	public OBLEVIOAudioTransmitter audioEffect;
	public Transform sliderRail;
	public float minX;
	public float maxX;
	public float sliderValue;
	public SliderMaxSide sliderMaxSide;
	public GameObject updateCallOnObj;
		
	private Vector3 basePos;
	private bool isSliding = false;
	
	private void Awake()
	{
		// Only x changes while sliding; y and z stay at this starting local position.
		basePos = transform.localPosition;
		if(updateCallOnObj == null)
		{
			updateCallOnObj = gameObject;	
		}
	}
	
	private void Update()
	{
		if(isSliding)
		{
			Vector3 mousepos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			Vector3 localMousePos = sliderRail.InverseTransformPoint(mousepos);
			
			float posX = Mathf.Clamp(localMousePos.x,minX,maxX);
			
			transform.localPosition = new Vector3(posX,basePos.y,basePos.z);
			
			updateCallOnObj.SendMessage("OnSliderUpdate", this, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	private void OnInputDownReceived(bool didHit)
	{
		if(!didHit)
		{
			return;
		}
		isSliding = true;
		renderer.material.SetTexture("_MainTex",image_d);
	}
	private void OnInputUpReceived(bool didHit)
	{
		isSliding = false;
		renderer.material.SetTexture("_MainTex",image);
		if((sfx_u!=null)&&(audioEffect!=null))
		{
			audioEffect.PlayClip(sfx_u,false);
		}
	}
	
	public void setSliderValue(float val)
	{
		float realSideMax = 0.0f;
		int toValSide = 0;
		switch(sliderMaxSide)
		{
		case SliderMaxSide.negative:
			realSideMax = maxX;
			toValSide = -1;
			break;
		case SliderMaxSide.positive:
			realSideMax = minX;
			toValSide = 1;
			break;
		}
		float countValue = maxX - minX;
		// Positive starts at minX and grows toward maxX; negative starts at maxX and shrinks. With
		// minX -1, maxX 1, positive and val 0.25, the result is -1 + 0.25*2 = -0.5. val is not
		// clamped and no OnSliderUpdate is sent.
		float countedVal = realSideMax + (toValSide*val*countValue);		
		transform.localPosition = new Vector3(countedVal,basePos.y,basePos.z);
	}
	
	public float getSliderValue()
	{
		float realSideMax = 0.0f;
		switch(sliderMaxSide)
		{
		case SliderMaxSide.negative:
			realSideMax = maxX;
			break;
		case SliderMaxSide.positive:
			realSideMax = minX;
			break;
		}
		float backcountedValue = transform.localPosition.x - realSideMax;
		float countValue = maxX - minX;
		// Inverse of setSliderValue: (-0.5 - -1) / 2 = 0.25. The result is also stored in
		// sliderValue.
		sliderValue = Mathf.Abs(backcountedValue / countValue);
		
		return sliderValue;
	}
}
