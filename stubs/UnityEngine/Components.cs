// Stand-in for the game engine (not the engine): the built-in components and assets that the game's
// scripts use. It renders nothing and plays no sound; timers and movement run for real.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public class Material : Object
	{
		Dictionary<string, Color> colors = new Dictionary<string, Color>();
		Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

		public Material()
		{
			colors["_Color"] = Color.white;
		}

		public Material(Material source)
		{
			name = source.name;
			colors = new Dictionary<string, Color>(source.colors);
			textures = new Dictionary<string, Texture>(source.textures);
		}

		public Color color
		{
			get { return GetColor("_Color"); }
			set { SetColor("_Color", value); }
		}

		public Color GetColor(string propertyName)
		{
			Color value;
			colors.TryGetValue(propertyName, out value);
			return value;
		}

		public void SetColor(string propertyName, Color value)
		{
			colors[propertyName] = value;
		}

		public Texture GetTexture(string propertyName)
		{
			Texture value;
			textures.TryGetValue(propertyName, out value);
			return value;
		}

		public void SetTexture(string propertyName, Texture value)
		{
			textures[propertyName] = value;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		/// <summary>Size of the drawn box before the object's scale.</summary>
		public Vector3 localBoundsSize = new Vector3(1f, 1f, 1f);
		internal Material shared;
		[NonSerialized]
		internal Material instance;

		// As in the engine, reading material gives this renderer its own copy of the shared one.
		public Material material
		{
			get
			{
				if(instance == null)
				{
					instance = shared == null ? new Material() : new Material(shared);
				}
				return instance;
			}
			set
			{
				shared = value;
				instance = value;
			}
		}

		public Material sharedMaterial
		{
			get { return shared; }
			set
			{
				shared = value;
				instance = null;
			}
		}

		internal Material currentMaterial
		{
			get { return instance != null ? instance : shared; }
		}

		public Bounds bounds
		{
			get { return Collider.boxAround(transform, new Vector3(0f, 0f, 0f), localBoundsSize); }
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class Collider : Component
	{
		public bool enabled = true;
		/// <summary>The box before the object's scale, as a box collider has it.</summary>
		public Vector3 center;
		public Vector3 size = new Vector3(1f, 1f, 1f);

		public Bounds bounds
		{
			get { return boxAround(transform, center, size); }
		}

		internal static Bounds boxAround(Transform transform, Vector3 localCenter, Vector3 localSize)
		{
			Vector3 scale = transform.lossyScale;
			Vector3 worldSize = Vector3.Scale(scale, localSize);
			worldSize = new Vector3(Math.Abs(worldSize.x), Math.Abs(worldSize.y), Math.Abs(worldSize.z));
			return new Bounds(transform.position + Vector3.Scale(scale, localCenter), worldSize);
		}

		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			Bounds box = bounds;
			float near = float.NegativeInfinity;
			float far = float.PositiveInfinity;
			float[] origin = { ray.origin.x, ray.origin.y, ray.origin.z };
			float[] direction = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] min = { box.min.x, box.min.y, box.min.z };
			float[] max = { box.max.x, box.max.y, box.max.z };
			for(int axis = 0; axis < 3; axis++)
			{
				if(Math.Abs(direction[axis]) < 1e-9f)
				{
					if(origin[axis] < min[axis] || origin[axis] > max[axis])
					{
						return false;
					}
					continue;
				}
				float t1 = (min[axis] - origin[axis]) / direction[axis];
				float t2 = (max[axis] - origin[axis]) / direction[axis];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			float distance = Math.Max(near, 0f);
			if(far < distance || distance > maxDistance)
			{
				return false;
			}
			hitInfo.collider = this;
			hitInfo.distance = distance;
			hitInfo.point = ray.origin + ray.direction * distance;
			Vector3 boxSize = box.size;
			hitInfo.textureCoord = new Vector2(boxSize.x == 0f ? 0f : (hitInfo.point.x - box.min.x) / boxSize.x, boxSize.y == 0f ? 0f : (hitInfo.point.y - box.min.y) / boxSize.y);
			return true;
		}
	}

	public class MeshCollider : Collider
	{
	}

	/// <summary>An orthographic camera looking along +z: screen x and y map onto world x and y.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		public static Camera main
		{
			get
			{
				foreach(GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera camera = go.GetComponent<Camera>();
					if(camera != null && camera.enabled)
					{
						return camera;
					}
				}
				return null;
			}
		}

		public int pixelHeight
		{
			get { return Screen.height; }
		}

		float unitsPerPixel
		{
			get { return orthographicSize * 2f / Screen.height; }
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 eye = transform.position;
			return new Vector3(eye.x + (position.x - Screen.width / 2f) * unitsPerPixel, eye.y + (position.y - Screen.height / 2f) * unitsPerPixel, eye.z + position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 eye = transform.position;
			return new Vector3((position.x - eye.x) / unitsPerPixel + Screen.width / 2f, (position.y - eye.y) / unitsPerPixel + Screen.height / 2f, position.z - eye.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0f)), new Vector3(0f, 0f, 1f));
		}
	}

	[RequireComponent(typeof(MeshRenderer))]
	public class TextMesh : Component
	{
		public string text = string.Empty;
		public float characterSize = 1f;
	}

	/// <summary>A played animation stops by itself once length seconds have passed.</summary>
	public class Animation : Behaviour
	{
		public float length = 1f;
		public string lastPlayed = string.Empty;
		bool playing;
		float remaining;

		public bool isPlaying
		{
			get { return playing; }
		}

		public bool Play()
		{
			return Play(string.Empty);
		}

		public bool Play(string animationName)
		{
			lastPlayed = animationName;
			playing = true;
			remaining = length;
			return true;
		}

		public void Stop()
		{
			playing = false;
		}

		internal override void engineTick(float deltaTime)
		{
			if(playing)
			{
				remaining -= deltaTime;
				playing = remaining > 0f;
			}
		}
	}

	public class AudioClip : Object
	{
		public float length = 1f;

		public AudioClip(string name)
		{
			this.name = name;
		}
	}

	/// <summary>Keeps play state and a play position; a clip that does not loop stops at its end.</summary>
	public class AudioSource : Behaviour
	{
		AudioClip playClip;
		float playVolume = 1f;
		bool playing;
		bool paused;
		float position;
		public bool loop;
		public int priority = 128;

		public AudioClip clip
		{
			get { return playClip; }
			set
			{
				if(value != playClip)
				{
					Stop();
				}
				playClip = value;
			}
		}

		public float volume
		{
			get { return playVolume; }
			set { playVolume = Math.Max(0f, Math.Min(1f, value)); }
		}

		public bool isPlaying
		{
			get { return playing; }
		}

		public void Play()
		{
			if(playClip == null)
			{
				return;
			}
			if(!paused)
			{
				position = 0f;
			}
			paused = false;
			playing = true;
		}

		public void Pause()
		{
			paused = playing;
			playing = false;
		}

		public void Stop()
		{
			playing = false;
			paused = false;
			position = 0f;
		}

		internal override void engineTick(float deltaTime)
		{
			if(playing && !loop)
			{
				position += deltaTime;
				if(position >= playClip.length)
				{
					Stop();
				}
			}
		}
	}

	public class ParticleSystem : Component
	{
		bool playing;

		public bool isPlaying
		{
			get { return playing; }
		}

		public void Play()
		{
			playing = true;
		}

		public void Stop()
		{
			playing = false;
		}
	}

	public class NavMeshPath
	{
		public Vector3[] corners = new Vector3[0];
		public NavMeshPathStatus status = NavMeshPathStatus.PathInvalid;
	}

	/// <summary>Walks its transform in a straight line toward the destination at speed.</summary>
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public bool updateRotation = true;
		public int walkableMask = -1;
		Vector3 destination;
		bool hasPath;
		bool stopped;
		Vector3 currentVelocity;

		public Vector3 velocity
		{
			get { return currentVelocity; }
		}

		public bool SetDestination(Vector3 target)
		{
			destination = target;
			hasPath = true;
			stopped = false;
			return true;
		}

		public void Stop()
		{
			Stop(false);
		}

		public void Stop(bool stopUpdates)
		{
			stopped = true;
			currentVelocity = Vector3.zero;
		}

		public void Resume()
		{
			stopped = false;
		}

		public void ResetPath()
		{
			hasPath = false;
			currentVelocity = Vector3.zero;
		}

		public bool CalculatePath(Vector3 targetPosition, NavMeshPath path)
		{
			bool reachable = true;
			foreach(Vector3 unreachable in Host.unreachableTargets)
			{
				if(Vector3.Distance(unreachable, targetPosition) < 0.01f)
				{
					reachable = false;
				}
			}
			path.corners = reachable ? new Vector3[] { transform.position, targetPosition } : new Vector3[] { transform.position };
			path.status = reachable ? NavMeshPathStatus.PathComplete : NavMeshPathStatus.PathPartial;
			return true;
		}

		internal override void engineTick(float deltaTime)
		{
			if(!hasPath || stopped || !enabled)
			{
				currentVelocity = Vector3.zero;
				return;
			}
			Vector3 from = transform.position;
			Vector3 to = Vector3.MoveTowards(from, destination, speed * deltaTime);
			transform.position = to;
			float distance = Vector3.Distance(from, destination);
			currentVelocity = distance > 0f ? (destination - from) / distance * speed : Vector3.zero;
			if(to == destination)
			{
				hasPath = false;
			}
		}
	}

	public class Font : Object
	{
	}

	public class Texture : Object
	{
		protected int pixelWidth;
		protected int pixelHeight;

		public int width
		{
			get { return pixelWidth; }
		}

		public int height
		{
			get { return pixelHeight; }
		}
	}

	/// <summary>A pixel store; row 0 is the bottom row, as in the engine.</summary>
	public class Texture2D : Texture
	{
		Color[] pixels;

		public Texture2D(int width, int height)
		{
			pixelWidth = width;
			pixelHeight = height;
			pixels = new Color[width * height];
		}

		public Color[] GetPixels()
		{
			return (Color[])pixels.Clone();
		}

		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight, int miplevel)
		{
			Color[] block = new Color[blockWidth * blockHeight];
			for(int row = 0; row < blockHeight; row++)
			{
				Array.Copy(pixels, (y + row) * pixelWidth + x, block, row * blockWidth, blockWidth);
			}
			return block;
		}

		public void SetPixels(Color[] colors)
		{
			Array.Copy(colors, pixels, pixels.Length);
		}

		public void SetPixel(int x, int y, Color color)
		{
			if(x >= 0 && y >= 0 && x < pixelWidth && y < pixelHeight)
			{
				pixels[y * pixelWidth + x] = color;
			}
		}

		public void Apply()
		{
		}

		// Nothing is drawn, so the screen that is read is black.
		public void ReadPixels(Rect source, int destX, int destY)
		{
			for(int y = 0; y < (int)source.height; y++)
			{
				for(int x = 0; x < (int)source.width; x++)
				{
					SetPixel(destX + x, destY + y, new Color(0f, 0f, 0f, 1f));
				}
			}
		}

		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
		{
			ReadPixels(source, destX, destY);
		}

		/// <summary>An 8-bit RGBA PNG of the pixels, top row first.</summary>
		public byte[] EncodeToPNG()
		{
			MemoryStream raw = new MemoryStream();
			for(int y = pixelHeight - 1; y >= 0; y--)
			{
				raw.WriteByte(0);
				for(int x = 0; x < pixelWidth; x++)
				{
					Color color = pixels[y * pixelWidth + x];
					raw.WriteByte(toByte(color.r));
					raw.WriteByte(toByte(color.g));
					raw.WriteByte(toByte(color.b));
					raw.WriteByte(toByte(color.a));
				}
			}
			MemoryStream packed = new MemoryStream();
			using(ZLibStream zlib = new ZLibStream(packed, CompressionLevel.Optimal, true))
			{
				raw.Position = 0;
				raw.CopyTo(zlib);
			}
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			MemoryStream header = new MemoryStream();
			writeInt(header, pixelWidth);
			writeInt(header, pixelHeight);
			header.Write(new byte[] { 8, 6, 0, 0, 0 }, 0, 5);
			writeChunk(png, "IHDR", header.ToArray());
			writeChunk(png, "IDAT", packed.ToArray());
			writeChunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static byte toByte(float value)
		{
			return (byte)Math.Round(Math.Max(0f, Math.Min(1f, value)) * 255f);
		}

		static void writeInt(Stream stream, int value)
		{
			stream.WriteByte((byte)(value >> 24));
			stream.WriteByte((byte)(value >> 16));
			stream.WriteByte((byte)(value >> 8));
			stream.WriteByte((byte)value);
		}

		static void writeChunk(Stream stream, string type, byte[] data)
		{
			byte[] typeBytes = System.Text.Encoding.ASCII.GetBytes(type);
			writeInt(stream, data.Length);
			stream.Write(typeBytes, 0, 4);
			stream.Write(data, 0, data.Length);
			uint crc = 0xFFFFFFFF;
			foreach(byte[] part in new byte[][] { typeBytes, data })
			{
				foreach(byte b in part)
				{
					crc ^= b;
					for(int bit = 0; bit < 8; bit++)
					{
						crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
					}
				}
			}
			writeInt(stream, (int)(crc ^ 0xFFFFFFFF));
		}
	}
}
