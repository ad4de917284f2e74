/*
 * Plays single rounds from the start through the Game harness and checks the round clock, the
 * continue popup and its rising coin price, the game-over screen with its stored values, and the
 * three ways to pause. Each test starts with Game.InPlay, which empties the stored values first,
 * so a test sees only the coins it passes in. Bow and Clock look up the bow object again on every
 * access, because after Menu the object is gone.
 */
using System.Text.RegularExpressions;
using EngineHost;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class RoundTests
	{
		static BowAnimationControl Bow { get { return Game.Find<BowAnimationControl>("BOWP(Clone)"); } }
		/// <summary>
		/// Clock is compared with exact values below, such as 60 right after a restart and 19 one
		/// and a half seconds into a continue.
		/// </summary>
		static float Clock { get { return Game.Find<TimeHandler>("BOWP(Clone)").GetGameTime(); } }

		[Fact]
		public void TheClockCountsDownBeepsUnderSixAndOpensTheContinuePopupAtZero()
		{
			Game game = Game.InPlay(1);
			// InPlay ends with a one-second wait, so the clock, which starts at 60, shows 5 and 9,
			// one digit in each text.
			Assert.Equal("5", Game.Text("TimeText1"));
			Assert.Equal("9", Game.Text("TimeText2"));
			// Fifty-three seconds later the first text holds the single remaining digit and the
			// second is empty, with no beep yet; the next 7.5 seconds must give exactly six beeps
			// and end on the popup with the bow paused.
			Assert.DoesNotContain("sound: Beep", game.Run("wait 53"));
			Assert.Equal("7", Game.Text("TimeText1"));
			Assert.Equal("", Game.Text("TimeText2"));
			string s = game.Run("wait 7.5");
			Assert.Equal(6, Regex.Matches(s, "sound: Beep").Count);
			Assert.Equal("DoUWantToContinue", Game.Screen);
			Assert.True(Bow.Pause);
		}

		[Fact]
		public void ARoundThatEndsInFlightOpensTheContinuePopupOnceTheArrowIsDone()
		{
			Game game = Game.InPlay(1);
			while (Clock > 2) game.Run("wait 0.01");
			game.Shoot(() => new Vector3(6, 0, -45), hit => hit.transform.tag == "TargetBackGround", 0.1f);
			// Until the clock reaches zero the bow must stay in its shot stage; the HUD then stays
			// up and the popup opens only 2.2 seconds later.
			while (Clock > 0)
			{
				Assert.Equal(BowStage.eBowShooted, Bow.meBowStage);
				game.Run("wait 0.1");
			}
			Assert.Equal("GameplayHUD", Game.Screen);
			game.Run("wait 2.2");
			Assert.Equal("DoUWantToContinue", Game.Screen);
		}

		[Fact]
		public void ContinuingCostsMoreEachTimeAndWithoutCoinsGoesToTheShop()
		{
			// With 2500 coins the first continue costs 1000 and leaves 1500, and 1.5 seconds later
			// the clock reads 19, so it added 20 seconds. The second costs 2000, more than 1500,
			// so Yes opens the coin shop and takes nothing.
			Game game = Game.InPlay(1, 2500);
			game.Run("wait 60");
			Assert.Equal("Do you want to continue with \n extra 20 Seconds for 1000 Coins?", Game.Text("TitleText"));
			game.Run("click Yes");
			Assert.Equal("GameplayHUD", Game.Screen);
			Assert.Equal(1500, PlayerPrefs.GetInt("NoofCoins"));
			Assert.False(Bow.Pause);
			game.Run("wait 1.5");
			Assert.Equal(19, Clock);
			game.Run("wait 19.5");
			Assert.Equal("DoUWantToContinue", Game.Screen);
			Assert.Contains("for 2000 Coins?", Game.Text("TitleText"));
			game.Run("click Yes");
			Assert.Equal("CoinPurchase", Game.Screen);
			Assert.Equal(1500, PlayerPrefs.GetInt("NoofCoins"));
			game.Run("click BackBtn");
			Assert.Equal("DoUWantToContinue", Game.Screen);
			game.Run("click No");
			Assert.Equal("GameOver", Game.Screen);
		}

		[Fact]
		public void GameOverShowsAndSubmitsTheScoreKeepsTheBestAndAsksForARatingEveryFourth()
		{
			Game game = Game.InPlay(1);
			game.ShootBoard();
			// The score is read before the round ends; Escape on the popup then leads to the
			// game-over screen.
			string sScore = Game.Text("ScoreText");
			string s = game.Run("wait 70", "key Escape", "wait 0.2");
			Assert.Equal("GameOver", Game.Screen);
			Assert.Equal("Your Score \n" + sScore, Game.Text("ScoreText"));
			Assert.Equal("Best: " + sScore, Game.Text("HighScore"));
			Assert.Contains("native: 5 1 " + sScore, s);
			Assert.Contains("native: 10 ", s);
			// RateCount, stored as 4 on a first run, reads 1 after this game over and 2 after the
			// next.
			Assert.Equal(1, PlayerPrefs.GetInt("RateCount"));
			Assert.Equal(0, PlayerPrefs.GetInt("HighScore2"));

			game.Run("key Escape", "wait 0.2");
			Assert.Equal("GameplayHUD", Game.Screen);
			Assert.Equal(60, Clock);
			// The 31-second wait on the popup lets more than thirty seconds pass, the gap
			// ShopTests checks between native 3 requests.
			s = game.Run("wait 61", "wait 31", "click No", "wait 0.2");
			Assert.Equal("Your Score \n0", Game.Text("ScoreText"));
			Assert.Equal("Best: " + sScore, Game.Text("HighScore"));
			Assert.Contains("native: 3 ", s.Substring(s.LastIndexOf("screen: DoUWantToContinue")));
			Assert.Equal(2, PlayerPrefs.GetInt("RateCount"));

			game.Run("click CoinBtn", "click BackBtn");
			Assert.Equal("GameOver", Game.Screen);
			game.Run("click Restart", "wait 0.2");
			Assert.Equal("0", Game.Text("ScoreText"));
			Assert.Equal(60, Clock);
			game.Run("wait 61", "click No", "click Menu");
			Assert.Equal("LevelSelect", Game.Screen);
			Assert.Null(GameObject.Find("BOWP(Clone)"));
			Assert.Null(GameObject.Find("TargetBoard(Clone)"));
		}

		[Fact]
		public void PauseStopsTheBowTheBoardAndTheClockUntilResumed()
		{
			Game game = Game.InPlay(2, 300);
			// Every step of a way but the last must keep the clock still for five seconds, and the
			// last step resumes. The host's pause and resume leave the popup up, so Resume is
			// still clicked.
			foreach (string[] way in new[] { new[] { "click PauseBtn", "click Resume" }, new[] { "key Escape", "key Escape" }, new[] { "pause", "resume", "click Resume" } })
			{
				for (int i = 0; i < way.Length - 1; i++)
				{
					game.Run(way[i]);
					float fAway = Clock;
					game.Run("wait 5");
					Assert.Equal(fAway, Clock);
				}
				Assert.Equal("PausePopUp", Game.Screen);
				Assert.Equal("300", Game.Text("CoinText"));
				Assert.True(Bow.Pause);
				float fClock = Clock;
				Vector3 vPlate = World.Live<CircularPath>()[0].transform.position;
				game.Run("wait 1.5");
				Assert.Equal(fClock, Clock);
				Assert.Equal(vPlate, World.Live<CircularPath>()[0].transform.position);
				game.Run(way[way.Length - 1], "wait 1.5");
				Assert.Equal("GameplayHUD", Game.Screen);
				Assert.False(Bow.Pause);
				Assert.True(Clock < fClock);
			}
			game.Run("wait 10", "click PauseBtn", "click CoinBtn", "click BackBtn");
			Assert.Equal("PausePopUp", Game.Screen);
			game.Run("click Restart", "wait 0.2");
			Assert.Equal("GameplayHUD", Game.Screen);
			Assert.Equal(60, Clock);
			game.Run("click PauseBtn", "click Menu");
			Assert.Equal("LevelSelect", Game.Screen);
			Assert.Null(GameObject.Find("CircularTargetBoard(Clone)"));
		}
	}
}
