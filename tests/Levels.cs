/*
 * Builds the level01, levelUI and levelMenu scenes in code for tests. reset restores the default
 * scene data and registers the three builders with Host. Each builder reads the static fields when
 * its scene loads, so tests change them in between. level makes the level managers, a home with a
 * worker template and one plot per entry of plots, each with its starting element. levelUI makes
 * the HUD, task list, select pane and UI manager. fill walks serialized fields by reflection and
 * supplies child parts, placeholder assets and components for the empty ones; setButton gives each
 * select button its function and job.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// What a level scene and the "levelUI" scene hold. The scene data that tests vary sits in the
/// fields below; every other reference is wired by fill, as an authored scene has it.
/// </summary>
public static class Levels
{
	/// <summary>
	/// Copied onto the new LevelManager each time level01 is built.
	/// </summary>
	public static int levelNumber = 1;
	public static LevelType levelType = LevelType.regular;
	/// <summary>
	/// Each entry becomes one Resource whose amount and available amount both start at the entry's
	/// value.
	/// </summary>
	public static Dictionary<ResourceType, int> resources;
	public static Task[] tasks;
	/// <summary>The element each plot starts with, built as a child of the plot.</summary>
	public static List<Func<GameObject, JobPrefab>> plots;
	public static List<JobPrefab> elementPrefabs;
	/// <summary>
	/// Runs last in level, after every other reference is set, so it can adjust the finished
	/// manager.
	/// </summary>
	public static Action<LevelManager> extra;

	/// <summary>
	/// Set by the scene builders on each load. levelPlots is cleared at the start of level, so
	/// after a restart it lists only the new plots.
	/// </summary>
	public static LevelManager levelManager;
	public static UISelectManager select;
	public static List<Plot> levelPlots = new List<Plot>();

	/// <summary>
	/// Types from other assemblies that fill may create as parts. Component types from Host's
	/// assembly are created without being listed.
	/// </summary>
	static readonly Type[] partTypes = { typeof(OBLEVIOText), typeof(OBLEVIOAnimatedSprite), typeof(OBLEVIOEffect), typeof(OBLEVIOFadeEffect),
		typeof(OBLEVIOMovement), typeof(OBLEVIOAudioTransmitter), typeof(RisingTextEffect), typeof(UILevelBtn), typeof(UIProgressPane),
		typeof(UITradeProgressPane), typeof(UIProgressivePane), typeof(UITraderTradePane), typeof(UISelectStats), typeof(PlotHighlight) };

	/// <summary>The default level: one empty plot, a tent prefab, money and supplies, two workers.</summary>
	public static void reset()
	{
		levelNumber = 1;
		levelType = LevelType.regular;
		resources = new Dictionary<ResourceType, int> { { ResourceType.money, 1000 }, { ResourceType.supplies, 200 }, { ResourceType.seeds, 0 },
			{ ResourceType.worker, 2 }, { ResourceType.eco, 0 }, { ResourceType.happy, 0 }, { ResourceType.income, 0 } };
		// One tent task with count 1, so a single built tent completes the level.
		tasks = new Task[] { task("tent", "1") };
		plots = new List<Func<GameObject, JobPrefab>> { emptyPlot };
		// Job templates for an empty plot and a tent. With a null parent, each becomes a prefab
		// rather than a plot child.
		elementPrefabs = new List<JobPrefab> { element<plotEmptyJobs>(null, PlotElementType.empty, "OnPlotEmpty"), element<houseJobs>(null, PlotElementType.tent, "openHouseBtns") };
		extra = null;
		// Registered again on every reset, so the builders in this class are what these scene
		// names load.
		Host.RegisterScene("level01", level);
		Host.RegisterScene("levelUI", levelUI);
		Host.RegisterScene("levelMenu", levelMenu);
	}

	/// <summary>
	/// Builds a task whose only argument is named count and holds the given string as is.
	/// </summary>
	public static Task task(string name, string count)
	{
		Task levelTask = new Task();
		levelTask.taskName = name;
		TaskArgument argument = new TaskArgument();
		argument.name = "count";
		argument.argument = count;
		levelTask.taskArgs = new TaskArgument[] { argument };
		return levelTask;
	}

	public static JobPrefab emptyPlot(GameObject plot)
	{
		return element<plotEmptyJobs>(plot, PlotElementType.empty, "OnPlotEmpty");
	}

	/// <summary>
	/// An element of type T: as a prefab when parent is null, else placed on that plot. Agents work
	/// at two points on its left side.
	/// </summary>
	public static T element<T>(GameObject parent, PlotElementType type, string uiFunction) where T : JobPrefab
	{
		// Named from the element type, such as tentPrefab or emptyElement.
		GameObject go = parent == null ? Host.CreatePrefab(type + "Prefab") : Boot.child(parent, type + "Element", Vector3.zero);
		T element = Scenes.add<T>(go);
		element.elementType = type;
		element.uiFunction = uiFunction;
		element.usesAgents = true;
		element.usesIncome = true;
		element.nameTextID = "getTextFromID->plotType_1_2";
		// One working side: a path point at local x -2, and job points at (-2, 0) and (-2, 1).
		AgentJobSideTransform side = new AgentJobSideTransform();
		side.sidePathCalcTransform = part(go, "SidePathCalc", new Vector3(-2f, 0f, 0f)).transform;
		side.jobPoints = new AgentJobTransformPoint[2];
		for(int i = 0; i < 2; i++)
		{
			side.jobPoints[i] = new AgentJobTransformPoint();
			side.jobPoints[i].jobTransform = part(go, "JobPoint" + i, new Vector3(-2f, i, 0f)).transform;
		}
		element.jobTransforms = new AgentJobSideTransform[] { side };
		if(parent != null)
		{
			element.controllingPlot = parent.GetComponent<Plot>();
			// An element placed at build time counts as already built. Boot.set writes it into the
			// plot's elementObj field, so fill later leaves that field alone.
			element.baseElementDone = true;
			Boot.set(element.controllingPlot, "elementObj", go);
		}
		// Depth 2 lets fill create the element's parts and their parts, but no components deeper
		// than that.
		fill(element, go, 2);
		return element;
	}

	static GameObject part(GameObject parent, string name, Vector3 localPosition)
	{
		GameObject go = Boot.child(parent, name, localPosition);
		Scenes.add<MeshRenderer>(go);
		return go;
	}

	/// <summary>
	/// Gives every serialized reference that owner leaves null a part of its own (a child object),
	/// or one of the links when its type fits, as an authored scene has them.
	/// </summary>
	public static void fill(object owner, GameObject go, int depth, params Component[] links)
	{
		// Walks from the runtime type up through its base types, stopping at MonoBehaviour or
		// object. DeclaredOnly makes each step list only its own fields, so no field is visited
		// twice.
		for(Type type = owner.GetType(); type != null && type != typeof(MonoBehaviour) && type != typeof(object); type = type.BaseType)
		{
			foreach(FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				// Only fields Unity would serialize are filled: public ones or those marked
				// SerializeField, and never readonly ones.
				if((!field.IsPublic && !field.IsDefined(typeof(SerializeField), false)) || field.IsInitOnly)
				{
					continue;
				}
				object value = field.GetValue(owner);
				Type fieldType = field.FieldType;
				string lowerName = field.Name.ToLower();
				// A nested serializable plain class is not a component, so it is filled in place
				// with the same object, depth and links.
				if(value != null && fieldType.IsClass && fieldType.IsDefined(typeof(SerializableAttribute), false) && !typeof(UnityEngine.Object).IsAssignableFrom(fieldType))
				{
					fill(value, go, depth, links);
				}
				if(fieldType == typeof(AudioClip[]) && ((AudioClip[])value).Length == 0)
				{
					// An empty clip array gets one clip named after the field.
					field.SetValue(owner, new AudioClip[] { new AudioClip(field.Name) });
				}
				// A set value is kept, except a Unity object that tests false, which counts as
				// empty. Fields whose names contain call, or are named parentObj or fadeSprite,
				// are left as they are.
				if((value != null && !(value is UnityEngine.Object && !(UnityEngine.Object)value)) || lowerName.Contains("call") || lowerName == "parentobj" || lowerName == "fadesprite")
				{
					continue;
				}
				// The first link whose type fits wins over creating a new part.
				Component link = Array.Find(links, delegate(Component candidate) { return fieldType.IsInstanceOfType(candidate); });
				if(link != null)
				{
					field.SetValue(owner, link);
				}
				else if(fieldType == typeof(GameObject) || fieldType == typeof(Transform))
				{
					// A GameObject or Transform field gets a new child part named after the field,
					// at the owner's origin.
					GameObject created = part(go, field.Name, Vector3.zero);
					field.SetValue(owner, fieldType == typeof(GameObject) ? (object)created : created.transform);
				}
				else if(typeof(Texture).IsAssignableFrom(fieldType))
				{
					field.SetValue(owner, new Texture2D(1, 1));
				}
				else if(fieldType == typeof(AudioClip))
				{
					field.SetValue(owner, new AudioClip(field.Name));
				}
				else if(fieldType == typeof(Material))
				{
					field.SetValue(owner, new Material());
				}
				else if(typeof(Component).IsAssignableFrom(fieldType) && depth > 0 && (fieldType.Assembly == typeof(Host).Assembly || Array.IndexOf(partTypes, fieldType) >= 0))
				{
					GameObject created = part(go, field.Name, Vector3.zero);
					foreach(RequireComponent requirement in fieldType.GetCustomAttributes(typeof(RequireComponent), true))
					{
						if(requirement.requiredType == typeof(OBLEVIOInputReceiver))
						{
							// A part that needs an input receiver gets a collider and a local z of
							// -0.1.
							Scenes.add<Collider>(created);
							created.transform.localPosition = new Vector3(0f, 0f, -0.1f);
						}
					}
					if(fieldType == typeof(OBLEVIOText))
					{
						// OBLEVIOText parts get a TextMesh before the text component is added.
						Scenes.add<TextMesh>(created);
					}
					// A component already on the part is reused rather than added twice.
					Component component = created.GetComponent(fieldType) ?? Scenes.add(created, fieldType);
					if(component is OBLEVIOText)
					{
						((OBLEVIOText)component).textString = string.Empty;
					}
					if(component is UIProgressPane || component is UIProgressivePane || component is UITraderTradePane)
					{
						// A pane waits below the screen until the game moves it in.
						created.transform.localPosition = new Vector3(0f, -20f, 0f);
					}
					if(component is OBLEVIOAnimatedSprite)
					{
						// Animated sprites get four frame textures.
						Boot.set(component, "animImages", Scenes.textures(4));
					}
					if(component is OBLEVIOFadeEffect)
					{
						// Fade effects get one pass each way, half a second per direction.
						Boot.set(component, "fadeDirections", new int[] { 1, -1 });
						Boot.set(component, "fadeTimePerDirection", 0.5f);
					}
					field.SetValue(owner, component);
					if(component is MonoBehaviour)
					{
						fill(component, component.gameObject, depth - 1, links);
					}
				}
			}
		}
	}

	public static void setResources(LevelManager manager)
	{
		List<Resource> list = new List<Resource>();
		foreach(KeyValuePair<ResourceType, int> pair in resources)
		{
			Resource resource = new Resource();
			resource.resourceType = pair.Key;
			resource.resourceAmount = pair.Value;
			resource.availableAmount = pair.Value;
			list.Add(resource);
		}
		manager.resources = list.ToArray();
	}

	static void level()
	{
		levelPlots.Clear();
		Boot.camera().GetComponent<Camera>().orthographicSize = 10f;
		GameObject levelObj = Scenes.obj(null, "Level", Vector3.zero);
		levelManager = Scenes.add<LevelManager>(levelObj);
		JobManager jobManager = Scenes.add<JobManager>(levelObj);
		BoostManager boostManager = Scenes.add<BoostManager>(levelObj);
		TaskManager taskManager = Scenes.add<TaskManager>(levelObj);
		levelManager.levelNumber = levelNumber;
		levelManager.levelType = levelType;
		levelManager.boostManager = boostManager;
		// Medal targets of 3, 5 and 7 days. The easy-mode test reads gold and bronze back as 4 and
		// 10.
		levelManager.targetDaysGold = 3;
		levelManager.targetDaysSilver = 5;
		levelManager.targetDaysBronze = 7;
		levelManager.possibleMusicClips = new AudioClip[] { Boot.levelMusic };
		setResources(levelManager);
		jobManager.levelManager = levelManager;
		jobManager.elementPrefabs = elementPrefabs.ToArray();
		Boot.set(boostManager, "levelManager", levelManager);
		taskManager.levelTasks = tasks;

		GameObject home = Scenes.obj(null, "Home", new Vector3(0f, -4f, 0f));
		levelManager.levelHomeAgent = Scenes.add<NavMeshAgent>(home);
		// Two cheer points, one unit to either side of home.
		levelManager.levelHomeCheerPoses = new Transform[] { Scenes.obj(home, "Cheer0", new Vector3(1f, 0f, 0f)).transform, Scenes.obj(home, "Cheer1", new Vector3(-1f, 0f, 0f)).transform };
		AgentCreateInfo workers = new AgentCreateInfo();
		workers.agentType = ResourceType.worker;
		workers.agentHomeTransform = home.transform;
		workers.agentPrefab = agentPrefab<Worker>(ResourceType.worker);
		levelManager.initialAgentsInfo = new AgentCreateInfo[] { workers };

		for(int i = 0; i < plots.Count; i++)
		{
			// Plots are spaced 5 apart from x -8 at y 3: plot 0 sits at -8 and plot 1 at -3.
			GameObject plotObj = Scenes.obj(null, "Plot" + i, new Vector3(-8f + 5f * i, 3f, 0f));
			plotObj.transform.localScale = new Vector3(3f, 3f, 1f);
			Plot plot = Scenes.add<Plot>(plotObj);
			Boot.set(plot, "moneyBagLocalPos", new Vector3(0f, 0.5f, -1f));
			Boot.set(plot, "moneyBagPrefab", moneyBagPrefab());
			// The starting element is built before fill, so the plot's elementObj is already set
			// and fill does not make a bare part for it.
			plots[i](plotObj);
			fill(plot, plotObj, 2);
			foreach(RisingTextEffect rising in new RisingTextEffect[] { plot.moneyRiseEffect, plot.seedsRiseEffect, plot.suppliesRiseEffect })
			{
				// Rising text effects are kept after they finish, so their text can still be read;
				// the money bag test reads "-75" from one.
				Boot.set(rising, "destroyOnDone", false);
			}
			levelPlots.Add(plot);
		}
		// The level manager is filled only after all plots exist.
		fill(levelManager, levelObj, 2);
		if(extra != null)
		{
			extra(levelManager);
		}
	}

	public static OBLEVIOAgent agentPrefab<T>(ResourceType type) where T : OBLEVIOAgent
	{
		GameObject go = Host.CreatePrefab(typeof(T).Name);
		T agent = Scenes.add<T>(go);
		agent.agentType = type;
		agent.navAgent = Scenes.add<NavMeshAgent>(go);
		agent.navAgent.speed = 5f;
		Boot.set(agent, "jobConfirmClips", new AudioClip[] { new AudioClip("confirm") });
		fill(agent, go, 2);
		// Idle animations reuse the cheer sprite that fill created, so this has to come after
		// fill.
		agent.animIdles = new OBLEVIOAnimatedSprite[] { agent.animCheer };
		return agent;
	}

	public static moneyBag moneyBagPrefab()
	{
		GameObject go = Host.CreatePrefab("MoneyBag");
		moneyBag bag = Scenes.add<moneyBag>(go);
		GameObject input = part(go, "BagInput", Vector3.zero);
		Scenes.add<Collider>(input);
		bag.inputCtrl = Scenes.add<OBLEVIOInputReceiver>(input);
		// callOnObj points at the bag. fill skips fields whose names contain call, so this value
		// stays.
		bag.inputCtrl.callOnObj = go;
		fill(bag, go, 2);
		return bag;
	}

	/// <summary>The button function and job that the scene gives each select-pane button, known by its field name.</summary>
	static void setButton(UILevelBtn button, string fieldName)
	{
		// Trailing UIBtn and the digits 1 to 3 are stripped. Trace: cancelUIBtn gives cancel, then
		// OnBtnCancel. A name already starting with On is used unchanged.
		string plain = fieldName.Replace("UIBtn", string.Empty).TrimEnd('1', '2', '3');
		button.buttonFunction = plain.StartsWith("On") ? plain : "OnBtn" + char.ToUpper(plain[0]) + plain.Substring(1);
		// Registered by field name in Scenes.objects.
		Scenes.objects[fieldName] = button.gameObject;
		string job;
		// A mapped entry overrides the derived function. Its first word is the function, the
		// second the job name and an optional third the extra job data: drink2UIBtn gives
		// OnBtnDrink, drinkCreate and 20.
		if(jobsByButton.TryGetValue(fieldName, out job))
		{
			string[] parts = job.Split(' ');
			button.buttonFunction = parts[0];
			button.jobName = parts.Length > 1 ? parts[1] : string.Empty;
			button.additionalJobData = parts.Length > 2 ? parts[2] : string.Empty;
		}
	}

	/// <summary>
	/// Keyed by select-manager field name, or AddWorker for pane buttons. Entries without a second
	/// word leave jobName empty.
	/// </summary>
	static readonly Dictionary<string, string> jobsByButton = new Dictionary<string, string>
	{
		{ "tentUIBtn", "OnBtnTent tentConstruct" }, { "trailerUIBtn", "OnBtnTrailer trailerConstruct" }, { "cabinUIBtn", "OnBtnCabin cabinConstruct" },
		{ "chaletUIBtn", "OnBtnChalet chaletConstruct" }, { "villaUIBtn", "OnBtnVilla villaConstruct" }, { "factoryUIBtn", "OnBtnFactory factoryConstruct" },
		{ "greenhouseUIBtn", "OnBtnGreenhouse greenhouseConstruct" }, { "huntersLodgeUIBtn", "OnBtnHuntersLodge huntersLodgeConstruct" },
		{ "hotDogUIBtn", "OnBtnHotDog hotDogConstruct" }, { "tennisUIBtn", "OnBtnTennis tennisConstruct" }, { "playgroundUIBtn", "OnBtnPlayground playgroundConstruct" },
		{ "flowerUIBtn", "OnBtnFlower flowerConstruct" }, { "shrubUIBtn", "OnBtnShrub shrubConstruct" }, { "pondUIBtn", "OnBtnPond pondConstruct" },
		{ "fruitTreeUIBtn", "OnBtnFruitTree fruitTreeConstruct" }, { "upgradeMoneyUIBtn", "OnBtnUpgrade" }, { "clearUIBtn", "OnBtnClear debrisClear" },
		{ "digUIBtn", "OnBtnDig treasureDig" }, { "hireWorkerUIBtn", "OnBtnHireWorker workerHire" }, { "hireHunterUIBtn", "OnBtnHireHunter hunterHire" },
		{ "hostHotDogUIBtn", "OnBtnHost hotDogHost" }, { "hostTennisUIBtn", "OnBtnHost tennisHost" }, { "hostPlaygroundUIBtn", "OnBtnHost playgroundHost" },
		{ "shamanFreeUIBtn", "OnBtnShamanFree shamanFree" }, { "coconutHutUIBtn", "OnBtnCoconutHut coconutHutConstruct" },
		{ "drink1UIBtn", "OnBtnDrink drinkCreate 10" }, { "drink2UIBtn", "OnBtnDrink drinkCreate 20" }, { "drink3UIBtn", "OnBtnDrink drinkCreate 30" },
		{ "weightedTileAddBtn", "openWeightedTileAddPane" }, { "weightedTileRemoveBtn", "openWeightedTileRemovePane" },
		{ "weightedTileAdd1Btn", "OnBtnWeightedTileAddAmount weightedTileAdd 10" }, { "weightedTileAdd2Btn", "OnBtnWeightedTileAddAmount weightedTileAdd 50" },
		{ "weightedTileAdd3Btn", "OnBtnWeightedTileAddAmount weightedTileAdd 100" }, { "weightedTileRemove1Btn", "OnBtnWeightedTileRemoveAmount weightedTileRemove -10" },
		{ "weightedTileRemove2Btn", "OnBtnWeightedTileRemoveAmount weightedTileRemove -50" }, { "weightedTileRemove3Btn", "OnBtnWeightedTileRemoveAmount weightedTileRemove -100" },
		{ "waterPumpUIBtn", "OnBtnWaterPump waterPumpConstruct" }, { "pumpkinUIBtn", "OnBtnPumpkin pumpkinGrow" },
		{ "miningAddWorkerUIBtn", "OnAddWorkerMining" }, { "miningRemoveWorkerUIBtn", "OnRemoveWorkerMining" }, { "AddWorker", "OnAddWorkerProgressive" }
	};

	/// <summary>A select-pane button that sits on its pane.</summary>
	static UILevelBtn paneButton(GameObject pane, string name, float x)
	{
		// Placed at x on the pane, at local z -0.1, with a collider.
		GameObject go = part(pane, name, new Vector3(x, 0f, -0.1f));
		Scenes.add<Collider>(go);
		UILevelBtn button = Scenes.add<UILevelBtn>(go);
		fill(button, go, 1);
		// Every pane button starts as AddWorker, which maps to OnAddWorkerProgressive; callers
		// rename the second button.
		setButton(button, "AddWorker");
		return button;
	}

	/// <summary>The additive pause menu: tagged so the main controller finds and removes it.</summary>
	static void levelMenu()
	{
		GameObject menuObj = Scenes.obj(null, "LevelMenu", new Vector3(0f, 0f, -7f));
		menuObj.tag = "LevelMenuDialog";
		FunctionsLevelMenu menu = Scenes.add<FunctionsLevelMenu>(menuObj);
		foreach(string function in new string[] { "OnBtnResume", "OnBtnOptions", "OnBtnLevelMap", "OnBtnMainMenu", "OnBtnRestart" })
		{
			Scenes.button(menuObj, function, menuObj);
		}
		// Three confirm dialogs at z -8, each then parented under the menu.
		menu.confirmMapDialog = Scenes.dialog("ConfirmMapDialog", -8f);
		menu.confirmMenuDialog = Scenes.dialog("ConfirmMenuDialog", -8f);
		menu.confirmRestartDialog = Scenes.dialog("ConfirmRestartDialog", -8f);
		foreach(GameObject dialog in new GameObject[] { menu.confirmMapDialog, menu.confirmMenuDialog, menu.confirmRestartDialog })
		{
			dialog.transform.parent = menuObj.transform;
			// Button names come from the dialog name: ConfirmMapDialog gives OnBtnMapYes and
			// OnBtnMapNo.
			string yes = dialog.name.Replace("Confirm", "OnBtn").Replace("Dialog", "Yes");
			Scenes.button(dialog, yes, menuObj);
			Scenes.button(dialog, yes.Replace("Yes", "No"), menuObj);
		}
		menu.optionsDialog = Scenes.optionsDialog();
		menu.optionsDialog.transform.parent = menuObj.transform;
	}

	static void levelUI()
	{
		// The button slot counter restarts for each UI build.
		Scenes.buttonSlot = 0;
		GameObject ui = Scenes.obj(null, "LevelUI", new Vector3(0f, 0f, -5f));
		UITimeManager time = Scenes.add<UITimeManager>(ui);
		UIResourceManager resourceManager = Scenes.add<UIResourceManager>(ui);
		select = Scenes.add<UISelectManager>(ui);
		UITaskManager taskUI = Scenes.add<UITaskManager>(ui);
		FunctionsLevelDialogs dialogs = Scenes.add<FunctionsLevelDialogs>(ui);
		FunctionsLevelMenu menu = Scenes.add<FunctionsLevelMenu>(ui);
		Scenes.button(ui, "OnBtnLevelMenu", ui);
		List<UIResourceInfo> shown = new List<UIResourceInfo>();
		// Five resources get their own HUD text; income and workers use the manager's separate
		// entries.
		foreach(ResourceType type in new ResourceType[] { ResourceType.money, ResourceType.supplies, ResourceType.seeds, ResourceType.eco, ResourceType.happy })
		{
			UIResourceInfo info = new UIResourceInfo();
			info.resourceType = type;
			info.text = Scenes.text(ui, type + "Text");
			fill(info, ui, 2);
			shown.Add(info);
		}
		resourceManager.uiResources = shown.ToArray();
		resourceManager.incomeResource.resourceType = ResourceType.income;
		resourceManager.incomeResource.text = Scenes.text(ui, "IncomeText");
		resourceManager.workerResource.resourceType = ResourceType.worker;
		resourceManager.workerResource.text = Scenes.text(ui, "WorkerText");
		taskUI.taskCheckBoxes = new GameObject[3];
		taskUI.taskTexts = new OBLEVIOText[3];
		taskUI.taskDoneEffects = new OBLEVIOEffect[3];
		taskUI.bgPosesPerTaskCount = new Vector3[3];
		for(int i = 0; i < 3; i++)
		{
			taskUI.taskCheckBoxes[i] = part(ui, "TaskCheckBox" + i, Vector3.zero);
			taskUI.taskTexts[i] = Scenes.text(ui, "TaskText" + i);
			taskUI.taskDoneEffects[i] = Scenes.add<OBLEVIOEffect>(part(ui, "TaskDone" + i, Vector3.zero));
		}
		fill(time, ui, 2);
		// The target text is hidden on easy, which the easy-mode test checks through its renderer.
		time.easyHideObjs = new GameObject[] { time.targetText.gameObject };
		fill(resourceManager, ui, 2);
		fill(select, ui, 2);
		fill(taskUI, ui, 2);
		// The menu here gets depth 1, so the components it gets are filled with no components of
		// their own.
		fill(menu, ui, 1);
		// Each public UILevelBtn field of the select manager is renamed to its field name, moved
		// below view to y -20 and given its function.
		foreach(FieldInfo field in typeof(UISelectManager).GetFields())
		{
			UILevelBtn button = field.GetValue(select) as UILevelBtn;
			if(button != null)
			{
				button.name = field.Name;
				button.transform.localPosition = new Vector3(0f, -20f, 0f);
				setButton(button, field.Name);
			}
		}
		// The mining worker buttons sit on the mining pane at x -1 and 1, and parentObj ties them
		// to it.
		select.miningAddWorkerUIBtn.transform.parent = select.miningProgPane.transform;
		select.miningAddWorkerUIBtn.transform.localPosition = new Vector3(-1f, 0f, -0.1f);
		select.miningRemoveWorkerUIBtn.transform.parent = select.miningProgPane.transform;
		select.miningRemoveWorkerUIBtn.transform.localPosition = new Vector3(1f, 0f, -0.1f);
		select.miningAddWorkerUIBtn.parentObj = select.miningProgPane.gameObject;
		select.miningRemoveWorkerUIBtn.parentObj = select.miningProgPane.gameObject;
		// Six progressive panes each get a progress text and add and remove worker buttons; their
		// add-job names are set below.
		foreach(UIProgressivePane pane in new UIProgressivePane[] { select.geyserPane, select.waterPumpPane, select.damPane, select.caveEntrancePane, select.wellPane, select.debrisLargePane })
		{
			pane.progressText = Scenes.text(pane.gameObject, pane.name + "Text");
			pane.uiBtns = new UILevelBtn[] { paneButton(pane.gameObject, pane.name + "AddWorker", -1f), paneButton(pane.gameObject, pane.name + "RemoveWorker", 1f) };
			setButton(pane.uiBtns[1], "OnRemoveWorkerProgressive");
		}
		// The trade button calls OnBtnTrade with job traderDoTrade and gets a hover with one info
		// element.
		setButton(select.traderTradePane.tradeUIBtn, "OnBtnTrade");
		select.traderTradePane.tradeUIBtn.jobName = "traderDoTrade";
		UILevelBtnHover hover = Scenes.add<UILevelBtnHover>(part(select.traderTradePane.gameObject, "TradeHover", Vector3.zero));
		hover.infoElements = new UILevelBtnHoverInfo[] { new UILevelBtnHoverInfo() };
		fill(hover.infoElements[0], hover.gameObject, 2);
		select.traderTradePane.tradeUIBtn.buttonHover = hover;
		select.geyserPane.uiBtns[0].jobName = "geyserConstruct";
		select.waterPumpPane.uiBtns[0].jobName = "waterPumpPump";
		select.damPane.uiBtns[0].jobName = "damClear";
		select.caveEntrancePane.uiBtns[0].jobName = "caveEntranceClear";
		select.wellPane.uiBtns[0].jobName = "wellConstruct";
		select.debrisLargePane.uiBtns[0].jobName = "debrisLargeClear";

		// The UI manager's object comes after the buttons, so they hear OnNewSceneLoaded first.
		GameObject uiManagerObj = Scenes.obj(null, "UIManager", new Vector3(0f, 0f, -5f));
		UIManager uiManager = Scenes.add<UIManager>(uiManagerObj);
		time.uiManager = uiManager;
		resourceManager.uiManager = uiManager;
		select.uiManager = uiManager;
		dialogs.uiManager = uiManager;
		uiManager.uiTimeManager = time;
		uiManager.uiResourceManager = resourceManager;
		uiManager.uiSelectManager = select;
		// The done dialog sits at z -6, with OK and restart buttons that call into the UI object.
		uiManager.lvlDoneDialog = Scenes.dialog("LevelDoneDialog", -6f);
		Scenes.button(uiManager.lvlDoneDialog, "OnBtnDoneOk", ui);
		Scenes.button(uiManager.lvlDoneDialog, "OnBtnDoneRestart", ui);
		fill(uiManager, uiManagerObj, 2);
	}
}
