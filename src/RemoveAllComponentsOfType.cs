using UnityEngine;

/// <summary>
/// This is a small editor run script that removes all scripts or all audio sources
/// from this game object and its children.
/// </summary>
/// 
[ExecuteInEditMode]
public class RemoveAllComponentsOfType : MonoBehaviour {
	
	public bool removeScripts;
	public bool removeAudioSource;
	
	/// <summary>
	/// Editor-only tool; it removes itself once the game is played.
	/// </summary>
	private void Awake () {
		//remove itself if the application is being played
		if(Application.isPlaying){
			Destroy(this);
		}
	}
	
	
	private void Update () {
		//check if we should remove scripts
		if(removeScripts){
			Component[] scripts= this.GetComponentsInChildren	<MonoBehaviour>();
			for(int i=0;i<scripts.Length;i++){
				// Skips itself so the tool survives removing every other script on the hierarchy.
				if(scripts[i]!=this){
					// DestroyImmediate is needed in edit mode, where deferred Destroy is not
					// allowed.
					DestroyImmediate(scripts[i]);
				}
			}
			//set bool to avoid recursive removal calls
			removeScripts=false;
		}
		
		//check if we should remove the audio source
		if(removeAudioSource){
			Component[] audioSources= this.GetComponentsInChildren	<AudioSource>();
			for(int i=0;i<audioSources.Length;i++){
				if(audioSources[i]!=this){
					DestroyImmediate(audioSources[i]);
				}
			}
			//set bool to avoid recursive removal calls
			removeAudioSource=false;
		}
	}	
}
