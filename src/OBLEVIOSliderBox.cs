/*
 * A scrolling list of cloned entries driven by an OBLEVIOSlider. populate clones elementTemplate
 * once per elementsInfo entry, lined up from the aligned edge of the box inward, and sets
 * slideDistance to how far the row overflows the box. Each frame Update shifts every entry from
 * its zeroPosition by slideDistance times the slider's 0-to-1 value and hides entries that are
 * fully outside the box. Clicked entries call OnElementSelected, which swaps textures and colors,
 * records selectedIndex and notifies selectElementCallOnObj. With isDynamicPopulate set, Start
 * skips populate, so setElementsInfo and then populate must be called by other code.
 */
using UnityEngine;

/// <summary>
/// Data for one entry. textStrings, textSelectColors, images, selectImages and buttonFunctions are
/// indexed in parallel with the template's textObjs, imageObjs and buttonObjs, so each array that
/// is read needs at least that many entries.
/// </summary>
[System.Serializable]
public class OBLEVIOSliderBoxElementInfo
{
	public Texture baseImage;
	public Texture baseSelectImage;
	public string[] textStrings;
	public Color[] textSelectColors;
	
	public Texture[] images;
	public Texture[] selectImages;
	public string[] buttonTexts;
	public string[] buttonFunctions;
}

public class OBLEVIOSliderBox : MonoBehaviour
{	
	public SliderBoxAlignment boxAlignment;
	public Vector3 boxSize;
	public OBLEVIOSlider sliderCtrl;
	public OBLEVIOSliderBoxElement elementTemplate;
	/// <summary>
	/// Null until populate runs, which is why Update checks it first.
	/// </summary>
	private OBLEVIOSliderBoxElement[] elements;
	
	public bool isDynamicPopulate;
	public OBLEVIOSliderBoxElementInfo[] elementsInfo;
	
	/// <summary>
	/// 0 before any selection; -1 when the last selection matched no entry.
	/// </summary>
	private int selectedIndex;
	private OBLEVIOGameText gameText;
	
	public GameObject selectElementCallOnObj;
	
	/// <summary>
	/// Stays zero until populate.
	/// </summary>
	private Vector3 slideDistance = new Vector3(0.0f,0.0f,0.0f);
	
	private void Start()
	{
		// Read before populate so the non-dynamic path can resolve text IDs.
		gameText = Global.gameText;
		if(gameText == null)
		{
			Debug.LogWarning("ERROR: No OBLEVIOGameText object found; OBLEVIOSliderBox name -> " + name);
		}
		
		if(!isDynamicPopulate)
		{
			populate();
		}
		
		if(selectElementCallOnObj==null)
		{
			selectElementCallOnObj = gameObject;
		}
	}
	
	private void Update()
	{
		if(elements != null)
		{
			// At 0 the entries sit at their zeroPosition; at 1 they are shifted by the full
			// overflow.
			float slidePercent = sliderCtrl.getSliderValue();
			
			for(int loop=0;loop<elements.Length;loop++)
			{
				elements[loop].transform.position = elements[loop].zeroPosition + (slideDistance * slidePercent);
				
				// Half an element is added to the box edges, so an entry is deactivated only once
				// its center is more than half an element past an edge.
				Vector3 upSideLimit = transform.position + (boxSize/2.0f) + (elementTemplate.elementSize/2.0f);
				Vector3 downSideLimit = transform.position - (boxSize/2.0f) - (elementTemplate.elementSize/2.0f);
				
				Vector3 pos = elements[loop].transform.position;				
				if((pos.x>upSideLimit.x)||(pos.x<downSideLimit.x)||(pos.y>upSideLimit.y)||(pos.y<downSideLimit.y))
				{
					elements[loop].gameObject.SetActive(false);
				}
				else
				{
					elements[loop].gameObject.SetActive(true);
				}
			}
		}
	}
	
	public int getSelectedIndex()
	{
		return selectedIndex;
	}
	
	private Vector3 getDirectionScaler()
	{
		// An alignment not listed gives a zero vector, stacking all entries at one spot with zero
		// slideDistance.
		Vector3 directionScaler = new Vector3(0.0f,0.0f,0.0f);
		switch(boxAlignment)
		{
		case SliderBoxAlignment.left:
			directionScaler = new Vector3(-1.0f,0.0f,0.0f);
			break;
		case SliderBoxAlignment.right:
			directionScaler = new Vector3(1.0f,0.0f,0.0f);
			break;
		case SliderBoxAlignment.top:
			directionScaler = new Vector3(0.0f,1.0f,0.0f);
			break;
		case SliderBoxAlignment.bottom:
			directionScaler = new Vector3(0.0f,-1.0f,0.0f);
			break;	
		}
		return directionScaler;
	}
	
	/// <summary>
	/// Copies the images, texts, select colors and button data of each entry.
	/// </summary>
	public void setElementsInfo(OBLEVIOSliderBoxElementInfo[] infoTemplate)
	{
		elementsInfo = null;
		elementsInfo = new OBLEVIOSliderBoxElementInfo[infoTemplate.Length];
		
		for(int loopA=0;loopA<infoTemplate.Length;loopA++)
		{
			// Each entry gets a fresh info object and fresh arrays, but the textures and strings
			// inside them are shared references. Null source arrays stay null. Nothing is rebuilt
			// until populate is called.
			elementsInfo[loopA] = new OBLEVIOSliderBoxElementInfo();
			
			if(infoTemplate[loopA].baseImage!=null)
			{
				elementsInfo[loopA].baseImage = infoTemplate[loopA].baseImage;
			}
			if(infoTemplate[loopA].baseSelectImage!=null)
			{
				elementsInfo[loopA].baseSelectImage = infoTemplate[loopA].baseSelectImage;
			}
			
			if(infoTemplate[loopA].textStrings!=null)
			{
				elementsInfo[loopA].textStrings = new string[infoTemplate[loopA].textStrings.Length];
				for(int loopB=0;loopB<infoTemplate[loopA].textStrings.Length;loopB++)
				{
					elementsInfo[loopA].textStrings[loopB] = infoTemplate[loopA].textStrings[loopB];
				}
			}
			if(infoTemplate[loopA].textSelectColors!=null)
			{
				elementsInfo[loopA].textSelectColors = new Color[infoTemplate[loopA].textSelectColors.Length];
				for(int loopB=0;loopB<infoTemplate[loopA].textSelectColors.Length;loopB++)
				{
					elementsInfo[loopA].textSelectColors[loopB] = infoTemplate[loopA].textSelectColors[loopB];
				}
			}
			if(infoTemplate[loopA].images!=null)
			{
				elementsInfo[loopA].images = (Texture[])infoTemplate[loopA].images.Clone();
			}
			if(infoTemplate[loopA].selectImages!=null)
			{
				elementsInfo[loopA].selectImages = (Texture[])infoTemplate[loopA].selectImages.Clone();
			}
			if(infoTemplate[loopA].buttonTexts!=null)
			{
				elementsInfo[loopA].buttonTexts = (string[])infoTemplate[loopA].buttonTexts.Clone();
			}
			if(infoTemplate[loopA].buttonFunctions!=null)
			{
				elementsInfo[loopA].buttonFunctions = (string[])infoTemplate[loopA].buttonFunctions.Clone();
			}
		}		
	}
	
	public void setSelectedElement(int index)
	{
		// Only the upper bound is checked, so index must be zero or more and populate must already
		// have run.
		if(index<elements.Length)
		{
			OnElementSelected(elements[index]);
		}
	}
	
	private void OnElementSelected(OBLEVIOSliderBoxElement selectedElement)
	{				
		// Counts come from the template because every entry is a clone of it.
		int textLen = elementTemplate.textObjs.Length;
		int imgLen = elementTemplate.imageObjs.Length;
		
		// Stays -1 if selectedElement is not in elements, and that -1 is what gets sent.
		selectedIndex = -1;
		
		for(int loop=0;loop<elements.Length;loop++)
		{						
			if(elements[loop] != selectedElement)
			{
				if(elementsInfo[loop].baseImage != null)
				{
					elements[loop].renderer.material.SetTexture("_MainTex",elementsInfo[loop].baseImage);
				}
				
				// textStartColors comes from populate, so unselected text goes back to the colors
				// it was cloned with.
				if(elements[loop].textStartColors != null)
				{
					for(int textLoop=0;textLoop<textLen;textLoop++)
					{
						elements[loop].textObjs[textLoop].renderer.material.color = elements[loop].textStartColors[textLoop];
					}
				}					
				if(elementsInfo[loop].images != null)
				{
					for(int imgLoop=0;imgLoop<imgLen;imgLoop++)
					{
						elements[loop].imageObjs[imgLoop].renderer.material.SetTexture("_MainTex",elementsInfo[loop].images[imgLoop]);
					}
				}				
			}
			else
			{
				if(elementsInfo[loop].baseSelectImage != null)
				{
					elements[loop].renderer.material.SetTexture("_MainTex",elementsInfo[loop].baseSelectImage);
				}				
				
				if(elementsInfo[loop].textSelectColors!=null)
				{
					for(int textLoop=0;textLoop<textLen;textLoop++)
					{
						elements[loop].textObjs[textLoop].renderer.material.color = elementsInfo[loop].textSelectColors[textLoop];
					}
				}					
				if(elementsInfo[loop].selectImages != null)
				{
					for(int imgLoop=0;imgLoop<imgLen;imgLoop++)
					{
						elements[loop].imageObjs[imgLoop].renderer.material.SetTexture("_MainTex",elementsInfo[loop].selectImages[imgLoop]);
					}
				}
				
				selectedIndex = loop;
			}
		}
		
		selectElementCallOnObj.SendMessage("OnSliderBoxElementSelected", selectedIndex, SendMessageOptions.DontRequireReceiver);
	}
	
	public void centerSelectedElement()
	{
		// With no selection, selectedIndex is -1 and nothing is centered.
		if(selectedIndex<0 || selectedIndex>=elements.Length)
		{
			return;
		}
		
		float slideValue = 0.0f;
			// The element's own z is used so the difference is measured only in the box's plane.
			Vector3 sliderBoxZeroPos = new Vector3(transform.position.x,transform.position.y,elements[selectedIndex].zeroPosition.z);
		Vector3 lookDiff = elements[selectedIndex].zeroPosition - sliderBoxZeroPos; 
		switch(boxAlignment)
		{
		case SliderBoxAlignment.left:
			// Example with right alignment: box at x 0 and width 6, five entries of width 2. The
			// entries sit at 2, 0, -2, -4, -6 and slideDistance.x is 4. Entry 3 gives -(-4)/4 = 1,
			// which shifts it to 0; entry 0 gives -0.5, which is clamped to 0.
			slideValue = Mathf.Clamp01(-lookDiff.x/slideDistance.x);
			break;
		case SliderBoxAlignment.right:
			slideValue = Mathf.Clamp01(-lookDiff.x/slideDistance.x);
			break;
		case SliderBoxAlignment.top:
			slideValue = Mathf.Clamp01(-lookDiff.y/slideDistance.y);
			break;
		case SliderBoxAlignment.bottom:
			slideValue = Mathf.Clamp01(-lookDiff.y/slideDistance.y);
			break;	
		}
		
		sliderCtrl.setSliderValue(slideValue);
	}
	
	public void populate()
	{
		if(elements!=null)
		{
			for(int loop=0;loop<elements.Length;loop++)
			{
				// Clones from an earlier populate are destroyed before rebuilding.
				Destroy(elements[loop].gameObject);
			}
			elements = null;
		}
				
		elements = new OBLEVIOSliderBoxElement[elementsInfo.Length];
		
		int textCapacity = elementTemplate.textObjs.Length;
		int imgCapacity = elementTemplate.imageObjs.Length;
		int buttonCapacity = elementTemplate.buttonObjs.Length;
		
		Vector3 directionScaler = getDirectionScaler();
		// First entry's center is half an element in from the aligned edge of the box, and 0.1
		// lower in z than the box. Right alignment with width 6 and elements 2 wide gives x = 0 +
		// 3 - 1 = 2.
		Vector3 workPosition = new Vector3(transform.position.x,transform.position.y,transform.position.z-0.1f) + (Vector3.Scale(boxSize/2.0f,directionScaler) - Vector3.Scale(elementTemplate.elementSize/2.0f,directionScaler));
		Vector3 scale = elementTemplate.transform.localScale;
		Quaternion rot = elementTemplate.transform.rotation;
		
		for(int loopA=0;loopA<elementsInfo.Length;loopA++)
		{
			// Each following entry is one elementSize further back against the alignment
			// direction.
			Vector3 localDisplace = workPosition - (Vector3.Scale(elementTemplate.elementSize,directionScaler)*(float)loopA); 
			
			elements[loopA] = (OBLEVIOSliderBoxElement)Instantiate(elementTemplate,localDisplace,rot);
			elements[loopA].zeroPosition = localDisplace;
			elements[loopA].transform.parent = transform;
			// Reparenting keeps world scale, so the template's local scale is set again.
			elements[loopA].transform.localScale = scale;
			// Colors are captured now, before any selection recolors the text.
			elements[loopA].setTextStartColors();
			if(elementsInfo[loopA].baseImage != null)
			{
				elements[loopA].renderer.material.SetTexture("_MainTex",elementsInfo[loopA].baseImage);
			}	
						
			if(elements[loopA].textObjs!=null)
			{
				for(int loopCap=0;loopCap<textCapacity;loopCap++)
				{
					// Each string is a text ID resolved through gameText.
					elements[loopA].textObjs[loopCap].setText(gameText.getText(elementsInfo[loopA].textStrings[loopCap]));
				}
			}			
			if(elements[loopA].imageObjs!=null)
			{
				for(int loopCap=0;loopCap<imgCapacity;loopCap++)
				{
					elements[loopA].imageObjs[loopCap].renderer.material.SetTexture("_MainTex",elementsInfo[loopA].images[loopCap]);
				}
			}			
			if(elements[loopA].buttonObjs!=null)
			{
				for(int loopCap=0;loopCap<buttonCapacity;loopCap++)
				{
					elements[loopA].buttonObjs[loopCap].buttonFunction = elementsInfo[loopA].buttonFunctions[loopCap];
				}
			}
		}
		
		// Only the part of the row longer than the box can scroll. Five entries of width 2 in a
		// box 6 wide, aligned right, give (10-6) * (1,0,0) = (4,0,0); a row that fits gives zero.
		slideDistance = Vector3.Scale(Vector3.Max((((float)elementsInfo.Length*elementTemplate.elementSize)-boxSize),Vector3.zero),directionScaler);
	}
}
