// Stand-in for the game engine (not the engine): objects, game objects, components and transforms,
// written from what the game's scripts call. See README and Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string objectName = string.Empty;
		internal bool isDestroyed;

		public string name
		{
			get
			{
				Component component = this as Component;
				if(component != null && !ReferenceEquals(component.owner, null))
				{
					return component.owner.name;
				}
				return objectName;
			}
			set
			{
				Component component = this as Component;
				if(component != null && !ReferenceEquals(component.owner, null))
				{
					component.owner.name = value;
				}
				else
				{
					objectName = value;
				}
			}
		}

		static bool isNull(Object obj)
		{
			return ReferenceEquals(obj, null) || obj.isDestroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = isNull(a);
			bool bNull = isNull(b);
			if(aNull || bNull)
			{
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object obj)
		{
			return !isNull(obj);
		}

		/// <summary>
		/// Gives the bare name, whereas Unity returns the name followed by the type in parentheses.
		/// </summary>
		public override string ToString()
		{
			return name;
		}

		public static void Destroy(Object obj)
		{
			if(!isNull(obj))
			{
				Host.destroyQueue.Add(obj);
			}
		}

		public static void DestroyImmediate(Object obj)
		{
			Host.destroyNow(obj);
		}

		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject;
			if(go == null && obj is Component)
			{
				go = ((Component)obj).gameObject;
			}
			if(go != null)
			{
				go.keptOnLoad = true;
			}
		}

		public static Object FindObjectOfType(Type type)
		{
			List<Object> found = Host.findAll(type, true);
			return found.Count > 0 ? found[0] : null;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = Host.findAll(type, false);
			Array result = Array.CreateInstance(type, found.Count);
			for(int i = 0; i < found.Count; i++)
			{
				result.SetValue(found[i], i);
			}
			return (Object[])result;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Host.instantiate(original, position, rotation);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)Host.instantiate(original, position, rotation);
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool selfActive = true;
		internal bool keptOnLoad;
		internal bool isPrefab;
		Transform ownTransform;

		/// <summary>
		/// Any string is accepted here, whereas Unity throws when a tag that is not defined is
		/// assigned.
		/// </summary>
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			ownTransform = new Transform();
			ownTransform.owner = this;
			components.Add(ownTransform);
			Host.sceneObjects.Add(this);
		}

		public Transform transform
		{
			get { return ownTransform; }
		}

		public bool activeInHierarchy
		{
			get
			{
				if(!selfActive || isDestroyed)
				{
					return false;
				}
				return ownTransform.parent == null || ownTransform.parent.gameObject.activeInHierarchy;
			}
		}

		public bool activeSelf
		{
			get { return selfActive; }
		}

		public Renderer renderer
		{
			get { return (Renderer)GetComponent(typeof(Renderer)); }
		}

		public Component AddComponent(Type type)
		{
			object[] required = type.GetCustomAttributes(typeof(RequireComponent), true);
			foreach(RequireComponent requirement in required)
			{
				if(GetComponent(requirement.requiredType) == null)
				{
					AddComponent(requirement.requiredType);
				}
			}
			Component component = (Component)Activator.CreateInstance(type, true);
			Host.setSerializedDefaults(component, type, 0);
			component.owner = this;
			components.Add(component);
			Host.componentAdded(component);
			return component;
		}

		public Component GetComponent(Type type)
		{
			foreach(Component component in components)
			{
				if(type.IsInstanceOfType(component) && !component.isDestroyed)
				{
					return component;
				}
			}
			return null;
		}

		public T GetComponent<T>()
		{
			foreach(Component component in components)
			{
				if(component is T && !component.isDestroyed)
				{
					return (T)(object)component;
				}
			}
			return default(T);
		}

		public void SetActive(bool state)
		{
			bool wasActive = activeInHierarchy;
			selfActive = state;
			if(!wasActive && activeInHierarchy)
			{
				Host.wakeTree(this);
			}
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			Host.sendMessage(this, methodName, false, null, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			Host.sendMessage(this, methodName, true, value, options);
		}

		public void SendMessage(string methodName)
		{
			Host.sendMessage(this, methodName, false, null, SendMessageOptions.RequireReceiver);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] found = FindGameObjectsWithTag(tag);
			return found.Length > 0 ? found[0] : null;
		}

		/// <summary>
		/// Any string is matched as a tag, so an undefined tag gives an empty array in this stub,
		/// unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> found = new List<GameObject>();
			foreach(GameObject go in Host.sceneObjects)
			{
				if(go.tag == tag && go.activeInHierarchy)
				{
					found.Add(go);
				}
			}
			return found.ToArray();
		}
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject
		{
			get { return owner; }
		}

		public Transform transform
		{
			get { return owner.transform; }
		}

		public Renderer renderer
		{
			get { return owner.renderer; }
		}

		public Component GetComponent(Type type)
		{
			return owner.GetComponent(type);
		}

		public T GetComponent<T>()
		{
			return owner.GetComponent<T>();
		}

		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			foreach(Component component in owner.components)
			{
				if(component is T && !component.isDestroyed)
				{
					found.Add((T)(object)component);
				}
			}
			return found.ToArray();
		}

		public T[] GetComponentsInChildren<T>()
		{
			List<T> found = new List<T>();
			collectInChildren(owner, found);
			return found.ToArray();
		}

		static void collectInChildren<T>(GameObject go, List<T> found)
		{
			if(!go.activeInHierarchy)
			{
				return;
			}
			foreach(Component component in go.components)
			{
				if(component is T && !component.isDestroyed)
				{
					found.Add((T)(object)component);
				}
			}
			foreach(Transform child in go.transform.children)
			{
				collectInChildren(child.gameObject, found);
			}
		}

		public void SendMessage(string methodName)
		{
			owner.SendMessage(methodName);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			owner.SendMessage(methodName, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			owner.SendMessage(methodName, value, options);
		}

		// Runs the engine's own timers (animation, audio, navigation) once a frame.
		internal virtual void engineTick(float deltaTime)
		{
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		public void Invoke(string methodName, float time)
		{
			Host.invokes.Add(new Host.PendingInvoke(this, methodName, Host.time + time, Host.invokeOrder++));
		}

		public void CancelInvoke(string methodName)
		{
			Host.invokes.RemoveAll(delegate(Host.PendingInvoke pending) { return ReferenceEquals(pending.target, this) && pending.methodName == methodName; });
		}

		public Coroutine StartCoroutine(string methodName)
		{
			IEnumerator routine = Host.callMethod(this, methodName, false, null) as IEnumerator;
			Coroutine coroutine = new Coroutine(this, routine);
			if(routine != null)
			{
				Host.stepCoroutine(coroutine);
			}
			return coroutine;
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool waitsForEndOfFrame;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
		}
	}

	public sealed class WaitForEndOfFrame
	{
	}

	public class Transform : Component
	{
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);
		public Quaternion rotation = Quaternion.identity;
		/// <summary>
		/// Rotation and eulerAngles are separate fields here, so setting one leaves the other
		/// unchanged, while in Unity both describe the same rotation.
		/// </summary>
		public Vector3 eulerAngles;

		public Vector3 lossyScale
		{
			get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
		}

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
			set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				// As in the engine, a transform cannot become its own parent or a child of its children.
				for(Transform walk = value; walk != null; walk = walk.parentTransform)
				{
					if(walk == this)
					{
						return;
					}
				}
				Vector3 worldPosition = position;
				Vector3 worldScale = lossyScale;
				if(parentTransform != null)
				{
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				if(value != null)
				{
					value.children.Add(this);
					Host.setPrefabState(gameObject, value.gameObject.isPrefab);
				}
				localScale = value == null ? worldScale : divide(worldScale, value.lossyScale);
				position = worldPosition;
			}
		}

		internal void parentLink(Transform newParent)
		{
			parentTransform = newParent;
			newParent.children.Add(this);
		}

		/// <summary>
		/// Only position and scale are applied, never rotation, whereas Unity's TransformPoint also
		/// rotates the point by the transform's rotation.
		/// </summary>
		public Vector3 TransformPoint(Vector3 point)
		{
			return position + Vector3.Scale(lossyScale, point);
		}

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			return divide(point - position, lossyScale);
		}

		static Vector3 divide(Vector3 a, Vector3 b)
		{
			return new Vector3(b.x == 0f ? 0f : a.x / b.x, b.y == 0f ? 0f : a.y / b.y, b.z == 0f ? 0f : a.z / b.z);
		}

		/// <summary>
		/// Only eulerAngles is set, with roll zero, and rotation keeps its old value, whereas Unity
		/// sets the rotation itself.
		/// </summary>
		public void LookAt(Vector3 worldPosition)
		{
			Vector3 direction = worldPosition - position;
			float yaw = (float)(Math.Atan2(direction.x, direction.z) * 180.0 / Math.PI);
			float pitch = (float)(-Math.Atan2(direction.y, Math.Sqrt(direction.x * direction.x + direction.z * direction.z)) * 180.0 / Math.PI);
			eulerAngles = new Vector3((pitch + 360f) % 360f, (yaw + 360f) % 360f, 0f);
		}

		/// <summary>
		/// Adds the angles to eulerAngles component by component, without wrapping to 0–360 or
		/// touching rotation, unlike Unity, which composes the rotation in local space.
		/// </summary>
		public void Rotate(Vector3 angles)
		{
			eulerAngles = eulerAngles + angles;
		}
	}
}
