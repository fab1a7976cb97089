// Stand-in for the Unity engine: the host's side. The host (the example program or a test)
// registers the scenes it builds, drives the frame loop and reads what the engine recorded.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal static readonly List<Object> s_Objects = new List<Object>();
		internal static readonly List<GameObject> s_GameObjects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		internal static readonly List<KeyValuePair<Object, double>> s_DestroyQueue = new List<KeyValuePair<Object, double>>();
		internal static readonly Dictionary<string, object> s_Prefs = new Dictionary<string, object>();
		static readonly Dictionary<string, System.Action> s_Scenes = new Dictionary<string, System.Action>();
		static readonly List<string> s_SceneOrder = new List<string>();
		static readonly Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();
		internal static double s_Time;
		internal static string s_PendingLevel;

		/// <summary>Every line given to Debug.Log and Debug.LogError, in order.</summary>
		public static readonly List<string> log = new List<string>();
		/// <summary>The exceptions that scripts threw into the engine, which logs them and goes on.</summary>
		public static readonly List<System.Exception> exceptions = new List<System.Exception>();
		/// <summary>The URLs given to Application.OpenURL.</summary>
		public static readonly List<string> openedURLs = new List<string>();
		/// <summary>The file names given to Application.CaptureScreenshot.</summary>
		public static readonly List<string> screenshots = new List<string>();
		/// <summary>The levels loaded, by name, in order.</summary>
		public static readonly List<string> loadedLevels = new List<string>();
		/// <summary>The IMGUI calls of OnGUI, as "Call(text)".</summary>
		public static readonly List<string> guiCalls = new List<string>();

		/// <summary>Registers the builder of a scene; its index is the order of registration.</summary>
		public static void RegisterScene(string name, System.Action build)
		{
			if (!s_Scenes.ContainsKey(name))
				s_SceneOrder.Add(name);
			s_Scenes[name] = build;
		}

		internal static string SceneName(int index)
		{
			return s_SceneOrder[index];
		}

		/// <summary>A prefab: an object outside the scene that only Instantiate brings in.</summary>
		public static GameObject NewPrefab(string name)
		{
			GameObject go = new GameObject(name);
			go.m_IsAsset = true;
			return go;
		}

		/// <summary>Runs frames of deltaTime seconds for the given game time.</summary>
		public static void Run(float seconds, float deltaTime = 1f / 60f)
		{
			double end = s_Time + seconds - deltaTime / 2;
			while (s_Time < end)
				Frame(deltaTime);
		}

		/// <summary>One frame: Start where due, Update, coroutines, OnGUI, then destroys and a level load.</summary>
		public static void Frame(float deltaTime = 1f / 60f)
		{
			Time.deltaTime = deltaTime * Time.timeScale;
			s_Time += Time.deltaTime;
			Time.frameCount++;
			bool started = true;
			while (started)
			{
				started = false;
				foreach (MonoBehaviour b in s_Behaviours.ToArray())
					if (!b.m_Started && Running(b))
					{
						b.m_Started = started = true;
						Call(b, "Start", null);
					}
			}
			// This loop never calls LateUpdate or FixedUpdate, which Unity calls each frame.
			foreach (MonoBehaviour b in s_Behaviours.ToArray())
				if (b.m_Started && Running(b))
					Call(b, "Update", null);
			foreach (Coroutine c in s_Coroutines.ToArray())
				if (!c.m_Done && Time.frameCount >= c.m_ResumeFrame && s_Time >= c.m_ResumeAt - 1e-6 && (c.m_WaitFor == null || c.m_WaitFor.m_Done))
					Step(c);
			s_Coroutines.RemoveAll(c => c.m_Done);
			foreach (MonoBehaviour b in s_Behaviours.ToArray())
				if (b.m_Started && Running(b))
					Call(b, "OnGUI", null);
			foreach (KeyValuePair<Object, double> d in s_DestroyQueue.ToArray())
				if (d.Value <= s_Time + 1e-6)
				{
					s_DestroyQueue.Remove(d);
					DestroyNow(d.Key);
				}
			if (s_PendingLevel != null)
				LoadLevelNow();
		}

		/// <summary>Clears the scene, the time, PlayerPrefs and what was recorded.</summary>
		public static void Reset()
		{
			foreach (GameObject go in s_GameObjects.ToArray())
				if (go.transform.parent == null)
					DestroyNow(go);
			s_Objects.Clear();
			s_GameObjects.Clear();
			s_Behaviours.Clear();
			s_Coroutines.Clear();
			s_DestroyQueue.Clear();
			s_Prefs.Clear();
			s_Scenes.Clear();
			s_SceneOrder.Clear();
			s_PendingLevel = null;
			s_Time = 0;
			Time.frameCount = 0;
			Time.deltaTime = 0f;
			Time.timeScale = 1f;
			Application.loadedLevel = 0;
			Application.loadedLevelName = string.Empty;
			Input.touches = new Touch[0];
			Random.seed = 0;
			log.Clear();
			exceptions.Clear();
			openedURLs.Clear();
			screenshots.Clear();
			loadedLevels.Clear();
			guiCalls.Clear();
		}

		static void LoadLevelNow()
		{
			string level = s_PendingLevel;
			s_PendingLevel = null;
			// The old roots are destroyed before the name is looked up, so an unregistered level
			// leaves an empty scene with loadedLevel -1. Unity instead refuses such a level with
			// an error and keeps the current scene.
			foreach (GameObject go in s_GameObjects.ToArray())
				if (go.transform.parent == null && !go.m_DontDestroyOnLoad && !go.m_IsAsset)
					DestroyNow(go);
			loadedLevels.Add(level);
			Application.loadedLevel = s_SceneOrder.IndexOf(level);
			Application.loadedLevelName = level;
			System.Action build;
			if (s_Scenes.TryGetValue(level, out build))
				build();
			else
				Debug.Log("Level '" + level + "' has no scene registered by the host; the scene is left empty.");
		}

		static bool Running(MonoBehaviour b)
		{
			return !b.m_Destroyed && b.m_Awoken && b.m_Enabled && b.gameObject.activeInHierarchy;
		}

		internal static void Attach(GameObject go, Component c)
		{
			c.gameObject = go;
			go.m_Components.Add(c);
			if (c is MonoBehaviour)
				s_Behaviours.Add((MonoBehaviour)c);
		}

		internal static void Wake(MonoBehaviour b)
		{
			if (!b.m_Awoken)
			{
				b.m_Awoken = true;
				Call(b, "Awake", null);
			}
			if (b.m_Enabled && !b.m_Destroyed && b.gameObject.activeInHierarchy)
				Call(b, "OnEnable", null);
		}

		internal static void ActiveChanged(GameObject go, bool was)
		{
			if (go.activeInHierarchy == was)
				return;
			if (was)
				Deactivate(go);
			else
				Activate(go);
		}

		internal static void Activate(GameObject go)
		{
			foreach (Component c in go.m_Components.ToArray())
				if (c is MonoBehaviour && go.activeInHierarchy)
					Wake((MonoBehaviour)c);
			foreach (Transform child in go.transform.m_Children.ToArray())
				if (child.gameObject.m_ActiveSelf && go.activeInHierarchy)
					Activate(child.gameObject);
		}

		static void Deactivate(GameObject go)
		{
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null)
					continue;
				foreach (Coroutine co in s_Coroutines)
					if (co.m_Owner == b)
						co.m_Done = true;
				if (b.m_Awoken && b.m_Enabled)
					Call(b, "OnDisable", null);
			}
			foreach (Transform child in go.transform.m_Children.ToArray())
				if (child.gameObject.m_ActiveSelf)
					Deactivate(child.gameObject);
		}

		static void DestroyNow(Object o)
		{
			if (o.m_Destroyed)
				return;
			GameObject go = o as GameObject;
			Component c = o as Component;
			if (go != null)
			{
				if (go.activeInHierarchy)
					Deactivate(go);
				DestroyTree(go);
				if (go.transform.m_Parent != null)
					go.transform.m_Parent.m_Children.Remove(go.transform);
			}
			else if (c is Transform)
				DestroyNow(c.gameObject);
			else if (c != null)
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && b.m_Awoken && b.m_Enabled && c.gameObject.activeInHierarchy)
					Call(b, "OnDisable", null);
				Forget(c);
				c.gameObject.m_Components.Remove(c);
			}
			else
				Forget(o);
		}

		static void DestroyTree(GameObject go)
		{
			foreach (Component c in go.m_Components.ToArray())
				Forget(c);
			foreach (Transform child in go.transform.m_Children.ToArray())
				DestroyTree(child.gameObject);
			Forget(go);
			s_GameObjects.Remove(go);
		}

		static void Forget(Object o)
		{
			MonoBehaviour b = o as MonoBehaviour;
			if (b != null)
			{
				if (b.m_Awoken)
					Call(b, "OnDestroy", null);
				b.StopAllCoroutines();
				s_Behaviours.Remove(b);
			}
			o.m_Destroyed = true;
			s_Objects.Remove(o);
		}

		internal static void Step(Coroutine c)
		{
			if (c.m_Owner.m_Destroyed)
			{
				c.m_Done = true;
				return;
			}
			try
			{
				if (!c.m_Routine.MoveNext())
				{
					c.m_Done = true;
					return;
				}
			}
			catch (System.Exception e)
			{
				c.m_Done = true;
				Threw(e);
				return;
			}
			object y = c.m_Routine.Current;
			// Any yield not handled below, such as WaitForEndOfFrame or an AsyncOperation, resumes
			// on the next frame. Unity resumes the first at the end of the current frame and the
			// second when its operation is done.
			c.m_ResumeFrame = Time.frameCount + 1;
			c.m_ResumeAt = 0;
			c.m_WaitFor = null;
			if (y is WaitForSeconds)
				c.m_ResumeAt = s_Time + ((WaitForSeconds)y).m_Seconds;
			else if (y is Coroutine)
				c.m_WaitFor = (Coroutine)y;
			else if (y is IEnumerator)
				c.m_WaitFor = c.m_Owner.StartCoroutine((IEnumerator)y);
		}

		/// <summary>Calls a script's message method by name, as the engine does; false when it has none.</summary>
		internal static bool Call(MonoBehaviour b, string method, object value)
		{
			MethodInfo m = Find(b.GetType(), method);
			if (m == null)
				return false;
			try
			{
				m.Invoke(b, m.GetParameters().Length == 0 ? null : new object[] { value });
			}
			catch (TargetInvocationException e)
			{
				Threw(e.InnerException);
			}
			return true;
		}

		static void Threw(System.Exception e)
		{
			exceptions.Add(e);
			Debug.LogError(e.GetType().Name + ": " + e.Message);
		}

		static MethodInfo Find(System.Type type, string method)
		{
			string key = type.FullName + "." + method;
			MethodInfo found;
			if (s_Methods.TryGetValue(key, out found))
				return found;
			for (System.Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == method && m.GetParameters().Length <= 1 && (found == null || m.GetParameters().Length > 0))
						found = m;
			s_Methods[key] = found;
			return found;
		}

		internal static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name);
			go.m_ActiveSelf = source.m_ActiveSelf;
			go.tag = source.tag;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			map[source] = go;
			map[source.transform] = go.transform;
			foreach (Component c in source.m_Components)
				if (!(c is Transform))
				{
					Component copy = (Component)System.Activator.CreateInstance(c.GetType(), true);
					Attach(go, copy);
					map[c] = copy;
				}
			foreach (Transform child in source.transform.m_Children)
			{
				Transform t = CloneTree(child.gameObject, map).transform;
				t.m_Parent = go.transform;
				go.transform.m_Children.Add(t);
			}
			return go;
		}

		internal static void CopyFields(Dictionary<Object, Object> map)
		{
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (!(pair.Key is Component) || pair.Key is Transform)
					continue;
				Behaviour behaviour = pair.Key as Behaviour;
				if (behaviour != null)
					((Behaviour)pair.Value).m_Enabled = behaviour.m_Enabled;
				// Every instance field of the script's own classes is copied, private and
				// unserialized ones included. Unity's Instantiate copies only serialized fields,
				// so such a field keeps the original's value here but its default in Unity.
				for (System.Type t = pair.Key.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						f.SetValue(pair.Value, CopyValue(f.GetValue(pair.Key), map));
			}
		}

		static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			Object mapped;
			if (!ReferenceEquals(o, null) && map.TryGetValue(o, out mapped))
				return mapped;
			System.Array array = value as System.Array;
			if (array != null)
			{
				System.Array copy = (System.Array)array.Clone();
				for (int i = 0; i < copy.Length; i++)
					copy.SetValue(CopyValue(copy.GetValue(i), map), i);
				return copy;
			}
			IList list = value as IList;
			if (list != null && value.GetType().IsGenericType)
			{
				IList copy = (IList)System.Activator.CreateInstance(value.GetType());
				foreach (object item in list)
					copy.Add(CopyValue(item, map));
				return copy;
			}
			return value;
		}
	}
}
