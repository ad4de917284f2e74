using System;
using System.IO;
using AndroidStandIn;
using EngineHost;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>Plays the game as the host does: typed commands, and what the host prints.</summary>
	public class Game
	{
		readonly Player mPlayer = new Player();
		readonly StringWriter mOut = new StringWriter();

		/// <summary>A first run: the stored values are emptied before the start.</summary>
		public Game(bool bFirstRun = true)
		{
			if (bFirstRun) PlayerPrefs.DeleteAll();
			Interactor.PurchasesPaid = false;
			Console.SetOut(mOut);
			mPlayer.Start();
		}

		/// <summary>Runs the commands and returns what they printed.</summary>
		public string Run(params string[] commands)
		{
			int iStart = mOut.GetStringBuilder().Length;
			foreach (string s in commands) mPlayer.Run(s);
			Assert.Empty(World.Errors);
			return mOut.ToString().Substring(iStart);
		}

		public static T Find<T>(string sObject) where T : Component
		{
			GameObject go = GameObject.Find(sObject);
			return go == null ? null : go.GetComponent<T>();
		}

		public static string Screen { get { return Player.CurrentScreen().name.Replace("(Clone)", ""); } }

		/// <summary>The object of that name on the current screen.</summary>
		public static GameObject Child(string sName) { return Player.FindChild(Player.CurrentScreen().transform, sName); }

		public static string Text(string sName) { return Child(sName).GetComponent<UnityEngine.UI.Text>().text; }

		/// <summary>
		/// Touches, drags the bow until it aims at the target, and releases once the aim's ray hits
		/// what the test is after; then waits for the shot to land.
		/// </summary>
		public string Shoot(Func<Vector3> target, Func<RaycastHit, bool> ready, float fWait = 2f)
		{
			string s = Run("touch 640 300");
			Vector3? vPrev = null;
			for (int i = 0; i < 600; i++)
			{
				Transform finder = GameObject.Find("TargetFinder").transform;
				// Leads a moving target by the third of a second that the bow's easing lags behind.
				Vector3 vTarget = target(), vLead = vTarget + (vTarget - (vPrev ?? vTarget)) * 20;
				vPrev = vTarget;
				Vector3 vDir = Vector3.Normalize(vLead - finder.position);
				Vector3 vEuler = finder.eulerAngles;
				float fErrX = Wrap(Mathf.Rad2Deg * (float)Math.Asin(vDir.y) - vEuler.x);
				float fErrY = Wrap(Mathf.Rad2Deg * (float)Math.Atan2(-vDir.x, -vDir.z) - vEuler.y);
				if (i > 8 && Physics.Raycast(finder.position, finder.TransformDirection(-Vector3.forward), out RaycastHit hit, 50f) && ready(hit))
					return s + Run("release", "wait " + fWait);
				s += Run($"drag {640 + fErrY * 10} {300 + fErrX * 10}");
			}
			throw new Exception("the aim never got there");
		}

		static float Wrap(float f) { return (f + 540f) % 360f - 180f; }

		/// <summary>A shot at the middle of the single board.</summary>
		public string ShootBoard(float fWait = 2f)
		{
			Transform board = GameObject.Find("TargetBoard(Clone)").transform;
			return Shoot(() => board.position, hit => hit.transform == board && Vector2.Distance(hit.point, board.position) < 0.05f, fWait);
		}

		/// <summary>From the start to the mode screen.</summary>
		public static Game AtLevelSelect()
		{
			var game = new Game();
			game.Run("wait 1.5");
			return game;
		}

		/// <summary>From the start into play in the mode, past the first instructions.</summary>
		public static Game InPlay(int iMode, int iCoins = 0)
		{
			Game game = AtLevelSelect();
			PlayerPrefs.SetInt("NoofCoins", iCoins);
			game.Run("click Mode" + iMode + "Btn", "click PlayBtn", "wait 0.2", "click Play", "wait 1");
			return game;
		}
	}
}
