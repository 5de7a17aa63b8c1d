/*
 * Tracks level objectives. Each Task names a check and carries string arguments. About every half
 * second of unpaused, active play, the manager regroups the level's plot job scripts by element
 * type and runs every task's check. checkAllTasks reports done and undone transitions and
 * remaining counts to the UI task manager, and asks the level manager to complete the level once
 * every task passes. OnNewSceneLoaded must run before OnLoadedSceneStart, because it sets
 * levelManager, which the element regrouping reads.
 */
using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// A named string parameter for a task. The checks parse argument with Convert.ToInt16, ToInt32 or
/// ToBoolean, so the text must parse as that type or the conversion throws.
/// </summary>
[Serializable]
public class TaskArgument
{
	public string name;
	public string argument;
}

/// <summary>
/// One objective set in the inspector: taskName selects the check in callCheckFunction. isComplete
/// and remainCount are runtime state, rewritten on every check pass.
/// </summary>
[Serializable]
public class Task
{
	public string taskName;
	public TaskArgument[] taskArgs;
	[HideInInspector]
	public bool isComplete;
	[HideInInspector]
	public int remainCount;
}

public class TaskManager : MonoBehaviour 
{

	/// <summary>
	/// sceneElementScripts[i] holds the JobPrefab scripts whose elementType equals
	/// (PlotElementType)i. The checks index it by (int)elementType, so this holds only while the
	/// enum's values run 0 to count-1.
	/// </summary>
	private PlotElementType[] sceneElementTypes;
	private ArrayList[] sceneElementScripts;

	private UITaskManager uiTaskManager;
	private LevelManager levelManager;

	/// <summary>
	/// Seconds since the last check pass. Checks run once this reaches checkTime.
	/// </summary>
	private float currentTime = 0.0f;
	private float checkTime = 0.5f;

	private bool isPaused = false;	
	/// <summary>
	/// Once true, Update stops polling, so completeLevel is requested only once through the timer.
	/// </summary>
	private bool allTasksComplete = false;
	private bool isActive = false;

	/// <summary>
	/// Read only by the "stoneWall" task, so it must be assigned in levels that use that task.
	/// </summary>
	public StoneWall level40StoneWall;
	
	public Task[] levelTasks;
	
	private void Start()
	{
 		// One slot per enum name. This builds the type table and an empty list for each slot.
 		int numOfTypes = Enum.GetNames(typeof(PlotElementType)).Length;
	
		sceneElementTypes = new PlotElementType[numOfTypes];
		sceneElementScripts = new ArrayList[numOfTypes];
		
		for(int i = 0; i < numOfTypes; i++)
		{
			sceneElementTypes[i] = (PlotElementType) i;
			sceneElementScripts[i] = new ArrayList();
		}
	}
	
	private void OnNewSceneLoaded()
	{
		// The UI manager receives the task array here and is later told about every per-task
		// change.
		uiTaskManager = (UITaskManager) FindObjectOfType(typeof(UITaskManager));
		
		levelManager = Global.levelManager;
		
		uiTaskManager.setupTasks(levelTasks);
	}
	
	private void OnLoadedSceneStart()
	{
		isActive = true;
		
		getAllSceneElements();
	}
	
	/// <summary>
	/// Clears and refills every per-type list from the current plots. For example, plots holding
	/// tent, tent and factory give the tent list 2 entries and the factory list 1. Every plot must
	/// return a job script, because its elementType is read directly.
	/// </summary>
	public void getAllSceneElements()
	{
		Plot[] plotArray = levelManager.getLevelPlots();
		
		for( int i = 0; i < sceneElementTypes.Length; i++)
		{
			sceneElementScripts[i].Clear();
			
			for(int j = 0; j < plotArray.Length; j++)
			{
				JobPrefab tempJobPrefab = plotArray[j].getJobPrefabScript();
				
				if(tempJobPrefab.elementType == sceneElementTypes[i])
				{
					sceneElementScripts[i].Add(tempJobPrefab);
				}
			}
		}
	}
	
	private void Update()
	{
		if(!isPaused && isActive)
		{
			if(!allTasksComplete)
			{
				// At 60 frames per second, about 30 frames pass between checks. The timer resets
				// to zero rather than subtracting, so any overshoot is dropped.
				currentTime += Time.deltaTime;
		
				if(currentTime >= checkTime)
				{	
			
					currentTime = 0.0f;
				
					checkAllTasks();
				}
			}
		}
	}
	
	/// <summary>
	/// While state is true, polling stops. currentTime keeps its value and resumes when unpaused.
	/// </summary>
	private void OnScenePause(bool state)
	{
		isPaused = state;
	}
	
	
	public void checkAllTasks()
	{
		// Regroups first so the checks see plots that changed since the last pass.
		getAllSceneElements();
		
		// Assumes success, and any failing task clears it below.
		allTasksComplete = true;
		
		for(int i = 0; i < levelTasks.Length; i++)
		{
			bool taskDone = callCheckFunction(levelTasks[i].taskName, i);
			
			// The done and undone UI calls fire only on a change of state. They compare against
			// the previous isComplete, so that field must be overwritten only afterwards.
			if(taskDone && !levelTasks[i].isComplete)
			{
				uiTaskManager.updateUITaskDone(i);
			}

			if(!taskDone && levelTasks[i].isComplete)
			{
				uiTaskManager.updateUITaskUndone(i);
			}

			levelTasks[i].isComplete = taskDone;
			
			// Sent every pass, so the UI always receives the remainCount just computed.
			uiTaskManager.updateUITask(levelTasks[i], i);
			
			if(!taskDone)
			{
				allTasksComplete = false;
			}
		}
		
		if(allTasksComplete)
		{
			setAllTasksComplete();
		}
	}
	
	private void setAllTasksComplete()
	{
		levelManager.completeLevel();
	}
	
	private bool callCheckFunction(string taskName, int taskIndex)
	{
		bool taskDone = false;
		
		// An unrecognised taskName falls through to false. Because allTasksComplete then never
		// becomes true, a misspelled name keeps the level from completing.
		switch(taskName)
		{
			case "tent":
				return houseCheckTask(taskIndex, PlotElementType.tent);
			case "trailer":
				return houseCheckTask(taskIndex, PlotElementType.trailer);
			case "cabin":
				return houseCheckTask(taskIndex, PlotElementType.cabin);
			case "chalet":
				return houseCheckTask(taskIndex, PlotElementType.chalet);
			case "villa":
				return houseCheckTask(taskIndex, PlotElementType.villa);
				
			case "factory":
				return constructCheckTask(taskIndex, PlotElementType.factory);
			case "greenhouse":
				return constructCheckTask(taskIndex, PlotElementType.greenhouse);
			case "hotDog":
				return constructCheckTask(taskIndex, PlotElementType.hotDog);
			case "tennis":
				return constructCheckTask(taskIndex, PlotElementType.tennis);
			case "playground":
				return constructCheckTask(taskIndex, PlotElementType.playground);
			case "flower":
				return constructCheckTask(taskIndex, PlotElementType.flower);
			case "shrub":
				return constructCheckTask(taskIndex, PlotElementType.shrub);
			case "pond":
				return constructCheckTask(taskIndex, PlotElementType.pond);
			case "fruitTree":
				return constructCheckTask(taskIndex, PlotElementType.fruitTree);
				
			case "money":
				return resourceCheckTask(taskIndex, ResourceType.money);
			case "supplies":
				return resourceCheckTask(taskIndex, ResourceType.supplies);
			case "seeds":
				return resourceCheckTask(taskIndex, ResourceType.seeds);
			case "workers":
				return resourceCheckTask(taskIndex, ResourceType.worker);
			case "eco":
				return resourceCheckTask(taskIndex, ResourceType.eco);
			case "happy":
				return resourceCheckTask(taskIndex, ResourceType.happy);
			case "income":
				return resourceCheckTask(taskIndex, ResourceType.income);
			case "coconutDrink":
				return resourceCheckTask(taskIndex, ResourceType.coconutDrink);	
				
			case "parking":
				return parkingCheckTask(taskIndex);
			case "animals":
				return animalsCheckTask(taskIndex);
			case "treasure":
				return treasureCheckTask(taskIndex);
			case "event":
				return eventCheckTask(taskIndex);
			case "allBuildings":
				return allBuildingsCheckTask(taskIndex);
			case "allHouses":
				return allHousesCheckTask(taskIndex);
				
			case "gardens":
				return gardensCheckTask(taskIndex);
				
			case "debris":
				return debrisCheckTask(taskIndex);

			case "noEmpty":
				return noEmptyCheckTask(taskIndex);

			case "shamanFree":
				return shamanFreeCheckTask(taskIndex);
			case "shamanRepair":
				return shamanRepairCheckTask(taskIndex);

			case "coconutHut":
				return coconutHutCheckTask(taskIndex);

			case "geyser":
				return geyserCheckTask(taskIndex);
			case "lakeDrain":
				return lakeDrainCheckTask(taskIndex);
			case "lakeClear":
				return lakeClearCheckTask(taskIndex);

			case "mineRepair":
				return mineRepairCheckTask(taskIndex);

			case "dam":
				return damCheckTask(taskIndex);

			case "pumpkin":
				return pumpkinCheckTask(taskIndex);

			case "traderRepair":
				return traderRepairCheckTask(taskIndex);
			case "trade":
				return tradeCheckTask(taskIndex);

			case "caveEntrance":
				return caveEntranceCheckTask(taskIndex);
			case "well":
				return wellCheckTask(taskIndex);
			case "stoneWall":
				return stoneWallCheckTask(taskIndex);
		}
		
		return taskDone;
	}
	
	private bool houseCheckTask(int taskIndex, PlotElementType elementType)
	{
		TaskArgument[] tempArgs = levelTasks[taskIndex].taskArgs;
		int reqCount = 0;
		bool reqGarden = false;
		int reqLevel = 0;

		// Arguments are matched by name. Unknown names are ignored, a repeated name keeps its last
		// value, and missing ones leave count 0 (the task passes at once), garden false and level
		// 0.
		for(int i = 0; i < tempArgs.Length; i++)
		{
			switch(tempArgs[i].name)
			{
				case "count":
					reqCount = Convert.ToInt16(tempArgs[i].argument);
					break;
				case "garden":
					reqGarden = Convert.ToBoolean(tempArgs[i].argument);
					break;
				case "level":
					reqLevel = Convert.ToInt16(tempArgs[i].argument);
					break;
			}
		}
		
		bool taskDone = false;
		int localElementCount = 0;
		int reqElementType = (int) elementType;
		
		// ArrayList.ToArray(Type) throws InvalidCastException if any entry is not of the requested
		// type. The same rule holds for every typed list below.
		JobPrefab[] tempJobPrefabArray = 
			(JobPrefab[])sceneElementScripts[reqElementType].ToArray(typeof(JobPrefab));
		
		for(int i = 0; i < tempJobPrefabArray.Length; i++)
		{
			// An element counts only if its base is done, its plot is not blocked, its
			// structureLevel reaches reqLevel and it is not broken. When garden is true, it must
			// also have a garden. When garden is false, gardens are not checked.
			bool elementOk = tempJobPrefabArray[i].baseElementDone;

			if(tempJobPrefabArray[i].controllingPlot.isBlocked)
			{
				elementOk = false;
			}

			if(reqGarden)
			{
				if(tempJobPrefabArray[i].hasGarden != reqGarden)
				{
					elementOk = false;
				}
			}

			if(tempJobPrefabArray[i].structureLevel < reqLevel)
			{
				elementOk = false;
			}

			if(tempJobPrefabArray[i].isBroken)
			{
				elementOk = false;
			}
			
			if(elementOk)
			{
				localElementCount += 1;
			}
		}
		
		// Required minus qualifying: count 3 with 1 qualifying leaves 2, and with 5 qualifying it
		// gives -2. A negative value means the target is exceeded.
		levelTasks[taskIndex].remainCount = reqCount - localElementCount;
		
		if(localElementCount >= reqCount)
		{
			taskDone = true;
		}
		
		return taskDone;
	}

	private bool constructCheckTask(int taskIndex, PlotElementType elementType)
	{
		TaskArgument[] tempArgs = levelTasks[taskIndex].taskArgs;
		int reqCount = 0;
		int reqLevel = 0;

		for(int i = 0; i < tempArgs.Length; i++)
		{
			switch(tempArgs[i].name)
			{
			case "count":
				reqCount = Convert.ToInt16(tempArgs[i].argument);
				break;
			case "level":
				reqLevel = Convert.ToInt16(tempArgs[i].argument);
				break;
			}
		}

		bool taskDone = false;
		int localElementCount = 0;
		int reqElementType = (int) elementType;
		
		JobPrefab[] tempJobPrefabArray = 
			(JobPrefab[])sceneElementScripts[reqElementType].ToArray(typeof(JobPrefab));
		
		for(int i = 0; i < tempJobPrefabArray.Length; i++)
		{
			// Same rules as houseCheckTask, without the garden and broken tests.
			bool elementOk = tempJobPrefabArray[i].baseElementDone;
			
			if(tempJobPrefabArray[i].controllingPlot.isBlocked)
			{
				elementOk = false;
			}

			if(tempJobPrefabArray[i].structureLevel < reqLevel)
			{
				elementOk = false;
			}
			
			if(elementOk)
			{
				localElementCount += 1;
			}
		}
		
		levelTasks[taskIndex].remainCount = reqCount - localElementCount;
		
		if(localElementCount >= reqCount)
		{
			taskDone = true;
		}
		
		return taskDone;
	}
	
	private bool resourceCheckTask(int taskIndex, ResourceType resourceType)
	{
		TaskArgument[] tempArgs = levelTasks[taskIndex].taskArgs;
		// Reads only the first argument, whatever its name, so taskArgs must have at least one
		// entry. Example: needing 500 with 320 held gives remainCount 180.
		int reqAmount = Convert.ToInt32(tempArgs[0].argument);
		bool taskDone = false;
		int globalTotal = levelManager.getResourceAmount(resourceType);

		levelTasks[taskIndex].remainCount = reqAmount - globalTotal;
		
		if(globalTotal >= reqAmount)
		{
			taskDone = true;
		}
		
		return taskDone;
	}
	
	private bool parkingCheckTask(int taskIndex)
	{
		TaskArgument[] tempArgs = levelTasks[taskIndex].taskArgs;
		int reqAmount = Convert.ToInt16(tempArgs[0].argument);
		bool taskDone = false;
		int localTotal = 0;
		int reqElementType = (int) PlotElementType.parking;
		
		// Counts owned parking elements against the first argument.
		parkingJobs[] tempArray = 
			(parkingJobs[])sceneElementScripts[reqElementType].ToArray(typeof(parkingJobs));
		
		for(int i = 0; i < tempArray.Length; i++)
		{
			if(tempArray[i].isOwned)
			{		
				localTotal += 1;
			}
		}

		levelTasks[taskIndex].remainCount = reqAmount - localTotal;
		
		if(localTotal >= reqAmount)
		{
			taskDone = true;
		}
		
		return taskDone;
	}
	
	private bool animalsCheckTask(int taskIndex)
	{
		TaskArgument[] tempArgs = levelTasks[taskIndex].taskArgs;
		int reqAmount = Convert.ToInt16(tempArgs[0].argument);
		bool taskDone = false;
		int localTotal = 0;
		int reqElementType = (int) PlotElementType.bear;
		
		// Removed bears, apes and elephants add into one total, which is compared with the first
		// argument.
		animalJobs[] tempArray = 
			(animalJobs[])sceneElementScripts[reqElementType].ToArray(typeof(animalJobs));
		
		for(int i = 0; i < tempArray.Length; i++)
		{
			if(tempArray[i].isRemoved)
			{		
				localTotal += 1;
			}
		}
		
		reqElementType = (int) PlotElementType.ape;
		
		tempArray = 
			(animalJobs[])sceneElementScripts[reqElementType].ToArray(typeof(animalJobs));
		
		for(int i = 0; i < tempArray.Length; i++)
		{
			if(tempArray[i].isRemoved)
			{		
				localTotal += 1;
			}
		}
		
 		reqElementType = (int) PlotElementType.elephant;
		
		tempArray = 
			(animalJobs[])sceneElementScripts[reqElementType].ToArray(typeof(animalJobs));
		
		for(int i = 0; i < tempArray.Length; i++)
		{
			if(tempArray[i].isRemoved)
			{		
				localTotal += 1;
			}
		}

		levelTasks[taskIndex].remainCount = reqAmount - localTotal;
		
		if(localTotal >= reqAmount)
		{
			taskDone = true;
		}
		
		return taskDone;
	}
	
	private bool treasureCheckTask(int taskIndex)
	{
		TaskArgument[] tempArgs = levelTasks[taskIndex].taskArgs;
		int reqAmount = Convert.ToInt16(tempArgs[0].argument);
		bool taskDone = false;
		int localTotal = 0;
		int reqElementType = (int) PlotElementType.treasure;
		
		// Counts dug treasure elements.
		treasureJobs[] tempArray = 
			(treasureJobs[])sceneElementScripts[reqElementType].ToArray(typeof(treasureJobs));
		
		for(int i = 0; i < tempArray.Length; i++)
		{
			if(tempArray[i].isDug)
			{		
				localTotal += 1;
			}
		}

		levelTasks[taskIndex].remainCount = reqAmount - localTotal;
		
		if(localTotal >= reqAmount)
		{
			taskDone = true;
		}
		
		return taskDone;
	}
	
	private bool eventCheckTask(int taskIndex)
	{
		TaskArgument[] tempArgs = levelTasks[taskIndex].taskArgs;
		int reqAmount = Convert.ToInt16(tempArgs[0].argument);
		// Read through Global.levelManager, the same reference stored in levelManager when the
		// scene loaded.
		int localTotal = Global.levelManager.eventsHostedCount;
		bool taskDone = false;

		levelTasks[taskIndex].remainCount = reqAmount - localTotal;
		
		if(localTotal >= reqAmount)
		{
			taskDone = true;
		}
		
		return taskDone;
	}
	
	private bool allBuildingsCheckTask(int taskIndex)
	{
		int taskCounter = 0;
		int elementType;
		
		//Factory
		elementType = (int) PlotElementType.factory;
		
		JobPrefab[] tempJobPrefabArray = 
			(JobPrefab[])sceneElementScripts[elementType].ToArray(typeof(JobPrefab));
		
		// Each of the five building types adds at most 1, because the loop breaks at the first
		// unblocked finished element. The task therefore needs one of each, and taskArgs are not
		// read. For example, a finished factory and tennis court leave remainCount 3.
		for(int i = 0; i < tempJobPrefabArray.Length; i++)
		{
			if(!tempJobPrefabArray[i].controllingPlot.isBlocked 
				&& tempJobPrefabArray[i].baseElementDone)
			{
				taskCounter += 1;
				break;
			}
		}
		
		//Greenhouse
		elementType = (int) PlotElementType.greenhouse;
		
		tempJobPrefabArray = 
			(JobPrefab[])sceneElementScripts[elementType].ToArray(typeof(JobPrefab));
		
		for(int i = 0; i < tempJobPrefabArray.Length; i++)
		{
			if(!tempJobPrefabArray[i].controllingPlot.isBlocked 
				&& tempJobPrefabArray[i].baseElementDone)
			{
				taskCounter += 1;
				break;
			}
		}
		
		//Hot dog stand
		elementType = (int) PlotElementType.hotDog;
		
		tempJobPrefabArray = 
			(JobPrefab[])sceneElementScripts[elementType].ToArray(typeof(JobPrefab));
		
		for(int i = 0; i < tempJobPrefabArray.Length; i++)
		{
			if(!tempJobPrefabArray[i].controllingPlot.isBlocked 
				&& tempJobPrefabArray[i].baseElementDone)
			{
				taskCounter += 1;
				break;
			}
		}
		
		//Tennis
		elementType = (int) PlotElementType.tennis;
		
		tempJobPrefabArray = 
			(JobPrefab[])sceneElementScripts[elementType].ToArray(typeof(JobPrefab));
		
		for(int i = 0; i < tempJobPrefabArray.Length; i++)
		{
			if(!tempJobPrefabArray[i].controllingPlot.isBlocked 
				&& tempJobPrefabArray[i].baseElementDone)
			{
				taskCounter += 1;
				break;
			}
		}
		
		//Playground
		elementType = (int) PlotElementType.playground;
		
		tempJobPrefabArray = 
			(JobPrefab[])sceneElementScripts[elementType].ToArray(typeof(JobPrefab));
		
		for(int i = 0; i < tempJobPrefabArray.Length; i++)
		{
			if(!tempJobPrefabArray[i].controllingPlot.isBlocked 
				&& tempJobPrefabArray[i].baseElementDone)
			{
				taskCounter += 1;
				break;
			}
		}

		// 5 is the number of type blocks above. Changing that number means changing this constant
		// and the comparison below.
		levelTasks[taskIndex].remainCount = 5 - taskCounter;
		
		if(taskCounter >= 5)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
	
	private bool allHousesCheckTask(int taskIndex)
	{
		int taskCounter = 0;
		int elementType;
		
		//Tent
		elementType = (int) PlotElementType.tent;
		
		JobPrefab[] tempJobPrefabArray = 
			(JobPrefab[])sceneElementScripts[elementType].ToArray(typeof(JobPrefab));
		
		// Same one-per-type scheme as allBuildingsCheckTask, applied to the five house types.
		for(int i = 0; i < tempJobPrefabArray.Length; i++)
		{
			if(!tempJobPrefabArray[i].controllingPlot.isBlocked 
				&& tempJobPrefabArray[i].baseElementDone)
			{

				taskCounter += 1;
				break;
			}
		}
		
		//Trailer
		elementType = (int) PlotElementType.trailer;
		
		tempJobPrefabArray = 
			(JobPrefab[])sceneElementScripts[elementType].ToArray(typeof(JobPrefab));
		
		for(int i = 0; i < tempJobPrefabArray.Length; i++)
		{
			if(!tempJobPrefabArray[i].controllingPlot.isBlocked 
				&& tempJobPrefabArray[i].baseElementDone)
			{
				taskCounter += 1;
				break;
			}
		}
		
		//Cabin
		elementType = (int) PlotElementType.cabin;
		
		tempJobPrefabArray = 
			(JobPrefab[])sceneElementScripts[elementType].ToArray(typeof(JobPrefab));
		
		for(int i = 0; i < tempJobPrefabArray.Length; i++)
		{
			if(!tempJobPrefabArray[i].controllingPlot.isBlocked 
				&& tempJobPrefabArray[i].baseElementDone)
			{
				taskCounter += 1;
				break;
			}
		}
		
		//Chalet
		elementType = (int) PlotElementType.chalet;
		
		tempJobPrefabArray = 
			(JobPrefab[])sceneElementScripts[elementType].ToArray(typeof(JobPrefab));
		
		for(int i = 0; i < tempJobPrefabArray.Length; i++)
		{
			if(!tempJobPrefabArray[i].controllingPlot.isBlocked 
				&& tempJobPrefabArray[i].baseElementDone)
			{
				taskCounter += 1;
				break;
			}
		}
		
		//Villa
		elementType = (int) PlotElementType.villa;
		
		tempJobPrefabArray = 
			(JobPrefab[])sceneElementScripts[elementType].ToArray(typeof(JobPrefab));
		
		for(int i = 0; i < tempJobPrefabArray.Length; i++)
		{
			if(!tempJobPrefabArray[i].controllingPlot.isBlocked 
				&& tempJobPrefabArray[i].baseElementDone)
			{
				taskCounter += 1;
				break;
			}
		}

		levelTasks[taskIndex].remainCount = 5 - taskCounter;
		
		if(taskCounter >= 5)
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	private bool gardensCheckTask(int taskIndex)
	{
		bool taskDone = false;
		int taskCounter = 0;
		int gardenTotal = 0;
		int elementType;
		
		//Tent
		elementType = (int) PlotElementType.tent;
		
		JobPrefab[] tempJobPrefabArray = 
			(JobPrefab[])sceneElementScripts[elementType].ToArray(typeof(JobPrefab));
		
		// Counts finished houses and houses with gardens across all five house types. Blocked
		// plots are not excluded, and a garden counts even on an unfinished house.
		for(int i = 0; i < tempJobPrefabArray.Length; i++)
		{
			if(tempJobPrefabArray[i].baseElementDone)
			{
				taskCounter += 1;
			}
			
			if(tempJobPrefabArray[i].hasGarden)
			{
				gardenTotal += 1;
			}
		}
		
		//Trailer
		elementType = (int) PlotElementType.trailer;
		
		tempJobPrefabArray = 
			(JobPrefab[])sceneElementScripts[elementType].ToArray(typeof(JobPrefab));
		
		for(int i = 0; i < tempJobPrefabArray.Length; i++)
		{
			if(tempJobPrefabArray[i].baseElementDone)
			{
				taskCounter += 1;
			}
			
			if(tempJobPrefabArray[i].hasGarden)
			{
				gardenTotal += 1;
			}
		}
		
		//Cabin
		elementType = (int) PlotElementType.cabin;
		
		tempJobPrefabArray = 
			(JobPrefab[])sceneElementScripts[elementType].ToArray(typeof(JobPrefab));
		
		for(int i = 0; i < tempJobPrefabArray.Length; i++)
		{
			if(tempJobPrefabArray[i].baseElementDone)
			{
				taskCounter += 1;
			}
			
			if(tempJobPrefabArray[i].hasGarden)
			{
				gardenTotal += 1;
			}
		}
		
		//Chalet
		elementType = (int) PlotElementType.chalet;
		
		tempJobPrefabArray = 
			(JobPrefab[])sceneElementScripts[elementType].ToArray(typeof(JobPrefab));
		
		for(int i = 0; i < tempJobPrefabArray.Length; i++)
		{
			if(tempJobPrefabArray[i].baseElementDone)
			{
				taskCounter += 1;
			}
			
			if(tempJobPrefabArray[i].hasGarden)
			{
				gardenTotal += 1;
			}
		}

		//Villa
		elementType = (int) PlotElementType.villa;
		
		tempJobPrefabArray = 
			(JobPrefab[])sceneElementScripts[elementType].ToArray(typeof(JobPrefab));
		
		for(int i = 0; i < tempJobPrefabArray.Length; i++)
		{
			if(tempJobPrefabArray[i].baseElementDone)
			{
				taskCounter += 1;
			}
			
			if(tempJobPrefabArray[i].hasGarden)
			{
				gardenTotal += 1;
			}
		}
		
		// For example, 4 finished houses with 3 gardens leave 1. With no houses at all, 0 >= 0 and
		// the task passes.
		levelTasks[taskIndex].remainCount = taskCounter - gardenTotal;
		
		if(gardenTotal >= taskCounter)
		{
			taskDone = true;
		}
		
		return taskDone;
	}

	private bool debrisCheckTask(int taskIndex)
	{
		TaskArgument[] tempArgs = levelTasks[taskIndex].taskArgs;
		int reqAmount = Convert.ToInt16(tempArgs[0].argument);
		bool taskDone = false;
		int localTotal = 0;
		int reqElementType = (int) PlotElementType.debris;
		
		// Counts cleared debris elements against the first argument.
		debrisJobs[] tempArray = 
			(debrisJobs[])sceneElementScripts[reqElementType].ToArray(typeof(debrisJobs));
		
		for(int i = 0; i < tempArray.Length; i++)
		{
			if(tempArray[i].isCleared)
			{		
				localTotal += 1;
			}
		}
		
		levelTasks[taskIndex].remainCount = reqAmount - localTotal;
		
		if(localTotal >= reqAmount)
		{
			taskDone = true;
		}
		
		return taskDone;
	}
	
	/// <summary>
	/// Passes if any captured-shaman element is done. Like the other single-element checks, it
	/// never writes remainCount, so the UI keeps its previous value.
	/// </summary>
	private bool shamanFreeCheckTask(int taskIndex)
	{
		bool taskDone = false;
		
		int reqElementType = (int) PlotElementType.shamanCaptured;
		
		shamanCapturedJobs[] tempArray = 
			(shamanCapturedJobs[])sceneElementScripts[reqElementType].ToArray(typeof(shamanCapturedJobs));
		
		for(int i = 0; i < tempArray.Length; i++)
		{
			if(tempArray[i].isDone)
			{		
				taskDone = true;
			}
		}

		return taskDone;
	}

	/// <summary>
	/// Passes if any shaman element is not broken. An empty list fails.
	/// </summary>
	private bool shamanRepairCheckTask(int taskIndex)
	{
		bool taskDone = false;
		
		int reqElementType = (int) PlotElementType.shaman;
		
		shamanJobs[] tempArray = 
			(shamanJobs[])sceneElementScripts[reqElementType].ToArray(typeof(shamanJobs));
		
		for(int i = 0; i < tempArray.Length; i++)
		{
			if(!tempArray[i].isBroken)
			{		
				taskDone = true;
			}
		}
		
		return taskDone;
	}

	/// <summary>
	/// Passes if any coconut hut has its base done.
	/// </summary>
	private bool coconutHutCheckTask(int taskIndex)
	{
		bool taskDone = false;
		
		int reqElementType = (int) PlotElementType.coconutHut;
		
		coconutHutJobs[] tempArray = 
			(coconutHutJobs[])sceneElementScripts[reqElementType].ToArray(typeof(coconutHutJobs));
		
		for(int i = 0; i < tempArray.Length; i++)
		{
			if(tempArray[i].baseElementDone)
			{		
				taskDone = true;
			}
		}
		
		return taskDone;
	}

	private bool geyserCheckTask(int taskIndex)
	{
		TaskArgument[] tempArgs = levelTasks[taskIndex].taskArgs;
		int reqAmount = Convert.ToInt16(tempArgs[0].argument);
		bool taskDone = false;
		int localTotal = 0;
		int reqElementType = (int) PlotElementType.geyser;
	
		// Counts geysers that are done.
		geyserJobs[] tempArray = 
			(geyserJobs[])sceneElementScripts[reqElementType].ToArray(typeof(geyserJobs));
	
		for(int i = 0; i < tempArray.Length; i++)
		{
			if(tempArray[i].isDone)
			{		
				localTotal += 1;
			}
		}				
		
		levelTasks[taskIndex].remainCount = reqAmount - localTotal;
		
		if(localTotal >= reqAmount)
		{
			taskDone = true;
		}
		
		return taskDone;
	}
	
	private bool lakeDrainCheckTask(int taskIndex)
	{
		TaskArgument[] tempArgs = levelTasks[taskIndex].taskArgs;
		int reqAmount = Convert.ToInt16(tempArgs[0].argument);
		bool taskDone = false;
		int localTotal = 0;
		int reqElementType = (int) PlotElementType.waterPump;
	
		// Counts water pumps that are done.
		waterPumpJobs[] tempArray = 
			(waterPumpJobs[])sceneElementScripts[reqElementType].ToArray(typeof(waterPumpJobs));
	
		for(int i = 0; i < tempArray.Length; i++)
		{
			if(tempArray[i].isDone)
			{		
				localTotal += 1;
			}
		}				
		
		levelTasks[taskIndex].remainCount = reqAmount - localTotal;
		
		if(localTotal >= reqAmount)
		{
			taskDone = true;
		}
		
		return taskDone;
	}

	private bool lakeClearCheckTask(int taskIndex)
	{
		TaskArgument[] tempArgs = levelTasks[taskIndex].taskArgs;
		int reqAmount = Convert.ToInt16(tempArgs[0].argument);
		bool taskDone = false;
		int localTotal = 0;

		if(localTotal >= reqAmount)
		{
			taskDone = true;
		}
		
		return taskDone;
	}

	private bool mineRepairCheckTask(int taskIndex)
	{
		TaskArgument[] tempArgs = levelTasks[taskIndex].taskArgs;
		int reqAmount = Convert.ToInt16(tempArgs[0].argument);
		bool taskDone = false;
		int localTotal = 0;
		int reqElementType = (int) PlotElementType.mineDown;
	
		// Unbroken mines of both mine types add into one total.
		mineJobs[] tempArray = 
			(mineJobs[])sceneElementScripts[reqElementType].ToArray(typeof(mineJobs));
	
		for(int i = 0; i < tempArray.Length; i++)
		{
			if(!tempArray[i].isBroken)
			{		
				localTotal += 1;
			}
		}				
		
		reqElementType = (int) PlotElementType.mineLarge;
		
		tempArray = 
			(mineJobs[])sceneElementScripts[reqElementType].ToArray(typeof(mineJobs));
	
		for(int i = 0; i < tempArray.Length; i++)
		{
			if(!tempArray[i].isBroken)
			{		
				localTotal += 1;
			}
		}				
		
		levelTasks[taskIndex].remainCount = reqAmount - localTotal;
		
		if(localTotal >= reqAmount)
		{
			taskDone = true;
		}
		
		return taskDone;
	}

	/// <summary>
	/// Passes if any progressive-debris element in the dam slot is done.
	/// </summary>
	private bool damCheckTask(int taskIndex)
	{
		bool taskDone = false;
		
		int reqElementType = (int) PlotElementType.dam;
		
		debrisProgressiveJobs[] tempArray = 
			(debrisProgressiveJobs[])sceneElementScripts[reqElementType].ToArray(typeof(debrisProgressiveJobs));
		
		for(int i = 0; i < tempArray.Length; i++)
		{
			if(tempArray[i].isDone)
			{		
				taskDone = true;
			}
		}
		
		return taskDone;
	}
	
	private bool pumpkinCheckTask(int taskIndex)
	{
		TaskArgument[] tempArgs = levelTasks[taskIndex].taskArgs;
		int reqAmount = Convert.ToInt16(tempArgs[0].argument);
		bool taskDone = false;
		int localTotal = 0;
		int reqElementType = (int) PlotElementType.pumpkin;
		
		// Counts pumpkins whose base is done.
		pumpkinJobs[] tempArray = 
			(pumpkinJobs[])sceneElementScripts[reqElementType].ToArray(typeof(pumpkinJobs));
		
		for(int i = 0; i < tempArray.Length; i++)
		{
			if(tempArray[i].baseElementDone)
			{		
				localTotal += 1;
			}
		}				
		
		levelTasks[taskIndex].remainCount = reqAmount - localTotal;
		
		if(localTotal >= reqAmount)
		{
			taskDone = true;
		}
		
		return taskDone;
	}

	/// <summary>
	/// Passes if any trader element is not broken.
	/// </summary>
	private bool traderRepairCheckTask(int taskIndex)
	{
		bool taskDone = false;
		
		int reqElementType = (int) PlotElementType.trader;
		
		traderJobs[] tempArray = 
			(traderJobs[])sceneElementScripts[reqElementType].ToArray(typeof(traderJobs));
		
		for(int i = 0; i < tempArray.Length; i++)
		{
			if(!tempArray[i].isBroken)
			{		
				taskDone = true;
			}
		}
		
		return taskDone;
	}

	private bool tradeCheckTask(int taskIndex)
	{
		TaskArgument[] tempArgs = levelTasks[taskIndex].taskArgs;
		int reqAmount = Convert.ToInt16(tempArgs[0].argument);
		// Uses the level manager's running trade count, with no scan of plots.
		int localTotal = Global.levelManager.tradesMadeCount;
		bool taskDone = false;

		levelTasks[taskIndex].remainCount = reqAmount - localTotal;
		
		if(localTotal >= reqAmount)
		{
			taskDone = true;
		}
		
		return taskDone;
	}

	/// <summary>
	/// The same progressive-debris test as damCheckTask, applied to the cave entrance slot.
	/// </summary>
	private bool caveEntranceCheckTask(int taskIndex)
	{
		bool taskDone = false;
		
		int reqElementType = (int) PlotElementType.caveEntrance;
		
		debrisProgressiveJobs[] tempArray = 
			(debrisProgressiveJobs[])sceneElementScripts[reqElementType].ToArray(typeof(debrisProgressiveJobs));
		
		for(int i = 0; i < tempArray.Length; i++)
		{
			if(tempArray[i].isDone)
			{		
				taskDone = true;
			}
		}
		
		return taskDone;
	}
	
	/// <summary>
	/// Stops at the first done well, since one is enough.
	/// </summary>
	private bool wellCheckTask(int taskIndex)
	{
		bool taskDone = false;
		
		int reqElementType = (int) PlotElementType.well;
		
		wellJobs[] tempArray = 
			(wellJobs[])sceneElementScripts[reqElementType].ToArray(typeof(wellJobs));
		
		for(int i = 0; i < tempArray.Length; i++)
		{
			if(tempArray[i].isDone)
			{		
				taskDone = true;
				break;
			}
		}
		
		return taskDone;
	}
	
	private bool stoneWallCheckTask(int taskIndex)
	{
		// StoneWall sets this flag when its effect finishes.
		return level40StoneWall.isDone;
	}

	private bool noEmptyCheckTask(int taskIndex)
	{
		TaskArgument[] tempArgs = levelTasks[taskIndex].taskArgs;
		int reqAmount = Convert.ToInt16(tempArgs[0].argument);
		bool taskDone = false;
		int localTotal = 0;
		// Scans the plots directly instead of the grouped lists. Each plot must have a job script.
		Plot[] plotArray = levelManager.getLevelPlots();

		for(int i = 0; i < plotArray.Length; i++)
		{
			bool useIt = false;
			JobPrefab tempJobPrefabScript = plotArray[i].getJobPrefabScript();

			// Only these types count, and only once their base is done. Every other type adds
			// nothing.
			switch(tempJobPrefabScript.elementType)
			{
				case PlotElementType.cabin:
				case PlotElementType.chalet:
				case PlotElementType.factory:
				case PlotElementType.flower:
				case PlotElementType.fruitTree:
				case PlotElementType.greenhouse:
				case PlotElementType.hotDog:
				case PlotElementType.huntersLodge:
				case PlotElementType.leeTree1:
				case PlotElementType.leeTree2:
				case PlotElementType.playground:
				case PlotElementType.pond:
				case PlotElementType.shrub:
				case PlotElementType.tennis:
				case PlotElementType.tent:
				case PlotElementType.trailer:
				case PlotElementType.villa:
					useIt = true;
					break;
			}
			
			if(useIt && tempJobPrefabScript.baseElementDone)
			{
				localTotal += 1;
			}
		}

		levelTasks[taskIndex].remainCount = reqAmount - localTotal;
		
		if(localTotal >= reqAmount)
		{
			taskDone = true;
		}
		
		return taskDone;
	}

}
