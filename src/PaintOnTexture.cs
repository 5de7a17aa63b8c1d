using UnityEngine;
using System.Collections;

/// <summary>
/// This is the first order class for painting on all of the textures of a model.
/// This is an example script and has not been optimized for production use.
/// </summary>
/// 
/// 
[RequireComponent(typeof(MeshCollider))]
public class PaintOnTexture : MonoBehaviour {
	
	/// <summary>
	/// The color to paint with; must not be null, recommend a solid color or something understandable.
	/// </summary>
	public  Color paintColor;
	
	//holds a reference to the texture being painted
	private Texture2D paintTexture;
	
	//holds a reference to the mesh collider
	private Collider inputCollider;
	
	/// <summary>
	/// Determines if painting is active.
	/// </summary>
	public bool paintingActive;
	
	//recommended to leave at input1, paint is set to the input tag so 
	//we can use scriptable keys to determine when we will paint to the texture.
	public string inputTag="Input1";
	
	/// <summary>
	/// Determines if the texture should be saved to the local disc.
	/// </summary>
	public bool saveToDisk;
	
	
	/// <summary>
	/// Determines if the screen should save to the local disc.
	/// </summary>
	public bool saveScreenToDisk;
	
	/// <summary>
	/// The system folder location to write the texture image (ie "C:/Users/user/Documents/"
	/// NOTE: TRAIL BACK SLASHES MUST BE PRESENT IN STRING OR SAVE WILL FAIL.".
	/// </summary>
	public string savePath;
	
	/// <summary>
	/// The final name of the file, can be whatever you want but you should try a unique name for
	/// each new image.
	/// </summary>
	public string saveName;
	
	//determines if the input tag was down
	private bool inputDown;
	//holds the last value for changing input positions
	private Vector2 lastPixel;
	
	
	
	/// <summary>
	/// The material texture must be readable and a Texture2D, otherwise paintTexture is null and
	/// painting fails.
	/// </summary>
	private void Start () {
		//get the collider
		inputCollider=(Collider)this.GetComponent(typeof(Collider));
		
		//get the texture2d
		paintTexture= this.renderer.material.GetTexture("_MainTex") as Texture2D;
	}
	
	
	private void Update () {
		//              check if the action is active
		if(!paintingActive){
			return;
		}
		
		//get input
		if(Input.GetButton(inputTag)){
			RaycastHit hit;
			// Raycasts only against this object's own collider, so clicks on other objects are
			// ignored.
			if(inputCollider.Raycast( Camera.main.ScreenPointToRay(Input.mousePosition), 
				out hit, 
				Mathf.Infinity)){
					
					//get the pixel coordinates.
					Vector2 useTextureCoords = new Vector2 ( hit.textureCoord.x*paintTexture.width, 
															 hit.textureCoord.y*paintTexture.height);
					
					//set the pixel
					paintTexture.SetPixel(Mathf.RoundToInt(useTextureCoords.x), Mathf.RoundToInt(useTextureCoords.y),
					paintColor);
					
					//draw a line if the mouse is already down
					if(inputDown){
						// Joins the last and current hit so fast mouse moves leave a continuous
						// stroke instead of dots.
						DrawLine(Mathf.RoundToInt(lastPixel.x),Mathf.RoundToInt(lastPixel.y),
						 Mathf.RoundToInt(useTextureCoords.x), Mathf.RoundToInt(useTextureCoords.y) );
					}
					
					// The pixel and the line are uploaded together, so each stroke segment shows at
					// once.
					applyTexturePainting();
					
					
					//capture the positio
					lastPixel=useTextureCoords;
					
					//set the motion tracker
					inputDown=true;
					
			}
			
		}else{
			//set the motion tracker
			inputDown=false;
		}
		
		//texture image locally
		if(saveToDisk){
			//only save 1 image.
			saveToDisk=false;
			
			//encode pixels to png
			byte[] bytes = paintTexture.EncodeToPNG();
			
			//add to file
			System.IO.File.WriteAllBytes(savePath+saveName+"_painted.png", bytes);
		}
		
		//screen capture should be used sparingly here with this methods as the sustained calls to 
		//ReadPixels will frame rate the game badly.
		if(saveScreenToDisk ){
			// Capture runs in a coroutine because ReadPixels must wait until the frame has
			// finished rendering.
			StartCoroutine("readScreenPixels");
		}
	}

	IEnumerator readScreenPixels(){
		//only save 1 image.
		saveScreenToDisk=false;
		
		// Reading before end of frame would copy an incomplete back buffer.
		yield return new WaitForEndOfFrame();

		//create a new Rect mapped to the entire texture size of the screen res
		Rect screenRect = new Rect(0, 0, (float)Screen.width , (float)Screen.height);

		//read the screen
		Texture2D screenTex = new Texture2D((int) Screen.width, (int) Screen.height);

		// Reads the whole screen into the new texture starting at its origin.
		screenTex.ReadPixels(  screenRect , 0, 0, false);

		screenTex.Apply( );
		

		//encude to png
		byte[] screenBytes = screenTex.EncodeToPNG();
		
		//add to file
		System.IO.File.WriteAllBytes(savePath+saveName+"_screen.png", screenBytes);
		
		// The capture is only needed for the file, so its texture is freed.
		Destroy(screenTex);
	}
	
	//apples the texture changes
	private void applyTexturePainting(){
				//texture is finish, all changes this iteration.
					paintTexture.Apply();
	}
	
	
	private void DrawLine( int x1, int y1, int x2, int y2){
					
					//this algorithm for wiping texture to create a line to the source mesh
					//has been based by derivations of the below source.
					//  http://en.wikipedia.org/wiki/Bresenham%27s_line_algorithm
					//  http://wiki.unity3d.com/index.php?title=TextureDrawLine

					float dx = x2-x1;
					float dy = y2-y1;

					float max=Mathf.Abs (dx);
					
					if (Mathf.Abs (dy)>max){
						max = Mathf.Abs (dy);	
					}
					
					// The number of steps is the longer axis length, so every pixel on that axis
					// gets painted; for a line from (0,0) to (4,2), max is 4 and yIncrement is
					// 0.5.
					int steps=(int)max;

					// When both points are the same, max is zero and the increments are NaN; the
					// loop still paints one pixel at the start.
					float xIncrement = dx/max;

					float yIncrement=dy/max;
					
					float xPos=x1;
					float yPos=y1;
					
					// Inclusive bound so both end points are painted.
					for(int i=0;i<=steps;i++){
									paintTexture.SetPixel(Mathf.RoundToInt(xPos),Mathf.RoundToInt(yPos),paintColor);
									xPos+=xIncrement;
									yPos+=yIncrement;
					}
	}
}
