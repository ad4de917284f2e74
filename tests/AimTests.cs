using System;
using System.Linq;
using EngineHost;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class AimTests
	{
		static BowAnimationControl Bow { get { return Game.Find<BowAnimationControl>("BOWP(Clone)"); } }

		[Fact]
		public void AHitNearTheMiddleScoresAddsCoinsAndTimeThenTheBowResetsWithNewWind()
		{
			Game game = Game.InPlay(1);
			float fTime = Game.Find<TimeHandler>("BOWP(Clone)").GetGameTime();
			string s = game.Run("touch 640 300");
			Assert.Contains("sound: Pull", s);
			Assert.True(Game.Find<GUITexture>("CrossMark(Clone)").enabled);
			s = game.Run("wait 0.2", "release", "wait 0.3");
			Assert.Contains("sound: Release", s);
			Vector3 vWind = Bow._goShootingArrow.GetComponent<Arrow>()._vWind;
			Assert.Equal(Math.Sign(vWind.x), Math.Sign(Game.Find<Rigidbody>("Arrow(Clone)").velocity.x));
			game.Run("wait 0.6");
			Assert.Equal("+5", Game.Find<TextMesh>("ExtraTime(Clone)").text);
			int iScore = int.Parse(Game.Text("ScoreText"));
			Assert.InRange(iScore, 135, 150);
			Assert.Equal((iScore / 10).ToString(), Game.Text("CoinTxt"));
			Assert.InRange(Game.Find<TimeHandler>("BOWP(Clone)").GetGameTime(), fTime + 3, fTime + 5);
			game.Run("wait 1.6");
			Assert.Equal(BowStage.eBowEmpty, Bow.meBowStage);
			Assert.Null(GameObject.Find("Arrow(Clone)"));
			vWind = Bow._goShootingArrow.GetComponent<Arrow>()._vWind;
			Assert.Equal(Math.Abs(Math.Round(vWind.x / -0.003f)).ToString(), Game.Text("WindTxt"));
		}

		[Fact]
		public void TheBoughtBowMultipliesTheScore()
		{
			Game game = Game.AtLevelSelect();
			PlayerPrefs.SetInt("NoofCoins", 5000);
			game.Run("click Mode1Btn", "click LeftBtn", "click BuyBtn", "click PlayBtn", "wait 0.2", "click Play", "wait 0.5");
			Assert.Equal(0f, Bow._goShootingArrow.GetComponent<Arrow>()._vWind.y);
			game.ShootBoard();
			Assert.InRange(int.Parse(Game.Text("ScoreText")), 337, 375);
		}

		[Fact]
		public void AShotTurnedOffTheBoardLandsOnTheBackdropAndTheBowResets()
		{
			Game game = Game.InPlay(1);
			string s = game.Shoot(() => new Vector3(6, 0, -45), hit => hit.transform.tag == "TargetBackGround", 1.2f);
			Assert.True(Bow.transform.eulerAngles.y > 180);
			Assert.Contains("sound: Release", s);
			Assert.DoesNotContain("sound: Hit", s);
			Assert.Equal(BowStage.eBowShooted, Bow.meBowStage);
			game.Run("wait 1");
			Assert.Equal(BowStage.eBowEmpty, Bow.meBowStage);
			Assert.Equal("0", Game.Text("ScoreText"));
		}

		[Fact]
		public void AReleaseDuringThePullAndATouchInTheTopFifthDoNotShoot()
		{
			Game game = Game.InPlay(1);
			string s = game.Run("touch 640 650", "wait 0.3", "release", "wait 0.2");
			Assert.DoesNotContain("sound: Pull", s);
			Assert.Equal(BowStage.eBowEmpty, Bow.meBowStage);
			s = game.Run("touch 640 300", "release", "wait 0.5");
			Assert.Contains("sound: Pull", s);
			Assert.DoesNotContain("sound: Release", s);
			Assert.Null(GameObject.Find("Arrow(Clone)"));
		}

		[Fact]
		public void TheModeOneBoardSlidesFromTheSecondHitAndHaltsInFlightAndPause()
		{
			Game game = Game.InPlay(1);
			Transform board = GameObject.Find("TargetBoard(Clone)").transform;
			game.ShootBoard();
			game.Run("wait 1");
			Assert.Equal(0f, board.position.x);
			game.ShootBoard();
			float x = board.position.x;
			game.Run("wait 0.5");
			Assert.NotEqual(x, board.position.x);
			game.Run("touch 640 300", "wait 0.2", "release", "wait 0.1");
			x = board.position.x;
			game.Run("wait 0.3");
			Assert.Equal(x, board.position.x);
			game.Run("wait 2.5", "click PauseBtn");
			x = board.position.x;
			game.Run("wait 1");
			Assert.Equal(x, board.position.x);
		}

		[Fact]
		public void ModeTwoPlatesTurnBreakOnAHitAndTheGoldPlateBringsANewSet()
		{
			Game game = Game.InPlay(2);
			var plates = World.Live<CircularPath>();
			Assert.Equal(19, plates.Count);
			Assert.Equal(new[] { 11, 5, 3 }, plates.GroupBy(p => Math.Round(Vector2.Distance(p.transform.position, new Vector2(0, 0)), 1)).Select(g => g.Count()).ToArray());
			Vector3 vBefore = plates[0].transform.position;
			game.Run("wait 0.5");
			Assert.NotEqual(vBefore, plates[0].transform.position);
			Func<CircularPath> gold = () => World.Live<CircularPath>().FirstOrDefault(p => p._bSpecialBoard);
			for (int i = 0; gold() == null; i++)
			{
				Assert.True(i < 13);
				int iPlates = World.Live<CircularPath>().Count;
				ShootPlate(game, p => !p._bSpecialBoard, 0.3f);
				Transform far = World.Live<CircularPath>().OrderBy(p => p.transform.position.y).First().transform;
				Vector3 vPlate = far.position;
				string s = game.Run("wait 0.5");
				Assert.Equal(vPlate, far.position);
				Assert.Contains("sound: PlateBreak", s);
				Assert.NotNull(GameObject.Find("TargetBlast(Clone)"));
				Assert.Equal(iPlates - 1, World.Live<CircularPath>().Count);
				game.Run("wait 0.5");
			}
			Assert.Equal("GoldenTarget", gold().GetComponent<MeshRenderer>().material.mainTexture.name);
			int iScore = int.Parse(Game.Text("ScoreText"));
			float fTime = Game.Find<TimeHandler>("BOWP(Clone)").GetGameTime();
			ShootPlate(game, p => p._bSpecialBoard, 1.5f);
			Assert.True(int.Parse(Game.Text("ScoreText")) > iScore);
			Assert.True(Game.Find<TimeHandler>("BOWP(Clone)").GetGameTime() > fTime);
			Assert.Equal(19, World.Live<CircularPath>().Count);
			// The gold never goes to the plate just hit, however many sets reach their gold count.
			GenarateCircleShape ring = World.Live<GenarateCircleShape>()[0];
			for (int iSet = 0; iSet < 60; iSet++)
			{
				for (int iHits = 0; gold() == null; iHits++)
				{
					Assert.True(iHits < 11);
					GameObject goPlate = ring.transform.GetChild(0).gameObject;
					ring.RemoveBoard(Bow._goShootingArrow, goPlate);
					UnityEngine.Object.Destroy(goPlate);
					game.Run("wait 0");
				}
				ShootPlate(game, p => p._bSpecialBoard, 1.5f);
			}
		}

		static string ShootPlate(Game game, Func<CircularPath, bool> wanted, float fWait)
		{
			Func<CircularPath> plate = () => World.Live<CircularPath>().Where(wanted).OrderBy(p => Vector2.Distance(p.transform.position, new Vector2(0, 5.2f))).First();
			return game.Shoot(() => plate().transform.position, hit => hit.transform.GetComponent<CircularPath>() is CircularPath p && wanted(p) && Vector2.Distance(hit.point, p.transform.position) < 0.3f, fWait);
		}

		[Fact]
		public void TheModeThreeBoardJumpsToANewPlaceASecondAfterEachHit()
		{
			Game game = Game.InPlay(3);
			Transform board = GameObject.Find("TargetBoard(Clone)").transform;
			for (int i = 0; i < 2; i++)
			{
				game.ShootBoard(1f);
				Vector3 v = board.position;
				game.Run("wait 1.2");
				Assert.NotEqual(v, board.position);
				Assert.InRange(board.position.x, -6, 6);
				Assert.InRange(board.position.y, -1, 2);
				Assert.InRange(board.position.z, -36, -28);
				game.Run("wait 1");
			}
		}
	}
}
