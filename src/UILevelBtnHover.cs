using UnityEngine;

/// <summary>
/// drawing class for the info that appears on a button hover
/// </summary>
public class UILevelBtnHover : MonoBehaviour 
{
	/// <summary>
	/// indicates the mobile state. in which it hides itself
	/// </summary>
	private bool isMobilePlatform;
	
	public GameObject[] bgElements; //the background elements to show/hide when hovering
	
	/// <summary>
	/// the drawing info elements for this buttonhover
	/// </summary>
	public UILevelBtnHoverInfo[] infoElements;
	
	/// <summary>
	/// indicates the pulse animation time. currently i use it just to let symbols in the buttonhover visually reflect btn charge affordability
	/// </summary>
	public float pulseTime;
	private float pulseCounter;
	
	private bool isPaused;
	private bool isHidden;
	
	// Use this for initialization
	void Start ()
	{
		isMobilePlatform = Global.mainCtrl.isMobilePlatform;
		
		if(isMobilePlatform)
		{
			// On mobile the background is dropped entirely so show and hide only toggle the info
			// elements.
			bgElements = new GameObject[0];	
		}
		else
		{
			//hide elements until button gets hovered
			hide();
		}
	}
	
	/*
	 * sets the info elements of this buttonhover
	 */
	public void setJobInfo(JobInfo useJobInfo)
	{
		// An element matched by both a cost and an agent entry ends up showing the agent amount,
		// since agents are written last.
		for(int i = 0;i < infoElements.Length;i++)
		{
			//first check the costs
			for(int j = 0;j < useJobInfo.costTypes.Length;j++)
			{
				if(useJobInfo.costTypes[j] == infoElements[i].resourceType)//we hit one of our elements
				{
					// Costs are formatted as values while agent counts are plain integers.
					infoElements[i].resourceText.setText(infoElements[i].resourceText.formatValueText(useJobInfo.costAmounts[j]));
					break;
				}//end if we hit one of our elements
			}//end loop job resource costs
		
			//then check the agents
			for(int j = 0;j < useJobInfo.agentTypes.Length;j++)
			{
				if(useJobInfo.agentTypes[j] == infoElements[i].resourceType)//we hit one of our elements
				{
					infoElements[i].resourceText.setText(useJobInfo.agentAmounts[j].ToString());
					break;
				}//end if we hit one of our elements
			}//end loop job agents
		}//end loop infoElements
	}
	
	void Update ()
	{
		if(!isPaused && !isHidden)
		{
			if(isMobilePlatform)
			{
				return;
			}
		
			// Every pulseTime seconds each unaffordable text toggles between bad and good colour,
			// giving a blink; affordable texts are left alone.
			pulseCounter = pulseCounter + Time.deltaTime;
			
			if(pulseCounter >= pulseTime)
			{
				pulseCounter = 0;
				for(int i = 0;i < infoElements.Length;i++)
				{
					if(!infoElements[i].isAffordable)
					{
						if(infoElements[i].resourceText.getTextColor() != infoElements[i].badTextColor)
						{
							infoElements[i].resourceText.setTextColor(infoElements[i].badTextColor);
						}
						else
						{
							infoElements[i].resourceText.setTextColor(infoElements[i].goodTextColor);
						}
					}
				}//end loop indicators
			}//end if pulsecounter
		}
	}
	
	void OnScenePause(bool state)
	{
		isPaused = state;
	}
	
	/*
	 * sets a specific resource to affordable or unaffordable
	 */
	public void setResourceAffordable(ResourceType useType, bool affordableState)
	{
		for(int k = 0;k < infoElements.Length;k++)
		{
			if(useType == infoElements[k].resourceType)
			{
				//we need to do this check so that the resource text always appears correclty, even it the button is not showing (but a resource has been changed)
				bool prevState = infoElements[k].isAffordable;
				
				infoElements[k].isAffordable = affordableState;
				
				//previous state was affordable, but resource is not, so indicate this
				if(prevState == true && affordableState == false)
				{
					infoElements[k].resourceText.setTextColor(infoElements[k].badTextColor);
				}
				
				//resource is back to normal because of new amount. set it back to normal
				if(affordableState == true)
				{
					infoElements[k].resourceText.setTextColor(infoElements[k].goodTextColor);
				}
		 	}//end if hit
		}//end elements loop for resource text
	}
	
	/// <summary>
	/// show the buttonHover, usually happens when the button gets hovered /pressed
	/// </summary>
	public void show()
	{
		isHidden = false;
		
		for(int i = 0;i < bgElements.Length;i++)
		{
			bgElements[i].renderer.enabled = true;
		}
		
		for(int i = 0;i < infoElements.Length;i++)
		{				
			infoElements[i].resourceIcon.renderer.enabled = true;	
			infoElements[i].resourceText.renderer.enabled = true;
		}
	}
	
	/// <summary>
	/// hides the buttonHover, usually happens when the buttton just has been pressed
	/// </summary>
	public void hide()
	{
		isHidden = true;
	
		for(int i = 0;i < bgElements.Length;i++)
		{
			bgElements[i].renderer.enabled = false;
		}
		
		for(int i = 0;i < infoElements.Length;i++)
		{
			// Elements marked alwaysShow stay visible when the hover hides.
			if(!infoElements[i].alwaysShow) //some drawelements always have to be shown, like the happieness when demolishing.
			{		
				infoElements[i].resourceIcon.renderer.enabled = false;	
				infoElements[i].resourceText.renderer.enabled = false;
			}
		}
	}	
}
