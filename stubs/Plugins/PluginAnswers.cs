// Part of the plugins' stand-ins: what a plugin's native side or server answers comes on a later
// frame, as it would, from this object's Update.
using System.Collections.Generic;
using UnityEngine;

public class PluginAnswers : MonoBehaviour
{
	class Answer
	{
		public int frame;
		public float time;
		public System.Action action;
	}

	static readonly List<Answer> s_Answers = new List<Answer>();
	static PluginAnswers s_Instance;

	/// <summary>Runs the answer on a later frame, once delay seconds have passed.</summary>
	public static void Queue(float delay, System.Action action)
	{
		s_Answers.Add(new Answer { frame = Time.frameCount, time = Time.time + delay, action = action });
		if (s_Instance == null)
		{
			GameObject go = new GameObject("PluginAnswers");
			DontDestroyOnLoad(go);
			s_Instance = go.AddComponent<PluginAnswers>();
		}
	}

	public static void Clear()
	{
		s_Answers.Clear();
	}

	void Update()
	{
		foreach (Answer a in s_Answers.ToArray())
			if (a.frame < Time.frameCount && a.time <= Time.time + 1e-4f && s_Answers.Remove(a))
				a.action();
	}
}
