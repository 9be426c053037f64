// Stands in for the Unity engine: Time, Application, Debug, PlayerPrefs, Input, Screen, Camera, Physics,
// Renderer and assets, audio and Social. Devices print through Host.Print.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public static class Application
	{
		public static int targetFrameRate { get; set; } = -1;
		/// <summary>
		/// This prints the address through Host.Print instead of opening it, as Unity does.
		/// </summary>
		public static void OpenURL(string url) { Host.Print("OpenURL " + url); }
	}

	public static class Debug
	{
		public static void Log(object message) { Host.Print(Convert.ToString(message)); }
		public static void LogWarning(object message) { Host.Print("Warning: " + message); }
		public static void LogError(object message) { Host.Print("Error: " + message); }
	}

	// kept in a plain text file: one key a line, "key<TAB>type<TAB>value" (i, f or s), escaped
	public static class PlayerPrefs
	{
		static string path = "playerprefs.txt";
		static Dictionary<string, object> prefs;

		public static string Path
		{
			get { return path; }
			set { path = value; prefs = null; Prefs(); }
		}

		static Dictionary<string, object> Prefs()
		{
			if (prefs != null) return prefs;
			prefs = new Dictionary<string, object>();
			if (!File.Exists(path)) return prefs;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] p = line.Split('\t');
				if (p.Length != 3) continue;
				string key = Unescape(p[0]);
				if (p[1] == "i") prefs[key] = int.Parse(p[2], CultureInfo.InvariantCulture);
				else if (p[1] == "f") prefs[key] = float.Parse(p[2], CultureInfo.InvariantCulture);
				else prefs[key] = Unescape(p[2]);
			}
			return prefs;
		}

		public static void SetInt(string key, int value) { Prefs()[key] = value; }
		public static void SetFloat(string key, float value) { Prefs()[key] = value; }
		public static void SetString(string key, string value) { Prefs()[key] = value; }
		public static int GetInt(string key, int defaultValue = 0) { return Prefs().TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0f) { return Prefs().TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return Prefs().TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static bool HasKey(string key) { return Prefs().ContainsKey(key); }
		public static void DeleteKey(string key) { Prefs().Remove(key); }

		public static void Save()
		{
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> kv in Prefs())
			{
				string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				string value = kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : kv.Value is int i ? i.ToString(CultureInfo.InvariantCulture) : Escape((string)kv.Value);
				sb.Append(Escape(kv.Key)).Append('\t').Append(type).Append('\t').Append(value).Append('\n');
			}
			File.WriteAllText(path, sb.ToString());
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\r", "\\r").Replace("\t", "\\t"); }

		static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
				char c = s[++i];
				sb.Append(c == 'n' ? '\n' : c == 'r' ? '\r' : c == 't' ? '\t' : c);
			}
			return sb.ToString();
		}
	}

	// set by Host.Tap for one frame
	public static class Input
	{
		static bool down;

		public static Vector3 mousePosition { get; private set; }
		/// <summary>
		/// Only button 0 can read as down here; Unity also reports buttons 1 and 2.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }

		internal static void Set(bool isDown, Vector3 position)
		{
			down = isDown;
			mousePosition = position;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// The size is fixed at 640 by 1136 here, while Unity reports the real screen or window
		/// size.
		/// </summary>
		public static int width { get { return 640; } }
		public static int height { get { return 1136; } }
	}

	// orthographic, looking down +z; orthographicSize 568 = one world unit per pixel
	public class Camera : Behaviour
	{
		/// <summary>
		/// The default is 568 here, while Unity's camera defaults to 5.
		/// </summary>
		public float orthographicSize { get; set; } = 568f;

		public static Camera main
		{
			get
			{
				foreach (GameObject g in Host.objects)
					if (!g.asset && g.tag == "MainCamera" && g.activeInHierarchy && g.GetComponent<Camera>() is Camera c) return c;
				return null;
			}
		}

		float K { get { return orthographicSize / 568f; } }

		public Vector3 ScreenToViewportPoint(Vector3 p) { return new Vector3(p.x / Screen.width, p.y / Screen.height, p.z); }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			// The camera's rotation is ignored, unlike in Unity; with size 568, K is 1, so screen
			// point (320, 568) maps to the camera's own x and y.
			return new Vector3(c.x + (p.x - 320) * K, c.y + (p.y - 568) * K, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 c = transform.position;
			return new Vector3((w.x - c.x) / K + 320, (w.y - c.y) / K + 568, w.z - c.z);
		}

		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 w = ScreenToWorldPoint(p);
			return new Ray(new Vector3(w.x, w.y, transform.position.z), new Vector3(0, 0, 1));
		}

		internal override void CopyFrom(Component src, Dictionary<object, object> map)
		{
			base.CopyFrom(src, map);
			orthographicSize = ((Camera)src).orthographicSize;
		}
	}

	public struct Ray
	{
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
		public Vector3 origin { get; set; }
		public Vector3 direction { get; set; }
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Vector3 point { get; internal set; }
	}

	public static class Physics
	{
		// nearest enabled BoxCollider of an active scene object that the ray passes through
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			float best = float.PositiveInfinity;
			foreach (GameObject g in Host.objects)
				if (!g.asset && g.activeInHierarchy)
					foreach (Component c in g.components)
						if (c is BoxCollider b && b.enabled && b.Hit(ray, out float t) && t < best)
						{
							best = t;
							hitInfo.collider = b;
							hitInfo.point = ray.origin + ray.direction * t;
						}
			return hitInfo.collider is Collider;
		}
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;

		// axis-aligned world box (rotation ignored); t = distance along the ray to where it enters
		internal bool Hit(Ray r, out float t)
		{
			Vector3 s = transform.lossyScale, c = transform.position + Vector3.Scale(center, s), e = Vector3.Scale(size, s) * 0.5f;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			t = 0;
			for (int i = 0; i < 3; i++)
			{
				float o = At(r.origin, i), d = At(r.direction, i), lo = At(c, i) - Math.Abs(At(e, i)), hi = At(c, i) + Math.Abs(At(e, i));
				if (d == 0)
				{
					if (o < lo || o > hi) return false;
					continue;
				}
				float t1 = (lo - o) / d, t2 = (hi - o) / d;
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			t = near;
			return near <= far && near >= 0;
		}

		static float At(Vector3 v, int i) { return i == 0 ? v.x : i == 1 ? v.y : v.z; }

		internal override void CopyFrom(Component src, Dictionary<object, object> map)
		{
			BoxCollider b = (BoxCollider)src;
			enabled = b.enabled;
			center = b.center;
			size = b.size;
		}
	}

	public class Renderer : Component
	{
		Material mat;

		public bool enabled { get; set; } = true;
		public Material material { get { return mat ?? (mat = new Material()); } set { mat = value; } }

		// the copy gets its own material
		internal override void CopyFrom(Component src, Dictionary<object, object> map)
		{
			Renderer r = (Renderer)src;
			enabled = r.enabled;
			if ((object)r.mat != null) mat = new Material(r.mat);
		}
	}

	public class MeshRenderer : Renderer {}

	public class Material : Object
	{
		public Material() {}
		public Material(Material source)
		{
			name = source.name;
			color = source.color;
			mainTexture = source.mainTexture;
			mainTextureScale = source.mainTextureScale;
		}

		public Color color { get; set; } = Color.white;
		public Texture mainTexture { get; set; }
		public Vector2 mainTextureScale { get; set; } = new Vector2(1, 1);
	}

	public class Texture : Object {}

	public class Sprite : Object {}

	public class AudioClip : Object {}

	// playing prints the clip: sound is a device
	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public float volume { get; set; } = 1f;
		public bool mute { get; set; }
		public bool isPlaying { get; private set; }

		public void Play()
		{
			// isPlaying stays true until Stop, even for a clip that does not loop; in Unity it
			// turns false once the clip ends.
			isPlaying = true;
			if (Audible(clip)) Host.Print("♪ " + clip.name + (loop ? " (loop)" : ""));
		}

		public void Stop() { isPlaying = false; }

		public void PlayOneShot(AudioClip clip)
		{
			if (Audible(clip)) Host.Print("♪ " + clip.name);
		}

		bool Audible(AudioClip c) { return !mute && volume > 0 && c; }

		internal override void CopyFrom(Component src, Dictionary<object, object> map)
		{
			base.CopyFrom(src, map);
			AudioSource a = (AudioSource)src;
			clip = a.clip;
			loop = a.loop;
			volume = a.volume;
			mute = a.mute;
		}
	}

	// a plain sign-in: prints what it was asked and answers true through the callback
	public static class Social
	{
		public static LocalUser localUser { get; } = new LocalUser();

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Host.Print("Social: report " + achievementID + " " + progress);
			callback(true);
		}
	}

	public class LocalUser
	{
		public bool authenticated { get; private set; }

		public void Authenticate(Action<bool> callback)
		{
			Host.Print("Social: sign-in");
			authenticated = true;
			callback(true);
		}
	}
}
