using UnityEngine;

/// <summary>
/// Takes a sprite sheet an exports the individual tiles of the sheet into individual image tiles.
/// </summary>
/// 
[ExecuteInEditMode]
public class SplitTexture : MonoBehaviour {
	
	/// <summary>
	/// A texture 2d to be converted to individual images.
	/// </summary>
	public Texture2D useTexture;
	
	/// <summary>
	/// The number of columns on the sprite sheet.
	/// </summary>
    public int columns;
	
	/// <summary>
	/// The number of rows on the sprite sheet.
	/// </summary>
	public int rows;
	
	/// <summary>
	/// The path to save the individual tiles generated from the source texture.
	/// e.g. "C:/Assets/ImageFolder/";
	/// NOTE: You must include a trailing slash or the save process will fail.
	/// </summary>
	public  string savePath;
	
	/// <summary>
	/// The name to give each individual image created.
	/// NOTE: You should only use a simple name, a number will be part of the name final generation.
	/// </summary>
	public string saveName;
	
	
	/// <summary>
	/// A boolean to execute the splitting process.
	/// </summary>
	public bool process;
	private void Update () {
		
		//check for errors
		if(useTexture==null || savePath==string.Empty || saveName==string.Empty){
			return;
		}
		
		//check if we should proccess
		if(!process){
			return;
		}
		
		//calculate pixel dimensions per column and row
		int pixelW=useTexture.width/columns;
		int pixelH=useTexture.height/rows;
		
		
		for(int i=0;i<rows;i++){
			//get the y position on source
			for(int j=0;j<columns;j++){
				//get the x position opn source
			Color[] pix = useTexture.GetPixels(pixelW*j, useTexture.height-pixelH*(i+1),pixelW,pixelH,0);
			Texture2D destTex = new Texture2D(pixelW, pixelH);
			destTex.SetPixels( pix );
				
				//calculate teh saved file name
				int fileID= i*columns+j;
				
				//encode pixels to png
			byte[] bytes = destTex.EncodeToPNG();
			
				//add to file
			System.IO.File.WriteAllBytes(savePath+saveName+fileID.ToString()+".png", bytes);
			DestroyImmediate(destTex);
				
			}	
		}
		
		// Reset so the export runs once per inspector toggle rather than every frame.
		process=false;
    }
}
