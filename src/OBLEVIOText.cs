/*
 * Drives a TextMesh whose strings are text IDs resolved through OBLEVIOGameText. setText looks up
 * the text, word-wraps it to maxCharWidth characters per line while keeping embedded line breaks,
 * then shrinks the character size if the result is wider or taller than the set box. Integers get
 * a separator from the numSeparator text ID every three digits. useSimpleText skips lookup,
 * wrapping and shrinking. Start retries the lookup when Global.gameText wasn't available during
 * Awake.
 */
using UnityEngine;

public class OBLEVIOText : MonoBehaviour 
{
	[HideInInspector]
	public OBLEVIOGameText gameText;
	[HideInInspector]
	public TextMesh textMesh;
	private string textIDString;
	
	public bool bindToMaxBoxSizeX;
	public bool bindToMaxBoxSizeY;
	public float maxBoxSizeX;
	public float maxBoxSizeY;
	
	[HideInInspector]
	public float baseCharSize;
	
	public bool useSimpleText;
	
	public string textString = "getTextFromID->";
	public Color textColor = new Color(1.0f,1.0f,1.0f,1.0f);
	public int maxCharWidth = 500;
		
	private string numSeparatorID = "getTextFromID->numSeparator_Text";
	
	private void Awake()
	{
		// setText replaces textString with the resolved text, so the original ID is kept here for
		// getTextID.
		textIDString = textString;//save text string id
		
		textMesh = GetComponent(typeof(TextMesh)) as TextMesh;
		gameText = Global.gameText;
		
		if(textMesh==null)
		{
			Debug.LogWarning("ERROR: OBLEVIOText script applied to object without a TextMesh component, object name: " + name);
		}

		setTextColor(textColor);
		// Saved before any shrinking; setText restores it first, so repeated calls don't shrink
		// the text further each time.
		baseCharSize = textMesh.characterSize;
		
		if((textString!=string.Empty)&&(gameText!=null))
		{	
			setText(textString);
		}
	}
	
	private void Start()
	{
		if(gameText == null)
		{
			gameText = Global.gameText;
			if(gameText != null)
			{
				if(textString!=string.Empty)
				{
					setText(textString);
				}
			}
			else
			{
				Debug.LogWarning("ERROR: No OBLEVIOGameText object found: text name -> " + name);
			}
		}
	}
		
	public void setTextColor(Color useColor)
	{
		renderer.material.color = useColor;
		textColor = useColor;
	}
	
	public Color getTextColor()
	{
		return textColor;
	}
	
	public string formatValueText(int val)
	{	
		string realNum = null;
		string separator = gameText.getText(numSeparatorID);
		
		string modVal = (Mathf.Abs(val)).ToString();
		realNum = modVal;
		// One separator for each full group of three digits beyond the first. With -1234567 and
		// separator S: the length is 7, giving 2 inserts, at 4 and then at 1, so the result is
		// 1S234S567 and then -1S234S567. Positions use the unmodified length, and each insert
		// lands to the left of the earlier ones.
		int loopMod = (modVal.Length-1)/3;
		for(int loop=1;loop<=loopMod;loop++)
		{
			realNum = realNum.Insert(modVal.Length-(loop*3),separator);
		}	
		
		if(val<0)
		{
			realNum = "-" + realNum;
		}
		
		return realNum;
	}
	
	public string getGameText(string textID)
	{
		string retString = gameText.getText(textID);
		return retString;
	}
		
	public void setText(int valueText)
	{
		if(useSimpleText)
		{
			setTextSimple(valueText.ToString());
			return;
		}
		
		string realNum = formatValueText(valueText);
		
		setText(realNum);
	}
	
	public void setText(string newText)
	{
		textMesh.characterSize = baseCharSize;
		if(useSimpleText)
		{
			setTextSimple(newText);
			return;
		}
		
		// Words are split on spaces only, so a word may still contain line breaks.
		string[] words = gameText.getText(newText).Split(' ');
		int currLineWidth = 0;
		string workLine = string.Empty;
		string textBuilder = string.Empty;
		
		for(int loop=0;loop<words.Length;loop++)
		{
			string addSpace = string.Empty;
			if(workLine.Length>0)
			{
				addSpace = " ";
			}
			string txtBit = words[loop];
			
			string newLeftOver = string.Empty;
			string txtBitForSingle = txtBit;
			bool needNewLine = false;
			// Text before a word's first line break joins the current line. Everything after it
			// starts a new line as it is, without a width check.
			if(txtBit.Contains("\n"))
			{
				needNewLine = true;
				txtBitForSingle = txtBit.Remove(txtBit.IndexOf("\n"));
				newLeftOver = txtBit.Replace(txtBitForSingle + "\n",string.Empty);
			}
			
			// Width is counted in characters. With maxCharWidth 10 and "hello" on the line, adding
			// "world" gives 5+1+5 = 11, so "world" starts a new line.
			if((currLineWidth+(addSpace.Length+txtBitForSingle.Length))<=maxCharWidth)
			{
				workLine = workLine + addSpace+ txtBitForSingle;
				currLineWidth = currLineWidth+(addSpace.Length+txtBitForSingle.Length);
				textBuilder = textBuilder +addSpace+ txtBitForSingle;
			}
			else
			{
				// A word longer than maxCharWidth goes alone on its own line and is not split. If
				// it is the first word, the text starts with a line break.
				workLine = txtBitForSingle;
				currLineWidth = txtBitForSingle.Length;
				textBuilder = textBuilder + "\n" + txtBitForSingle;
			}

			if(needNewLine)
			{
				workLine = newLeftOver;
				currLineWidth = newLeftOver.Length;
				
				textBuilder = textBuilder + "\n" + newLeftOver;
			}
		}	
		
		textMesh.text = textBuilder;
		// From here on, textString holds the wrapped, resolved text, not the ID.
		textString = textBuilder;
		
		if(bindToMaxBoxSizeX)
		{
			// Rendered width is twice the extent. A max of 4 against a width of 5 gives 0.8, so
			// characters shrink to 80%; text that already fits is left alone.
			float percentScale = maxBoxSizeX/(((renderer.bounds.extents.x*2)));
			if(percentScale<1.0f)
			{
				textMesh.characterSize = baseCharSize*percentScale;
			}
		}
		
		if(bindToMaxBoxSizeY)
		{
			// When both checks shrink, this height-based size replaces the width-based one.
			float percentScale = maxBoxSizeY/(((renderer.bounds.extents.y*2)));
			if(percentScale<1.0f)
			{
				textMesh.characterSize = baseCharSize*percentScale;
			}
		}
	}
	
	private void setTextSimple(string newText)
	{		
		textMesh.text = newText;
		textString = newText;
	}
	
	public string getText()
	{
		return textString;
	}
	
	public string getTextID()
	{
		return textIDString;
	}
}
