/*
 * Holds one level's strategy guide page. Start writes the localized level title, and 0.05 s later
 * setupTexts lays out the title and text rows from their rendered TextMesh bounds and adds the
 * resulting scroll distance to pageHeight. SGCtrl then calls updateOnSlider to move the page
 * vertically in proportion to the slider value. Single-line rows come first, each text beside its
 * title; double-line rows follow below them, each text under its title.
 */
using UnityEngine;

public class SGPage : MonoBehaviour
{
	public int levelNumber;
	
	public OBLEVIOText levelText;
	
	public OBLEVIOText[] singleLineTitles;
	public OBLEVIOText[] singleLineTexts;
	
	public OBLEVIOText[] doubleLineTitles;
	public OBLEVIOText[] doubleLineTexts;
	
	[HideInInspector]
	public float pageHeight;
	
	private void Start()
	{
		string printText = string.Empty;
		
		if (levelNumber > 1)
		{
			printText = levelText.gameText.getText("getTextFromID->Level2_Title").Replace("<COUNT_2>", levelNumber.ToString());
		}
		else
		{
			printText = levelText.gameText.getText("getTextFromID->Level1_Title").Replace("<COUNT_1>", levelNumber.ToString());
		}
		
		levelText.setText(printText);
		
		Invoke("setupTexts", 0.05f);
	}
	
	private void setupTexts()
	{
		float singleTitMod = 0.35f;
		float singleTextMod = 0.05f;
		
		float textMod = 0.6f;
		
		float doubleTitMod = 0.45f;
		
		float pageMod = 2f;
		
		// Each text is placed to the right of its title: the title's x plus the title's full width
		// plus 0.15. For example, a title at x 1 with width 2 puts its text at x 3.15. The texts
		// arrays are indexed alongside the titles arrays.
		for (int i=0; i<singleLineTitles.Length; i++)
		{
			TextMesh tm = singleLineTitles[i].GetComponent(typeof(TextMesh)) as TextMesh;
			
			float theWidth = tm.renderer.bounds.extents.x * 2f;
			
			float newPosXText = singleLineTitles[i].transform.position.x + theWidth + 0.15f;
			
			singleLineTexts[i].transform.position = new Vector3(newPosXText, singleLineTexts[i].transform.position.y, singleLineTexts[i].transform.position.z);
			
			// From the second row on, the title sits below the previous row's text by that text's
			// full height plus 0.35, and its text sits 0.05 below the title; the first row keeps
			// its scene height.
			if (i > 0)
			{
				TextMesh tmText = singleLineTexts[i-1].GetComponent(typeof(TextMesh)) as TextMesh;
				float theHeight = tmText.renderer.bounds.extents.y * 2f;
			
				float newPosYTitle = singleLineTexts[i-1].transform.position.y - theHeight - singleTitMod;
				
				singleLineTitles[i].transform.position = new Vector3(singleLineTitles[i].transform.position.x, newPosYTitle, singleLineTitles[i].transform.position.z);
				
				singleLineTexts[i].transform.position = new Vector3(singleLineTexts[i].transform.position.x, singleLineTitles[i].transform.position.y - singleTextMod, singleLineTexts[i].transform.position.z);
			}
		}
		
		// The double-line block starts 0.6 below the last single-line text's y minus half its
		// height. This reads the last element, so singleLineTexts must not be empty.
		TextMesh lastSingleTitle = singleLineTexts[singleLineTexts.Length-1].GetComponent(typeof(TextMesh)) as TextMesh;
		float theSingleHeight = singleLineTexts[singleLineTexts.Length-1].transform.position.y - lastSingleTitle.renderer.bounds.extents.y;
		
		float newPosYDoubleTitle = theSingleHeight - textMod;
		
		for (int i=0; i<doubleLineTitles.Length; i++)
		{
			// Later double-line titles sit below the previous text by its full height plus 0.45;
			// the first takes the start height computed above.
			if (i > 0)
			{
				TextMesh prevDoubleTitle = doubleLineTexts[i-1].GetComponent(typeof(TextMesh)) as TextMesh;
				float prevDoubleHeight = prevDoubleTitle.renderer.bounds.extents.y * 2f;
				
				float newPosYDoubleTitle2 = doubleLineTexts[i-1].transform.position.y - prevDoubleHeight - doubleTitMod;
				
				doubleLineTitles[i].transform.position = new Vector3(doubleLineTitles[i].transform.position.x, newPosYDoubleTitle2, doubleLineTitles[i].transform.position.z);
			}
			else
			{
				float newPosYDoubleTitle2 = newPosYDoubleTitle;
				
				doubleLineTitles[i].transform.position = new Vector3(doubleLineTitles[i].transform.position.x, newPosYDoubleTitle2, doubleLineTitles[i].transform.position.z);
			}
			
			TextMesh tmDouble = doubleLineTitles[i].GetComponent(typeof(TextMesh)) as TextMesh;
			
			float theDoubleHeight = tmDouble.renderer.bounds.extents.y * 2f;
			// Each double-line text goes under its title by the title's full height plus 0.35.
			float newPosYDoubleText = doubleLineTitles[i].transform.position.y - theDoubleHeight - singleTitMod;
			
			doubleLineTexts[i].transform.position = new Vector3(doubleLineTexts[i].transform.position.x, newPosYDoubleText, doubleLineTexts[i].transform.position.z);
		}
		
		TextMesh tmLastDoubleTitle = doubleLineTexts[doubleLineTexts.Length-1].GetComponent(typeof(TextMesh)) as TextMesh;
		float lastDoubleHeight = tmLastDoubleTitle.renderer.bounds.extents.y * 2f;
		
		// Example: a last text at local y -14 with height 2 gives |-16| - 10 = 6, plus 2, for 8. A
		// distance under 10 clamps to 0 and yields just 2. This needs doubleLineTexts to be
		// non-empty.
		float pageHeightTmp = Mathf.Clamp((Mathf.Abs(doubleLineTexts[doubleLineTexts.Length-1].transform.localPosition.y - lastDoubleHeight) - 10f), 0f, 100000f) + pageMod;
		
		// Added rather than assigned, so pageHeight grows each time setupTexts runs.
		pageHeight += pageHeightTmp;
	}
	
	public void updateOnSlider(OBLEVIOSlider slider)
	{
		// Example: slider value 0.5 and pageHeight 8 put the page at world y 4; value 0 puts it at
		// y 0.
		float newPosY = slider.getSliderValue() * pageHeight;
		
		this.transform.position = new Vector3(this.transform.position.x, newPosY, this.transform.position.z);
	}
}
