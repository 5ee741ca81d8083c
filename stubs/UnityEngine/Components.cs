// Stand-in for Unity's built-in components and services: rendering, animation, 2D physics,
// camera, audio, input, saved preferences, resources, scenes and the application.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Sprite : Object { }

	public class SpriteRenderer : Behaviour
	{
		public int sortingOrder;
		public Color color = Color.white;
		public Sprite sprite;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;
		public void Play() { isPlaying = true; }
	}

	// Records what the game asks of it; a clip with events (set by the host) sends each event's
	// method to its GameObject as the clip passes it, looping if asked, speed times faster.
	public class Animator : Behaviour
	{
		public float speed = 1f;
		public string state;
		public float clipLength = 1f;
		public bool loop = true;
		public readonly List<(float time, string method)> events = new List<(float, string)>();
		public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public readonly List<string> triggers = new List<string>();
		float clipTime;

		public void Play(string stateName) { state = stateName; }
		public void SetBool(string name, bool value) { bools[name] = value; }
		public void SetTrigger(string name) { triggers.Add(name); }
		public void AddEvent(float time, string method) { events.Add((time, method)); }

		internal void Advance(float deltaTime)
		{
			if (events.Count == 0 || (!loop && clipTime >= clipLength)) return;
			float next = clipTime + deltaTime * speed;
			foreach (var e in events.ToArray())
				if (e.time > clipTime && e.time <= next) gameObject.SendMessage(e.method);
			if (next >= clipLength && loop)
			{
				next -= clipLength;
				foreach (var e in events.ToArray())
					if (e.time <= next) gameObject.SendMessage(e.method);
			}
			clipTime = loop ? next : Math.Min(next, clipLength);
		}
	}

	// A box, with its size and offset scaled by the object's scale.
	public class Collider2D : Behaviour
	{
		public Vector2 size = new Vector2(1, 1);
		public Vector2 offset;

		(float minX, float minY, float maxX, float maxY) Bounds()
		{
			Vector3 scale = transform.lossyScale;
			Vector3 center = transform.position + (Vector3)new Vector2(offset.x * scale.x, offset.y * scale.y);
			float halfX = Math.Abs(size.x * scale.x) / 2, halfY = Math.Abs(size.y * scale.y) / 2;
			return (center.x - halfX, center.y - halfY, center.x + halfX, center.y + halfY);
		}

		internal bool Overlaps(Collider2D other)
		{
			var a = Bounds();
			var b = other.Bounds();
			return a.minX <= b.maxX && b.minX <= a.maxX && a.minY <= b.maxY && b.minY <= a.maxY;
		}

		internal bool Contains(Vector2 point)
		{
			var a = Bounds();
			return point.x >= a.minX && point.x <= a.maxX && point.y >= a.minY && point.y <= a.maxY;
		}
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float gravityScale = 1f;

		internal void Move(float deltaTime)
		{
			velocity.y -= 9.81f * gravityScale * deltaTime;
			transform.position += (Vector3)(velocity * deltaTime);
		}
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
	}

	/// <summary>
	/// Raycast here ignores its direction and returns only a collider that contains the origin, the
	/// last one found if several do, unlike Unity, which also reports colliders further along the
	/// ray.
	/// </summary>
	public static class Physics2D
	{
		// Only the point query the game makes: the collider holding the point.
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) => new RaycastHit2D
		{
			collider = Engine.SceneComponents<Collider2D>(true).LastOrDefault(c => c.enabled && c.Contains(origin))
		};
	}

	// An orthographic camera: the screen maps to 2 * orthographicSize world units high.
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		public static Camera main =>
			Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera");

		public Vector3 ScreenToWorldPoint(Vector3 point)
		{
			float aspect = (float)Screen.width / Screen.height;
			return new Vector3(transform.position.x + (point.x / Screen.width * 2 - 1) * orthographicSize * aspect,
				transform.position.y + (point.y / Screen.height * 2 - 1) * orthographicSize, transform.position.z + point.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 point)
		{
			float aspect = (float)Screen.width / Screen.height;
			return new Vector3(((point.x - transform.position.x) / (orthographicSize * aspect) + 1) / 2 * Screen.width,
				((point.y - transform.position.y) / orthographicSize + 1) / 2 * Screen.height, point.z - transform.position.z);
		}
	}

	/// <summary>
	/// The screen here is a fixed 1600 by 1000, unlike Unity, where the size comes from the window
	/// or device.
	/// </summary>
	public static class Screen
	{
		public static int width = 1600;
		public static int height = 1000;
	}

	// The audio device: prints each sound it plays; a muted source plays nothing.
	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool mute;
		public bool isPlaying;

		public void Play()
		{
			isPlaying = true;
			if (!mute && clip != null) Engine.Log("[" + (loop ? "music" : "sound") + "] " + clip.name);
		}

		public void Stop() { isPlaying = false; }

		public void PlayOneShot(AudioClip oneShot)
		{
			if (!mute && oneShot != null) Engine.Log("[sound] " + oneShot.name);
		}
	}

	public enum KeyCode
	{
		None, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Space, Escape, Return
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	// Input as the host sets it: a key, button or touch set before a frame holds for that frame.
	public static class Input
	{
		public static Vector3 mousePosition;
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static bool mouseDown, mouseUp;
		static readonly List<Touch> touches = new List<Touch>();

		/// <summary>
		/// GetKey here is true only in the frame the host pressed the key, just like GetKeyDown,
		/// unlike Unity, where GetKey stays true while the key is held.
		/// </summary>
		public static bool GetKey(KeyCode key) => keys.Contains(key);
		public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
		/// <summary>
		/// Only button 0 is ever down or up here, so other buttons always give false, unlike Unity,
		/// which reports the right and middle buttons too.
		/// </summary>
		public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
		public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
		public static int touchCount => touches.Count;
		public static Touch GetTouch(int index) => touches[index];

		public static void PressKey(KeyCode key) { keys.Add(key); }
		public static void SetMouseButton(bool down) { if (down) mouseDown = true; else mouseUp = true; }
		public static void SetTouch(Vector2 position, TouchPhase phase) { touches.Add(new Touch { position = position, phase = phase }); }

		internal static void EndFrame()
		{
			keys.Clear();
			mouseDown = mouseUp = false;
			touches.Clear();
		}
	}

	// Saved preferences, kept in a plain text file (one "type key value" line each).
	public static class PlayerPrefs
	{
		static string file = "playerprefs.txt";
		static Dictionary<string, object> values;

		public static string FilePath
		{
			get { return file; }
			set { file = value; values = null; }
		}

		static Dictionary<string, object> Values()
		{
			if (values != null) return values;
			values = new Dictionary<string, object>();
			if (File.Exists(file))
				foreach (string line in File.ReadAllLines(file))
				{
					string[] part = line.Split('\t');
					if (part.Length < 3) continue;
					values[part[1]] = part[0] == "int" ? int.Parse(part[2]) : part[0] == "float" ? float.Parse(part[2], System.Globalization.CultureInfo.InvariantCulture) : (object)part[2];
				}
			return values;
		}

		public static void Save()
		{
			File.WriteAllLines(file, Values().Select(v => (v.Value is int ? "int" : v.Value is float ? "float" : "string") + "\t" + v.Key + "\t"
				+ (v.Value is float f ? f.ToString(System.Globalization.CultureInfo.InvariantCulture) : v.Value)));
		}

		/// <summary>
		/// Each change is written to the file at once, unlike Unity, which writes preferences on
		/// Save or on quitting.
		/// </summary>
		static void Set(string key, object value)
		{
			if (Values().TryGetValue(key, out object old) && old.Equals(value)) return;
			Values()[key] = value;
			Save();
		}
		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetFloat(string key, float value) => Set(key, value);
		public static void SetString(string key, string value) => Set(key, value);
		public static int GetInt(string key) => Values().TryGetValue(key, out object v) && v is int i ? i : 0;
		public static float GetFloat(string key) => Values().TryGetValue(key, out object v) && v is float f ? f : 0f;
		public static string GetString(string key) => Values().TryGetValue(key, out object v) && v is string s ? s : "";
		public static void DeleteKey(string key) { if (Values().Remove(key)) Save(); }
		public static void DeleteAll() { Values().Clear(); Save(); }
		public static IEnumerable<KeyValuePair<string, object>> All() => Values().OrderBy(v => v.Key, StringComparer.Ordinal);
	}

	// Missing art: every path loads as a blank placeholder named by the path.
	public static class Resources
	{
		/// <summary>
		/// Load never gives null here, unlike Unity, which returns null for a path with no asset.
		/// </summary>
		public static T Load<T>(string path) where T : Object, new() => new T { name = path };
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Log("[log] " + message); }
	}

	public static class Application
	{
		public static int targetFrameRate;

		public static void Quit()
		{
			Engine.Log("[quit]");
			Engine.QuitRequested = true;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { Engine.RequestScene(sceneName); }
	}
}

namespace DG.Tweening
{
	// DOTween: the game's files import the namespace but make no call into it.
	public static class DOTween { }
}
