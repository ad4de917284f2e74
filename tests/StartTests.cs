/*
 * Covers start-up and the menus: the defaults a first run stores, a later run that keeps them, the
 * mode, sound, music and environment buttons, the instruction and shop screens, the back key, the
 * bow shop, loading play and the effects. Tests read state through screen names, UI texts,
 * PlayerPrefs and the host's printed sound and native lines.
 */
using EngineHost;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class StartTests
	{
		/// <summary>
		/// activeInHierarchy is false whenever a parent is inactive, and Child searches only the
		/// current screen.
		/// </summary>
		static bool Active(string sName) { return Game.Child(sName).activeInHierarchy; }

		[Fact]
		public void AFirstRunStoresTheDefaultsPlaysMusicAndOpensTheModeScreen()
		{
			var game = new Game();
			string s = game.Run("wait 0.5");
			Assert.Contains("sound: LoadingMusic", s);
			Assert.Equal("LoadingScene", World.SceneName);
			// Keys and values pair by index, eleven each.
			string[] keys = { "FirstTime", "RemoveAds", "BowNo", "BowNoAvailable0", "ControlNo", "NoofCoins", "Sound", "Music", "RateCount", "DontShowInstruction", "DailyBonus" };
			int[] values = { 1, 0, 0, 1, 0, 0, 1, 1, 4, 1, 1 };
			for (int i = 0; i < keys.Length; i++) Assert.Equal(values[i], PlayerPrefs.GetInt(keys[i]));
			s = game.Run("wait 1");
			// Carriage returns are stripped so the expected newline matches on any platform.
			Assert.Contains("screen: LevelSelect\n  CoinTxt: 0", s.Replace("\r", ""));
		}

		[Fact]
		public void ALaterRunKeepsTheStoredValuesAndStaysSilentWithMusicOff()
		{
			// The first run stores the defaults and Game(false) keeps them, so the 700 coins and
			// music off set in between survive and no loading music plays.
			new Game().Run("wait 0.1");
			PlayerPrefs.SetInt("NoofCoins", 700);
			PlayerPrefs.SetInt("Music", 0);
			string s = new Game(false).Run("wait 1.5");
			Assert.DoesNotContain("sound: LoadingMusic", s);
			Assert.Equal(700, PlayerPrefs.GetInt("NoofCoins"));
			Assert.Equal(0, PlayerPrefs.GetInt("Music"));
			Assert.Equal("700", Game.Text("CoinTxt"));
		}

		[Fact]
		public void TheModeButtonsOpenTheBowShopAndStoreTheMode()
		{
			Game game = Game.AtLevelSelect();
			for (int iMode = 1; iMode <= 3; iMode++)
			{
				game.Run("click Mode" + iMode + "Btn");
				Assert.Equal("MainMenu", Game.Screen);
				Assert.Equal(iMode, PlayerPrefs.GetInt("ModeNo"));
				game.Run("click BackBtn");
				Assert.Equal("LevelSelect", Game.Screen);
			}
		}

		[Fact]
		public void TheSoundAndMusicTogglesStoreTheSettingAndSwap()
		{
			Game game = Game.AtLevelSelect();
			// Each setting starts on, showing its Off button; clicking swaps the pair and stores
			// 0, and turning music off prints a stop and halts SoundHandler.
			Assert.True(Active("SoundOff") && !Active("SoundOn") && Active("MusicOff") && !Active("MusicOn"));
			game.Run("click SoundOff");
			Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
			Assert.True(Active("SoundOn") && !Active("SoundOff"));
			Assert.Contains("sound: stop", game.Run("click MusicOff"));
			Assert.Equal(0, PlayerPrefs.GetInt("Music"));
			Assert.True(Active("MusicOn") && !Active("MusicOff"));
			Assert.False(Game.Find<AudioSource>("SoundHandler").isPlaying);
			Assert.Contains("sound: BGM", game.Run("click MusicOn", "click SoundOn"));
			Assert.Equal(1, PlayerPrefs.GetInt("Music"));
			Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
			Assert.True(Active("MusicOff") && Active("SoundOff"));
		}

		[Fact]
		public void TheTitleButtonSwitchesTheEnvironment()
		{
			Game game = Game.AtLevelSelect();
			for (int i = 0; i < 2; i++)
			{
				// Whichever environment is present before the click is swapped, so two rounds
				// cover both ways; from Night, for example, a click leaves Afternoon, light 0.85,
				// AfternoonSky and BGM2.
				bool bNight = GameObject.Find("Night") != null;
				string s = game.Run("click TitleBtn");
				Assert.Equal(bNight, GameObject.Find("Afternoon") != null);
				Assert.Equal(bNight, GameObject.Find("Night") == null);
				Assert.Equal(bNight ? 0.85f : 1f, Game.Find<Light>("Directional Light").intensity);
				Assert.Equal(bNight ? "AfternoonSky" : "NightSky", Game.Find<Skybox>("EnvCam").material.name);
				Assert.Equal(bNight ? "BGM2" : "BGM1", Game.Find<AudioSource>("SoundHandler").clip.name);
				Assert.Contains(bNight ? "sound: BGM2" : "sound: BGM1", s);
			}
		}

		[Fact]
		public void InstructionAndTheCoinShopOpenFromTheModeScreenAndComeBack()
		{
			Game game = Game.AtLevelSelect();
			game.Run("click Instruction");
			Assert.Equal("Instruction", Game.Screen);
			Assert.True(Active("Back") && !Active("Play"));
			game.Run("click Back");
			Assert.Equal("LevelSelect", Game.Screen);
			game.Run("click CoinBtn");
			Assert.Equal("CoinPurchase", Game.Screen);
			game.Run("click BackBtn");
			Assert.Equal("LevelSelect", Game.Screen);
		}

		[Fact]
		public void TheBackKeyAsksToQuitOnceAndThenQuits()
		{
			Game game = Game.AtLevelSelect();
			// The first Escape prints native 14 and stays open; only the second quits.
			Assert.Contains("native: 14 ", game.Run("key Escape"));
			Assert.False(World.Quit);
			game.Run("key Escape");
			Assert.True(World.Quit);
		}

		[Fact]
		public void TheBowShopWrapsAroundShowsPricesAndBuysWithEnoughCoins()
		{
			Game game = Game.AtLevelSelect();
			PlayerPrefs.SetInt("NoofCoins", 6000);
			// LeftBtn from the starting bow goes to bow 5, priced 5000; RightBtn returns to the
			// owned bow, which shows no buy button.
			game.Run("click Mode1Btn", "click LeftBtn");
			Assert.Equal("5000", Game.Text("BuyCoinText"));
			Assert.Equal("Score x2.5", Game.Text("Speciality"));
			Assert.True(Active("BuyBtn"));
			game.Run("click RightBtn");
			Assert.Equal("Score x1", Game.Text("Speciality"));
			Assert.False(Active("BuyBtn"));
			game.Run("click LeftBtn", "click BuyBtn");
			// Buying spends 6000 - 5000 = 1000, marks bow 5 owned and selects it.
			Assert.Equal(1000, PlayerPrefs.GetInt("NoofCoins"));
			Assert.Equal("1000", Game.Text("CoinText"));
			Assert.Equal(1, PlayerPrefs.GetInt("BowNoAvailable5"));
			Assert.Equal(5, PlayerPrefs.GetInt("BowNo"));
			Assert.False(Active("BuyBtn"));
			// With 1000 coins left, buying the next bow opens the coin shop instead and the
			// selected bow stays 5; that shop's back returns to MainMenu.
			game.Run("click LeftBtn", "click BuyBtn");
			Assert.Equal("CoinPurchase", Game.Screen);
			Assert.Equal(5, PlayerPrefs.GetInt("BowNo"));
			game.Run("click BackBtn");
			Assert.Equal("MainMenu", Game.Screen);
			game.Run("click BackBtn");
			Assert.Equal("LevelSelect", Game.Screen);
		}

		[Fact]
		public void PlayLoadsTheModesBowAndBoard()
		{
			Game game = Game.AtLevelSelect();
			// Mode 2 loads the circular board instead of the single board.
			game.Run("click Mode2Btn", "click PlayBtn", "wait 0.5");
			Assert.NotNull(GameObject.Find("BOWP(Clone)"));
			Assert.NotNull(GameObject.Find("CircularTargetBoard(Clone)"));
			Assert.Null(GameObject.Find("TargetBoard(Clone)"));
			game.Run("click Play", "wait 0.5");
			Assert.Equal("GameplayHUD", Game.Screen);
		}

		[Fact]
		public void TheFirstPlayShowsTheInstructionsWithTheBowPaused()
		{
			Game game = Game.AtLevelSelect();
			game.Run("click Mode1Btn", "click PlayBtn", "wait 0.5");
			Assert.Equal("Instruction", Game.Screen);
			Assert.True(Active("Play") && !Active("Back"));
			// The host prints no button Back, as Back is not shown on this first-play instruction.
			Assert.Contains("no button Back", game.Run("click Back"));
			Assert.True(Game.Find<BowAnimationControl>("BOWP(Clone)").Pause);
			Assert.False(Active("DontShowTick"));
			// Each DontShow click flips the stored value and its tick: 1 to 0 shows the tick, 0 to
			// 1 hides it. The third click leaves 0, so neither the next play nor a later run with
			// kept values shows the instructions.
			game.Run("click DontShow");
			Assert.Equal(0, PlayerPrefs.GetInt("DontShowInstruction"));
			Assert.True(Active("DontShowTick"));
			game.Run("click DontShow");
			Assert.Equal(1, PlayerPrefs.GetInt("DontShowInstruction"));
			Assert.False(Active("DontShowTick"));
			game.Run("click DontShow", "click Play");
			Assert.Equal("GameplayHUD", Game.Screen);
			Assert.False(Game.Find<BowAnimationControl>("BOWP(Clone)").Pause);
			game.Run("click PauseBtn", "click Menu", "click Mode1Btn", "click PlayBtn", "wait 0.5");
			Assert.Equal("GameplayHUD", Game.Screen);
			new Game(false).Run("wait 1.5", "click Mode1Btn", "click PlayBtn", "wait 0.5");
			Assert.Equal("GameplayHUD", Game.Screen);
		}

		[Fact]
		public void ClicksSoundOnlyWithSoundOnAndTheMusicFadesIn()
		{
			Game game = new Game();
			game.Run("wait 1.2");
			// At 1.2 seconds the music is still fading in; by 3.2 seconds it is at full volume.
			Assert.InRange(Game.Find<AudioSource>("SoundHandler").volume, 0.01f, 0.2f);
			game.Run("wait 2");
			Assert.Equal(1f, Game.Find<AudioSource>("SoundHandler").volume);
			// Clicking SoundOff still sounds, since sound was on at the click; after it, clicks
			// are silent.
			Assert.Contains("sound: Click", game.Run("click SoundOff"));
			Assert.DoesNotContain("sound: Click", game.Run("click Mode1Btn"));
		}

		[Fact]
		public void TheEffectsRun()
		{
			var game = new Game();
			game.Run("wait 1.05");
			Transform bar = GameObject.Find("LoadingBar").transform;
			// Partway through loading the bar's width is between 0.2 and 0.8 and its texture is
			// scaled to match.
			Assert.InRange(bar.localScale.x, 0.2f, 0.8f);
			Assert.Equal(bar.localScale.x, bar.GetComponent<MeshRenderer>().material.mainTextureScale.x);
			game.Run("wait 0.5");
			Assert.Equal(1.3333f, Game.Child("Background").transform.localScale.y, 3);
			Transform mode = GameObject.Find("Mode1Btn").transform, coin = GameObject.Find("FreeCoinBtn").transform;
			Transform bgCam = GameObject.Find("BgCam").transform;
			Vector3 vMode = mode.localScale, vCoin = coin.localScale, vBgCam = bgCam.position;
			game.Run("wait 0.3");
			// The mode button pulses between 1 and 1.1, the free coin button shrinks, and BgCam
			// moves while keeping its distance from the origin.
			Assert.NotEqual(vMode, mode.localScale);
			Assert.InRange(mode.localScale.x, 1f, 1.1f);
			Assert.True(coin.localScale.x < vCoin.x);
			Assert.NotEqual(vBgCam, bgCam.position);
			Assert.Equal(vBgCam.magnitude, bgCam.position.magnitude, 3);
			game.Run("click Mode1Btn", "wait 0.1");
			// The splash is partly faded after 0.1 seconds and gone within 0.5, while the bow
			// turns.
			SpriteRenderer splash = Game.Find<SpriteRenderer>("Splash(Clone)");
			Assert.InRange(splash.color.a, 0.01f, 0.99f);
			Transform bow = GameObject.Find("Bow").transform;
			float fTurn = bow.eulerAngles.y;
			game.Run("wait 0.5");
			Assert.Null(GameObject.Find("Splash(Clone)"));
			Assert.NotEqual(fTurn, bow.eulerAngles.y);
			game.Run("click PlayBtn", "wait 0.2");
			Assert.Equal(0.75f, GameObject.Find("CrossMark(Clone)").transform.localScale.x, 3);
		}
	}
}
