/*
 * Turns the manager's event calls into SendMessage calls on callOnObj, or on its own GameObject
 * when callOnObj is null, with DontRequireReceiver so a missing handler is silent. Press and
 * release carry a bool, true for hit and false for miss, and go out only when the passed tag
 * equals inputTag; hover needs useHover and drag needs useDrag. Every event is dropped while
 * isActive is false. The bool results tell the manager whether the event was taken, which decides
 * whether it records or keeps tracking this receiver.
 */
using UnityEngine;

public class OBLEVIOInputReceiver : MonoBehaviour 
{
	public GameObject callOnObj;
	/// <summary>
	/// Must equal one of the manager's button names for press and release events to be taken.
	/// </summary>
	public string inputTag = "Input1";
	public bool useDrag ;
	public bool useHover = true ;
		
	Collider inputCollider; 

	bool isActive = true;
	/// <summary>
	/// Whether isActive is restored after a scene load; setInputActiveState sets it too, so an
	/// explicit off outlasts the load.
	/// </summary>
	bool reActivateOnLoad =  true ;

	private void Awake ()
	{	
		this.inputCollider = this.GetComponent(typeof(Collider)) as Collider;	
		if(this.inputCollider == null)
		{
			Debug.LogWarning("ERROR: no collider on OBLEVIOInputReceiver: " + this.name);
		}
	}
	
	private void OnLoadedSceneStart ()
	{	
		if(this.reActivateOnLoad)
		{
			this.isActive  = true ;
		}
	}
	
	/// <summary>
	/// Saves the current state before disabling. Example: a receiver inactive before the load saves
	/// false and stays inactive after OnLoadedSceneStart.
	/// </summary>
	private void OnNewSceneBeginLoad ()
	{		
		this.reActivateOnLoad  = this.isActive ;
		this.isActive  = false ;		
	}
	
	public void setInputActiveState(bool state )
	{		
		this.isActive  = state ;
		this.reActivateOnLoad =  state ;
	}	
	public void setInputActiveState(bool state, bool adjustCollider )
	{		
		this.isActive  = state ;
		this.reActivateOnLoad =  state ;
		if(adjustCollider)
		{
			// A disabled collider is no longer hit by the manager's raycasts, so the receiver gets
			// no events at all.
			this.inputCollider.enabled =  state ;				
		}
	}	
	
	public bool getInputActiveState()
	{
		return this.isActive ;
	}
	
	public Collider getCollider()
	{
		return this.inputCollider ;
	}
	
	//INPUT EVENTS|
	public bool OnInputDownHit(string useInputTag )
	{
		if(!this.isActive)
		{			
			return false;
		}
		// A true result is what lets checkInputDown record this receiver as pressed.
		if(useInputTag == this.inputTag)
		{
			if(this.callOnObj != null)
			{
				this.callOnObj.SendMessage("OnInputDownReceived",true,SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				this.SendMessage("OnInputDownReceived",true,SendMessageOptions.DontRequireReceiver);
			}
			return true ;
		}
		return false;
	}
	
	public bool OnInputDownMiss(string useInputTag )
	{
		if(!this.isActive)
		{			
			return false;
		}
		if(useInputTag == this.inputTag)
		{
			if(this.callOnObj != null)
			{
				this.callOnObj.SendMessage("OnInputDownReceived",false,SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				this.SendMessage("OnInputDownReceived",false,SendMessageOptions.DontRequireReceiver);
			}
			return true  ;
		}
		return  false  ;
	}
	
	public bool OnInputUpHit(string useInputTag )
	{
		if(!this.isActive)
		{			
			return false;
		}
		if(useInputTag == this.inputTag)
		{
			if(this.callOnObj != null)
			{
				this.callOnObj.SendMessage("OnInputUpReceived",true,SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				this.SendMessage("OnInputUpReceived",true,SendMessageOptions.DontRequireReceiver);
			}
			return true  ;
		}
		return  false  ;
	}
	
	public bool OnInputUpMiss(string useInputTag )
	{
		if(!this.isActive)
		{			
			return false;
		}
		if(useInputTag == this.inputTag)
		{
			if(this.callOnObj != null)
			{
				this.callOnObj.SendMessage("OnInputUpReceived",false,SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				this.SendMessage("OnInputUpReceived",false,SendMessageOptions.DontRequireReceiver);
			}
			return true ;
		}
		return false ;
	}
	
	public bool OnInputHoverHit()
	{
		if(!this.isActive)
		{			
			return false;
		}
		// The result decides whether the manager keeps this as the hovered receiver.
		if(this.useHover)
		{
			if(this.callOnObj != null)
			{
				this.callOnObj.SendMessage("OnInputHoverReceived",true,SendMessageOptions.DontRequireReceiver);
		
			}
			else
			{
				this.SendMessage("OnInputHoverReceived",true,SendMessageOptions.DontRequireReceiver);
			}
			return true ;
		}
		return false ;
	}
	
	public bool OnInputHoverMiss()
	{
		if(!this.isActive)
		{			
			return false;
		}
		if(this.useHover)
		{
			if(this.callOnObj != null)
			{			
				this.callOnObj.SendMessage("OnInputHoverReceived",false,SendMessageOptions.DontRequireReceiver);
			}
			else
			{			
				this.SendMessage("OnInputHoverReceived",false,SendMessageOptions.DontRequireReceiver);
			}
			return true  ;
		}
		return  false ;
	}
	
	public bool OnInputDrag(Vector3 deltaPosition)
	{
		if(!this.isActive)
		{			
			return false;
		}
		// A false result makes the manager stop tracking this drag.
		if(!this.useDrag)
		{
			return  false ;
		}
		if(this.callOnObj != null)
		{			
			this.callOnObj.SendMessage("OnInputDragReceived",deltaPosition,SendMessageOptions.DontRequireReceiver);
		}
		else
		{			
			this.SendMessage("OnInputDragReceived",deltaPosition,SendMessageOptions.DontRequireReceiver);
		}
		return true ;		
	}
	
	public bool OnInputDragStop()
	{
		// A receiver deactivated during a drag gets no stop message.
		if(!this.isActive)
		{			
			return false;
		}
		if(!this.useDrag)
		{
			return  false ;
		}
		
		if(this.callOnObj != null)
		{			
			this.callOnObj.SendMessage("OnInputDragStopReceived",SendMessageOptions.DontRequireReceiver);
		}
		else
		{			
			this.SendMessage("OnInputDragStopReceived",SendMessageOptions.DontRequireReceiver);
		}
		return true ;		
	}	
}
