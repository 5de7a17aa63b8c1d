/*
 * Describes one job: the cost and agent arrays are parallel by index, alongside duration, element
 * type, progress pane, and method names used for each job stage.
 */
using UnityEngine;

public class JobInfo {
	public int[] costAmounts;
	public ResourceType[] costTypes;

	public bool getResourceFromHome;

	public int[] agentAmounts;
	public ResourceType[] agentTypes;
	public string[] agentAnimFunctions;

	public float jobTime;
	public PlotElementType elementType;

	public UIProgressPane progressPane;

	public string prepareJobFunction;
	public string onStartJobFunction;
	public string cancelJobFunction;
	public string completeJobFunction;
	public string progressFunction;

}
