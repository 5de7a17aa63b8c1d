using UnityEngine;

[System.Serializable]
/// <summary>
/// class used to handle ui resource object info like image/text
/// </summary>
public class UIResourceInfo
{
	public ResourceType resourceType;
	public OBLEVIOText text; //displays the resource amount
	public OBLEVIOAnimatedSprite icon;
}

/// <summary>
/// class used to adress and update uiResource objects
/// </summary>
public class UIResourceManager : MonoBehaviour 
{
	/// <summary>
	/// the ui manager for this in game UI
	/// </summary>
	public UIManager uiManager;
	
	/// <summary>
	/// os the different basic ui resource objects. if new objs get added, they need to be included into this script
	/// </summary>
	public UIResourceInfo[] uiResources;
	
	/// <summary>
	/// special function for income type. different from money.
	/// </summary>
	public UIResourceInfo incomeResource;
	/// <summary>
	/// special function for worker/agent type, this handles assigned and availavle agents
	/// </summary>
	public UIResourceInfo workerResource;
	
	private string incomeStringID = "getTextFromID->IncomeBar_Text"; //the gametext id of the income bar
	
	public void OnUIManagerInitialized()
	{
		//find the place with workplace's = e.g. with workerAssignement = office		
		officeJobs[] officeEmployments = (officeJobs[])GameObject.FindObjectsOfType(typeof(officeJobs)); 
		// Worker text comes from the first office job that has a controlling plot; if none exists
		// the inspector text is kept.
		foreach(officeJobs currOfficeEmployment in officeEmployments)
		{
			if(currOfficeEmployment.controllingPlot != null)
			{
				workerResource.text = currOfficeEmployment.getWorkerTextObj();
				workerResource.resourceType = ResourceType.worker;
				break;
			}
		}
		
		setEcoHappyActive();
		
		updateAllResources();
	}
	
	/// <summary>
	/// checks wether eco or happy are active, and sets the object active or inactive accordingly
	/// </summary>
	public void setEcoHappyActive()
	{
		foreach(UIResourceInfo currObj in uiResources)
		{
			// Disabled eco or happy resources are only hidden, never re-shown here.
			if(currObj.resourceType == ResourceType.eco && !uiManager.levelManager.isEcoActive)
			{
				currObj.icon.renderer.enabled = false;
				currObj.text.renderer.enabled =false;
			}
			if(currObj.resourceType == ResourceType.happy && !uiManager.levelManager.isHappyActive)
			{
				currObj.icon.renderer.enabled = false;
				currObj.text.renderer.enabled = false;
			}
		}//end loop res objs
	}//end method
	
	/*
	 * update all resources displayed in the ui resource objecs of this script
	 */
	private void updateAllResources()
	{
		int amount = 0;
		
		for(int i = 0;i < uiResources.Length;i++)
		{
			amount = uiManager.levelManager.getResourceAmount(uiResources[i].resourceType);
			uiResources[i].text.setText(amount);
			
			if(uiResources[i].icon != null)
			{
				// On the first fill a negative amount sets frame 1 but a non-negative one does not
				// reset it to 0, unlike updateBasicResource.
				if(amount < 0)
				{
					uiResources[i].icon.setFrame(1);
				}
			}
		}//end loop res objs
		
		//update income resource bar
		amount = uiManager.levelManager.getResourceAmount(incomeResource.resourceType);
		updateIncomeResource(amount);
		
		//update worker resource bar
		amount = uiManager.levelManager.getResourceAmount(workerResource.resourceType);
		int availableAmount = uiManager.levelManager.getResourceAvailableAmount(workerResource.resourceType);
		updateWorkerResource(amount,availableAmount);
	}
	
	/// <summary>
	/// may be called when a resource gets updated state, so the resource manager will set the new resource to the ui
	/// </summary>
	/// <param name='useType'>
	/// Use type.
	/// </param>
	/// <param name='newAmount'>
	/// New amount.
	/// </param>
	public void updateUIResource(ResourceType useType,int newAmount,int newAvailableAmount)
	{
		switch(useType)
		{
			case ResourceType.income:
				updateIncomeResource(newAmount);
				break;
			case ResourceType.worker:
				updateWorkerResource(newAmount,newAvailableAmount);
				break;
			default:
				updateBasicResource(useType,newAmount);
				break;
		}
	}
	
	/*
	 * updates the resources that can be found in uiResources
	 */
	private void updateBasicResource(ResourceType useType,int newAmount)
	{
		//check for trophies
		if(useType == ResourceType.money && newAmount >= 500000)
		{
			Global.trophyManager.setMoneyTrophyAchieved();
		}
		
		if(useType == ResourceType.eco && newAmount >= 1000)
		{
			Global.trophyManager.setEcoTrophyAchieved();
		}
		
		if(useType == ResourceType.happy && newAmount >= 1000)
		{
			Global.trophyManager.setHappyTrophyAchieved();
		}
		
		for(int i = 0;i < uiResources.Length;i++)
		{
			if(uiResources[i].resourceType == useType)
			{
				uiResources[i].text.setText(newAmount);
				
				if(uiResources[i].icon != null)
				{
					if(newAmount < 0)
					{
						uiResources[i].icon.setFrame(1);
					}
					else
					{
						uiResources[i].icon.setFrame(0);
					}
				}
				// Only the first entry with the matching type is updated.
				break;
			}
		}
	}
		
	/*
	 * update the income resource bar
	 */
	private void updateIncomeResource(int newAmount)
	{
		string gametext = incomeResource.text.getGameText(incomeStringID);
		string amount = incomeResource.text.formatValueText(newAmount);
		
		incomeResource.text.setText(gametext + " " + amount);
		
		if(newAmount >= 40000)
		{
			Global.trophyManager.setIncomeTrophyAchieved();
		}
	}
	
	private void updateWorkerResource(int newAmount,int newAvailableAmount)
	{
		// Displayed as available over total, e.g. 3 free of 5 shows "3/5".
		workerResource.text.setText(newAvailableAmount.ToString() + "/" + newAmount.ToString());
	}
}
