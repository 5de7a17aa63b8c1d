using UnityEngine;

/// <summary>
/// This script holds a drop item that can be clicked on to generate
/// resources and a small rising text effect to show the player
/// amount resource received.
/// </summary>
/// 
public class resourceDrop : MonoBehaviour {
	
	/// <summary>
	/// Serialized enums are stored by number, so reordering or inserting ResourceType values
	/// changes what saved scenes and prefabs mean.
	/// </summary>
	[SerializeField]
	private ResourceType resourceType;
	
	//ref to an audio class
	[SerializeField]
	private OBLEVIOAudioTransmitter audioSfx;
	
	//holds the drop sfx
	[SerializeField]
	private AudioClip dropSfx;
	
	//hidden the inner sprite
	[SerializeField]
	private GameObject sprite;
	
	
	//holds a rising effect
	[SerializeField]
	private RisingTextEffect risingEffect;
	
	//holds a ref to an anim to fire
	[SerializeField]
	private Animation unityAnim;
	
	//input controller 
	public OBLEVIOInputReceiver inputCtrl;
	
	//holds the money amount for this instance.
	private int dropAmount;
	
	//can be used to call a method on the owner object when the 
	//resource drop is clicked.
	[SerializeField]
	private GameObject onClickedCallOnObj;
	
	/// <summary>
	/// Sets the amount of resource for this instance.
	/// </summary>
	/// <param name='amount'>
	/// @param Amount of resource received.
	/// </param>
	public void setDropAmount(int amount){
		//set ref
		dropAmount =amount;
		
		//update rising text effect
		risingEffect.setText("+"+dropAmount);
	}


	public void setClickCallOnObj(GameObject useObj){
		onClickedCallOnObj=useObj;
	}

 
  
	private void Update () {
	
		//self destruct if rising text is gone
		if(risingEffect==null){
			// The drop object is removed once its rising text effect is gone.
			Destroy(this.gameObject);
		}
	}
	
	/// <summary>
	/// Play the specified playSFX.
	/// </summary>
	/// <param name='playSFX'>
	/// Play sf.
	/// </param>
	public void Play(bool playSFX){
		if(playSFX){
			//play 
			audioSfx.PlayClip(dropSfx, false );
		}
		
		unityAnim.Play();
		
	}
	

	
	//called when the money bag is clicked
	private void OnInputDownReceived(bool didHit){
		//check hit
		if(didHit){
			OnDropClicked();
		}
	}
	
	private void OnInputHoverReceived(bool isOver){
		if(isOver){
			// Hovering collects the drop the same as a click.
			OnDropClicked();
		}
	}

	//called when the money bag is clicked
	private void OnInputDragReceived(Vector3 deltaPosition){
	 	OnDropClicked();
	}
	
	
	/// <summary>
	/// Raises the bag clicked event.
	/// </summary>
	public void OnDropClicked(){
		//ends reception of input
		inputCtrl.setInputActiveState(false);

		
		//hide sprite
		sprite.renderer.enabled=false;
		
		//apple rising effect
		risingEffect.Play();
		

		//apply to resource manager
		Global.levelManager.addResourceAmount(resourceType,dropAmount);
			
		//call back to object if available
		if(onClickedCallOnObj!=null){
			//broadcast message and ignore failure
			onClickedCallOnObj.SendMessage("OnResourceDropClicked", SendMessageOptions.DontRequireReceiver);
		}	
	}
	
}
