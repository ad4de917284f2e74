using System;
using EngineHost;

namespace Host
{
	/// <summary>The start: builds LoadingScene, then plays one typed command a line until the input ends or the game quits.</summary>
	public static class Program
	{
		public static void Main()
		{
			var player = new Player();
			player.Start();
			string sLine;
			while (!World.Quit && (sLine = Console.ReadLine()) != null)
				if (sLine.Trim().Length > 0) player.Run(sLine);
		}
	}
}
