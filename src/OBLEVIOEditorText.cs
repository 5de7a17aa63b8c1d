using UnityEngine;

/// <summary>
/// This is a special script that allows a TextMesh (and OBLEVIOText script together) to 
/// be able to position and test the size of a text string in the unity editor.
/// </summary>
/// 
[ExecuteInEditMode]
public class OBLEVIOEditorText : MonoBehaviour {
	
	/// <summary>
	/// Holds the string of a valid txt element content reference(ie "&quot;Play Game&quot;").
	/// </summary>
	/// 
	public string textIDString;
	
	/// <summary>
	/// Determines if double quotes should be stripped from the text.
	/// </summary>
	/// 
	public bool stripDoubleQuotes = true;
	
	/// <summary>
	/// This is the maximum width which a line break will automatically take place.
	/// </summary>
	/// 
	public int maxCharWidth = 500;
		
	//holds string ids and strings, used for oblevioGameText creation.
	private string[] gameStringIDs;
	private string[] gameStrings;
	
	/// <summary>
	/// A reference to the target text mesh.
	/// </summary>
	/// 
	public TextMesh textMesh;
	
	//the in game text script driven by this editor script.
	private OBLEVIOText ingameText;
	
	//a proxy game text class so this script can set the textmesh
	private OBLEVIOGameText gameText;
	
	//maintains the original char size, used to set the text for 
	//location transformation.
	private float baseCharSize;
	
	/// <summary>
	/// Runs every editor frame, so the in-game text script is re-bound and re-rendered whenever any
	/// field changes in the inspector.
	/// </summary>
	private void Update () {
		//get ingame text
		if(ingameText==null){
			// Assumes an OBLEVIOText sits on the same object; without one the later dereferences
			// throw every frame.
			ingameText=(OBLEVIOText)this.GetComponent(typeof(OBLEVIOText));
		}
		
		//create gameText
		if(gameText==null){
			createGameTextObj();
		}
		
		//set reference to global text
		if(ingameText.gameText==null){
			// Only filled when empty so a game text reference set elsewhere is kept.
			ingameText.gameText=gameText;
		}
		
		//set default text mesh refs
		if(textMesh==null){
			textMesh=this.GetComponent (typeof(TextMesh)) as TextMesh;
		}
		
		//set the base char size
		ingameText.baseCharSize = baseCharSize;
		// Pushed every frame so edits to maxCharWidth show up at once in the scene view.
		ingameText.maxCharWidth = maxCharWidth;
		
		//change the text
		if(textMesh!=null){
						//setup other init vars
						if(ingameText.textMesh==null){
							ingameText.textMesh=textMesh;
						}
						
						//check for text
						if(	textIDString!=null){
							setText( textIDString);
						}
						
						
						
		}
		
		//set text string for success set
		ingameText.textString = textIDString;
		
	}
	
	private void Start (){
		//remove itself if the application is being played
		if(Application.isPlaying){
			// Editor-only helper; at play time the component removes itself, though the rest of
			// Start still runs this frame.
			Destroy(this);
		}
		
		//get default text mesh
		if(textMesh==null){
			textMesh=this.GetComponent (typeof(TextMesh)) as TextMesh;
		}
		
		// Captured once at start so later resizing by the text script has a fixed reference size
		// to work from.
		baseCharSize=textMesh.characterSize;
		
		
		//get oblevioText script
		ingameText=(OBLEVIOText)this.GetComponent(typeof(OBLEVIOText));
		ingameText.textMesh=textMesh;
	
		//create gameText
		createGameTextObj();
		
	}
	
	private void createGameTextObj(){
		gameText=(OBLEVIOGameText)this.GetComponent (typeof(OBLEVIOGameText));
		if(gameText==null){
		// Adds the text loader only when none exists, so repeated calls do not stack components.
		gameText= (OBLEVIOGameText)this.gameObject.AddComponent (typeof(OBLEVIOGameText));	
		}
		//make sure proper workload customized
		gameText.textFile= "/gameTextEN.txt";
		gameText.stripDoubleQuotes=true;
		gameText.loadText();
		
		
		
	}
	
	/// <summary>
	/// Sets the text.
	/// </summary>
	/// <param name='newText'>
	/// A string representing the element reference id.
	/// </param>
	public void setText(string newText){
		
		ingameText.setText (newText);
	}
	
}
