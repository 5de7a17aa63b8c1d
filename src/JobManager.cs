/*
 * Handles plot requests for agent jobs. requestJob looks up the JobInfo, checks that levelManager
 * holds enough resources and idle agents, lets the plot prepare a JobPrefab, deducts the cost,
 * then delegateJobToAgents sends the agents with the shortest paths to the element's active sides.
 * The first job that goes through starts the level. The release and reimburse helpers hand agents
 * back after a linger time and return job costs.
 */
using UnityEngine;

/// <summary>
/// Pairs an agent with its best reachable job side; pathDistance stays -1 when the agent is busy or
/// cannot reach any active side.
/// </summary>
public class AgentPathDistance {
	public OBLEVIOAgent agent;
	public AgentJobSideTransform targetSide;
	public float pathDistance;

}

//A master manager for all jobs that agents do for plot elements. Mastered by the level manager.
[ExecuteInEditMode]
public class JobManager : MonoBehaviour {
	/// <summary>
	/// Source of every JobInfo, looked up by job name plus the optional extra data string.
	/// </summary>
	private JobsHolder allJobs = new JobsHolder();

	public JobPrefab[] elementPrefabs;

	//Gets set by the level manager, very important to have this set in inspector
	public LevelManager levelManager;

	//Keep track of first job done on the level
	private bool levelStarted = false;

	/// <summary>
	/// Delay step between agents that leave from home: the second such agent waits 0.3s and the
	/// third waits 0.6s.
	/// </summary>
	float sendAgentTimeOffset = 0.3f;
	/// <summary>
	/// Linger time in seconds used by the releaseAgents overloads that take no time argument.
	/// </summary>
	float agentLingerTime = 2f;

	//Outside method for plots to request that agents go and do a job for them. 
	public bool requestJob(string jobName, Plot requestingObj, UIProgressPane progressPane){
		// The shorter overloads pass string.Empty for the extra data and a null progress pane.
		return requestJob(jobName, string.Empty, requestingObj, progressPane);
	}
	public bool requestJob(string jobName, string additionalJobData, Plot requestingObj){
		UIProgressPane progressPane = null;
		return requestJob(jobName, additionalJobData, requestingObj, progressPane);
	}
	public bool requestJob(string jobName, Plot requestingObj){
		UIProgressPane progressPane = null;
		return requestJob(jobName, string.Empty, requestingObj, progressPane);
	}
	public bool requestJob(string jobName, string additionalJobData, Plot requestingObj, UIProgressPane progressPane){
		//Get the data
		JobInfo infoForJob = allJobs.getJobInfo(jobName, additionalJobData);
		// The pane is stored on the info before prepareForJob and the agents receive it.
		infoForJob.progressPane = progressPane;

		// First: can we afford this job?
		bool canAfford = true;
		// Do we have enough resources to pay for the job?
		for(int i = 0; i < infoForJob.costTypes.Length; i++) {
			// Entries of type none are skipped. A shortfall clears canAfford, but the loop keeps
			// going; for example, a cost of 50 with 40 owned fails.
			if(infoForJob.costTypes[i] != ResourceType.none) {
				int amtOwned = levelManager.getResourceAmount(infoForJob.costTypes[i]);
				if(amtOwned < infoForJob.costAmounts[i]) {
					canAfford = false;
				}
			}
		}

		//Do we have enough agents available to do the job?
		int agentCountNeeded = 0;
		// Busy agents are subtracted from the total of each type. With 3 hunters, 1 of them busy,
		// and 2 needed, the unused count is 2 and the check passes.
		for(int i = 0; i < infoForJob.agentTypes.Length; i++) {
			if(infoForJob.agentTypes[i] != ResourceType.none) {
				agentCountNeeded += infoForJob.agentAmounts[i];
				OBLEVIOAgent[] agentsToCheck = levelManager.getAgentsOfType(infoForJob.agentTypes[i]);
				int unusedAgentCount = 0;
				if(agentsToCheck != null) {
					unusedAgentCount = agentsToCheck.Length;
					for(int j = 0; j < agentsToCheck.Length; j++) {
						if(agentsToCheck[j].getBusyState()) {
							unusedAgentCount--;
						}
					}
				}
				if(unusedAgentCount < infoForJob.agentAmounts[i]) {
					canAfford = false;
				}
			}
		}

		//Cool, we can afford it, let's do it.
		if(canAfford) {

			//Identify element & set itself to show progress

			JobPrefab prefabElement = requestingObj.prepareForJob(infoForJob);

			//Remove our resources and alert the GameObj of the gold we should take.
			for(int i = 0; i < infoForJob.costTypes.Length; i++) {
				// Only positive amounts are deducted, and the plot is passed along with each
				// deduction.
				if(infoForJob.costAmounts[i] > 0){
					levelManager.removeResourceAmount(infoForJob.costTypes[i], infoForJob.costAmounts[i], requestingObj);
				}
			}

			//Delegate our jobs
			int agentsAssigned = delegateJobToAgents(infoForJob, prefabElement, requestingObj);

			// releaseAgents does not change agentsAssigned, so any mismatch runs 30 passes, sends
			// cancelJobFunction to the element, and returns false.
			int attempts = 0;
			while(agentsAssigned != agentCountNeeded) {
				requestingObj.releaseAgents(false, true);
				attempts++;
				if(attempts >= 30) {
					prefabElement.SendMessage(infoForJob.cancelJobFunction, SendMessageOptions.DontRequireReceiver);
					return false;
				}
			}

			// Only the first job that gets this far calls startLevel on this manager.
			if(!levelStarted) {
				levelManager.startLevel();
				levelStarted = true;
			}
		}
		return canAfford;
	}


	//Returns the number of agents into the job.
	private int delegateJobToAgents(JobInfo infoForJob, JobPrefab targetElement, Plot targetPlot) {
		int numAgentsActive = 0;
		for(int i = 0; i < infoForJob.agentTypes.Length; i++) {
			if(infoForJob.agentTypes[i] != ResourceType.none) {
				OBLEVIOAgent[] agentsToCheck = levelManager.getAgentsOfType(infoForJob.agentTypes[i]);
				// An entry is made for every agent of the type, busy or not; busy agents keep -1
				// and are skipped.
				AgentPathDistance[] distances = new AgentPathDistance[agentsToCheck.Length];
				for(int j = 0; j < agentsToCheck.Length; j++) {
					distances[j] = new AgentPathDistance();
					distances[j].targetSide = new AgentJobSideTransform();
					distances[j].agent = agentsToCheck[j];
					distances[j].pathDistance = -1;
					if(agentsToCheck[j].getBusyState()) {
						continue;
					}

					// Keeps the shortest non-negative path over the active sides. For example,
					// sides at 12 and 8 give 8 and the second side; a negative result from
					// calculatePath means that side is ignored.
					float closestDistOnElement = -1f;
					for(int k = 0; k < targetElement.jobTransforms.Length; k++) {
						if(targetElement.jobTransforms[k].isActive) {
							float distance = agentsToCheck[j].calculatePath(targetElement.jobTransforms[k].sidePathCalcTransform.position, infoForJob.getResourceFromHome);
							if(distance >= 0) {
								if(distance < closestDistOnElement || closestDistOnElement <0) {
									closestDistOnElement = distance;
									distances[j].pathDistance = closestDistOnElement;
									distances[j].targetSide = targetElement.jobTransforms[k];
								}
							}
						}
					}
				}

				// The sort is ascending, so the -1 entries come first and the >= 0 test below
				// passes over them.
				System.Array.Sort(distances, delegate(AgentPathDistance combo1, AgentPathDistance combo2) {
					return combo1.pathDistance.CompareTo(combo2.pathDistance);
				});


				int agentsOfThisType = 0;
				int indexOfSearch = 0;
				// Sized by the number needed; if fewer reachable agents are found, the remaining
				// slots stay null, and releaseAgents skips null entries.
				OBLEVIOAgent[] agentsUsed = new OBLEVIOAgent[infoForJob.agentAmounts[i]];

				int last = 0;
				for(int j = 0; j < distances.Length; j++) {
					if(distances[j].pathDistance >= 0) {
						bool wasAtHome = distances[j].agent.isAtHome;
						last = j;
						agentsUsed[agentsOfThisType] = distances[j].agent;

						distances[j].agent.setBusyState(true);
						// The delay grows only after an agent that was at home. Agents ordered
						// home, away, home get delays of 0, 0.3 and 0.3.
						distances[j].agent.setDestination(distances[j].targetSide, agentsOfThisType, sendAgentTimeOffset*indexOfSearch, targetPlot, infoForJob);

						if(wasAtHome) {
							indexOfSearch ++;
						}


						agentsOfThisType++;
						numAgentsActive++;

						if(agentsOfThisType == infoForJob.agentAmounts[i]) {
							break;
						}
					}
				}
				// One confirm sound per agent type, played by the last agent assigned.
				if(agentsOfThisType>0){
					distances[last].agent.playJobConfirmSFX();
				}
				// Called once for each agent type other than none.
				targetPlot.setDelegatedAgents(agentsUsed);
			}
		}
		return numAgentsActive;
	}

	/// <summary>
	/// Null arrays and null entries are ignored. This overload lingers for agentLingerTime and
	/// clears the busy state.
	/// </summary>
	public void releaseAgents(OBLEVIOAgent[] agents){
		if(agents == null){
			return;
		}
		for(int i=0; i<agents.Length; i++){
			if(agents[i] != null){
				agents[i].releaseAgent(agentLingerTime, true); //Default to freeing agent busy state
			}
		}
	}

	public void releaseAgents(OBLEVIOAgent[] agents, bool releaseBusyState){
		if(agents == null){
			return;
		}

		for(int i=0; i<agents.Length; i++){
			if(agents[i] != null){
				agents[i].releaseAgent(agentLingerTime, releaseBusyState);
			}
		}
	}

	public void releaseAgents(OBLEVIOAgent[] agents, float time){
		if(agents == null){
			return;
		}

		for(int i=0; i<agents.Length; i++){
			if(agents[i] != null){
				agents[i].releaseAgent(time, true);
			}
		}
	}

	public void releaseAgents(OBLEVIOAgent[] agents, float time, bool releaseBusyState){
		if(agents == null){
			return;
		}

		for(int i=0; i<agents.Length; i++){
			if(agents[i] != null){
				agents[i].releaseAgent(time, releaseBusyState);
			}
		}
	}

	public void reimburseCosts(JobInfo useInfo){
		reimburseCosts(useInfo, null);
	}
	public void reimburseCosts(JobInfo useInfo, Plot usePlot){
		// Adds back every cost entry, including ones of type none or with zero amount; usePlot is
		// null when the one-argument overload is used.
		for(int i=0; i<useInfo.costTypes.Length; i++){
			levelManager.addResourceAmount(useInfo.costTypes[i], useInfo.costAmounts[i], usePlot);
		}
	}

	public JobPrefab getPrefabOfType(PlotElementType elementType) {
		JobPrefab outputPrefab = null;
		// Returns the first prefab whose type matches. With no match, the warning is logged and
		// the last prefab is still returned; an empty array gives null.
		for(int i = 0; i < elementPrefabs.Length; i++) {
			outputPrefab = elementPrefabs[i];
			if(outputPrefab.elementType == elementType) {
				break;
			}
		}
		if(outputPrefab == null || outputPrefab.elementType != elementType) {
			Debug.LogWarning("ERROR: no prefab found of type " + elementType + " in JobManager");
		}
		return outputPrefab;
	}

}
