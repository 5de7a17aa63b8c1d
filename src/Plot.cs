/*
 * A plot holds one job element (a JobPrefab on a child object) and runs a timed job on it. It also
 * handles money bags, worker agents and the selection highlight. A job comes in through
 * requestJob, which hands this plot to jobManager; prepareForJob then sets the element up and
 * stores the JobInfo. The job starts at once if it needs no agents, or in OnAgentArrived once
 * enough agents of each type are present. Update then advances jobProgress toward 100 and sends
 * progress and completion messages to the element. OnNewSceneLoaded fills in the manager
 * references that most methods use.
 */
using UnityEngine;

//elements placed on PlotCreator, functions for jobs and management
[RequireComponent(typeof(OBLEVIOInputReceiver))]
[ExecuteInEditMode]
[RequireComponent(typeof(Collider))]
public class Plot : MonoBehaviour
{
	
	[HideInInspector]
	public JobManager jobManager;

	[HideInInspector]
	public LevelManager levelManager;

	[HideInInspector]
	public BoostManager boostManager;
	
	/// <summary>
	/// The highlight renderer is switched on by hovering and by selection, and it pulses only while
	/// the plot is selected.
	/// </summary>
	public PlotHighlight highlightObj;
	private bool isSelected;
	private bool isPaused;
	/// <summary>
	/// When false, hover and click selection are ignored and the highlight is hidden.
	/// </summary>
	private bool isActive = true;
	
	public Collider inputCollider;

	[SerializeField]
	private GameObject elementObj;
	public JobPrefab elementJobScript;

	[SerializeField]
	private OBLEVIOAudioTransmitter selectPlotSfx;
	
	//rising text
	public RisingTextEffect moneyRiseEffect;
	public RisingTextEffect seedsRiseEffect;
	public RisingTextEffect suppliesRiseEffect;
	
	//moneyBag
	[SerializeField]
	private moneyBag moneyBagPrefab;
	[SerializeField]
	private Vector3 moneyBagLocalPos;

	private moneyBag activeMoneyBag;
	/// <summary>
	/// Only one bag can exist at a time; both drop methods refuse while this is true, and
	/// setMoneyBagExist lets other code clear it.
	/// </summary>
	private bool moneyBagExists = false;

	//job related functions
	private float jobProgress = 0.0f;
	private float currentJobTime = 0.0f;
	/// <summary>
	/// isJobActive is true as soon as a job is assigned, even while it waits for agents;
	/// isUpdateJob is true only once the job has started and is being timed.
	/// </summary>
	private bool isUpdateJob = false;

	public JobInfo activeJobInfo;
	private bool isJobActive = false;

	/// <summary>
	/// Grows by one entry per arrival; releaseAgents clears both arrays and releaseAgent removes
	/// single entries.
	/// </summary>
	private OBLEVIOAgent[] agentsAtPlot;
	private OBLEVIOAgent[] agentsDelegatedToPlot;
	
	//editor variables
	[HideInInspector]
	public PlotElementType elementType;
	public string setupJobName;
	public string additionalJobData;
	public bool editorUpdate = false;
	public int[] navBitValuesLocked;
	
	/// <summary>
	/// Written by checkIsBlocked; while true, dropMoneyBag gives no bag.
	/// </summary>
	[HideInInspector]
	public bool isBlocked = false;
	
	void Awake()
	{
		inputCollider = GetComponent(typeof(Collider)) as Collider;
	}
	
	void OnNewSceneLoaded ()
	{
		jobManager = (JobManager) FindObjectOfType(typeof(JobManager));
		if (jobManager == null){
			Debug.LogWarning("ERROR: no jobManager found in scene");
		}

		levelManager = Global.levelManager;
		if (levelManager == null){
			Debug.LogWarning("ERROR: no levelManager found in scene");
		}
		
		boostManager = levelManager.boostManager;
		if (boostManager == null){
			Debug.LogWarning("ERROR: no boostManager found in levelManager");
		}
		
		activeJobInfo = new JobInfo();
		
		// The plot's own renderer is hidden, so the plot is seen only through its element and its
		// highlight.
		if (renderer != null) {
			renderer.enabled = false;
		}
		highlightObj.renderer.enabled = false;
		
		// If no script was assigned, it is read from elementObj and its type is copied into the
		// editor field.
		if (elementJobScript == null){
			elementJobScript = (JobPrefab)elementObj.GetComponent(typeof(JobPrefab));
			elementType = elementJobScript.elementType;
		}
		
		elementJobScript.SendMessage("OnNewSceneLoadedSubCall", SendMessageOptions.DontRequireReceiver);
	}
	
	//check if the path to this plot is blocked
	public bool checkIsBlocked(){
		// Keeps the previous blocked state, so that a selected plot which becomes reachable is
		// passed to setSelectedPlot again.
		bool isCurBlocked = false;
		if (isBlocked) {
			isCurBlocked = true;
		}
		
		// The plot counts as blocked until one active job transform has a complete path from
		// levelHomeAgent. Example: for three transforms where the first gives a partial path and
		// the second a complete one, the icon is shown and then hidden, isBlocked becomes false,
		// and the third is never checked. Elements that do not use agents are never blocked.
		isBlocked = true;
		if (elementJobScript.usesAgents){
			NavMeshPath path = new NavMeshPath();
			//check for each possible destination position
			for (int i = 0; i < elementJobScript.jobTransforms.Length; i++){
				if (elementJobScript.jobTransforms[i].isActive == false){
					continue;
				}
				if (levelManager.levelHomeAgent.CalculatePath(elementJobScript.jobTransforms[i].sidePathCalcTransform.position, path)){
					if (path.status == NavMeshPathStatus.PathPartial || path.status == NavMeshPathStatus.PathInvalid){
						elementJobScript.SendMessage("setBlockedIconVisible", true, SendMessageOptions.DontRequireReceiver);
					}else{
						isBlocked = false;
						elementJobScript.SendMessage("setBlockedIconVisible", false, SendMessageOptions.DontRequireReceiver);
						break;
					}
				}else{
					elementJobScript.SendMessage("setBlockedIconVisible", true, SendMessageOptions.DontRequireReceiver);
				}
			}
		}else{
			isBlocked = false;
		}
		if (!isBlocked && isCurBlocked && isSelected){
			levelManager.setSelectedPlot(this);
		}
		return isBlocked;
	}
	
	void Update(){
		//update job progress
		if (isUpdateJob && !isPaused){
			updateJobProgress();
		}
	}
	
	private void OnScenePause(bool state){
		isPaused = state;
	}
	
	//update progress, check if job is done
	private void updateJobProgress(){
		// Example: jobTime 20 gives 0.2 here; after 10 seconds progress is 10 / 0.2 = 50, and it
		// reaches 100 after 20 seconds.
		float jobTimeInSeconds = (float)activeJobInfo.jobTime/100.0f;
		
		float increaseTime = Time.deltaTime;
		
		// prepareForHost jobs get no work boost and do not update agent animation speed.
		if (activeJobInfo.prepareJobFunction != "prepareForHost"){
			// The boost applies only when the first agent type is required. With a multiplier of
			// 2, a one-second frame counts as two seconds.
			if (boostManager.agentWorkBoostActive && activeJobInfo.agentAmounts[0] > 0){
				increaseTime = Time.deltaTime * boostManager.getWorkBoostMult();
			}
			//update agent animation speed
			if (agentsAtPlot != null){
				for (int i = 0; i < agentsAtPlot.Length; i++){
					boostManager.updateAgentWorkSpeed(agentsAtPlot[i]);
				}
			}
		}
		
		currentJobTime += increaseTime;
		jobProgress = (float)currentJobTime/(float)jobTimeInSeconds;
		
		// A jobTime of 0 would make the division above give infinity or NaN, so near-zero jobs are
		// forced to finish in this frame.
		if (activeJobInfo.jobTime <= 0.01f){
			jobProgress = 100.0f;
		}
		
		if (activeJobInfo.progressFunction != string.Empty){
			this.elementJobScript.SendMessage(activeJobInfo.progressFunction, jobProgress, SendMessageOptions.DontRequireReceiver);
		}
		
		//job complete
		if (jobProgress >= 100){
			// The flags are cleared before the completion message, so a new job started inside
			// that handler keeps its own flags.
			isUpdateJob = false;
			isJobActive = false;
			//call completion of job functions from this element
			if (activeJobInfo.completeJobFunction != string.Empty){
				this.elementJobScript.SendMessage(activeJobInfo.completeJobFunction, SendMessageOptions.DontRequireReceiver);
			}
			// The finished plot is passed again to setSelectedPlot if it is the selected one.
			if (levelManager.getSelectedPlot() == this){
				levelManager.setSelectedPlot(this);
			}
		}
	}

	//return the prefab script on this plot
	public JobPrefab getJobPrefabScript(){
		return elementJobScript;
	}
	
	//get the current job progress
	public float getJobProgress(){
		return jobProgress;
	}
	
	//set the current job progress
	public void setJobProgress(float newProgress){
		jobProgress = newProgress;
	}
	
	//set the time that has already passed for this job
	public void setJobTimeCounter(float useCurrentTime){
		currentJobTime = useCurrentTime;
	}
	
	public bool getIsJobActive(){
		return isJobActive;
	}
	
	public void setIsJobActive(bool isActive){
		isJobActive = isActive;
	}

	public void setActiveState(bool state){
		isActive = state;
		if (state == false){
			highlightObj.renderer.enabled = false;
		}
	}

	public void setMoneyBagExist(bool doesExist){
		moneyBagExists = doesExist;
	}
	
	public bool getMoneyBagExist(){
		return moneyBagExists;
	}
	
	public moneyBag getActiveMoneyBag(){
		return activeMoneyBag;
	}

	/// <summary>
	/// A bag is dropped only when there is no bag yet, the plot is not blocked, the element exists
	/// and is not broken, and its income is regular and above 0. The position is moneyBagLocalPos
	/// in the plot's local space.
	/// </summary>
	public bool dropMoneyBag(bool playSFX){
		if (moneyBagExists || isBlocked){
			return false;
		}
		if (elementJobScript == null || elementJobScript.isBroken){
			return false;
		}
		int getFinalAmount = this.elementJobScript.getFinalIncome();
		if (getFinalAmount > 0 && elementJobScript.isRegularIncome){
			moneyBagExists = true;
			Vector3 bagPos = this.transform.TransformPoint(moneyBagLocalPos);
			activeMoneyBag = Instantiate(moneyBagPrefab, bagPos, Quaternion.identity) as moneyBag;
			activeMoneyBag.setControllingPlot(this);
			activeMoneyBag.setMoneyAmount(getFinalAmount);
			activeMoneyBag.Play(playSFX);
			
			return true;
		}
		return false;
	}

	/// <summary>
	/// Unlike dropMoneyBag, this skips the blocked, broken and income checks and always plays the
	/// sound.
	/// </summary>
	public bool dropMineMoneyBag(int moneyAmount){
		if (moneyBagExists){
			return false;
		}
		
		moneyBagExists = true;
		Vector3 bagPos = this.transform.TransformPoint(moneyBagLocalPos);
		activeMoneyBag = Instantiate(moneyBagPrefab, bagPos, Quaternion.identity) as moneyBag;
		activeMoneyBag.setControllingPlot(this);
		activeMoneyBag.setMoneyAmount(moneyAmount);
		activeMoneyBag.Play(true);
		
		return true;
	}

	//request a job from the jobManager
	public bool requestJob(string jobName, string additionalData, UIProgressPane progressPane){
		bool success = jobManager.requestJob(jobName, additionalData, this, progressPane);
		return success;
	}
	
	//request a job from the jobManager
	public bool requestJob(string jobName, string additionalData){
		bool success = jobManager.requestJob(jobName, additionalData, this);
		return success;
	}
	
	//request a job from the jobManager
	public bool requestJob(string jobName, UIProgressPane progressPane){
		bool success = jobManager.requestJob(jobName, this, progressPane);
		return success;
	}
	
	//request a job from the jobManager
	public bool requestJob(string jobName){
		bool success = jobManager.requestJob(jobName, this);
		return success;
	}
	
	//set the element of the plot as prepared by the jobManager
	public JobPrefab prepareForJob(JobInfo infoForJob){
		bool newElem = true;
		if (elementObj != null){
			if (elementJobScript.elementType == infoForJob.elementType){
				newElem = false;
			}else{
				Destroy(elementObj);
			}
		}
		if (newElem){
			JobPrefab usePrefab = jobManager.getPrefabOfType(infoForJob.elementType);
			if (usePrefab != null){
				Vector3 elemPos = this.transform.TransformPoint(usePrefab.localPosOnPlot);
				elementObj = Instantiate(usePrefab.gameObject, elemPos, Quaternion.identity) as GameObject;
				elementObj.transform.parent = this.transform;
			}
		}
		// RequireReceiver makes Unity report an error if the element has no method for the prepare
		// function.
		elementJobScript = (JobPrefab)elementObj.GetComponent(typeof(JobPrefab));
		if (infoForJob.prepareJobFunction != string.Empty){
			this.elementJobScript.SendMessage(infoForJob.prepareJobFunction, this, SendMessageOptions.RequireReceiver);
		}
		
		this.setActiveJob(infoForJob);
		//start job instantly if no agents are to be delegated
		bool noAgentsUsed = true;
		// The job starts immediately when every agentAmounts entry is 0, or when the array is
		// empty.
		for (int i = 0; i < infoForJob.agentAmounts.Length; i++){
			if (infoForJob.agentAmounts[i] > 0){
				noAgentsUsed = false;
				break;
			}
		}
		if (noAgentsUsed){
			this.startActiveJob();
			return elementJobScript;
		}
		return elementJobScript;
	}
	
	//set the given agents as delegated to this plot
	public void setDelegatedAgents(OBLEVIOAgent[] useAgents){
		// New agents are appended: [A, B] plus [C] gives [A, B, C]. If there were none before, the
		// given array is stored as it is.
		if (agentsDelegatedToPlot == null || agentsDelegatedToPlot.Length == 0){
			agentsDelegatedToPlot = useAgents;
		}else{
			OBLEVIOAgent[] previousAgents = agentsDelegatedToPlot;
			agentsDelegatedToPlot = new OBLEVIOAgent[previousAgents.Length + useAgents.Length];
			for (int i = 0; i < agentsDelegatedToPlot.Length; i++){
				if (i < previousAgents.Length){
					agentsDelegatedToPlot[i] = previousAgents[i];
				}else{
					agentsDelegatedToPlot[i] = useAgents[i - previousAgents.Length];
				}
			}
		}
	}
	
	//return the agents delegated to this plot
	public OBLEVIOAgent[] getDelegatedAgents(){
		return agentsDelegatedToPlot;
	}
	
	//return the agents that are at the plot right now
	public OBLEVIOAgent[] getAgentsAtPlot(){
		return agentsAtPlot;
	}
	
	//add an agent that has arrived at the plot
	public void OnAgentArrived(OBLEVIOAgent agent){
		if (agentsAtPlot == null){
			agentsAtPlot = new OBLEVIOAgent[1];
			agentsAtPlot[0] = agent;
		}else{
			OBLEVIOAgent[] previousAgents = agentsAtPlot;
			agentsAtPlot = new OBLEVIOAgent[previousAgents.Length + 1];
			for (int i = 0; i < agentsAtPlot.Length; i++){
				if (i < agentsAtPlot.Length - 1){
					agentsAtPlot[i] = previousAgents[i];
				}else{
					agentsAtPlot[i] = agent;
				}
			}
		}
		//check if enough agents of each type are at the plot and start the job
		bool startJob = true;
		// agentTypes and agentAmounts are parallel arrays. Example: types [X, Y] with amounts [2,
		// 1] and two X agents present gives a Y count of 0, which is below 1, so the job waits.
		for (int i = 0; i < activeJobInfo.agentTypes.Length; i++){
			int numAgentsOfType = 0;
			for (int j = 0; j < agentsAtPlot.Length; j++){
				if (agentsAtPlot[j].agentType == activeJobInfo.agentTypes[i]){
					numAgentsOfType++;
				}
			}
			if (numAgentsOfType < activeJobInfo.agentAmounts[i]){
				startJob = false;
				break;
			}
		}
		if (startJob){
			this.startActiveJob();
		}
	}
	
	//release the agents delegated to this plot back to the jobManager
	public void releaseAgents(){
		this.releaseAgents(true, true);
	}
	
	public void releaseAgents(bool releaseBusyState){
		this.releaseAgents(true, releaseBusyState);
	}
	
	/// <summary>
	/// With linger time, jobManager's overload without a time argument is used; otherwise a time of
	/// 0 is passed.
	/// </summary>
	public void releaseAgents(bool useLingerTime, bool releaseBusyState){
		if (useLingerTime){
			jobManager.releaseAgents(agentsDelegatedToPlot, releaseBusyState);
		}else{
			jobManager.releaseAgents(agentsDelegatedToPlot, 0.0f, releaseBusyState);
		}
		agentsDelegatedToPlot = null;
		agentsAtPlot = null;
	}
	
	//release a single given agent from the job and have the plot release him back to the pool
	public void releaseAgent(int agentIndex){
		// Removing index 1 from [A, B, C] leaves [A, C]; the same agent is then removed from
		// agentsAtPlot if it is there.
		if (agentIndex < 0) {
			return;
		}
		OBLEVIOAgent[] singleAgent = new OBLEVIOAgent[1];
		singleAgent[0] = agentsDelegatedToPlot[agentIndex];
		jobManager.releaseAgents(singleAgent, 0.0f);
		
		//remove the agent from the delegated agents array
		OBLEVIOAgent[] previousAgents = agentsDelegatedToPlot;
		agentsDelegatedToPlot = new OBLEVIOAgent[previousAgents.Length-1];
		for (int i = 0; i < agentsDelegatedToPlot.Length; i++){
			if (i < agentIndex){
				agentsDelegatedToPlot[i] = previousAgents[i];
			}else{
				agentsDelegatedToPlot[i] = previousAgents[i+1];
			}
		}
		
		//remove the agent from the agents at plot array
		int plotIndex = -1;
		if (agentsAtPlot != null){
			for (int i = 0; i < agentsAtPlot.Length; i++){
				if (singleAgent[0] == agentsAtPlot[i]){
					plotIndex = i;
					break;
				}
			}
		}
		if (plotIndex >= 0){
			OBLEVIOAgent[] previousAtAgents = agentsAtPlot;
			agentsAtPlot = new OBLEVIOAgent[previousAtAgents.Length-1];
			for (int i = 0; i < agentsAtPlot.Length; i++){
				if (i < plotIndex){
					agentsAtPlot[i] = previousAtAgents[i];
				}else{
					agentsAtPlot[i] = previousAtAgents[i+1];
				}
			}
		}
	}
	
	//set the active job
	private void setActiveJob(JobInfo useJobInfo){
		activeJobInfo = useJobInfo;
		isJobActive = true;
	}
	
	//start the active job
	private void startActiveJob(){
		//resume time counter if resuming job
		currentJobTime = ((float)activeJobInfo.jobTime/100.0f)*jobProgress;
		
		isUpdateJob = true;
		
		setAgentsAtPlotToActiveJobAnim();
		
		//start jobs
		//call start Job functions
		this.elementJobScript.SendMessage(activeJobInfo.onStartJobFunction, SendMessageOptions.DontRequireReceiver);
	}
	
	//set agents that are at plot to animationState of active job
	public void setAgentsAtPlotToActiveJobAnim (){
		if (agentsAtPlot != null){
			for (int i = 0; i < agentsAtPlot.Length; i++){
				// Each agent takes the animation function of the first agent type that matches its
				// own, and RequireReceiver reports agents that lack that method.
				for (int j = 0; j < activeJobInfo.agentTypes.Length; j++){
					if (agentsAtPlot[i].agentType == activeJobInfo.agentTypes[j]){
						if (activeJobInfo.agentAnimFunctions[j] != string.Empty){
							agentsAtPlot[i].SendMessage(activeJobInfo.agentAnimFunctions[j], SendMessageOptions.RequireReceiver);
						}
						break;
					}
				}
			}
		}
	}
	
	//set agents that are at plot to idle animation state
	public void setAgentsAtPlotToIdleAnim (){
		// Unlike the method above, this has no null check, so it expects agents to have arrived.
		for (int i = 0; i < agentsAtPlot.Length; i++){
			agentsAtPlot[i].setIdleAnim();
		}
	}
	
	/// <summary>
	/// Agents are not released here. Progress is kept unless setZeroProgress is true, so a later
	/// start resumes from it.
	/// </summary>
	public void cancelActiveJob(bool setZeroProgress){
		isUpdateJob = false;
		isJobActive = false;
		if (setZeroProgress){
			setJobProgress(0.0f);
		}
	}
	
	public void unlockNavLayers(){
		for (int i = 0; i < navBitValuesLocked.Length; i++) {
			levelManager.unlockNavLayer(navBitValuesLocked[i]);
		}
	}
	
	/// <summary>
	/// Hover does nothing while the plot is selected or inactive; otherwise it shows the highlight
	/// and forwards to any existing money bag.
	/// </summary>
	public void OnInputHoverReceived(bool isOver){
		if (isSelected || !isActive) {
			return;
		}
		if (isOver){
			if (moneyBagExists){
				activeMoneyBag.OnBagClicked();
			}
			highlightObj.renderer.enabled = true;
		}else{
			highlightObj.renderer.enabled = false;
		}
		if (moneyBagExists) {
			activeMoneyBag.OnBagClicked();
		}
	}
	
	public void OnInputDownReceived(bool didHit){
		if (moneyBagExists) {
			activeMoneyBag.OnBagClicked();
		}
	}
	
	public void OnInputUpReceived(bool didHit){
		// Selection happens when input is released over the plot, and only for an active plot that
		// is not already selected.
		if (didHit && isActive && !isSelected){
			levelManager.setSelectedPlot(this);
			selectPlotSfx.Play();
		}
	}
	
	public void OnInputDragReceived(Vector3 deltaPosition){
		if (moneyBagExists) {
			activeMoneyBag.OnBagClicked();
		}
	}
	
	public void setIsSelected(bool state){
		isSelected = state;
		// Selection shows the highlight and starts its pulse; deselection hides it, and the pulse
		// stop resets the highlight's scale.
		if (isSelected){
			highlightObj.renderer.enabled = true;
			highlightObj.setPulseState(true);
		}else{
			highlightObj.renderer.enabled = false;
			highlightObj.setPulseState(false);
		}
	}
	
	public bool getIsSelected(){
		return isSelected;
	}
}
