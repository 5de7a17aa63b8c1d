using UnityEngine;

/// <summary>
/// This is a small editor run script used to sort images by name,
/// then rename them to consecutive numeric values.
/// </summary>
/// 
[ExecuteInEditMode]
public class renamePNGs : MonoBehaviour {
	
	/// <summary>
	/// A collection of images that should be renamed.
	/// </summary>
	public Texture2D[] useTextures;
	
	
	/// <summary>
	/// A bool to determine if the images should be auto sorted, 
	/// if the list order is unknown the images will not be sorted with
	/// this set to false.
	/// </summary>
	public bool sortByName;
	
	
	/// <summary>
	/// The base name of each file, this should not change. This will increment
	/// as the base image (ie eye_000) then 1, 2, 4, etc.
	/// </summary>
	public string baseName;
	
	
	/// <summary>
	/// The offset of the sorted images if beginning at number other than 0.
	/// </summary>
	public int startOffset=0;
	
	/// <summary>
	/// The amount to step the file name numeric value by.
	/// </summary>
	public int step=1;
	
	/// <summary>
	/// The folder path to save images to.
	/// NOTE: This must have a trailing slash.
	/// </summary>
	public  string savePath;
	
	
	/// <summary>
	/// The base name of the new image.
	/// </summary>
	public string saveName;
	
	
	/// <summary>
	/// A boolean to execute the renaming process on the images.
	/// </summary>
	public bool process;
	
	
	private void Update () {
		
		//check if we should sort
		if(sortByName){
			// Sorting runs before the error checks and turns itself off after one pass.
			sortImagesByName();
		}
		
		
		//check for errors
		if(useTextures.Length==0 || savePath==string.Empty || saveName==string.Empty){
			return;
		}
		
		//check if we should proccess
		if(!process){
			return;
		}
		
		// Files are numbered by list position starting at 0; startOffset and step are used only
		// for sorting.
		for(int i=0; i<useTextures.Length;i++){
		//calculate the saved file name
				int fileID= i;
				
				//encode pixels to png
			byte[] bytes = useTextures[i].EncodeToPNG();
			
				//add to file
			System.IO.File.WriteAllBytes(savePath+saveName+fileID.ToString()+".png", bytes);
		}
		
		process=false;
	
	}
	
	
	
	/// <summary>
	/// Reorders useTextures so index i holds the texture numbered i*step+startOffset; with offset 1
	/// and step 2, index 3 gets number 7.
	/// </summary>
	private void sortImagesByName(){
		//turm off autosort
		sortByName=false;
		//holds a copy of all textures
		Texture2D[] localCopy= new Texture2D[useTextures.Length];
		for(int i=0;i<localCopy.Length;i++){
			localCopy[i] = useTextures[i];
		}
		
		
		 
		//split text base name
		char[] charString=baseName.ToCharArray();
		
		//itererat through all textures and match the numeric, place accordingly.		
		for(int i=0;i<useTextures.Length;i++){
			
			for(int j=0;j<localCopy.Length;j++){
				//get numeric value from texture name
				int val= System.Convert.ToInt16( localCopy[j].name.TrimStart(charString));
				
				
				//match it in terms of step and starting offset
				if(val==(i*step+startOffset)){
					// Slots with no matching number keep their former texture.
					useTextures[i]=localCopy[j];
					break;
				}
			}
		}
	}
}
