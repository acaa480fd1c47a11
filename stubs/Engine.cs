// Stand-in for the Unity engine (UnityEngine): objects, components, the frame loop, coroutines,
// Invoke, SendMessage, Instantiate and scene loading, with simulated time. Only what the game's
// scripts call; the host program (example/) drives it through Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// There is no == overload in this stub: a destroyed object stays non-null, whereas in Unity it
	/// compares equal to null.
	/// </summary>
	public class Object
	{
		string _name;
		internal bool destroyed;

		public virtual string name { get { return _name; } set { _name = value; } }

		public static Object Instantiate(Object original)
		{
			return Engine.Clone(original, null, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.Clone(original, position, rotation);
		}

		/// <summary>
		/// With no delay, destruction happens at once in this stub; Unity delays it until the end
		/// of the current frame.
		/// </summary>
		public static void Destroy(Object obj, float t = 0f)
		{
			if (t > 0f)
				Engine.Later(t, null, () => Engine.Destroy(obj));
			else
				Engine.Destroy(obj);
		}

		public static void DontDestroyOnLoad(Object obj)
		{
			Engine.Kept.Add(obj as GameObject ?? ((Component)obj).gameObject);
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			// Searches only MonoBehaviours on active objects, so a built-in type such as Transform
			// gives null here, unlike Unity.
			return Engine.Behaviours().OfType<T>().FirstOrDefault();
		}

		internal Object Copy()
		{
			Object copy = (Object)MemberwiseClone();
			copy.destroyed = false;
			return copy;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Engine.Objects.Add(this);
		}

		internal void Attach(Component component)
		{
			component.gameObject = this;
			components.Add(component);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// No OnEnable or OnDisable is sent in this stub, unlike Unity; showing an object only
		/// awakes behaviours not yet awoken.
		/// </summary>
		public void SetActive(bool value)
		{
			active = value;
			if (value)
				Engine.AwakeTree(this);
		}

		public bool CompareTag(string value) { return tag == value; }

		public T GetComponent<T>() where T : class { return components.OfType<T>().FirstOrDefault(); }

		public T[] GetComponents<T>() where T : class { return components.OfType<T>().ToArray(); }

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			Attach(component);
			return component;
		}

		/// <summary>
		/// A method that no behaviour has is skipped silently here, while Unity's default logs an
		/// error for a missing receiver.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			object[] args = value == null ? new object[0] : new[] { value };
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
				behaviour.Message(methodName, args);
		}

		/// <summary>Active objects only, as in Unity.</summary>
		public static GameObject Find(string name)
		{
			return Engine.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
		public bool CompareTag(string value) { return gameObject.CompareTag(value); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.Run(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return Engine.Run(this, (IEnumerator)Engine.Method(GetType(), methodName, 0).Invoke(this, null), methodName);
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in Engine.Routines.Where(r => r.owner == this && r.method == methodName))
				c.done = true;
		}

		public void StopCoroutine(Coroutine routine)
		{
			routine.done = true;
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in Engine.Routines.Where(r => r.owner == this))
				c.done = true;
		}

		public void Invoke(string methodName, float time)
		{
			Engine.Later(time, this, () => Message(methodName));
		}

		/// <summary>Calls a method by name, private too; an IEnumerator result runs as a coroutine.</summary>
		internal object Message(string methodName, params object[] args)
		{
			MethodInfo method = Engine.Method(GetType(), methodName, args.Length);
			if (method == null)
				return null;
			object result = method.Invoke(this, args);
			if (result is IEnumerator routine)
				StartCoroutine(routine);
			return result;
		}
	}

	public class Transform : Component
	{
		Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 eulerAngles;

		/// <summary>Keeps the world position, as Unity does.</summary>
		public Transform parent
		{
			get { return _parent; }
			set
			{
				Vector3 world = position;
				if (_parent != null)
					_parent.children.Remove(this);
				_parent = value;
				if (value != null)
					value.children.Add(this);
				position = world;
			}
		}

		public Vector3 position
		{
			// World position is the parent's position plus localPosition, ignoring the parent's
			// rotation and scale, unlike Unity.
			get { return _parent == null ? localPosition : _parent.position + localPosition; }
			set { localPosition = _parent == null ? value : value - _parent.position; }
		}

		public Quaternion rotation
		{
			get { return new Quaternion { eulerAngles = eulerAngles }; }
			set { eulerAngles = value.eulerAngles; }
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public Transform FindChild(string name) { return children.FirstOrDefault(c => c.name == name); }
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string method;
		internal float resumeAt;
		internal int resumeFrame;
		internal bool done;
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Time
	{
		public static float time;
		/// <summary>
		/// Fixed at 1/60 s in this stub; Unity measures each frame's real duration.
		/// </summary>
		public static float deltaTime = 1f / 60f;
		public static int frameCount;
	}

	public sealed class AsyncOperation
	{
		readonly string scene;
		bool allow = true;
		internal AsyncOperation(string scene) { this.scene = scene; }
		/// <summary>
		/// Always 0.9 here; Unity's rises from 0 while the scene loads.
		/// </summary>
		public float progress { get { return 0.9f; } }

		/// <summary>Turning it true loads the scene at the end of the frame.</summary>
		public bool allowSceneActivation
		{
			get { return allow; }
			set { allow = value; if (value) Engine.PendingScene = scene; }
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		public static int Range(int min, int max) { return random.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	}

	/// <summary>The host's side of the stand-in: the scene list and the frame loop.</summary>
	public static class Engine
	{
		public static readonly List<GameObject> Objects = new List<GameObject>();
		internal static readonly HashSet<GameObject> Kept = new HashSet<GameObject>();
		internal static readonly List<Coroutine> Routines = new List<Coroutine>();
		static readonly List<Tuple<float, MonoBehaviour, Action>> timers = new List<Tuple<float, MonoBehaviour, Action>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static string PendingScene;

		/// <summary>Builds a scene by name; set by the host.</summary>
		public static Action<string> SceneLoader;

		/// <summary>Makes an object (and its children) an asset: it stays out of the scene and never runs.</summary>
		public static void MakePrefab(GameObject prefab)
		{
			foreach (GameObject o in Tree(prefab))
				Objects.Remove(o);
		}

		internal static IEnumerable<GameObject> Tree(GameObject root)
		{
			yield return root;
			foreach (Transform child in root.transform.children.ToList())
				foreach (GameObject o in Tree(child.gameObject))
					yield return o;
		}

		internal static IEnumerable<MonoBehaviour> Behaviours()
		{
			return Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
		}

		internal static MethodInfo Method(Type type, string name, int count)
		{
			string key = type.FullName + "." + name + "/" + count;
			MethodInfo method;
			if (!methods.TryGetValue(key, out method))
			{
				const BindingFlags flags = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
				method = type.GetMethods(flags).FirstOrDefault(m => m.Name == name && m.GetParameters().Length == count);
				methods[key] = method;
			}
			return method;
		}

		internal static void AwakeTree(GameObject root)
		{
			Awake(Tree(root).Where(o => o.activeInHierarchy && Objects.Contains(o)).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList());
		}

		static void Awake(IEnumerable<MonoBehaviour> behaviours)
		{
			foreach (MonoBehaviour b in behaviours)
				if (!b.awoken)
				{
					b.awoken = true;
					b.Message("Awake");
				}
		}

		internal static Coroutine Run(MonoBehaviour owner, IEnumerator routine, string method)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine, method = method };
			Routines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			if (!c.routine.MoveNext())
			{
				c.done = true;
				return;
			}
			WaitForSeconds wait = c.routine.Current as WaitForSeconds;
			c.resumeAt = Time.time + (wait == null ? 0f : wait.seconds);
			// Only WaitForSeconds delays a coroutine here; any other yielded value, including a
			// started Coroutine, resumes the next frame, whereas Unity waits for a nested
			// coroutine to finish.
			c.resumeFrame = Time.frameCount + 1;
		}

		internal static void Later(float t, MonoBehaviour owner, Action action)
		{
			timers.Add(Tuple.Create(Time.time + t, owner, action));
		}

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject root = CloneTree(source, null, map);
			root.name = source.name + "(Clone)";
			foreach (Component c in map.Values.OfType<Component>())
				Remap(c, map);
			if (position.HasValue)
				root.transform.position = position.Value;
			if (rotation.HasValue)
				root.transform.rotation = rotation.Value;
			AwakeTree(root);
			return map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			// Components are copied shallowly in this stub, so an array or list stays shared with
			// the original unless Remap replaces it; Unity's Instantiate gives the copy its own
			// arrays.
			GameObject o = new GameObject(source.name) { tag = source.tag, active = source.active };
			o.transform.parent = parent;
			o.transform.localPosition = source.transform.localPosition;
			o.transform.eulerAngles = source.transform.eulerAngles;
			map[source] = o;
			map[source.transform] = o.transform;
			foreach (Component c in source.components.Where(c => !(c is Transform)))
			{
				Component copy = (Component)c.Copy();
				if (copy is MonoBehaviour b)
					b.awoken = b.started = false;
				o.Attach(copy);
				map[c] = copy;
			}
			foreach (Transform child in source.transform.children)
				CloneTree(child.gameObject, o.transform, map);
			return o;
		}

		/// <summary>References into the cloned hierarchy point at the clones, as in Unity.</summary>
		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = f.GetValue(c);
					Object mapped;
					if (value is Object o && map.TryGetValue(o, out mapped))
						f.SetValue(c, mapped);
					else if (value is Object[] array && array.Any(e => e != null && map.ContainsKey(e)))
					{
						Array copy = (Array)array.Clone();
						for (int i = 0; i < array.Length; i++)
							if (array[i] != null && map.TryGetValue(array[i], out mapped))
								copy.SetValue(mapped, i);
						f.SetValue(c, copy);
					}
				}
		}

		internal static void Destroy(Object obj)
		{
			if (obj == null || obj.destroyed)
				return;
			if (obj is GameObject go)
			{
				foreach (GameObject o in Tree(go).ToList())
				{
					o.destroyed = true;
					foreach (Component c in o.components)
						c.destroyed = true;
					Objects.Remove(o);
					Kept.Remove(o);
				}
				go.transform.parent = null;
			}
			else
			{
				Component c = (Component)obj;
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
		}

		/// <summary>One frame: Awake, Start, Update, then coroutines, Invoke and delayed Destroy, then a pending scene load.</summary>
		public static void Tick()
		{
			Time.frameCount++;
			Time.time += Time.deltaTime;
			Awake(Behaviours());
			List<MonoBehaviour> live = Behaviours().Where(b => b.enabled).ToList();
			foreach (MonoBehaviour b in live)
				if (!b.started && Live(b))
				{
					b.started = true;
					b.Message("Start");
				}
			foreach (MonoBehaviour b in live)
				if (Live(b))
					b.Message("Update");
			foreach (Coroutine c in Routines.ToList())
			{
				if (c.done)
					continue;
				if (!Live(c.owner))
					c.done = true;
				else if (Time.frameCount >= c.resumeFrame && Time.time >= c.resumeAt - 1e-4f)
					Step(c);
			}
			Routines.RemoveAll(c => c.done);
			foreach (var timer in timers.Where(t => t.Item1 <= Time.time + 1e-4f).ToList())
			{
				timers.Remove(timer);
				if (timer.Item2 == null || !timer.Item2.destroyed)
					timer.Item3();
			}
			if (PendingScene != null)
				LoadScene();
		}

		static bool Live(MonoBehaviour b)
		{
			return !b.destroyed && b.gameObject.activeInHierarchy;
		}

		static void LoadScene()
		{
			string scene = PendingScene;
			PendingScene = null;
			foreach (GameObject o in Objects.Where(o => o.transform.parent == null && !Kept.Contains(o)).ToList())
				Destroy(o);
			SceneLoader(scene);
		}

		/// <summary>Sends OnApplicationQuit to every behaviour, then writes PlayerPrefs.</summary>
		public static void Quit()
		{
			foreach (MonoBehaviour b in Behaviours())
				b.Message("OnApplicationQuit");
			PlayerPrefs.Save();
		}
	}
}
