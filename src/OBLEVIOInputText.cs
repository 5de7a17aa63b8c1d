/*
 * Draws an immediate-mode GUI text field at the screen point projected from this object's
 * position, while active and isMobilePlatform is false. Each OnGUI pass registers with the main
 * controller, restyles the shared text field skin, scales font and box to the camera height, draws
 * the field, filters what was typed and copies it to text. When the user changes the field,
 * OnOBLEVIOInputTextUpdate is sent to callUpdateOnObj with this component.
 */
using UnityEngine;

public class OBLEVIOInputText : MonoBehaviour 
{
	public string GUIInputTextName;
	public Vector2 xyPositionMultiplier = new Vector2(1,-1);
	public Vector3 boxPositionOffset;
	public Vector2 boxSize ;
	/// <summary>
	/// Reference resolution; only its y is used, as the divisor of the camera pixel height.
	/// </summary>
	public Vector2 basedOnScreenSizeOf = new Vector2(1024,768);
	public float maxFontSpaceX;
	public bool forceActive ;
	public int characterLimit = 50;
	public Font useFont;
	public int baseFontSize;

	public Color useTextColor;
	public GameObject callUpdateOnObj;

	/// <summary>
	/// Raw field contents; text is the filtered copy read by getText.
	/// </summary>
	private  string editString = string.Empty ;
	[HideInInspector]
	public string text = string.Empty ;	
	private bool isActive;

	private bool  isMobilePlatform;
	public OBLEVIOText mobileText;

	public void setActiveState(bool state)
	{
		this.isActive = state;
	}

	private void OnGUI ()
	{	
		if(isMobilePlatform||!isActive)
		{
			return;
		}

		// Registers this field with the main controller every pass, before naming the control.
		Global.mainCtrl.workAroundUnityGUIBug(this,this.GUIInputTextName);
		GUI.SetNextControlName(this.GUIInputTextName);
		Vector3 pos = this.transform.position + this.boxPositionOffset ;			
		Vector3 newPos = new Vector3(this.xyPositionMultiplier.x * pos.x,this.xyPositionMultiplier.y * pos.y,pos.z);
		Vector3 guiPos = Camera.main.WorldToScreenPoint(newPos);
		
		// GUI.skin is shared, so these colors, empty backgrounds and overflow clipping also apply
		// to text fields drawn later.
		GUI.skin.textField.normal.textColor = this.useTextColor;
		GUI.skin.textField.active.textColor = this.useTextColor;
		GUI.skin.textField.focused.textColor = this.useTextColor;
		GUI.skin.textField.hover.textColor = this.useTextColor;
		GUI.skin.textField.onNormal.textColor = this.useTextColor;
		GUI.skin.textField.onActive.textColor = this.useTextColor;
		GUI.skin.textField.onFocused.textColor = this.useTextColor;
		GUI.skin.textField.onHover.textColor = this.useTextColor;

		GUI.skin.textField.normal.background = null;
		GUI.skin.textField.active.background = null;
		GUI.skin.textField.focused.background = null;
		GUI.skin.textField.hover.background = null;
		GUI.skin.textField.onNormal.background = null;
		GUI.skin.textField.onActive.background = null;
		GUI.skin.textField.onFocused.background = null;
		GUI.skin.textField.onHover.background = null;
		GUI.skin.textField.clipping = TextClipping.Overflow;
  						
		GUI.skin.textField.font = this.useFont ;			
		// Example: baseFontSize 20, camera 1536 px high, reference y 768 gives a factor of 2 and a
		// size of 40; boxSize scales by the same factor.
		int useFontSize = Mathf.RoundToInt( this.baseFontSize * ( Camera.main.pixelHeight/ this.basedOnScreenSizeOf.y));
		GUI.skin.textField.fontSize = useFontSize ;					
		Vector2 useSize =  this.boxSize * ( Camera.main.pixelHeight/ this.basedOnScreenSizeOf.y);
		Vector2 spaceSize =  GUI.skin.textField.CalcSize(new GUIContent(this.editString));			
		// Shrinks the font when the current text is wider than maxFontSpaceX. Example: 200 / 400
		// gives mod 0.5, so 40 becomes 20. Width is measured with the text field style, whose font
		// and size were just set.
		float mod =this.maxFontSpaceX / spaceSize.x;
		
		
		if(mod < 1)
		{
			GUI.skin.textField.fontSize = Mathf.RoundToInt( useFontSize * mod) ;		
		}	

		editString =  GUI.TextField(new Rect(guiPos.x,guiPos.y,useSize.x,useSize.y),editString,this.characterLimit );


		// With forceActive set, focus is pulled back to this field on every pass where it is lost.
		if(this.forceActive && 	GUI.GetNameOfFocusedControl() != GUIInputTextName)
		{
			GUI.FocusControl(GUIInputTextName);		
		}

		// alter exit chars
		editString = editString.Replace("\n",string.Empty);
		char[] charArray = editString.ToCharArray();	

		// Only letters, digits, whitespace and hyphens remain. Example: "a-b!c" becomes "a-bc";
		// newlines were removed just before, so Enter adds no line.
		charArray =System.Array.FindAll(charArray, c=> ( char.IsLetterOrDigit(c)||char.IsWhiteSpace(c)||c=='-'));
		
		editString =  new string(charArray);
		
		this.text =  editString;	
		// Set by user edits in this pass; setText alone sends no message.
		if(GUI.changed)
		{
			this.callUpdateOnObj.SendMessage("OnOBLEVIOInputTextUpdate",this,SendMessageOptions.DontRequireReceiver );
		}
		
	}
	
	/// <summary>
	/// Sets both strings unfiltered; filtering applies on the next OnGUI pass.
	/// </summary>
	public void setText(string newText)
	{
		editString = newText;	
		text = newText ;
	}
	
	public string getText()
	{
		return text;
	}
}
