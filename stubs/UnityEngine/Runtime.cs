// Stand-in for the Unity engine: time, levels, settings, randomness, resources, logging, screen and
// touches. What the host sets or reads is in EngineHost.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get { return (float)EngineHost.s_Time; } }
		public static int frameCount { get; internal set; }
		public static float timeScale = 1f;
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }

		public static string persistentDataPath
		{
			get
			{
				string path = Path.Combine(Path.GetTempPath(), "persistentDataPath");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		/// <summary>Loads the level at the end of the frame: the scene is cleared, then the host's builder runs.</summary>
		public static void LoadLevel(string name)
		{
			EngineHost.s_PendingLevel = name;
		}

		public static void LoadLevel(int index)
		{
			LoadLevel(EngineHost.SceneName(index));
		}

		public static void OpenURL(string url)
		{
			EngineHost.openedURLs.Add(url);
		}

		public static void CaptureScreenshot(string filename)
		{
			EngineHost.screenshots.Add(filename);
		}
	}

	public static class PlayerPrefs
	{
		static T Get<T>(string key, T defaultValue)
		{
			object value;
			return EngineHost.s_Prefs.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
		}

		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { EngineHost.s_Prefs[key] = value; }
		public static void SetFloat(string key, float value) { EngineHost.s_Prefs[key] = value; }
		public static void SetString(string key, string value) { EngineHost.s_Prefs[key] = value; }
	}

	public static class Random
	{
		static System.Random s_Random = new System.Random(0);
		static int s_Seed;

		public static int seed
		{
			get { return s_Seed; }
			set { s_Seed = value; s_Random = new System.Random(value); }
		}

		/// <summary>min to max - 1, as the engine's int Range; min when max is not above it.</summary>
		public static int Range(int min, int max)
		{
			return min < max ? s_Random.Next(min, max) : min;
		}

		public static float Range(float min, float max)
		{
			return min + (float)s_Random.NextDouble() * (max - min);
		}
	}

	public static class Resources
	{
		/// <summary>A file of the Resources folder beside the program, as a TextAsset.</summary>
		public static Object Load(string path)
		{
			string dir = Path.Combine(System.AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			if (!Directory.Exists(dir))
				return null;
			foreach (string file in Directory.GetFiles(dir, Path.GetFileName(path) + ".*"))
				return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
			return null;
		}

		public static Object[] FindObjectsOfTypeAll(System.Type type)
		{
			return EngineHost.s_Objects.FindAll(o => type.IsInstanceOfType(o)).ToArray();
		}

		/// <summary>Takes the asset out of memory: FindObjectsOfTypeAll no longer finds it.</summary>
		public static void UnloadAsset(Object assetToUnload)
		{
			EngineHost.s_Objects.Remove(assetToUnload);
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			return new AsyncOperation();
		}
	}

	public class AsyncOperation : YieldInstruction
	{
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			string line = message == null ? "Null" : message.ToString();
			EngineHost.log.Add(line);
			System.Console.WriteLine(line);
		}

		public static void LogError(object message)
		{
			Log(message);
		}
	}

	public static class Screen
	{
		public static int width = 1024;
		public static int height = 768;
	}

	public enum TouchPhase
	{
		Began = 0,
		Moved = 1,
		Stationary = 2,
		Ended = 3,
		Canceled = 4,
	}

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	public static class Input
	{
		/// <summary>The touches of this frame, set by the host.</summary>
		public static Touch[] touches = new Touch[0];
		public static int touchCount { get { return touches.Length; } }

		public static Touch GetTouch(int index)
		{
			return touches[index];
		}

		public static float GetAxis(string axisName)
		{
			return 0f;
		}
	}
}
