// Stand-in for Unity's built-in parts and services that the scripts call: Time, Debug, PlayerPrefs,
// Application, Input, Camera and Physics (each collider a sphere), GUI, the Android bridge, and
// components that only keep what they are told. Not Unity: no renderer, sound, physics or device.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime { get; internal set; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		/// <summary>
		/// The body is empty and nothing is drawn, whereas Unity draws the line in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in this dictionary for the run, whereas Unity keeps PlayerPrefs between
		/// runs.
		/// </summary>
		static Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue = 0) { return prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static string GetString(string key, string defaultValue = "") { return prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static void DeleteAll() { prefs.Clear(); }
	}

	public enum RuntimePlatform { OSXPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer }

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	// platform, identifier and internetReachability are set by the host; OpenURL and LoadLevel
	// print and record what was asked for.
	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static string identifier = "com.example.game";
		public static NetworkReachability internetReachability = NetworkReachability.NotReachable;
		public static int loadedLevel;
		public static string loadedLevelName = "";
		public static string openedURL;

		public static void OpenURL(string url)
		{
			Debug.Log("OpenURL " + url);
			openedURL = url;
		}

		public static void LoadLevel(int index)
		{
			Debug.Log("LoadLevel " + index);
			loadedLevel = index;
		}

		public static void LoadLevel(string name)
		{
			Debug.Log("LoadLevel " + name);
			loadedLevelName = name;
		}
	}

	// The host sets the touches and the axes (EngineHost.SetAxis).
	public static class Input
	{
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static Touch[] touches = new Touch[0];

		public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0f; }
	}

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public static class Screen
	{
		public static int width = 800, height = 600;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;

		public static Camera main
		{
			get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			float h = MathF.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			Vector3 d = new Vector3((position.x / Screen.width * 2f - 1f) * h * Screen.width / Screen.height, (position.y / Screen.height * 2f - 1f) * h, 1f);
			return new Ray(transform.position, transform.rotation * d);
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics
	{
		// The nearest collider that the ray passes through.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = default(RaycastHit);
			foreach (Collider c in Object.FindObjectsOfType<Collider>())
			{
				Vector3 to = c.transform.position - ray.origin;
				float along = Vector3.Dot(to, ray.direction);
				float miss = to.sqrMagnitude - along * along;
				if (along < 0f || miss > c.radius * c.radius) continue;
				float d = along - MathF.Sqrt(c.radius * c.radius - miss);
				if (hitInfo.collider == null || d < hitInfo.distance) hitInfo = new RaycastHit { collider = c, distance = d, point = ray.origin + ray.direction * d };
			}
			return hitInfo.collider != null;
		}
	}

	public class Collider : Component
	{
		public float radius = 0.5f;
	}

	// Made by the host from the object that was hit and the point of contact.
	public class Collision
	{
		public Collision(GameObject other, Vector3 point)
		{
			gameObject = other;
			contacts = new[] { new ContactPoint { point = point } };
		}

		public GameObject gameObject { get; private set; }
		public Transform transform { get { return gameObject.transform; } }
		public ContactPoint[] contacts { get; private set; }
	}

	public struct ContactPoint
	{
		public Vector3 point;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
	}

	// Triggers stay set once set, and GetBool reads them.
	public class Animator : Behaviour
	{
		Dictionary<string, bool> parameters = new Dictionary<string, bool>();
		public float speed = 1f;

		public void SetTrigger(string name) { parameters[name] = true; }
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public bool GetBool(string name) { return parameters.TryGetValue(name, out bool v) && v; }
		internal override void Cloned() { parameters = new Dictionary<string, bool>(parameters); }
	}

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string playing;

		public void CrossFade(string animation) { playing = animation; }
		public bool IsPlaying(string name) { return playing == name; }

		public AnimationState this[string name]
		{
			// An unknown name makes and stores a new state here, whereas Unity returns null for a
			// clip the component does not have.
			get
			{
				if (!states.ContainsKey(name)) states[name] = new AnimationState();
				return states[name];
			}
		}

		internal override void Cloned() { states = new Dictionary<string, AnimationState>(); }
	}

	public class AnimationState
	{
		public float speed = 1f;
	}

	public class AudioClip : Object { }

	// playedClips keeps every clip played, for the host to read.
	public class AudioSource : Behaviour
	{
		public List<AudioClip> playedClips = new List<AudioClip>();
		/// <summary>
		/// This stays true until Stop is called, whereas in Unity it turns false once the sound has
		/// finished.
		/// </summary>
		public bool isPlaying { get; private set; }

		public void PlayOneShot(AudioClip clip)
		{
			playedClips.Add(clip);
			isPlaying = true;
		}

		public void Stop() { isPlaying = false; }
		internal override void Cloned() { playedClips = new List<AudioClip>(); }
	}

	// Alive for its duration after Play; plays on activation when playOnAwake is set.
	public class ParticleSystem : Component
	{
		public float duration = 1f;
		public bool playOnAwake = true;
		public bool enableEmission = true;
		public float gravityModifier;
		double playingUntil = -1;

		void OnEnable()
		{
			if (playOnAwake) Play(false);
		}

		public void Play(bool withChildren)
		{
			foreach (ParticleSystem p in withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this }) p.playingUntil = Engine.now + p.duration;
		}

		public bool IsAlive(bool withChildren)
		{
			return (withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this }).Any(p => Engine.now < p.playingUntil);
		}
	}

	public class Texture : Object { }

	public class Material : Object
	{
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public static class GUI
	{
		internal static (float x, float y)? click;

		// True in the frame that a host-side click lands inside the rectangle.
		public static bool Button(Rect position, string text)
		{
			return click is (float x, float y) && x >= position.x && x <= position.x + position.width && y >= position.y && y <= position.y + position.height;
		}
	}

	// No Java device here: CallStatic prints and records the call; Dispose has nothing to release.
	public class AndroidJavaObject
	{
		public static List<string> calls = new List<string>();
		string className;

		public AndroidJavaObject(string className, params object[] args) { this.className = className; }

		public void CallStatic(string methodName, params object[] args)
		{
			string call = className + "." + methodName + "(" + string.Join(", ", args) + ")";
			Debug.Log(call);
			calls.Add(call);
		}

		public void Dispose() { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Method)]
	public class ContextMenu : Attribute
	{
		public ContextMenu(string itemName) { }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}
}

namespace UnityEngine.AI
{
	public class NavMeshAgent : Behaviour
	{
		public float speed;
		public bool isStopped;

		public void Stop(bool stopUpdates) { isStopped = true; }
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent<T0>
	{
		List<UnityAction<T0>> calls = new List<UnityAction<T0>>();

		public void AddListener(UnityAction<T0> call) { calls.Add(call); }

		public void Invoke(T0 arg0)
		{
			foreach (UnityAction<T0> call in calls.ToArray()) call(arg0);
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		float fill = 1f;
		public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
		public float alphaHitTestMinimumThreshold;
	}

	public class Slider : Behaviour
	{
		public class SliderEvent : UnityEngine.Events.UnityEvent<float> { }

		public SliderEvent onValueChanged = new SliderEvent();
		float current;

		public float value
		{
			get { return current; }
			// Any value is taken as it is, whereas Unity's Slider clamps it to its minimum and
			// maximum (0 and 1 by default).
			set
			{
				if (current == value) return;
				current = value;
				onValueChanged.Invoke(value);
			}
		}
	}
}
