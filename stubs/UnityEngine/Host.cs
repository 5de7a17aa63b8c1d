// Stand-in for the game engine (not the engine): the frame loop, messages, cloning, destroying and
// level loading, plus the few controls that the host (start program, tests) plays the engine with.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal static List<GameObject> sceneObjects = new List<GameObject>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static List<PendingInvoke> invokes = new List<PendingInvoke>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static int invokeOrder;
		internal static float time;
		static float fixedTimeAccumulated;
		static int buildDepth;
		static List<LevelLoad> levelLoads = new List<LevelLoad>();
		static Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
		static Dictionary<string, MethodInfo[]> methodCache = new Dictionary<string, MethodInfo[]>();

		/// <summary>Length of each frame that RunFrame runs, in seconds.</summary>
		public static float step = 0.02f;
		/// <summary>Warnings and errors, as the engine's console would show them.</summary>
		public static List<string> log = new List<string>();
		public static List<string> errors = new List<string>();
		/// <summary>Every level load in the order processed, additive ones marked "+name".</summary>
		public static List<string> levelsLoaded = new List<string>();
		/// <summary>Targets that NavMeshAgent.CalculatePath reports as only partly reachable.</summary>
		public static List<Vector3> unreachableTargets = new List<Vector3>();

		internal class PendingInvoke
		{
			public MonoBehaviour target;
			public string methodName;
			public float dueTime;
			public int order;

			public PendingInvoke(MonoBehaviour target, string methodName, float dueTime, int order)
			{
				this.target = target;
				this.methodName = methodName;
				this.dueTime = dueTime;
				this.order = order;
			}
		}

		class LevelLoad
		{
			public string name;
			public bool additive;
			public AsyncOperation operation;
		}

		/// <summary>Empties the world and puts every engine setting back to its start value.</summary>
		public static void Reset()
		{
			sceneObjects.Clear();
			destroyQueue.Clear();
			invokes.Clear();
			coroutines.Clear();
			levelLoads.Clear();
			sceneBuilders.Clear();
			log.Clear();
			errors.Clear();
			levelsLoaded.Clear();
			unreachableTargets.Clear();
			time = 0f;
			fixedTimeAccumulated = 0f;
			buildDepth = 0;
			step = 0.02f;
			Time.deltaTime = step;
			Random.generator = new System.Random(1);
			Input.reset();
			Screen.reset();
			Application.reset();
			GUI.reset();
			Cursor.current = null;
		}

		/// <summary>Registers what a scene holds: the builder runs when the level loads.</summary>
		public static void RegisterScene(string sceneName, Action builder)
		{
			sceneBuilders[sceneName] = builder;
		}

		/// <summary>
		/// Creates objects as a scene load does: the objects made by the builder wake together, in
		/// creation order, once it returns and their fields are set.
		/// </summary>
		public static void Build(Action builder)
		{
			buildDepth++;
			try
			{
				builder();
			}
			finally
			{
				buildDepth--;
			}
			if(buildDepth == 0)
			{
				foreach(GameObject go in sceneObjects.ToArray())
				{
					if(go.activeInHierarchy)
					{
						wakeObject(go);
					}
				}
			}
		}

		/// <summary>A prefab: an object outside the scene, found by nothing and never updated.</summary>
		public static GameObject CreatePrefab(string prefabName)
		{
			GameObject go = new GameObject(prefabName);
			setPrefabState(go, true);
			return go;
		}

		public static void RunFrame()
		{
			time += step;
			Time.deltaTime = step;
			runStarts();
			fixedTimeAccumulated += step;
			while(fixedTimeAccumulated >= Time.fixedDeltaTime - 0.0001f)
			{
				fixedTimeAccumulated -= Time.fixedDeltaTime;
				broadcast("FixedUpdate", true);
			}
			broadcast("Update", true);
			runInvokes();
			foreach(GameObject go in sceneObjects.ToArray())
			{
				if(!go.activeInHierarchy)
				{
					continue;
				}
				foreach(Component component in go.components.ToArray())
				{
					component.engineTick(step);
				}
			}
			foreach(MonoBehaviour behaviour in liveBehaviours(true))
			{
				if(findMethods(behaviour.GetType(), "OnGUI").Length > 0)
				{
					GUI.changed = false;
					callMethod(behaviour, "OnGUI", false, null);
				}
			}
			runCoroutines(true);
			processDestroys();
			processLevelLoads();
		}

		public static void RunFrames(int count)
		{
			for(int i = 0; i < count; i++)
			{
				RunFrame();
			}
		}

		public static void RunSeconds(float seconds)
		{
			RunFrames((int)Math.Ceiling(seconds / step - 0.0001f));
		}

		/// <summary>Runs frames until the condition holds; false if it still fails after maxFrames.</summary>
		public static bool RunUntil(Func<bool> condition, int maxFrames)
		{
			for(int i = 0; i < maxFrames; i++)
			{
				if(condition())
				{
					return true;
				}
				RunFrame();
			}
			return condition();
		}

		/// <summary>Sends an application message (OnApplicationPause, OnApplicationQuit) as the engine does.</summary>
		public static void SendApplicationMessage(string methodName, object value)
		{
			foreach(MonoBehaviour behaviour in liveBehaviours(false))
			{
				callMethod(behaviour, methodName, value != null, value);
			}
		}

		internal static void logError(string message)
		{
			errors.Add(message);
			log.Add("ERROR: " + message);
			Console.Error.WriteLine("ERROR: " + message);
		}

		static List<MonoBehaviour> liveBehaviours(bool enabledOnly)
		{
			List<MonoBehaviour> found = new List<MonoBehaviour>();
			foreach(GameObject go in sceneObjects.ToArray())
			{
				if(!go.activeInHierarchy)
				{
					continue;
				}
				foreach(Component component in go.components.ToArray())
				{
					MonoBehaviour behaviour = component as MonoBehaviour;
					if(behaviour != null && behaviour.awoken && !behaviour.isDestroyed && (!enabledOnly || behaviour.enabled))
					{
						found.Add(behaviour);
					}
				}
			}
			return found;
		}

		static void runStarts()
		{
			bool startedAny = true;
			while(startedAny)
			{
				startedAny = false;
				foreach(MonoBehaviour behaviour in liveBehaviours(true))
				{
					if(!behaviour.started && behaviour.gameObject.activeInHierarchy && !behaviour.isDestroyed)
					{
						behaviour.started = true;
						startedAny = true;
						callMethod(behaviour, "Start", false, null);
					}
				}
			}
		}

		static void broadcast(string methodName, bool needsStart)
		{
			foreach(MonoBehaviour behaviour in liveBehaviours(true))
			{
				if((!needsStart || behaviour.started) && behaviour.gameObject.activeInHierarchy && !behaviour.isDestroyed)
				{
					callMethod(behaviour, methodName, false, null);
				}
			}
		}

		static void runInvokes()
		{
			List<PendingInvoke> due = invokes.FindAll(delegate(PendingInvoke pending) { return pending.dueTime <= time + 0.00001f; });
			due.Sort(delegate(PendingInvoke a, PendingInvoke b) { return a.dueTime != b.dueTime ? a.dueTime.CompareTo(b.dueTime) : a.order.CompareTo(b.order); });
			foreach(PendingInvoke pending in due)
			{
				if(!invokes.Remove(pending) || pending.target.isDestroyed)
				{
					continue;
				}
				callMethod(pending.target, pending.methodName, false, null);
			}
		}

		internal static void stepCoroutine(Coroutine coroutine)
		{
			try
			{
				if(coroutine.routine.MoveNext())
				{
					coroutine.waitsForEndOfFrame = coroutine.routine.Current is WaitForEndOfFrame;
					if(!coroutines.Contains(coroutine))
					{
						coroutines.Add(coroutine);
					}
				}
				else
				{
					coroutines.Remove(coroutine);
				}
			}
			catch(Exception e)
			{
				coroutines.Remove(coroutine);
				logError(e.ToString());
			}
		}

		static void runCoroutines(bool endOfFrame)
		{
			foreach(Coroutine coroutine in coroutines.ToArray())
			{
				if(coroutine.owner.isDestroyed)
				{
					coroutines.Remove(coroutine);
				}
				else if(coroutine.waitsForEndOfFrame == endOfFrame)
				{
					stepCoroutine(coroutine);
				}
			}
		}

		// Objects wake when created or first activated; those made inside Build wake when it ends.
		internal static void componentAdded(Component component)
		{
			MonoBehaviour behaviour = component as MonoBehaviour;
			if(behaviour != null && buildDepth == 0 && !component.gameObject.isPrefab && component.gameObject.activeInHierarchy)
			{
				behaviour.awoken = true;
				callMethod(behaviour, "Awake", false, null);
			}
		}

		internal static void wakeTree(GameObject go)
		{
			if(buildDepth > 0 || go.isPrefab)
			{
				return;
			}
			wakeObject(go);
			foreach(Transform child in go.transform.children.ToArray())
			{
				if(child.gameObject.activeInHierarchy)
				{
					wakeTree(child.gameObject);
				}
			}
		}

		static void wakeObject(GameObject go)
		{
			foreach(Component component in go.components.ToArray())
			{
				MonoBehaviour behaviour = component as MonoBehaviour;
				if(behaviour != null && !behaviour.awoken && !behaviour.isDestroyed && go.activeInHierarchy)
				{
					behaviour.awoken = true;
					callMethod(behaviour, "Awake", false, null);
				}
			}
		}

		internal static void setPrefabState(GameObject go, bool state)
		{
			go.isPrefab = state;
			sceneObjects.Remove(go);
			if(!state)
			{
				sceneObjects.Add(go);
			}
			foreach(Transform child in go.transform.children)
			{
				setPrefabState(child.gameObject, state);
			}
		}

		// Search of live, active scene objects in creation order, subclasses included.
		internal static List<Object> findAll(Type type, bool firstOnly)
		{
			List<Object> found = new List<Object>();
			foreach(GameObject go in sceneObjects)
			{
				if(!go.activeInHierarchy)
				{
					continue;
				}
				if(type.IsInstanceOfType(go))
				{
					found.Add(go);
				}
				else
				{
					foreach(Component component in go.components)
					{
						if(type.IsInstanceOfType(component) && !component.isDestroyed)
						{
							found.Add(component);
						}
					}
				}
				if(firstOnly && found.Count > 0)
				{
					break;
				}
			}
			return found;
		}

		#region messages
		static MethodInfo[] findMethods(Type type, string methodName)
		{
			string key = type.FullName + ":" + methodName;
			MethodInfo[] methods;
			if(methodCache.TryGetValue(key, out methods))
			{
				return methods;
			}
			List<MethodInfo> found = new List<MethodInfo>();
			for(Type walk = type; walk != null && walk != typeof(MonoBehaviour); walk = walk.BaseType)
			{
				foreach(MethodInfo method in walk.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if(method.Name == methodName)
					{
						found.Add(method);
					}
				}
			}
			methods = found.ToArray();
			methodCache[key] = methods;
			return methods;
		}

		static MethodInfo pickMethod(Type type, string methodName, bool hasValue, object value)
		{
			MethodInfo[] methods = findMethods(type, methodName);
			if(hasValue)
			{
				foreach(MethodInfo method in methods)
				{
					ParameterInfo[] parameters = method.GetParameters();
					if(parameters.Length == 1 && (value == null ? !parameters[0].ParameterType.IsValueType : parameters[0].ParameterType.IsInstanceOfType(value)))
					{
						return method;
					}
				}
			}
			foreach(MethodInfo method in methods)
			{
				if(method.GetParameters().Length == 0)
				{
					return method;
				}
			}
			return null;
		}

		/// <summary>Calls the named method; false when the behaviour has none that fits.</summary>
		internal static object callMethod(MonoBehaviour behaviour, string methodName, bool hasValue, object value)
		{
			bool found;
			return callMethod(behaviour, methodName, hasValue, value, out found);
		}

		static object callMethod(MonoBehaviour behaviour, string methodName, bool hasValue, object value, out bool found)
		{
			MethodInfo method = pickMethod(behaviour.GetType(), methodName, hasValue, value);
			found = method != null;
			if(method == null)
			{
				return null;
			}
			try
			{
				return method.Invoke(behaviour, method.GetParameters().Length == 1 ? new object[] { value } : null);
			}
			catch(TargetInvocationException e)
			{
				logError(methodName + " on " + behaviour.name + " (" + behaviour.GetType().Name + "): " + e.InnerException);
				return null;
			}
		}

		internal static void sendMessage(GameObject go, string methodName, bool hasValue, object value, SendMessageOptions options)
		{
			if(go.isDestroyed || !go.activeInHierarchy)
			{
				return;
			}
			bool anyReceiver = false;
			foreach(Component component in go.components.ToArray())
			{
				MonoBehaviour behaviour = component as MonoBehaviour;
				if(behaviour == null || behaviour.isDestroyed)
				{
					continue;
				}
				bool found;
				callMethod(behaviour, methodName, hasValue, value, out found);
				anyReceiver |= found;
			}
			if(!anyReceiver && options == SendMessageOptions.RequireReceiver)
			{
				logError("SendMessage " + methodName + " has no receiver! (" + go.name + ")");
			}
		}
		#endregion

		#region destroying
		static void processDestroys()
		{
			while(destroyQueue.Count > 0)
			{
				Object obj = destroyQueue[0];
				destroyQueue.RemoveAt(0);
				destroyNow(obj);
			}
		}

		internal static void destroyNow(Object obj)
		{
			if(ReferenceEquals(obj, null) || obj.isDestroyed)
			{
				return;
			}
			GameObject go = obj as GameObject;
			if(go != null)
			{
				if(go.transform.parent != null)
				{
					go.transform.parent.children.Remove(go.transform);
				}
				destroyTree(go);
				return;
			}
			Component component = obj as Component;
			if(component != null)
			{
				component.gameObject.components.Remove(component);
				markDestroyed(component);
				return;
			}
			obj.isDestroyed = true;
		}

		static void destroyTree(GameObject go)
		{
			foreach(Transform child in go.transform.children.ToArray())
			{
				destroyTree(child.gameObject);
			}
			foreach(Component component in go.components)
			{
				markDestroyed(component);
			}
			go.isDestroyed = true;
			sceneObjects.Remove(go);
		}

		static void markDestroyed(Component component)
		{
			component.isDestroyed = true;
			invokes.RemoveAll(delegate(PendingInvoke pending) { return ReferenceEquals(pending.target, component); });
			coroutines.RemoveAll(delegate(Coroutine coroutine) { return ReferenceEquals(coroutine.owner, component); });
		}
		#endregion

		#region level loading
		internal static AsyncOperation queueLevelLoad(string levelName, bool additive)
		{
			LevelLoad load = new LevelLoad();
			load.name = levelName;
			load.additive = additive;
			load.operation = new AsyncOperation();
			levelLoads.Add(load);
			return load.operation;
		}

		internal static bool isLoadingLevel
		{
			get { return levelLoads.Count > 0; }
		}

		static void processLevelLoads()
		{
			while(levelLoads.Count > 0)
			{
				LevelLoad load = levelLoads[0];
				if(!load.additive)
				{
					foreach(GameObject go in sceneObjects.ToArray())
					{
						if(go.transform.parent == null && !go.keptOnLoad && !go.isDestroyed)
						{
							destroyNow(go);
						}
					}
					Application.loadedLevelName = load.name;
				}
				levelsLoaded.Add((load.additive ? "+" : string.Empty) + load.name);
				Action builder;
				if(sceneBuilders.TryGetValue(load.name, out builder))
				{
					Build(builder);
				}
				levelLoads.RemoveAt(0);
				load.operation.isDone = true;
				load.operation.progress = 1f;
			}
		}
		#endregion

		#region cloning
		internal static Object instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject;
			if(source == null)
			{
				source = ((Component)original).gameObject;
			}
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject clone = cloneTree(source, map);
			clone.name = source.name + "(Clone)";
			foreach(KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
			{
				if(pair.Key is Component && !(pair.Key is Transform))
				{
					copyFields(pair.Key, pair.Value, pair.Key.GetType(), map);
				}
				if(pair.Key is Renderer)
				{
					((Renderer)pair.Value).sharedMaterial = ((Renderer)pair.Key).currentMaterial;
				}
			}
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			if(clone.activeInHierarchy)
			{
				wakeTree(clone);
			}
			return (Object)map[original];
		}

		static GameObject cloneTree(GameObject source, Dictionary<object, object> map)
		{
			GameObject clone = new GameObject(source.name);
			map[source] = clone;
			map[source.transform] = clone.transform;
			clone.tag = source.tag;
			clone.layer = source.layer;
			clone.selfActive = source.selfActive;
			clone.transform.localPosition = source.transform.localPosition;
			clone.transform.localScale = source.transform.localScale;
			clone.transform.rotation = source.transform.rotation;
			clone.transform.eulerAngles = source.transform.eulerAngles;
			foreach(Component component in source.components)
			{
				if(component is Transform || component.isDestroyed)
				{
					continue;
				}
				Component copy = (Component)Activator.CreateInstance(component.GetType(), true);
				copy.owner = clone;
				clone.components.Add(copy);
				map[component] = copy;
			}
			foreach(Transform child in source.transform.children)
			{
				GameObject childClone = cloneTree(child.gameObject, map);
				childClone.transform.parentLink(clone.transform);
			}
			return clone;
		}

		static bool isSerialized(FieldInfo field)
		{
			return (field.IsPublic || field.IsDefined(typeof(SerializeField), true)) && !field.IsNotSerialized && !field.IsInitOnly && !field.IsLiteral;
		}

		/// <summary>
		/// As a scene's objects come loaded: serialized fields left null get the engine's defaults,
		/// empty arrays and strings and new [Serializable] objects.
		/// </summary>
		internal static void setSerializedDefaults(object target, Type type, int depth)
		{
			for(Type walk = type; walk != null && !isEngineType(walk) && walk != typeof(object); walk = walk.BaseType)
			{
				foreach(FieldInfo field in walk.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if(!isSerialized(field) || field.GetValue(target) != null)
					{
						continue;
					}
					Type fieldType = field.FieldType;
					if(fieldType == typeof(string))
					{
						field.SetValue(target, string.Empty);
					}
					else if(fieldType.IsArray)
					{
						field.SetValue(target, Array.CreateInstance(fieldType.GetElementType(), 0));
					}
					else if(depth < 7 && fieldType.IsClass && fieldType.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(fieldType) && fieldType.GetConstructor(Type.EmptyTypes) != null)
					{
						object value = Activator.CreateInstance(fieldType);
						setSerializedDefaults(value, fieldType, depth + 1);
						field.SetValue(target, value);
					}
				}
			}
		}

		static bool isEngineType(Type type)
		{
			return type.Assembly == typeof(Host).Assembly;
		}

		static void copyFields(object source, object target, Type type, Dictionary<object, object> map)
		{
			for(Type walk = type; walk != null && walk != typeof(MonoBehaviour) && walk != typeof(Behaviour) && walk != typeof(Component) && walk != typeof(Object) && walk != typeof(object); walk = walk.BaseType)
			{
				foreach(FieldInfo field in walk.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					bool serialized = isEngineType(walk) ? !field.IsNotSerialized && !field.IsInitOnly : isSerialized(field);
					if(!serialized)
					{
						continue;
					}
					object value;
					if(copyValue(field.GetValue(source), field.FieldType, map, out value))
					{
						field.SetValue(target, value);
					}
				}
			}
		}

		static bool copyValue(object value, Type fieldType, Dictionary<object, object> map, out object result)
		{
			result = value;
			if(value == null)
			{
				return true;
			}
			Type type = value.GetType();
			if(value is Object)
			{
				object mapped;
				if(map.TryGetValue(value, out mapped))
				{
					result = mapped;
				}
				return true;
			}
			if(type.IsPrimitive || type.IsEnum || type.IsValueType || value is string)
			{
				return true;
			}
			if(type.IsArray)
			{
				Array array = (Array)value;
				Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
				for(int i = 0; i < array.Length; i++)
				{
					object element;
					if(copyValue(array.GetValue(i), type.GetElementType(), map, out element))
					{
						copy.SetValue(element, i);
					}
				}
				result = copy;
				return true;
			}
			if(type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)value;
				IList copy = (IList)Activator.CreateInstance(type);
				foreach(object item in list)
				{
					object element;
					copyValue(item, type.GetGenericArguments()[0], map, out element);
					copy.Add(element);
				}
				result = copy;
				return true;
			}
			if(type.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(type))
			{
				object copy = Activator.CreateInstance(type, true);
				copyFields(value, copy, type, map);
				result = copy;
				return true;
			}
			return false;
		}
		#endregion
	}
}
