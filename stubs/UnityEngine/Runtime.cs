// Stand-in for the engine's runtime services: PlayerPrefs (kept in PlayerPrefs.txt in the working
// directory), Input (one touch and the back key, fed by EngineHost.World), Screen, Time,
// Application (scene loading through EngineHost.World) and Debug.
using System;
using System.Collections.Generic;
using System.IO;
using EngineHost;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		const string File = "PlayerPrefs.txt";
		static Dictionary<string, int> mValues;

		static Dictionary<string, int> Values
		{
			get
			{
				if (mValues == null)
				{
					mValues = new Dictionary<string, int>();
					if (System.IO.File.Exists(File))
						foreach (string sLine in System.IO.File.ReadAllLines(File))
						{
							int i = sLine.LastIndexOf('=');
							if (i > 0 && int.TryParse(sLine.Substring(i + 1), out int iValue)) mValues[sLine.Substring(0, i)] = iValue;
						}
				}
				return mValues;
			}
		}

		public static int GetInt(string key) { return Values.TryGetValue(key, out int i) ? i : 0; }

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
			Save();
		}

		public static void DeleteAll()
		{
			Values.Clear();
			Save();
		}

		static void Save()
		{
			var lines = new List<string>();
			foreach (var pair in mValues) lines.Add(pair.Key + "=" + pair.Value);
			System.IO.File.WriteAllLines(File, lines);
		}
	}

	public enum TouchPhase { Began, Moved, Ended, Canceled }

	public enum KeyCode { None, Escape }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Input
	{
		internal static bool mTouching;
		internal static Touch mTouch;
		internal static KeyCode mKeyDown;

		public static bool multiTouchEnabled { get; set; }
		public static Vector3 acceleration { get { return Vector3.zero; } }
		public static int touchCount { get { return mTouching ? 1 : 0; } }
		public static Vector3 mousePosition { get { return mTouch.position; } }
		public static Touch GetTouch(int index) { return mTouch; }
		public static bool GetKeyDown(KeyCode key) { return mKeyDown == key; }
	}

	public static class Screen
	{
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; } = World.FrameTime;
	}

	public class AsyncOperation
	{
		public float progress { get; internal set; }
		internal string mScene;
	}

	public static class Application
	{
		public static int targetFrameRate { get; set; }
		public static void Quit() { World.Quit = true; }

		public static AsyncOperation LoadLevelAsync(string name)
		{
			var op = new AsyncOperation { mScene = name };
			World.Loads.Add(op);
			return op;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine("log: " + message); }
		public static void DrawLine(Vector3 start, Vector3 end) { }
	}
}
