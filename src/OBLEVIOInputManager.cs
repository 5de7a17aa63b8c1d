/*
 * Each frame, while input is active and the pointer is inside the screen, routes button and
 * pointer state to OBLEVIOInputReceiver components found by a ray from the pointer on layer mask
 * 1, the Default layer. The work runs as hover, release, drag and press passes, in that order, and
 * each pass casts its own ray. Per-tag arrays, all sized from useInputTags in Start, record for
 * each button which receiver took the press, which one the pointer left while the button was held,
 * which one is being dragged and where that drag began. Changing useInputTags after Start leaves
 * these arrays out of step with it.
 */
using UnityEngine;

/// <summary>
/// Routes pointer input to OBLEVIOInputReceiver components under the cursor. Each entry in
/// useInputTags is a button name, and index i lines up across every per-tag array.
/// </summary>
public class OBLEVIOInputManager : MonoBehaviour 
{		
	/// <summary>
	/// When true, Update sets one of the three textures every frame it processes input.
	/// </summary>
	public bool isCustomCursor;
	public Texture2D normalTex;
	public Texture2D hoverTex;
	public Texture2D downTex;
	public Vector2 cursorHotSpot = new Vector2(0,0);
	
	[SerializeField]
	private bool  isInputActive;
	/// <summary>
	/// When true the hover pass is skipped, so receivers get no hover events.
	/// </summary>
	bool isTouchScreen;
	
	[SerializeField]
	private string[] useInputTags ;
	/// <summary>
	/// True while a button is up; it turns false on the first frame a press is seen and back to
	/// true on release, so each press is claimed only once.
	/// </summary>
	private bool[] inputTagsFree;
	
	//cursor interaction
	private OBLEVIOInputReceiver[] receiversDownOn;
	/// <summary>
	/// Holds the pressed receiver once the pointer has left it while the button is held; the hover
	/// pass ignores it and its release goes out as a miss.
	/// </summary>
	private OBLEVIOInputReceiver[] receiversDownOnMissed;
	private OBLEVIOInputReceiver receiverHoverOn ;
	
	//drag interaction
	private OBLEVIOInputReceiver[] receiversDrag;
	/// <summary>
	/// World hit point where drag tracking began on the current receiver; drag deltas are measured
	/// from here rather than from the previous frame.
	/// </summary>
	private Vector3[] dragPrevPositions;
	
	private void Start () 
	{
		this.inputTagsFree =  new bool[this.useInputTags.Length];
		this.receiversDownOn =  new OBLEVIOInputReceiver[this.useInputTags.Length];	
		this.receiversDownOnMissed =  new OBLEVIOInputReceiver[this.useInputTags.Length];	
		this.receiversDrag =  new OBLEVIOInputReceiver[this.useInputTags.Length];	
		this.dragPrevPositions  =  new Vector3[this.useInputTags.Length];	
		// Every button starts as free, so a button already held when play begins is treated as a
		// new press.
		for(int i = 0;i < this.useInputTags.Length;i++)
		{
			this.inputTagsFree[i]  = true;
		}
	}
	
	public void setIsTouchScreen(bool state )
	{
		this.isTouchScreen  = state;
	}
	
	public void setInputActiveState (bool state)
	{
		this.isInputActive  = state;
	}
	
	public bool getInputActiveState ()
	{
		return this.isInputActive ;
	}

	public void setCustomCursor(bool state)
	{	
		// On mobile the call returns without storing the flag, so isCustomCursor keeps its
		// serialized value.
		if (Global.mainCtrl.isMobilePlatform) return;
		
		isCustomCursor = state;
		
		if(state)
		{
			Cursor.SetCursor(normalTex, cursorHotSpot,  CursorMode.Auto) ;	
		}
		else
		{
			// A null texture restores the system cursor.
			Cursor.SetCursor(null, new Vector2(0,0), CursorMode.Auto) ;	
		}	
	}
	
	private void Update () 
	{
		if(this.isInputActive )
		{
			Vector3 inputPos = Input.mousePosition;

			// Nothing is processed while the pointer is outside the window, so a release made
			// there is only handled once the pointer comes back.
			if(inputPos.x >= 0 && inputPos.x <= Screen.width 
				&& inputPos.y >= 0 && inputPos.y <= Screen.height)
			{
				if(!this.isTouchScreen)
				{
					this.checkInputHover();
				}
				// Release runs before press so a slot freed this frame is cleared before a new
				// press can claim it. Because press runs after drag, on the first frame of a press
				// the drag pass still sees the slot as free.
				this.checkInputUp();
				this.checkInputDrag();
				this.checkInputDown();
				
				if(this.isCustomCursor)
				{						
					// Only the first tag's press selects the pressed texture; otherwise hover wins
					// over normal.
					if(this.receiversDownOn[0] != null )
					{
						Cursor.SetCursor(downTex, cursorHotSpot,  CursorMode.Auto) ;
					}
					else if(this.receiverHoverOn != null )
					{
						Cursor.SetCursor(hoverTex, cursorHotSpot, CursorMode.Auto );
					}
					else 
					{
						Cursor.SetCursor(normalTex, cursorHotSpot, CursorMode.Auto);
					}						
				}
			}
		}
	}
	
	/// <summary>
	/// Hovering the same receiver again returns early, so the hover hit fires once on entry. A
	/// receiver pressed and then left is ignored while it is in receiversDownOnMissed. Otherwise
	/// the old hover gets a miss and the new receiver is kept only if OnInputHoverHit accepts it; a
	/// refusal leaves nothing hovered, so the hit is offered again next frame.
	/// </summary>
	private void checkInputHover ()
	{
		RaycastHit hit ;		
		OBLEVIOInputReceiver receiver = null ;
		
		if(Physics.Raycast(Camera.main.ScreenPointToRay( Input.mousePosition),out hit, float.PositiveInfinity, 1 ))
		{
			receiver = (OBLEVIOInputReceiver)(hit.collider.GetComponent(typeof(OBLEVIOInputReceiver))) ;		
		}
		
		if(receiver != null && this.receiverHoverOn == receiver)
		{
			return;
		}
		
		for(int i = 0; i < this.receiversDownOnMissed.Length;i++)
		{	
			if(receiver != null && receiver == this.receiversDownOnMissed[i])
			{
				return;
			}
		}
		if(this.receiverHoverOn != null && this.receiverHoverOn != receiver)
		{
			this.receiverHoverOn.OnInputHoverMiss();
			this.receiverHoverOn = null;
		}
		
		if(receiver != null && receiver.OnInputHoverHit())
		{
			this.receiverHoverOn = receiver;
		}
		else
		{
			this.receiverHoverOn = null;
		}
	}
	
	private void checkInputUp ()
	{
		RaycastHit hit ;		
		OBLEVIOInputReceiver receiver = null ;
		
		if(Physics.Raycast (Camera.main.ScreenPointToRay( Input.mousePosition),out hit, float.PositiveInfinity, 1 ))
		{
			receiver = (OBLEVIOInputReceiver)(hit.collider.GetComponent(typeof(OBLEVIOInputReceiver))) ;
		}	
		
		for(int i=0; i < this.useInputTags.Length ;i++)
		{
			if(!Input.GetButton(this.useInputTags[i])  && !this.inputTagsFree[i])
			{
				this.inputTagsFree[i] = true;
				
				bool sendUpMiss  = true;
				// An up hit needs the pointer over the pressed receiver and the press never to
				// have left it. Example: press on A, move off (A is recorded as missed), come back
				// and release, and A gets one up miss from the next block; the following block
				// skips it because missed equals pressed.
				if(receiver != null && this.receiversDownOn[i] ==  receiver && this.receiversDownOn[i] != this.receiversDownOnMissed[i])
				{ 
					sendUpMiss = false;
					this.receiversDownOn[i].OnInputUpHit(this.useInputTags[i] ) ;
				}
				if(this.receiversDownOn[i] != null  && sendUpMiss)
				{
					this.receiversDownOn[i].OnInputUpMiss(this.useInputTags[i] );
				}
				// A receiver that was left during the press gets an up miss, unless it just got one.
				if(this.receiversDownOnMissed[i] != null && this.receiversDownOnMissed[i] != this.receiversDownOn[i])
				{
					this.receiversDownOnMissed[i].OnInputUpMiss(this.useInputTags[i] );
				}
				// Clearing both slots ends the press and lets the hover pass see that receiver
				// again.
				this.receiversDownOn[i] = null;
				this.receiversDownOnMissed[i] = null;
			}
		}
	}
	private void checkInputDown ()
	{
		RaycastHit hit ;		
		OBLEVIOInputReceiver receiver = null ;
		
		if(Physics.Raycast (Camera.main.ScreenPointToRay( Input.mousePosition),out hit, float.PositiveInfinity, 1 ))
		{
			receiver = (OBLEVIOInputReceiver)(hit.collider.GetComponent(typeof(OBLEVIOInputReceiver))) ;
		}
		
		// Once one tag's new press is accepted, other tags pressed in the same frame are marked
		// held but claim no receiver.
		bool checkForDown = true ;		
		for(int i = 0; i < this.useInputTags.Length ;i++)
		{
			if(Input.GetButton(this.useInputTags[i]))
			{
				if(this.inputTagsFree[i])
				{
					// The slot is taken even when nothing accepts the press, so a press that began
					// on empty space cannot claim a receiver by sliding onto it.
					this.inputTagsFree[i] = false;
					// only one input can be handled per click and receiver(button) hit
					if(checkForDown && receiver != null && receiver.OnInputDownHit(this.useInputTags[i]))
					{
						this.receiversDownOn[i] = receiver  ;
						checkForDown = false ;	
					}
				}
				// While held, leaving the pressed receiver sends one down miss and records it; the
				// missed check stops repeats, and coming back does not send a new down hit.
				if( this.receiversDownOn[i] != null && this.receiversDownOnMissed[i] != this.receiversDownOn[i] && receiver != this.receiversDownOn[i] )
				{
					
					this.receiversDownOn[i].OnInputDownMiss(this.useInputTags[i]) ;
					this.receiversDownOnMissed[i] =  this.receiversDownOn[i] ;
				}
			}
		}
	}
	
	private void checkInputDrag ()
	{
		RaycastHit hit ;		
		OBLEVIOInputReceiver receiver = null ;
		
		if(Physics.Raycast (Camera.main.ScreenPointToRay( Input.mousePosition),out hit, float.PositiveInfinity, 1 ))
		{
			receiver = (OBLEVIOInputReceiver)(hit.collider.GetComponent(typeof(OBLEVIOInputReceiver))) ;
		}
		
		for(int i = 0; i < this.useInputTags.Length ;i++)
		{
			if(Input.GetButton(this.useInputTags[i]))
			{
				// Example: tracking began at (0,0,0) and the hit is now (1,0,0); the delta sent is
				// start minus current, (-1,0,0). A false return from the receiver drops tracking.
				if(receiver != null &&  receiver == this.receiversDrag[i])
				{
					if(hit.point != this.dragPrevPositions[i])
					{										
						Vector3 deltaPosition = this.dragPrevPositions[i] - hit.point ;
						if(!this. receiversDrag[i].OnInputDrag(deltaPosition))
						{
							this.receiversDrag[i]  = null;
						}
					}					
				}
				else
				{									
					// On a newly entered drag receiver while the button was already held, a zero
					// delta is sent before tracking restarts at the current hit point.
					if(!this.inputTagsFree[i] && receiver != null && receiver.useDrag)
					{
						Vector3 deltaPosition = new Vector3(0,0,0);
						receiver.OnInputDrag(deltaPosition);
					}
					
					if(receiver != null && receiver.useDrag )
					{			
						this.receiversDrag[i] = receiver;					
						this.dragPrevPositions[i] = hit.point;						
					}
				}				
			}
			else
			{
				// Tracking survives moving off the receiver and ends only on release, with one
				// stop event.
				if(this.receiversDrag[i] != null)
				{
					this.receiversDrag[i].OnInputDragStop();
					this.receiversDrag[i] = null;
				}	
			}
		}
	}
}
