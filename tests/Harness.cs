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

		public static string Text(string sName)
		{
			return Player.FindChild(Player.CurrentScreen().transform, sName).GetComponent<UnityEngine.UI.Text>().text;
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
