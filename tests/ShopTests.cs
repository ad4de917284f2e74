/*
 * Checks the coin shop and the ad and service requests, which the host prints as numbered native
 * lines that the tests match. Whether a purchase pays out depends on Interactor.PurchasesPaid,
 * which each new Game resets to false.
 */
using System.Text.RegularExpressions;
using AndroidStandIn;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class ShopTests
	{
		[Fact]
		public void PurchasesAreUnpaidUnlessTheStoreSaysPaidWhichAddsCoinsAndRemovesAds()
		{
			Game game = Game.AtLevelSelect();
			game.Run("click CoinBtn");
			// Each of the six buy buttons prints native 12 with its own index, yet while unpaid no
			// coins arrive and ads stay on.
			for (int i = 1; i <= 6; i++) Assert.Contains("native: 12 " + i + " ", game.Run("click BuyBtn" + i));
			Assert.Equal("0", Game.Text("CoinText"));
			Assert.Equal(0, PlayerPrefs.GetInt("RemoveAds"));
			Assert.Equal("Remove Ads", Game.Text("RemoveAds"));
			Interactor.PurchasesPaid = true;
			// Once paid, the first pack gives 1000 coins and sets RemoveAds, emptying its label;
			// the sixth adds 15000, making 16000.
			game.Run("click BuyBtn1");
			Assert.Equal("1000", Game.Text("CoinText"));
			Assert.Equal(1, PlayerPrefs.GetInt("RemoveAds"));
			Assert.Equal("", Game.Text("RemoveAds"));
			game.Run("click BuyBtn6");
			Assert.Equal("16000", Game.Text("CoinText"));
			string s = game.Run("click BackBtn", "click Mode1Btn", "click PlayBtn", "wait 0.5", "click Play", "wait 1", "click PauseBtn", "wait 1");
			Assert.Equal("PausePopUp", Game.Screen);
			// With RemoveAds set, the way into play and the pause prints none of native 1, 2 or 3.
			Assert.DoesNotMatch("native: [123] ", s);
		}

		[Fact]
		public void TheBackKeyLeavesTheShopForTheScreenThatOpenedIt()
		{
			Game game = Game.AtLevelSelect();
			game.Run("click CoinBtn", "key Escape");
			Assert.Equal("LevelSelect", Game.Screen);
			game.Run("click Mode1Btn", "click CoinBtn", "key Escape");
			Assert.Equal("MainMenu", Game.Screen);
		}

		[Fact]
		public void AWatchedVideoAdGivesFiveHundredCoins()
		{
			Game game = Game.AtLevelSelect();
			Assert.Contains("native: 4 ", game.Run("click FreeCoinBtn"));
			Assert.Equal("500", Game.Text("CoinTxt"));
			game.Run("click CoinBtn", "wait 0.1", "click FreeCoinBtn");
			Assert.Equal("1000", Game.Text("CoinText"));
			Assert.Equal(1000, PlayerPrefs.GetInt("NoofCoins"));
		}

		[Fact]
		public void FullScreenAdsWaitThirtySecondsAndTheOtherRequestsGoOut()
		{
			Game game = Game.AtLevelSelect();
			string s = game.Run("click Leaderboard", "click MoreGames", "click Mode2Btn", "wait 0.2");
			Assert.Contains("native: 7 ", s);
			Assert.Contains("native: 9 ", s);
			Assert.Contains("native: 15  Menu Screen", s);
			s = game.Run("click PlayBtn", "wait 0.2", "click Play", "wait 0.2");
			Assert.Contains("native: 15  Game Play 2", s);
			Assert.Contains("native: 1 ", s);
			// Two pauses close together give a single native 3; a third pause gives another only
			// after thirty seconds.
			s = game.Run("click PauseBtn", "click Resume", "click PauseBtn", "click Resume", "wait 0.2");
			Assert.Single(Regex.Matches(s, "native: 3 "));
			Assert.Single(Regex.Matches(game.Run("wait 30", "click PauseBtn", "wait 0.2"), "native: 3 "));
		}
	}
}
