using UnityEngine;

/// <summary>
/// This script holds a money bag that can be clicked on to generate
/// money resources and a small rising text effect to show the player
/// amount of money received.
/// </summary>
/// 
public class moneyBag : MonoBehaviour {

	//ref to an audio class
	[SerializeField]
	private OBLEVIOAudioTransmitter audioSfx;
	
	//holds the drop sfx
	[SerializeField]
	private AudioClip moneyDropSfx;
	
	//hidden the inner sprite
	[SerializeField]
	private GameObject moneyBagSprite;
	
	
	//holds a rising effect
	[SerializeField]
	private RisingTextEffect risingEffect;
	
	//holds a ref to an anim to fire
	[SerializeField]
	private Animation unityAnim;
	
	
	//holds a move effect to play
	[SerializeField]
	private OBLEVIOMovement moveEffect;
	
	//input controller 
	public OBLEVIOInputReceiver inputCtrl;
	
	//holds the plot that controls this instance.
	private Plot controllingPlot;
	
	//holds the money amount for this instance.
	private int moneyAmount;
	
	
	/// <summary>
	/// Sets the controlling plot.
	/// </summary>
	/// <param name='usePlot'>
	/// Use plot.
	/// </param>
	public void setControllingPlot(Plot usePlot){
		//set ref
		controllingPlot =usePlot;
	}
	/// <summary>
	/// Sets the amount of money for this instance.
	/// </summary>
	/// <param name='amount'>
	/// @param Amount of money received.
	/// </param>
	public void setMoneyAmount(int amount){
		//set ref
		moneyAmount =amount;
		
		//update rising text effect
		risingEffect.setText("+"+moneyAmount);
	}
	
	
	private void Update () {
	
		//self destruct if rising text is gone
		if(risingEffect==null){
			// The bag outlives its click until the rising text destroys itself, then removes
			// itself too.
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
			audioSfx.PlayClip(moneyDropSfx, false );
		}
		
		// The animation must be assigned; only the move effect is optional.
		unityAnim.Play();
		
		//check move
		if(moveEffect!=null){
			//play the move effect
			moveEffect.Play();
		}
	}
	
	
	
	
	/// <summary>
	/// Sets the down target.
	/// </summary>
	/// <param name='newTargetPos'>
	/// New target position.
	/// </param>
	public void setMoveTarget(Vector3 newTargetPos){
		// Requires a move effect; unlike Play, this does not check for null.
		moveEffect.setTarget(newTargetPos);
	}
	
	//called when the money bag is clicked
	private void OnInputDownReceived(bool didHit){
		//check hit
		if(didHit){
			OnBagClicked();
		}
	}
	
	public void OnInputHoverReceived(bool isOver){
		if(isOver){
			// Hovering collects the bag the same as a click.
			OnBagClicked();
		}
	}

	//called when the money bag is clicked
	private void OnInputDragReceived(Vector3 deltaPosition){
	 	OnBagClicked();
	}
	
	
	/// <summary>
	/// Raises the bag clicked event.
	/// </summary>
	public void OnBagClicked(){
		//ends reception of mouse input
		inputCtrl.gameObject.SetActive(false);
		
		//apple rising effect
		risingEffect.Play();
		
		//call for plot to clear 
		if(controllingPlot!=null){
			// Bags without a plot still pay out; only the plot flag is skipped.
			controllingPlot.setMoneyBagExist(false);
		}
		
		
		//apply to resource manager
		Global.levelManager.addResourceAmount(ResourceType.money,moneyAmount);
		
		//hide the money bag sprite
		moneyBagSprite.renderer.enabled=false;
	}
}
