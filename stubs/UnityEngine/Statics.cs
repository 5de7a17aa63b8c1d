// Stand-in for the game engine (not the engine): application, screen, input, time, physics, log,
// cursor and immediate-mode GUI, with the enums and attributes that the game's scripts use.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, LinuxPlayer, IPhonePlayer, Android }

	public enum SystemLanguage { Dutch, English, French, German, Italian, Portuguese, Spanish, Unknown }

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public enum CursorMode { Auto, ForceSoftware }

	public enum TextClipping { Overflow, Clip }

	public enum NavMeshPathStatus { PathComplete, PathPartial, PathInvalid }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type requiredType;

		public RequireComponent(Type requiredComponent)
		{
			requiredType = requiredComponent;
		}
	}

	public class AsyncOperation
	{
		public bool isDone;
		public float progress;
	}

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static string dataPath = string.Empty;
		public static string persistentDataPath = string.Empty;
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static string loadedLevelName = string.Empty;
		/// <summary>Set once Quit has been called.</summary>
		public static bool quitRequested;

		internal static void reset()
		{
			platform = RuntimePlatform.LinuxPlayer;
			systemLanguage = SystemLanguage.English;
			loadedLevelName = string.Empty;
			quitRequested = false;
		}

		public static bool isPlaying
		{
			get { return true; }
		}

		public static bool isLoadingLevel
		{
			get { return Host.isLoadingLevel; }
		}

		public static void LoadLevel(string name)
		{
			Host.queueLevelLoad(name, false);
		}

		public static void LoadLevelAdditive(string name)
		{
			Host.queueLevelLoad(name, true);
		}

		public static AsyncOperation LoadLevelAsync(string name)
		{
			return Host.queueLevelLoad(name, false);
		}

		public static AsyncOperation LoadLevelAdditiveAsync(string name)
		{
			return Host.queueLevelLoad(name, true);
		}

		/// <summary>
		/// Only raises the flag and play goes on, unlike a Unity player, which shuts down.
		/// </summary>
		public static void Quit()
		{
			quitRequested = true;
		}
	}

	public static class Screen
	{
		public static int width;
		public static int height;
		public static bool fullScreen;
		/// <summary>The desktop's resolution.</summary>
		public static Resolution currentResolution;

		static Screen()
		{
			reset();
		}

		internal static void reset()
		{
			width = 1024;
			height = 768;
			fullScreen = false;
			currentResolution.width = 1920;
			currentResolution.height = 1080;
		}

		/// <summary>
		/// The new size shows in width and height at once, whereas Unity applies a resolution
		/// change only when the current frame ends.
		/// </summary>
		public static void SetResolution(int newWidth, int newHeight, bool full)
		{
			width = newWidth;
			height = newHeight;
			fullScreen = full;
		}
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		static HashSet<string> buttonsDown = new HashSet<string>();

		internal static void reset()
		{
			mousePosition = Vector3.zero;
			buttonsDown.Clear();
		}

		/// <summary>Host control: holds a named button down or lets it go.</summary>
		public static void SetButton(string buttonName, bool down)
		{
			if(down)
			{
				buttonsDown.Add(buttonName);
			}
			else
			{
				buttonsDown.Remove(buttonName);
			}
		}

		/// <summary>
		/// A name that was never set down just gives false, unlike Unity, which throws for a button
		/// not set up in its input manager.
		/// </summary>
		public static bool GetButton(string buttonName)
		{
			return buttonsDown.Contains(buttonName);
		}
	}

	public static class Time
	{
		static float frameTime = 0.02f;

		public static float deltaTime
		{
			get { return frameTime; }
			internal set { frameTime = value; }
		}

		public static float fixedDeltaTime
		{
			// Fixed at 0.02 with no setter, whereas Unity lets scripts change the fixed time step.
			get { return 0.02f; }
		}
	}

	public static class Physics
	{
		/// <summary>The nearest enabled collider on an active object of a layer in the mask.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			bool hitAny = false;
			foreach(GameObject go in Host.sceneObjects.ToArray())
			{
				if(!go.activeInHierarchy || ((1 << go.layer) & layerMask) == 0)
				{
					continue;
				}
				foreach(Component component in go.components)
				{
					Collider collider = component as Collider;
					RaycastHit hit;
					if(collider != null && collider.enabled && !collider.isDestroyed && collider.Raycast(ray, out hit, maxDistance) && (!hitAny || hit.distance < hitInfo.distance))
					{
						hitInfo = hit;
						hitAny = true;
					}
				}
			}
			return hitAny;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Host.log.Add(Convert.ToString(message));
			Console.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Host.log.Add(Convert.ToString(message));
			Console.Error.WriteLine(message);
		}
	}

	public static class Cursor
	{
		/// <summary>The texture last set, null for the system cursor.</summary>
		public static Texture2D current;

		/// <summary>
		/// Only the texture is kept, and the hotspot and mode are ignored.
		/// </summary>
		public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode)
		{
			current = texture;
		}
	}

	public class GUIContent
	{
		public string text;

		public GUIContent(string text)
		{
			this.text = text;
		}
	}

	public class GUIStyleState
	{
		public Color textColor;
		public Texture2D background;
	}

	public class GUIStyle
	{
		public Font font;
		public int fontSize;
		public TextClipping clipping;
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyleState hover = new GUIStyleState();
		public GUIStyleState active = new GUIStyleState();
		public GUIStyleState focused = new GUIStyleState();
		public GUIStyleState onNormal = new GUIStyleState();
		public GUIStyleState onHover = new GUIStyleState();
		public GUIStyleState onActive = new GUIStyleState();
		public GUIStyleState onFocused = new GUIStyleState();

		// Every character is taken as half the font size wide.
		public Vector2 CalcSize(GUIContent content)
		{
			int size = fontSize > 0 ? fontSize : 13;
			return new Vector2(content.text.Length * size * 0.5f, size);
		}
	}

	public class GUISkin
	{
		public GUIStyle label = new GUIStyle();
		public GUIStyle textField = new GUIStyle();
	}

	public static class GUI
	{
		public static GUISkin skin = new GUISkin();
		public static bool changed;
		/// <summary>Host control: keys typed since the last frame, taken by the next text field drawn ('\b' deletes).</summary>
		public static string typedText;
		static string nextControlName;
		static string focusedControl = string.Empty;

		internal static void reset()
		{
			skin = new GUISkin();
			changed = false;
			typedText = null;
			nextControlName = null;
			focusedControl = string.Empty;
		}

		public static void SetNextControlName(string name)
		{
			nextControlName = name;
		}

		public static string GetNameOfFocusedControl()
		{
			return focusedControl;
		}

		public static void FocusControl(string name)
		{
			focusedControl = name;
		}

		/// <summary>
		/// Draws nothing and only clears the pending control name.
		/// </summary>
		public static void Label(Rect position, string text)
		{
			nextControlName = null;
		}

		public static string TextField(Rect position, string text, int maxLength)
		{
			nextControlName = null;
			if(string.IsNullOrEmpty(typedText))
			{
				return text;
			}
			string edited = text;
			foreach(char key in typedText)
			{
				if(key == '\b')
				{
					edited = edited.Length > 0 ? edited.Substring(0, edited.Length - 1) : edited;
				}
				else if(edited.Length < maxLength)
				{
					edited = edited + key;
				}
			}
			typedText = null;
			changed = edited != text;
			return edited;
		}
	}
}
