/*
 * Holds one list entry's text, image and button parts and its layout data. On Start it shows or
 * hides its own mesh per showBase; on a hit release it passes itself to sliderBoxParent's
 * OnElementSelected.
 */
using UnityEngine;

/// <summary>
/// A list entry built from the template by OBLEVIOSliderBox; sliderBoxParent must be set for clicks
/// to reach the box.
/// </summary>
public class OBLEVIOSliderBoxElement : MonoBehaviour
{
	public OBLEVIOText[] textObjs;
	public GameObject[] imageObjs;
	public OBLEVIOButton[] buttonObjs;
	
	public Vector3 elementSize;
	public bool showBase;
	
	[HideInInspector]
	public Color[] textStartColors;
	[HideInInspector]
	public Vector3 zeroPosition;
	[HideInInspector]
	public bool isSelected;
	
	public OBLEVIOSliderBox sliderBoxParent;
		
	private MeshRenderer baseRenderer;
	
	private void Start()
	{
	    baseRenderer = GetComponent(typeof(MeshRenderer)) as MeshRenderer;
		if(showBase)
		{
			baseRenderer.enabled = true;
		}
		else
		{
			baseRenderer.enabled = false;
		}
	}
	
	public void setTextStartColors()
	{
		// Snapshot of each text's current material color. The box takes it right after cloning so
		// a deselected entry can restore it.
		textStartColors = new Color[textObjs.Length];
		for(int loop=0;loop<textStartColors.Length;loop++)
		{
			textStartColors[loop] = textObjs[loop].renderer.material.color;
		}
	}
	
   	private void OnInputUpReceived(bool didHit)
   	{
		if(didHit)
		{
			// DontRequireReceiver lets a parent without the handler ignore the click.
			sliderBoxParent.SendMessage("OnElementSelected",this, SendMessageOptions.DontRequireReceiver);
		}   		
   	}
}
