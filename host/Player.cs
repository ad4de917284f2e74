/*
 * Drives the game from typed commands. Run turns one line into engine input on World, advances
 * frames, and then prints the current screen's name and every visible Text under it. Start must
 * run once before any Run: it clears World, registers the scene builders and only then loads
 * LoadingScene. Each recognised command advances one frame, except wait. An unknown word prints a
 * message and advances nothing. The background flag, set by pause and cleared by resume, makes
 * wait advance no frames.
 */
using System;
using System.Globalization;
using EngineHost;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	/// <summary>Turns typed commands into the player's input, runs the frames and prints the screen shown.</summary>
	public class Player
	{
		bool mbInBackground;

		public void Start()
		{
			World.Reset();
			Scenes.Register();
			World.LoadScene("LoadingScene");
		}

		public void Run(string sCommand)
		{
			// Words are split on spaces with empty entries dropped, so args[0] exists only for a
			// line with at least one word; Program passes only non-blank lines.
			string[] args = sCommand.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			int iFrames = 1;
			switch (args[0])
			{
				// Seconds become frames at 60 per second: "wait 0.5" gives 30 frames, and "wait
				// 0.001" rounds to 0 and is raised to 1.
				case "wait": iFrames = mbInBackground ? 0 : Math.Max(1, (int)Math.Round(Number(args[1]) * 60)); break;
				case "click": Click(args[1]); break;
				case "touch": World.TouchDown(Number(args[1]), Number(args[2])); break;
				case "drag": World.TouchMove(Number(args[1]), Number(args[2])); break;
				case "release": World.TouchUp(); break;
				case "key": World.KeyDown(Enum.Parse<KeyCode>(args[1])); break;
				case "pause": mbInBackground = true; World.SendToAll("OnApplicationPause", true); break;
				case "resume": mbInBackground = false; World.SendToAll("OnApplicationPause", false); break;
				default: Console.WriteLine("unknown command " + args[0]); return;
			}
			// The loop stops early once World.Quit is set, so a quitting game gets no further
			// frames.
			for (int i = 0; i < iFrames && !World.Quit; i++) World.Frame();
			Print();
		}

		/// <summary>
		/// The invariant culture makes "0.5" parse with a dot whatever the machine's locale.
		/// </summary>
		static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

		/// <summary>As the scene's buttons are wired: the click sound, then the screen script's OnBtnClicked.</summary>
		void Click(string sName)
		{
			GameObject goScreen = CurrentScreen();
			GameObject goButton = goScreen == null ? null : FindChild(goScreen.transform, sName);
			// A missing or hidden button prints a message, yet Run still advances its one frame
			// and prints the screen.
			if (goButton == null || !goButton.activeInHierarchy)
			{
				Console.WriteLine("no button " + sName);
				return;
			}
			SoundHandler.Instance.PlayClickSound();
			World.Send(goScreen, "OnBtnClicked", goButton);
		}

		public static GameObject CurrentScreen()
		{
			foreach (GameObject go in World.SceneObjects())
				if (go.transform.parent == null && Array.IndexOf(Scenes.ScreenNames, go.name.Replace("(Clone)", "")) >= 0) return go;
			return null;
		}

		public static GameObject FindChild(Transform parent, string sName)
		{
			foreach (Transform child in parent)
			{
				// Depth-first: a child's whole subtree is searched before its next sibling, and
				// the first name match wins.
				if (child.name == sName) return child.gameObject;
				GameObject go = FindChild(child, sName);
				if (go != null) return go;
			}
			return null;
		}

		void Print()
		{
			GameObject goScreen = CurrentScreen();
			Console.WriteLine("screen: " + (goScreen == null ? World.SceneName : goScreen.name.Replace("(Clone)", "")));
			if (goScreen != null) PrintTexts(goScreen.transform);
		}

		static void PrintTexts(Transform parent)
		{
			foreach (Transform child in parent)
			{
				Text text = child.GetComponent<Text>();
				// An inactive child is skipped together with its subtree, and newlines are escaped
				// so each text prints on one line.
				if (!child.gameObject.activeInHierarchy) continue;
				if (text != null) Console.WriteLine("  " + child.name + ": " + text.text.Replace("\n", "\\n"));
				PrintTexts(child);
			}
		}
	}
}
