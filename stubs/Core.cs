// Stand-in for the Unity engine's object model and frame loop (Object, GameObject, Component,
// Behaviour, MonoBehaviour, Transform), plus the host side (EngineHost) that the example and the
// tests drive in the engine's place. Not Unity: it keeps Unity's order of messages and no more.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public string name
		{
			get { return this is Component c ? c.gameObject.objectName : objectName; }
			set { if (this is Component c) c.gameObject.objectName = value; else objectName = value; }
		}

		public override string ToString() { return name; }
		public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
		public override int GetHashCode() { return base.GetHashCode(); }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			// Only a GameObject can be copied here, and any other original fails the cast, unlike
			// Unity, which also takes a component and returns that component on the copy.
			return (T)(Object)Engine.Clone((GameObject)(Object)original, position, rotation);
		}

		public static void Destroy(Object obj, float t = 0f)
		{
			Engine.destroys.Add(new KeyValuePair<Object, double>(obj, Engine.now + t));
		}

		public static T[] FindObjectsOfType<T>() where T : Component
		{
			return Engine.Live().OfType<T>().ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool isPrefab;
		/// <summary>
		/// Any string is accepted as a tag here, unlike Unity, which throws when a tag is not
		/// defined in the project.
		/// </summary>
		public string tag = "Untagged";
		public Transform transform { get; private set; }
		public bool activeSelf { get; internal set; }

		public GameObject(string name)
		{
			this.name = name;
			activeSelf = true;
			transform = Attach(new Transform());
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && !destroyed && (transform.parentTransform != null ? transform.parentTransform.gameObject.activeInHierarchy : !isPrefab); }
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
			Engine.Refresh(this);
		}

		internal T Attach<T>(T component) where T : Component
		{
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
			Component c = Attach((Component)Activator.CreateInstance(type, true));
			c.Sync();
			return c;
		}

		public Component GetComponent(Type type) { return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }
		/// <summary>
		/// Inactive children are included here, unlike Unity, whose GetComponentsInChildren leaves
		/// out inactive objects unless told to include them.
		/// </summary>
		public T[] GetComponentsInChildren<T>() { return Engine.Tree(this).SelectMany(g => g.components).Where(c => !c.destroyed).OfType<T>().ToArray(); }

		public void SendMessage(string methodName) { SendMessage(methodName, null); }

		public void SendMessage(string methodName, object value)
		{
			// A name no script defines is silently skipped here, unlike Unity, whose SendMessage
			// logs an error when no receiver is found.
			foreach (Component c in components.ToArray()) Engine.Call(c, methodName, value);
		}

		/// <summary>
		/// The name is compared whole, so a path with '/' matches only an object literally so
		/// named, unlike Unity, which walks such a path through the hierarchy.
		/// </summary>
		public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(g => g.activeInHierarchy && g.name == name); }
		public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
		/// <summary>
		/// An undefined tag just gives an empty array here, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.objects.Where(g => g.activeInHierarchy && g.tag == tag).ToArray(); }
	}

	public class Component : Object
	{
		internal bool awoken, running, started;
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		internal virtual bool isEnabled { get { return true; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }

		// Awake once, when the object is first active; OnEnable and OnDisable as the part starts or
		// stops running. Deactivating the object stops its coroutines.
		internal void Sync()
		{
			if (destroyed) return;
			if (gameObject.activeInHierarchy && !awoken)
			{
				awoken = true;
				Engine.Call(this, "Awake");
			}
			bool active = gameObject.activeInHierarchy;
			if (!active) Engine.coroutines.RemoveAll(r => r.owner == this);
			bool run = active && isEnabled && !destroyed;
			if (run == running) return;
			running = run;
			Engine.Call(this, run ? "OnEnable" : "OnDisable");
		}

		internal Component Copy() { return (Component)MemberwiseClone(); }
		internal virtual void Cloned() { }
	}

	public class Behaviour : Component
	{
		bool enabledSelf = true;
		public bool enabled { get { return enabledSelf; } set { enabledSelf = value; Sync(); } }
		internal override bool isEnabled { get { return enabledSelf; } }
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print(object message) { Debug.Log(message); }

		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, 0f); }

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.invokes.Add(new Engine.Pending { owner = this, method = methodName, due = Engine.now + time, repeat = repeatRate });
		}

		public void CancelInvoke() { Engine.invokes.RemoveAll(p => p.owner == this); }

		public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(p => p.owner == this && p.method == methodName); }

		public Coroutine StartCoroutine(string methodName)
		{
			Coroutine c = StartCoroutine((IEnumerator)Engine.Call(this, methodName));
			c.method = methodName;
			return c;
		}

		// Stops the coroutines that StartCoroutine started by this name.
		public void StopCoroutine(string methodName) { Engine.coroutines.RemoveAll(r => r.owner == this && r.method == methodName); }

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = this, routine = routine };
			Engine.coroutines.Add(c);
			Engine.Step(c);
			return c;
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string method;
		internal int resumeFrame;
		internal double resumeAt;
	}

	public sealed class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component
	{
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
		public int childCount { get { return children.Count; } }

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
			set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public void SetParent(Transform p) { SetParent(p, true); }

		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 pos = position;
			Quaternion rot = rotation;
			parentTransform?.children.Remove(this);
			parentTransform = p;
			p?.children.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
			}
			Engine.Refresh(gameObject);
		}

		public Vector3 TransformPoint(float x, float y, float z) { return TransformPoint(new Vector3(x, y, z)); }

		public Vector3 TransformPoint(Vector3 point)
		{
			Vector3 p = localPosition + localRotation * Vector3.Scale(localScale, point);
			return parentTransform == null ? p : parentTransform.TransformPoint(p);
		}

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 p = Quaternion.Inverse(localRotation) * ((parentTransform == null ? point : parentTransform.InverseTransformPoint(point)) - localPosition);
			return new Vector3(p.x / localScale.x, p.y / localScale.y, p.z / localScale.z);
		}

		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
		public void Translate(Vector3 translation) { position += rotation * translation; }
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
		public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		public void LookAt(Transform target) { LookAt(target.position, Vector3.up); }
		public void LookAt(Transform target, Vector3 worldUp) { LookAt(target.position, worldUp); }
		public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }

		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			if ((worldPosition - position).magnitude > 0f) rotation = Quaternion.LookRotation(worldPosition - position, worldUp);
		}
	}

	// The scene, the pending Invokes, coroutines and destroys, and one frame of Unity's loop.
	internal static class Engine
	{
		internal class Pending
		{
			internal MonoBehaviour owner;
			internal string method;
			internal double due;
			internal float repeat;
		}

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Pending> invokes = new List<Pending>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
		internal static double now;
		internal static int frame;
		static Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
		const double Epsilon = 1e-6;

		internal static IEnumerable<Component> Live()
		{
			return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(c => !c.destroyed).ToList();
		}

		internal static IEnumerable<GameObject> Tree(GameObject g)
		{
			yield return g;
			foreach (Transform child in g.transform.children.ToList())
				foreach (GameObject d in Tree(child.gameObject)) yield return d;
		}

		internal static void Refresh(GameObject g)
		{
			foreach (GameObject t in Tree(g).ToList())
				foreach (Component c in t.components.ToList()) c.Sync();
		}

		// Finds a message by name, private ones too, and calls it with the value when it takes one.
		internal static object Call(Component target, string name, object value = null)
		{
			(Type, string, bool) key = (target.GetType(), name, value != null);
			if (!methods.TryGetValue(key, out MethodInfo m))
			{
				for (Type t = key.Item1; m == null && t != null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(x => x.Name == name && x.GetParameters().Length <= 1)
						.OrderBy(x => x.GetParameters().Length == (value != null ? 1 : 0) ? 0 : 1).FirstOrDefault();
				methods[key] = m;
			}
			if (m == null) return null;
			try
			{
				return m.Invoke(target, m.GetParameters().Length == 1 ? new[] { value } : null);
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				return null;
			}
		}

		internal static void Step(Coroutine c)
		{
			if (!c.routine.MoveNext())
			{
				coroutines.Remove(c);
				return;
			}
			c.resumeFrame = frame + 1;
			c.resumeAt = c.routine.Current is WaitForSeconds w ? now + w.seconds : 0;
		}

		// As in Unity, an exception in a script is logged and the frame goes on.
		static void Safe(Action action)
		{
			try { action(); }
			catch (Exception e) { Console.Error.WriteLine(e); }
		}

		internal static void Frame(float seconds)
		{
			frame++;
			Time.deltaTime = seconds * Time.timeScale;
			now += Time.deltaTime;
			List<Component> live = Live().ToList();
			foreach (Component c in live)
				if (c.running && !c.started)
				{
					c.started = true;
					Safe(() => Call(c, "Start"));
				}
			// No FixedUpdate or physics step runs in this frame, unlike Unity's loop.
			Each(live, "Update");
			foreach (Pending p in invokes.ToArray())
			{
				if (!p.owner) invokes.Remove(p);
				if (!p.owner || p.due > now + Epsilon) continue;
				if (p.repeat > 0) p.due += p.repeat;
				else invokes.Remove(p);
				Safe(() => Call(p.owner, p.method));
			}
			foreach (Coroutine r in coroutines.ToArray())
			{
				if (!r.owner) coroutines.Remove(r);
				else if (coroutines.Contains(r) && frame >= r.resumeFrame && now + Epsilon >= r.resumeAt) Safe(() => Step(r));
			}
			Each(live, "LateUpdate");
			Each(live, "OnGUI");
			GUI.click = null;
			foreach (KeyValuePair<Object, double> d in destroys.ToArray())
				if (d.Value <= now + Epsilon)
				{
					destroys.Remove(d);
					Safe(() => DestroyNow(d.Key));
				}
		}

		static void Each(List<Component> live, string message)
		{
			foreach (Component c in live)
				if (c.running && c.started) Safe(() => Call(c, message));
		}

		/// <summary>
		/// No OnDestroy is sent here, unlike Unity, which calls it on the scripts of a destroyed
		/// object.
		/// </summary>
		static void DestroyNow(Object o)
		{
			if (!o) return;
			if (o is GameObject g)
			{
				g.SetActive(false);
				foreach (GameObject t in Tree(g).ToList())
				{
					t.destroyed = true;
					t.components.ForEach(c => c.destroyed = true);
					objects.Remove(t);
				}
				g.transform.parentTransform?.children.Remove(g.transform);
			}
			else if (o is Component c)
			{
				if (c.running)
				{
					c.running = false;
					Call(c, "OnDisable");
				}
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			else o.destroyed = true;
		}

		// A copy of the object and its children in the scene, named "name(Clone)"; references into
		// the original point at the copy. Awake and OnEnable run once the whole copy is made.
		internal static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = Copy(original, null, map);
			foreach (Component c in map.Values.OfType<Component>()) Remap(c, map);
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Refresh(copy);
			return copy;
		}

		static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject(original.name) { tag = original.tag, activeSelf = original.activeSelf };
			map[original] = g;
			map[original.transform] = g.transform;
			g.transform.localPosition = original.transform.localPosition;
			g.transform.localRotation = original.transform.localRotation;
			g.transform.localScale = original.transform.localScale;
			g.transform.parentTransform = parent;
			parent?.children.Add(g.transform);
			foreach (Component c in original.components)
				if (!(c is Transform) && !c.destroyed)
				{
					Component k = g.Attach(c.Copy());
					k.awoken = k.running = k.started = false;
					k.Cloned();
					map[c] = k;
				}
			foreach (Transform child in original.transform.children) Copy(child.gameObject, g.transform, map);
			return g;
		}

		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(c);
					if (v is Object o && map.TryGetValue(o, out Object n)) f.SetValue(c, n);
					else if (v is Object[] a && a.Any(x => x != null && map.ContainsKey(x)))
					{
						Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
						for (int i = 0; i < a.Length; i++) copy.SetValue(a[i] != null && map.TryGetValue(a[i], out Object m) ? m : a[i], i);
						f.SetValue(c, copy);
					}
				}
		}
	}

	// What the host (the example, the tests) does in the engine's place.
	public static class EngineHost
	{
		static Dictionary<FieldInfo, object> initial;

		// A fresh start, as a new process has it: an empty scene, and the static state of the
		// engine and of the game's scripts (Assembly-CSharp) set back to the values that their
		// initializers gave it, with empty collections.
		public static void Reset()
		{
			if (initial == null)
			{
				initial = new Dictionary<FieldInfo, object>();
				List<Assembly> assemblies = new List<Assembly> { typeof(EngineHost).Assembly };
				try { assemblies.Add(Assembly.Load("Assembly-CSharp")); }
				catch (System.IO.IOException) { }
				foreach (Type t in assemblies.SelectMany(a => a.GetTypes()))
					if (!t.ContainsGenericParameters && t != typeof(EngineHost))
						foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
							if (!f.IsLiteral && !f.IsInitOnly) initial[f] = f.GetValue(null);
			}
			foreach (KeyValuePair<FieldInfo, object> f in initial)
				f.Key.SetValue(null, f.Value is ICollection && !(f.Value is Array) ? Activator.CreateInstance(f.Value.GetType()) : f.Value);
		}

		// One frame of the given length, scaled by Time.timeScale.
		public static void Frame(float seconds) { Engine.Frame(seconds); }

		// Frames of the given length until the seconds have passed on the host's clock.
		public static void Run(float seconds, float frame = 0.02f)
		{
			for (float t = 0f; t < seconds - 1e-4f; t += frame) Engine.Frame(frame);
		}

		// An object kept out of the scene: its scripts don't run and Find doesn't see it.
		public static GameObject Prefab(string name) { return new GameObject(name) { isPrefab = true }; }

		public static void SetAxis(string axisName, float value) { Input.axes[axisName] = value; }

		// A click that the next frame's GUI.Button sees, in GUI coordinates.
		public static void Click(float x, float y) { GUI.click = (x, y); }
	}
}
