using UnityEngine;

[RequireComponent (typeof(OBLEVIOInputReceiver))]
[RequireComponent (typeof(OBLEVIOAudioTransmitter))]

/// <summary>
/// a basic level select button component
/// </summary>
public class UILevelBtn : MonoBehaviour
{	
	private UISelectManager uiSelectManager;
	public GameObject parentObj;
	
	private UILevelBtnActivity activityState; //current activity state
	public GameObject affordableIcon; //icon that shows that the level can be played
	public GameObject notAffordableIcon; //icon that shows that the level cant be played
	public GameObject doneIcon; //icon that shows that the level has been done
	public GameObject lockedIcon; //icon that shows that the level is locked
	
	private Vector3 normalScale;
	public Vector3 hoverDeltaPos = new Vector3(0, 0.2f, 0);
	public Vector3 hoverDeltaScale;
	private Vector3 hoverScale;
	public Vector3 downDeltaScale;
	private Vector3 downScale;
	
	public Texture image; //the normal image
	public Texture image_d; //the downstate image
	public Texture image_h; //the hoverstate image
	
	/// <summary>
	/// general class to transmit sound effect to the audiomanager
	/// </summary>
	private OBLEVIOAudioTransmitter audioEffect; 
	public AudioClip sfx_d; //sound effect played on down
	public AudioClip sfx_h; //sound effect played on hover
	public AudioClip sfx_u; //sound effect played on up
	
	public string buttonFunction; //calling function on click, must be defined in UISelectManager
	
	public UILevelBtnHover buttonHover; //script for infohover info on this button
	
	public string jobName;
	public string additionalJobData; //contains additional data for the jobs
	
	public OBLEVIOText btnTextInfo; //text field for displaying a button text
	
	private JobInfo jobInfo;
	private UILevelBtnJobInfo btnJobInfo; //the jobInfo for this button
	private bool isAffordable = true; //wether the player can afford this button job
	
	private bool isActive = true;
	
	public bool ignoreUIClosing; //set to true if this button should ignore gui closing
	
	private string textForInfoHint = string.Empty;
	public OBLEVIOText infoHintText;
	
	void Start ()
	{
		// btnJobInfo is created here, so setJobInfo must not run before Start or it will
		// dereference a null holder.
		btnJobInfo = new UILevelBtnJobInfo();
		
		if(parentObj == null)
		{
			parentObj = gameObject;
		}
		
		// Hover and down scales are offsets from the scale captured here, e.g. normal 1,1,1 plus
		// hoverDeltaScale 0.1,0.1,0 gives 1.1,1.1,1; changing the parent scale after Start is not
		// picked up.
		normalScale = parentObj.transform.localScale;
		hoverScale = normalScale + hoverDeltaScale;
		downScale = normalScale + downDeltaScale;
	}
	
	void OnLoadedSceneStart()
	{
		if(Global.mainCtrl.isMobilePlatform && buttonHover != null)
		{
			updateMobileHover();
		}
	}
	
	public void updateMobileHover()
	{
		if(Global.mainCtrl.isMobilePlatform)
		{
			if(isActive)
			{
				buttonHover.show();
			}
			else
			{
				buttonHover.hide();
			}
		}
	}
	
	void OnNewSceneLoaded()
	{
		// The select manager is looked up per loaded scene; setJobInfo and checkAffordable rely on
		// it, so they only work after this message has arrived.
		uiSelectManager = (UISelectManager)FindObjectOfType(typeof(UISelectManager));
		audioEffect = (OBLEVIOAudioTransmitter)GetComponent(typeof(OBLEVIOAudioTransmitter));
		
		infoHintText = uiSelectManager.infoHintText;
		
		// Icons stay visible only when the stored state matches, so a state set before the scene
		// loaded keeps its icon.
		if(doneIcon != null && activityState != UILevelBtnActivity.done)
		{
			doneIcon.renderer.enabled = false;
		}
		
		if(lockedIcon != null && activityState != UILevelBtnActivity.locked)
		{
			lockedIcon.renderer.enabled = false;
		}
		
		setJobInfo();
	}
	
	public void setNewBtnFunction(string newFunction)
	{
		buttonFunction = newFunction;
	}
	
	/// <summary>
	/// sets active state on this button and hooks up the proper icon. handles input functions
	/// </summary>
	/// <param name='newActivityState'>
	/// New activity state.
	/// </param>
	public void setActivityState(UILevelBtnActivity newActivityState)
	{
		// Done, locked and uiLocked enable their icon without a null check, so those icons must be
		// assigned for buttons that can enter these states.
		activityState = newActivityState;
		
		switch (activityState)
		{
			case UILevelBtnActivity.active:	
				if(doneIcon != null)
				{
					doneIcon.renderer.enabled = false;
				}
			
				if(lockedIcon != null)
				{
					lockedIcon.renderer.enabled = false;
				}
			
				isActive = true;
			break;
			
			case UILevelBtnActivity.done:
				doneIcon.renderer.enabled = true;
				isActive = false;
			break;
			
			case UILevelBtnActivity.locked:
				lockedIcon.renderer.enabled = true;
				isActive = false;
			break;
			
			case UILevelBtnActivity.uiLocked:
				lockedIcon.renderer.enabled = true;
				isActive = false;
			break;
			
			// Tutorial-locked and inactive buttons ignore input but show no icon.
			case UILevelBtnActivity.tutLocked:
				isActive = false;
			break;
			
			case UILevelBtnActivity.inactive:
				isActive = false;
			break;
		}
	}
	
	public UILevelBtnActivity getActivityState()
	{
		return activityState;
	}
	
	public void setJobName(string newJobName)
	{
		jobName = newJobName;
		setJobInfo();
	}
	
	public void setAdditionalJobData(string newData)
	{
		additionalJobData = newData;
	}
	
	public void setJobInfo()
	{
		// Buttons without a job name run a plain function and never query job info.
		if(jobName == null || jobName == string.Empty)
		{
			return;
		}
		
		btnJobInfo.jobName = jobName;
		btnJobInfo.additionalJobData = additionalJobData;
		jobInfo = uiSelectManager.getJobInfo(jobName,additionalJobData);
		
		if(buttonHover != null)
		{
			buttonHover.setJobInfo(jobInfo);
		}
	}
	
	public JobInfo getJobInfo()
	{
		return jobInfo;
	}
	
	public void checkAffordable()
	{
		if(jobName == null || jobName == string.Empty || jobInfo == null)
		{
			return;
		}	
		
		// Only active buttons are re-evaluated; other states keep their last affordability icon.
		if(activityState != UILevelBtnActivity.active)
		{
			return;
		}
		
		// Affordability is reset and rebuilt from every cost and agent entry; one shortfall makes
		// the whole job unaffordable while the hover still marks each resource separately.
		isAffordable = true;
		
		for(int i = 0;i < jobInfo.costTypes.Length;i++)
		{
			if(jobInfo.costTypes[i] == ResourceType.none)
			{
				continue;
			}
			
			int useAmount = uiSelectManager.getResourceAmount(jobInfo.costTypes[i]);
			
			bool useBool = true;
			// costAmounts and agentAmounts are indexed in parallel with their type arrays and must
			// be at least as long.
			if(useAmount < jobInfo.costAmounts[i])
			{
				isAffordable = false;
				useBool = false;
			}
			
			if(buttonHover != null)
			{
				buttonHover.setResourceAffordable(jobInfo.costTypes[i],useBool);
			}
		}
		
		for(int i = 0;i < jobInfo.agentTypes.Length;i++)
		{
			if(jobInfo.agentTypes[i] == ResourceType.none)
			{
				continue;
			}
			
			// Agents are checked against the available amount, not the total, so workers already
			// assigned do not count.
			int useAmount = uiSelectManager.getResourceAvailableAmount(jobInfo.agentTypes[i]);
			
			bool useBool = true;
			if(useAmount < jobInfo.agentAmounts[i])
			{
				isAffordable = false;
				useBool = false;
			}
			
			if(buttonHover != null)
			{
				buttonHover.setResourceAffordable(jobInfo.agentTypes[i],useBool);
			}
		}
		
		if(affordableIcon != null && notAffordableIcon != null)
		{
			if(isAffordable)
			{
				notAffordableIcon.renderer.enabled = false;
				affordableIcon.renderer.enabled = true;				
			}
			else
			{
				affordableIcon.renderer.enabled = false;
				notAffordableIcon.renderer.enabled = true;
			}
		}
	}
	
	/// <summary>
	/// sets a text for the info hint in UISelectRenderer. this is for the info hint at the bottom of the renderer
	/// </summary>
	/// <param name='useText'>
	/// Use text.
	/// </param>
	public void setInfoHintText(string useText)
	{
		textForInfoHint = useText;
	}
	
		
	void OnInputHoverReceived(bool isOver)
	{
		// Inactive buttons skip both enter and exit, so a button deactivated while hovered keeps
		// its raised position and scale.
		if(!isActive)
		{
			return;
		}
	
		if(isOver)
		{
			if(image_h != null)
			{
				renderer.material.SetTexture("_MainTex",image_h);
			}
		
			if(sfx_h)
			{
				audioEffect.PlayClip(sfx_h,false);
			}

			if(buttonHover != null)
			{
				buttonHover.show();
			}
			
			// Position is shifted relatively, so enter and exit must arrive in pairs or the button
			// drifts by hoverDeltaPos each time.
			parentObj.transform.localPosition = parentObj.transform.localPosition + hoverDeltaPos;
			parentObj.transform.localScale = hoverScale;
			
			infoHintText.setText(textForInfoHint);
		}
		else
		{
			if(image != null)
			{
				renderer.material.SetTexture("_MainTex",image);
			}
			
			if(buttonHover != null)
			{
				buttonHover.hide();
			}
			
			parentObj.transform.localPosition = parentObj.transform.localPosition - hoverDeltaPos;
			parentObj.transform.localScale = normalScale;
			
			infoHintText.setText(string.Empty);
		}
	}
	
	void OnInputDownReceived(bool didHit)
	{
		// A down outside the button only restores the normal look, even on an inactive button.
		if(!didHit)
		{
			if(image != null)
			{
				renderer.material.SetTexture("_MainTex",image);
			}
			
			parentObj.transform.localScale = normalScale;
		
			return;
		}
	
		if(!isActive)
		{
			return;
		}
	
		if(image_d != null)
		{
			renderer.material.SetTexture("_MainTex",image_d);
		}
		
		if(sfx_d != null)
		{
			audioEffect.PlayClip(sfx_d,false);
		}

		parentObj.transform.localScale = downScale;
	}
	
	void OnInputUpReceived(bool didHit)
	{
		if(!isActive)
		{
			return;
		}
	
		if(didHit)
		{
			// With a job name the manager function receives the job info as its argument;
			// SendMessage needs the function name in buttonFunction to exist on UISelectManager,
			// and a missing one is silently ignored.
			if(jobName != null && jobName != string.Empty)
			{
				uiSelectManager.SendMessage(buttonFunction,btnJobInfo,SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				uiSelectManager.SendMessage(buttonFunction,SendMessageOptions.DontRequireReceiver);
			}
			
			if(sfx_u != null)
			{
				audioEffect.PlayClip(sfx_u,false);
			}
			
			if(image != null)
			{
				renderer.material.SetTexture("_MainTex",image);
			}
			
			parentObj.transform.localScale = normalScale;
		}
	}
}

[System.Serializable]
/// <summary>
/// hold all information concering displaying resources of a button hover that contain job costs, like income and agent resourcs
/// </summary>
public class UILevelBtnHoverInfo
{
	/// <summary>
	/// the resource type to be displayed
	/// </summary>
	public ResourceType resourceType;
	
	/// <summary>
	/// the icon object for the resource type
	/// </summary>
	public GameObject resourceIcon;
	/// <summary>
	/// the text object for the resource type
	/// </summary>
	public OBLEVIOText resourceText;
	
	/// <summary>
	/// if set to false, then the resourceicon and resourcetext get hidden when the buttonhover hides
	/// </summary>
	public bool alwaysShow;
	
	/// <summary>
	/// Starts true so the first unaffordable report switches the text to the bad colour in
	/// setResourceAffordable.
	/// </summary>
	public bool isAffordable = true;
	
	/// <summary>
	/// the color to set on unaffordabl
	/// </summary>
	public Color badTextColor = new Color(0.933f,0f,0f,1f);
	public Color goodTextColor = new Color(1f,1f,1f,1f);
}
