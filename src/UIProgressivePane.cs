using UnityEngine;

public class UIProgressivePane : MonoBehaviour 
{
	public UILevelBtn[] uiBtns;
	
	private UISelectManager uiSelectManager;
	private Plot assignedPlot;
	private JobPrefab assignedElement;
	
	public OBLEVIOText progressText; //indicates progress
	private int jobCost;
	
	public GameObject[] agentIcons; //worker icons
	public Material workerIconNormal; //working worker icons
	public Material workerIconDark; //idle worker icons
	
	public bool isProgressiveClear = false;
	private debrisProgressiveJobs debrisElement;
		
	private bool isActive = false;
	private bool isPaused;
	
	public void setupPane(Plot usePlot)
	{		
		assignedPlot = usePlot;
		
		assignedElement = usePlot.getJobPrefabScript();
		
		jobCost = assignedElement.jobCost;
		
		if(isProgressiveClear)
		{
			// Progressive clear panes require the plot's job prefab to be a debrisProgressiveJobs,
			// or this cast throws.
			debrisElement = (debrisProgressiveJobs)assignedElement;
		}
		
		updatePane();
		
		isActive = true;
	}
	
	/// <summary>
	/// sets the activity state of the pane
	/// </summary>
	/// <param name='state'>
	/// if false, the pane stops updating
	/// </param>
	public void setActivityState(bool state)
	{
		isActive = state;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(isActive && !isPaused)
		{
			updatePane();
		}
	}
	
	public void updatePane()
	{
		//update text
		string useText = string.Empty;
		
		if(isProgressiveClear)
		{
			// Clearing jobs show the remaining amount instead of progress out of cost.
			useText = progressText.formatValueText(debrisElement.resourceRemainAmount);
		}
		else
		{
			useText = progressText.formatValueText(assignedElement.jobProgress) + "/" + progressText.formatValueText(jobCost);
		}
		
		progressText.setText(useText);

		//update agent icons
		int amount = 0;
		
		OBLEVIOAgent[] delegatedAgents = assignedPlot.getDelegatedAgents();
		
		if(delegatedAgents != null)
		{
			amount = delegatedAgents.Length;
		}
		
		// The first icons, one per delegated agent, light up and the rest go dark; extra agents
		// beyond the icon count are not shown.
		for(int i = 0; i < agentIcons.Length;i++)
		{
			if(i < amount)
			{
				agentIcons[i].renderer.material = workerIconNormal;
			}
			else
			{
				agentIcons[i].renderer.material = workerIconDark;
			}
		}
	}
	
	void OnScenePause(bool state)
	{
		isPaused = state;
	}
}
