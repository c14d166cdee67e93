// Stand-in for the Unity 4 engine (UnityEngine): the members the scripts call, and Engine, the host's player loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }

		public static implicit operator bool(Object obj)
		{
			return obj != null && !obj.destroyed;
		}

		public static Object Instantiate(Object original)
		{
			// Only GameObjects can be cloned here, because the cast throws for any other object,
			// while Unity's Instantiate clones any Object.
			GameObject copy = Copy((GameObject)original, null);
			copy.name += "(Clone)";
			return copy;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = (GameObject)Instantiate(original);
			copy.transform.position = position;
			return copy;
		}

		static GameObject Copy(GameObject original, Transform parent)
		{
			GameObject copy = new GameObject(original.name);
			copy.tag = original.tag;
			copy.layer = original.layer;
			copy.activeSelf = original.activeSelf;
			copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localScale = original.transform.localScale;
			// Components are copied with MemberwiseClone, so arrays and other reference fields
			// stay shared with the original, whereas Unity gives the clone its own copies of
			// serialized arrays.
			foreach(Component component in original.components.Skip(1))
			{
				copy.components.Add(component.CopyTo(copy));
			}
			foreach(Transform child in original.transform.children)
			{
				Copy(child.gameObject, copy.transform);
			}
			return copy;
		}

		public static void Destroy(Object obj)
		{
			// The object is gone at once here, while Unity delays destruction until after the
			// current Update loop.
			obj.destroyed = true;
			GameObject go = obj as GameObject;
			if(go != null)
			{
				Engine.Unlist(go);
				foreach(Component component in go.components)
				{
					component.destroyed = true;
				}
				foreach(Transform child in go.transform.children)
				{
					Destroy(child.gameObject);
				}
			}
		}

		/// <summary>
		/// Only a GameObject is accepted here and the cast throws for a component, whereas Unity
		/// accepts a component and keeps its whole object.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
			((GameObject)target).kept = true;
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		public bool activeSelf = true;
		public Transform transform;
		internal bool kept;
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)components.FirstOrDefault(c => c is T);
		}

		public Component GetComponent(string type)
		{
			return components.FirstOrDefault(c => c.GetType().Name == type);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(string className)
		{
			return AddComponent(AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).First(t => t != null));
		}

		Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public static GameObject Find(string name)
		{
			return Engine.Active().FirstOrDefault(g => g.name == name);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return FindGameObjectsWithTag(tag).FirstOrDefault();
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.Active().Where(g => g.tag == tag).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool started;

		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		internal Component CopyTo(GameObject owner)
		{
			Component copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			copy.started = false;
			return copy;
		}
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);

		public Vector3 position
		{
			// World position is the sum of the local positions up the parent chain; Unity also
			// applies each parent's rotation and scale.
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 world = position;
				if(parentTransform != null)
				{
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				if(value != null)
				{
					value.children.Add(this);
				}
				position = world;
			}
		}

		public Transform FindChild(string name)
		{
			return children.FirstOrDefault(c => c.name == name);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print(object message)
		{
			Console.WriteLine(message);
		}

		public void StartCoroutine(IEnumerator routine)
		{
			Engine.Routine started = new Engine.Routine { Owner = this, Body = routine };
			if(started.Next())
			{
				Engine.routines.Add(started);
			}
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get { return Engine.Active().Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			// The point is only offset by the camera position, with none of the pixel-to-world
			// projection that Unity's camera applies.
			return new Vector3(transform.position.x + position.x, transform.position.y + position.y, position.z);
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class Sprite : Object
	{
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color;
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			// Play only raises isPlaying, which never falls again; Unity clears it when a clip
			// that does not loop ends.
			isPlaying = true;
		}
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 size = new Vector2(1f, 1f);
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
	}

	public static class Physics2D
	{
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			RaycastHit2D hit = new RaycastHit2D();
			hit.collider = Engine.Active().Where(g => (layerMask >> g.layer & 1) == 1).Select(g => g.GetComponent<Collider2D>()).FirstOrDefault(c => c != null
				&& Math.Abs(origin.x - c.transform.position.x) <= c.size.x / 2f && Math.Abs(origin.y - c.transform.position.y) <= c.size.y / 2f);
			return hit;
		}
	}

	public struct LayerMask
	{
		public static int NameToLayer(string layerName)
		{
			// Only built-in layer names resolve; Unity also finds layers the user defines.
			return Array.IndexOf(new string[] { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" }, layerName);
		}
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero { get { return new Vector2(0f, 0f); } }

		public static implicit operator Vector2(Vector3 v)
		{
			return new Vector2(v.x, v.y);
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator *(Vector3 a, float d)
		{
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public static float Distance(Vector3 a, Vector3 b)
		{
			Vector3 d = a - b;
			return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
		}

		// A critically damped spring towards target that settles in about smoothTime.
		public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime)
		{
			float omega = 2f / smoothTime;
			float x = omega * Time.deltaTime;
			float decay = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
			Vector3 change = current - target;
			Vector3 step = (currentVelocity + change * omega) * Time.deltaTime;
			currentVelocity = (currentVelocity - step * omega) * decay;
			return target + (change + step) * decay;
		}
	}

	public struct Quaternion
	{
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			a = 1f;
		}

		public static Color red { get { return new Color(1f, 0f, 0f); } }
		public static Color yellow { get { return new Color(1f, 0.92f, 0.016f); } }
		public static Color green { get { return new Color(0f, 1f, 0f); } }
	}

	public static class Mathf
	{
		public const float Infinity = float.PositiveInfinity;

		public static float Clamp01(float value)
		{
			return Math.Min(1f, Math.Max(0f, value));
		}
	}

	public static class Random
	{
		static System.Random source = new System.Random();

		public static int Range(int min, int max)
		{
			return source.Next(min, max);
		}

		public static float Range(float min, float max)
		{
			return min + (float)source.NextDouble() * (max - min);
		}
	}

	public static class Time
	{
		public static float time, deltaTime, timeScale = 1f, fixedDeltaTime = 0.02f;
		public static int frameCount;
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		internal static bool tapped;

		public static bool GetMouseButtonDown(int button)
		{
			return tapped && button == 0;
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in memory and vanish with the process, whereas Unity writes them to
		/// storage.
		/// </summary>
		internal static Dictionary<string, int> values = new Dictionary<string, int>();

		public static int GetInt(string key)
		{
			int value;
			values.TryGetValue(key, out value);
			return value;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
		}
	}

	public static class Resources
	{
		internal static Dictionary<string, Object> assets = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			Object asset;
			assets.TryGetValue(path, out asset);
			return asset;
		}
	}

	public static class Application
	{
		public static string loadedLevelName = "";
		public static int loadedLevel = -1;

		public static void LoadLevel(string name)
		{
			foreach(GameObject go in Engine.objects.Where(g => g.transform.parent == null && !g.kept).ToArray())
			{
				Object.Destroy(go);
			}
			// An unregistered name gives index -1, and the builder lookup then throws, where Unity
			// logs an error instead.
			loadedLevel = Engine.sceneNames.IndexOf(name);
			loadedLevelName = name;
			List<MonoBehaviour> stayed = Engine.Behaviours().Where(b => b.started).ToList();
			Engine.sceneBuilders[loadedLevel]();
			foreach(MonoBehaviour behaviour in stayed)
			{
				Engine.Call(behaviour, "OnLevelWasLoaded", loadedLevel);
			}
		}
	}

	// The host's side of the engine: scenes, assets, taps and the player loop.
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Routine> routines = new List<Routine>();
		internal static List<string> sceneNames = new List<string>();
		internal static List<Action> sceneBuilders = new List<Action>();
		static float fixedTime;

		internal class Routine
		{
			public MonoBehaviour Owner;
			public IEnumerator Body;
			float until;

			public bool Next()
			{
				if(!Body.MoveNext())
				{
					return false;
				}
				WaitForSeconds wait = Body.Current as WaitForSeconds;
				until = wait == null ? 0f : Time.time + wait.seconds;
				return true;
			}

			public bool Step()
			{
				return Owner && (Time.time < until || Next());
			}
		}

		public static void Reset()
		{
			foreach(GameObject go in objects.ToArray())
			{
				Object.Destroy(go);
			}
			routines.Clear();
			sceneNames.Clear();
			sceneBuilders.Clear();
			Resources.assets.Clear();
			PlayerPrefs.values.Clear();
			Time.time = 0f;
			Time.timeScale = 1f;
			Time.frameCount = 0;
			fixedTime = 0f;
			Application.loadedLevelName = "";
			Application.loadedLevel = -1;
		}

		public static void AddScene(string name, Action build)
		{
			sceneNames.Add(name);
			sceneBuilders.Add(build);
		}

		public static void AddAsset(string path, Object asset)
		{
			Resources.assets[path] = asset;
			if(asset is GameObject)
			{
				Unlist((GameObject)asset);
			}
		}

		public static void Tap(float x, float y)
		{
			Input.mousePosition = new Vector3(x, y, 0f);
			Input.tapped = true;
		}

		public static void Step(float seconds)
		{
			Time.frameCount++;
			float frame = seconds * Time.timeScale;
			Time.time += frame;
			List<MonoBehaviour> fresh;
			while((fresh = Behaviours().Where(b => !b.started).ToList()).Count > 0)
			{
				foreach(MonoBehaviour behaviour in fresh)
				{
					behaviour.started = true;
					Call(behaviour, "Start");
				}
			}
			Time.deltaTime = Time.fixedDeltaTime;
			for(fixedTime += frame; fixedTime >= Time.fixedDeltaTime; fixedTime -= Time.fixedDeltaTime)
			{
				Behaviours().ForEach(b => Call(b, "FixedUpdate"));
			}
			Time.deltaTime = frame;
			Behaviours().ForEach(b => Call(b, "Update"));
			foreach(Routine routine in routines.ToArray())
			{
				if(!routine.Step())
				{
					routines.Remove(routine);
				}
			}
			Input.tapped = false;
		}

		internal static IEnumerable<GameObject> Active()
		{
			return objects.Where(g => g.activeInHierarchy);
		}

		internal static List<MonoBehaviour> Behaviours()
		{
			return Active().SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
		}

		internal static void Call(MonoBehaviour behaviour, string method, params object[] args)
		{
			MethodInfo found = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if(found != null && behaviour && behaviour.enabled && behaviour.gameObject.activeInHierarchy)
			{
				found.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
			}
		}

		internal static void Unlist(GameObject go)
		{
			objects.Remove(go);
			foreach(Transform child in go.transform.children)
			{
				Unlist(child.gameObject);
			}
		}
	}
}
