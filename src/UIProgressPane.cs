using UnityEngine;

public class UIProgressPane : MonoBehaviour 
{
	private UISelectManager uiSelectManager;
	private Plot assignedPlot;
	
	public GameObject bar0; //static bar
	public GameObject bar1; //overlay bar for progress
	
	private bool isActive = false;	
	private bool isPaused;
	
	public float maxBarLength = 8.37f; //the max length the progress bar can grow into. normaly it should be the same for all progressive panes (duo to the architecture used)
	
	void Start () 
	{
		// The bar's scale set in the scene defines the full length and overrides the inspector
		// value; the bar then starts empty.
		maxBarLength = bar0.transform.localScale.y;
		
		bar0.transform.localScale = new Vector3(bar0.transform.localScale.x,0,bar0.transform.localScale.z);
		bar1.transform.localPosition = bar0.transform.transform.localPosition;
	}
	
	public void setupPane(Plot usePlot)
	{
		assignedPlot = usePlot;
		updateBar();
		
		isActive = true;
	}
	
	public void setActivityState(bool state)
	{
		isActive = state;
	}
	
	void Update () 
	{
		if(isActive && !isPaused)
		{
			updateBar();
		}
	}
	
	private void updateBar()
	{
		float progress = assignedPlot.getJobProgress();
		
		// Progress is a percentage, e.g. 50 with a length of 8.37 gives 4.185; values outside 0 to
		// 100 are clamped.
		float len = Mathf.Clamp(progress/100*maxBarLength,0,maxBarLength);
		bar0.transform.localScale = new Vector3(bar0.transform.localScale.x,len,bar0.transform.localScale.z);
		// The overlay sits at the growing end of the bar, offset from the bar's position by its
		// current length.
		bar1.transform.localPosition = new Vector3(len + bar0.transform.localPosition.x,bar1.transform.localPosition.y,bar1.transform.localPosition.z);
	}
	
	void OnScenePause(bool state)
	{
		isPaused = state;
	}
}
