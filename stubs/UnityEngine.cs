// Stands in for the Unity engine: objects, components, transforms, the life cycle and the Host that drives them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute {}

	[AttributeUsage(AttributeTargets.Field)]
	public class TextAreaAttribute : Attribute
	{
		public readonly int minLines, maxLines;
		public TextAreaAttribute(int minLines, int maxLines) { this.minLines = minLines; this.maxLines = maxLines; }
	}

	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		internal static bool Alive(Object o) { return (object)o != null && !o.destroyed; }

		// a destroyed object equals null, as in Unity
		public static bool operator ==(Object a, Object b) { return Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return Alive(o); }
		public override bool Equals(object o) { return ReferenceEquals(this, o) || (o == null && destroyed); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { Host.destroys.Add((Time.time + t, obj)); }
		public static void DestroyImmediate(Object obj) { Host.Kill(obj); }

		public static T Instantiate<T>(T original) where T : Object { return (T)Host.Clone(original, null, null); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Host.Clone(original, position, rotation); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true, asset;
		readonly Transform tr;

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			tr = Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
			Attach(tr);
			Host.objects.Add(this);
			foreach (Type t in components)
				if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
		}

		/// <summary>
		/// Any string is accepted here, unlike Unity, which throws when the tag is not defined in
		/// the tag manager.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public Transform transform { get { return tr; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && ((object)tr.parentT == null || tr.parentT.go.activeInHierarchy); } }

		/// <summary>
		/// Deactivating calls no OnDisable on the object's scripts here, unlike Unity.
		/// </summary>
		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			if (value && activeInHierarchy) Host.WakeTree(this);
		}

		internal void Attach(Component c) { c.go = this; components.Add(c); }

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T t) return t;
			return default(T);
		}

		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			// Before Host.Load has run, Awake is held back until Load, whereas Unity calls Awake
			// inside AddComponent on an active object.
			if (c is MonoBehaviour mb && Host.Live(this)) Host.Wake(mb, false);
			return c;
		}

		public void SendMessage(string methodName) { Host.Send(this, methodName, false, null, false); }
		public void SendMessage(string methodName, object value) { Host.Send(this, methodName, true, value, false); }
		public void BroadcastMessage(string methodName) { Host.Send(this, methodName, false, null, true); }
		public void BroadcastMessage(string methodName, object value) { Host.Send(this, methodName, true, value, true); }

		/// <summary>
		/// A name containing '/' is compared as one whole name here, unlike Unity, which walks it
		/// as a hierarchy path.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject g in Host.objects)
				if (!g.asset && g.name == name && g.activeInHierarchy) return g;
			return null;
		}

		/// <summary>
		/// An undefined tag gives an empty array here, while Unity throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Host.objects.Where(g => !g.asset && g.tag == tag && g.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }

		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public void SendMessage(string methodName) { go.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
		public void BroadcastMessage(string methodName) { go.BroadcastMessage(methodName); }
		public void BroadcastMessage(string methodName, object value) { go.BroadcastMessage(methodName, value); }

		// Instantiate: copy this component's state from the original (references through map)
		internal virtual void CopyFrom(Component src, Dictionary<object, object> map) {}
	}

	public class Behaviour : Component
	{
		bool on = true;

		public bool enabled
		{
			get { return on; }
			set
			{
				// Setting it false calls no OnDisable here, unlike Unity.
				if (on == value) return;
				on = value;
				if (value && this is MonoBehaviour mb && mb.awoke && go.activeInHierarchy) Host.Call(mb, "OnEnable");
			}
		}

		internal override void CopyFrom(Component src, Dictionary<object, object> map) { on = ((Behaviour)src).on; }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoke, started;

		public void Invoke(string methodName, float time) { Host.invokes.Add((Time.time + time, this, methodName)); }
		public void CancelInvoke() { Host.invokes.RemoveAll(p => ReferenceEquals(p.target, this)); }

		// copies the fields Unity serializes: public or [SerializeField], not readonly / [NonSerialized]
		internal override void CopyFrom(Component src, Dictionary<object, object> map)
		{
			base.CopyFrom(src, map);
			Host.CopyFields(src, this, GetType(), typeof(MonoBehaviour), map);
		}
	}

	public class Transform : Component
	{
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		public Transform parent { get { return parentT; } set { SetParent(value); } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		// direct children only, inactive ones included
		public Transform Find(string n)
		{
			// A '/' path is not followed down the hierarchy here, unlike Unity's Transform.Find.
			foreach (Transform c in children)
				if (c.name == n) return c;
			return null;
		}
		public Transform FindChild(string n) { return Find(n); }

		/// <summary>
		/// Internal here, so game scripts cannot read lossyScale as they can in Unity.
		/// </summary>
		internal Vector3 lossyScale { get { return (object)parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale); } }

		public Vector3 position
		{
			get { return (object)parentT == null ? localPosition : parentT.position + parentT.rotation * Vector3.Scale(parentT.lossyScale, localPosition); }
			set { localPosition = (object)parentT == null ? value : Vector3.Divide(Quaternion.Inverse(parentT.rotation) * (value - parentT.position), parentT.lossyScale); }
		}

		public Quaternion rotation
		{
			get { return (object)parentT == null ? localRotation : parentT.rotation * localRotation; }
			set { localRotation = (object)parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

		public void Rotate(float xAngle, float yAngle, float zAngle) { localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle); }

		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			if ((object)parentT != null) parentT.children.Remove(this);
			parentT = p;
			if ((object)p != null)
			{
				p.children.Add(this);
				if (p.go.asset) Host.Prefab(go);
			}
			if (!worldPositionStays) return;
			rotation = rot;
			position = pos;
			localScale = (object)p == null ? scale : Vector3.Divide(scale, p.lossyScale);
		}
	}

	public class RectTransform : Transform {}

	// Drives the stand-in: scene, frames, taps, pause/quit, and where printing goes (example/ and tests).
	public static class Host
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<(float time, MonoBehaviour target, string method)> invokes = new List<(float, MonoBehaviour, string)>();
		internal static readonly List<(float time, Object obj)> destroys = new List<(float, Object)>();
		static readonly Dictionary<(Type, string, Type), MethodInfo> methods = new Dictionary<(Type, string, Type), MethodInfo>();
		static bool running, tapped;
		static Vector3 tapAt;

		public static Action<string> Output = Console.WriteLine;
		public static void Print(string s) { Output(s); }

		// live root scene objects, in creation order
		public static List<GameObject> Roots { get { return objects.FindAll(g => !g.asset && (object)g.transform.parentT == null); } }

		public static void NewScene()
		{
			foreach (GameObject g in objects)
			{
				g.destroyed = true;
				foreach (Component c in g.components) Gone(c);
			}
			objects.Clear();
			invokes.Clear();
			destroys.Clear();
			tapped = false;
			Input.Set(false, Vector3.zero);
			Time.time = 0;
			Time.deltaTime = 0;
			running = false;
		}

		// marks go and its descendants as a prefab asset
		public static GameObject Prefab(GameObject go)
		{
			go.asset = true;
			foreach (Transform c in go.transform.children) Prefab(c.go);
			return go;
		}

		public static void Load()
		{
			running = true;
			foreach (GameObject g in objects.ToArray()) WakeObject(g, false);
		}

		public static void Tap(float x, float y)
		{
			tapped = true;
			tapAt = new Vector3(x, y, 0);
		}

		public static void Frame(float dt)
		{
			Time.deltaTime = dt;
			Time.time += dt;
			if (tapped) Input.Set(true, tapAt);
			tapped = false;
			List<MonoBehaviour> list = Behaviours();
			foreach (MonoBehaviour mb in list)
				if (mb.awoke && !mb.started && Runs(mb))
				{
					mb.started = true;
					Call(mb, "Start");
				}
			foreach (MonoBehaviour mb in list)
				if (mb.started && Runs(mb)) Call(mb, "Update");
			foreach (var p in invokes.Where(p => p.time <= Time.time).OrderBy(p => p.time).ToList())
			{
				if (!invokes.Remove(p) || p.target.destroyed) continue;
				MethodInfo m = Method(p.target.GetType(), p.method, null);
				if (m == null) Debug.LogError("Trying to Invoke method: " + p.target.GetType().Name + "." + p.method + " couldn't be called.");
				else Run(m, p.target, null);
			}
			foreach (var d in destroys.Where(d => d.time <= Time.time).ToList())
			{
				if (destroys.Remove(d)) Kill(d.obj);
			}
			Input.Set(false, Input.mousePosition);
		}

		public static void Pause() { Tell("OnApplicationPause", true); PlayerPrefs.Save(); }
		public static void Resume() { Tell("OnApplicationPause", false); }
		public static void Quit() { Tell("OnApplicationQuit", null); PlayerPrefs.Save(); }

		static void Tell(string name, object arg)
		{
			foreach (MonoBehaviour mb in Behaviours())
			{
				MethodInfo m = mb.awoke && !mb.destroyed ? Method(mb.GetType(), name, arg == null ? null : typeof(bool)) : null;
				if (m != null) Run(m, mb, arg);
			}
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject g in objects)
				if (!g.asset && g.activeInHierarchy) list.AddRange(g.components.OfType<MonoBehaviour>());
			return list;
		}

		static bool Runs(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.go.activeInHierarchy; }

		internal static bool Live(GameObject g) { return running && !g.asset && !g.destroyed && g.activeInHierarchy; }

		// Awake (+OnEnable) once; again = object re-activated, OnEnable for those already awake
		internal static void Wake(MonoBehaviour mb, bool again)
		{
			if (mb.destroyed) return;
			if (!mb.awoke)
			{
				mb.awoke = true;
				Call(mb, "Awake");
			}
			else if (!again) return;
			if (mb.enabled) Call(mb, "OnEnable");
		}

		static void WakeObject(GameObject g, bool again)
		{
			if (!Live(g)) return;
			foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToArray()) Wake(mb, again);
		}

		internal static void WakeTree(GameObject g)
		{
			WakeObject(g, true);
			foreach (Transform c in g.transform.children.ToArray())
				if (c.go.active) WakeTree(c.go);
		}

		internal static void Call(MonoBehaviour mb, string name)
		{
			MethodInfo m = Method(mb.GetType(), name, null);
			if (m != null) Run(m, mb, null);
		}

		static void Run(MethodInfo m, object target, object arg)
		{
			m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 1 ? new[] { arg } : null, null);
		}

		// instance method of a game script (private or inherited) taking one arg-compatible parameter, else none
		static MethodInfo Method(Type type, string name, Type arg)
		{
			if (methods.TryGetValue((type, name, arg), out MethodInfo found)) return found;
			MethodInfo none = null, one = null;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.IsGenericMethodDefinition) continue;
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length == 0 && none == null) none = m;
					if (ps.Length == 1 && arg != null && one == null && ps[0].ParameterType.IsAssignableFrom(arg)) one = m;
				}
			return methods[(type, name, arg)] = one ?? none;
		}

		internal static void Send(GameObject g, string name, bool hasValue, object value, bool deep)
		{
			if (Deliver(g, name, hasValue ? (value == null ? typeof(object) : value.GetType()) : null, value, deep) == 0)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		static int Deliver(GameObject g, string name, Type arg, object value, bool deep)
		{
			int n = 0;
			if (g.asset || g.destroyed || !g.activeInHierarchy) return 0;
			foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToArray())
			{
				MethodInfo m = mb.destroyed ? null : Method(mb.GetType(), name, arg);
				if (m == null) continue;
				n++;
				Run(m, mb, value);
			}
			if (deep)
				foreach (Transform c in g.transform.children.ToArray()) n += Deliver(c.go, name, arg, value, true);
			return n;
		}

		internal static void Kill(Object o)
		{
			if (!Object.Alive(o)) return;
			if (o is GameObject g)
			{
				if ((object)g.transform.parentT != null) g.transform.parentT.children.Remove(g.transform);
				KillTree(g);
			}
			else if (o is Component c)
			{
				Gone(c);
				c.go.components.Remove(c);
			}
			else o.destroyed = true;
		}

		// destroyed, with OnDestroy for a script that woke
		static void Gone(Component c)
		{
			c.destroyed = true;
			if (c is MonoBehaviour mb && mb.awoke) Call(mb, "OnDestroy");
		}

		static void KillTree(GameObject g)
		{
			g.destroyed = true;
			objects.Remove(g);
			foreach (Component c in g.components) Gone(c);
			foreach (Transform c in g.transform.children) KillTree(c.go);
		}

		// Instantiate: deep copy of the hierarchy into the scene, references inside it remapped
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject src = original as GameObject ?? ((Component)original).go;
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<Component> comps = new List<Component>();
			List<GameObject> made = new List<GameObject>();
			GameObject root = CopyTree(src, map, comps, made);
			foreach (Component c in comps) ((Component)map[c]).CopyFrom(c, map);
			root.name = src.name + "(Clone)";
			root.transform.position = position ?? src.transform.position;
			root.transform.rotation = rotation ?? src.transform.rotation;
			foreach (GameObject g in made) WakeObject(g, false);
			return (Object)map[original];
		}

		static GameObject CopyTree(GameObject s, Dictionary<object, object> map, List<Component> comps, List<GameObject> made)
		{
			Transform st = s.transform;
			GameObject g = new GameObject(s.name, st is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
			Transform gt = g.transform;
			g.tag = s.tag;
			g.active = s.active;
			gt.localPosition = st.localPosition;
			gt.localRotation = st.localRotation;
			gt.localScale = st.localScale;
			map[s] = g;
			map[st] = gt;
			made.Add(g);
			foreach (Component c in s.components)
			{
				if (c is Transform) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				g.Attach(n);
				map[c] = n;
				comps.Add(c);
			}
			foreach (Transform c in st.children)
			{
				Transform ct = CopyTree(c.go, map, comps, made).transform;
				ct.parentT = gt;
				gt.children.Add(ct);
			}
			return g;
		}

		internal static void CopyFields(object src, object dst, Type type, Type stop, Dictionary<object, object> map)
		{
			for (Type t = type; t != null && t != stop; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && Serialized(f.FieldType))
						f.SetValue(dst, CopyValue(f.GetValue(src), map));
		}

		static bool Serialized(Type t)
		{
			// Every value type counts as serialized here, decimal and structs without
			// [Serializable] included, so Instantiate copies such fields, such as skillInfo's
			// decimal costList, which Unity's serializer does not keep.
			if (t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			// An array of arrays passes this check here, though Unity does not serialize nested
			// arrays.
			if (t.IsArray) return t.GetArrayRank() == 1 && Serialized(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serialized(t.GetGenericArguments()[0]);
			return t.IsClass && !t.IsAbstract && t.Assembly != typeof(object).Assembly && t.IsDefined(typeof(SerializableAttribute), false);
		}

		static object CopyValue(object v, Dictionary<object, object> map)
		{
			if (v == null || v is string || v.GetType().IsValueType) return v;
			if (v is Object o) return map.TryGetValue(o, out object m) ? m : o;
			if (v is Array a)
			{
				Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map), i);
				return n;
			}
			if (v is IList l)
			{
				IList n = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in l) n.Add(CopyValue(e, map));
				return n;
			}
			object copy = Activator.CreateInstance(v.GetType(), true);
			CopyFields(v, copy, v.GetType(), null, map);
			return copy;
		}
	}
}
