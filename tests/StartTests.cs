using EngineHost;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class StartTests
	{
		[Fact]
		public void LoadingStoresFirstRunDefaultsPlaysMusicAndOpensTheModeScreen()
		{
			var game = new Game();
			string s = game.Run("wait 0.5");
			Assert.Contains("sound: LoadingMusic", s);
			Assert.Equal("LoadingScene", World.SceneName);
			Assert.Equal(4, PlayerPrefs.GetInt("RateCount"));
			s = game.Run("wait 1");
			Assert.Contains("screen: LevelSelect\n  CoinTxt: 0", s.Replace("\r", ""));
		}
	}
}
