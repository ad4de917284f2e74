/*
 * Builds in code the object trees of the two scenes, LoadingScene and GameScene, and registers
 * each builder under its scene name so World.LoadScene can run it. Register must run before a
 * scene is loaded. LoadingScene makes only a camera, a loading bar and the ad interactor.
 * GameScene makes sound, cameras, light, backdrop, a GameManager holding the gameplay prefabs, and
 * a UIHandler holding the eight screen prefabs. The arrowMaterial field is set at the start of
 * GameScene and read later by Arrow and MainMenu, so that order of calls matters.
 */
using EngineHost;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

namespace Host
{
	/// <summary>Builds the game's two scenes and their prefabs in code, in place of the engine's scene files. Art is blank.</summary>
	public static class Scenes
	{
		/// <summary>
		/// Root screen names that Player.CurrentScreen matches; each must equal the name a builder
		/// below passes to Screen, such as "DoUWantToContinue" for Continue.
		/// </summary>
		public static readonly string[] ScreenNames = { "LevelSelect", "MainMenu", "GameplayHUD", "PausePopUp", "GameOver", "CoinPurchase", "Instruction", "DoUWantToContinue" };

		public static void Register()
		{
			World.Scenes["LoadingScene"] = LoadingScene;
			World.Scenes["GameScene"] = GameScene;
		}

		/// <summary>
		/// The parent is set before localPosition, so x, y and z are relative to the parent when
		/// one is given.
		/// </summary>
		static GameObject Make(string sName, GameObject goParent = null, float x = 0, float y = 0, float z = 0)
		{
			var go = new GameObject(sName);
			if (goParent != null) go.transform.parent = goParent.transform;
			go.transform.localPosition = new Vector3(x, y, z);
			return go;
		}

		static GameObject Prefab(GameObject go)
		{
			// Returns the same object so a prefab can be marked inside an assignment.
			World.MakePrefab(go);
			return go;
		}

		/// <summary>
		/// A child carrying a Text component; these are the lines Player prints under the screen
		/// name.
		/// </summary>
		static GameObject Label(GameObject goScreen, string sName, string sText = "")
		{
			GameObject go = Make(sName, goScreen);
			go.AddComponent<Text>().text = sText;
			return go;
		}

		/// <summary>
		/// Plain named children with no components. Player.Click finds them by name and sends
		/// OnBtnClicked to the screen, so only the name matters.
		/// </summary>
		static void Buttons(GameObject goScreen, params string[] names)
		{
			foreach (string sName in names) Make(sName, goScreen);
		}

		static Collider Box(GameObject go, float x, float y, float z)
		{
			// Stub physics treats this size as a box centred on the object and not rotated.
			Collider col = go.AddComponent<Collider>();
			col.size = new Vector3(x, y, z);
			return col;
		}

		static void LoadingScene()
		{
			GameObject goCam = Make("Main Camera");
			// The MainCamera tag is what Camera.main looks for.
			goCam.tag = "MainCamera";
			goCam.AddComponent<Camera>();
			goCam.AddComponent<AudioSource>().clip = new AudioClip("LoadingMusic");
			LoadingScreen loading = goCam.AddComponent<LoadingScreen>();
			GameObject goBar = Make("LoadingBar");
			goBar.AddComponent<ProgressBar>()._goProgressBar = goBar;
			goBar.AddComponent<MeshRenderer>().sharedMaterial = new Material("LoadingBar");
			loading._goLoadingProgress = goBar;
			// The Android stub sends its callbacks to the object named "UnityInteractor", so this
			// name must not change.
			Make("UnityInteractor").AddComponent<UnityInteractor>()._fTimeGapForEachAd = 30;
		}

		static void GameScene()
		{
			// Set before Arrow and MainMenu run, which both store this one Material instance.
			arrowMaterial = new Material("Arrow");
			GameObject goSound = Make("SoundHandler");
			goSound.AddComponent<AudioSource>().volume = 0;
			SoundHandler sound = goSound.AddComponent<SoundHandler>();
			sound._AudBGM1 = new AudioClip("BGM1");
			sound._AudBGM2 = new AudioClip("BGM2");
			sound._AudClick = new AudioClip("Click");
			sound._AudPopUp = new AudioClip("PopUp");
			sound._AudPull = new AudioClip("Pull");
			sound._AudHit = new AudioClip("Hit");
			sound._AudRelease = new AudioClip("Release");
			sound._AudPlateBreak = new AudioClip("PlateBreak");
			sound._AudBeep = new AudioClip("Beep");

			// The camera stands at (0, 0.5, 3). The 180° turn about Y maps forward (0,0,1) to
			// (0,0,-1), so it faces the boards at z -30 and the backdrop at z -45.
			GameObject goCam = Make("Main Camera", null, 0, 0.5f, 3);
			goCam.transform.eulerAngles = new Vector3(0, 180, 0);
			goCam.tag = "MainCamera";
			goCam.AddComponent<Camera>();
			// As a child of the main camera, BgCam follows it.
			GameObject goBgCam = Make("BgCam", goCam);
			goBgCam.AddComponent<BgRotCam>()._goPivot = Make("Pivot");
			goBgCam.AddComponent<MotionBlur>();
			// This orthographic camera is handed to the bow prefab as its HUD camera.
			Camera hudCam = Make("HUDCamera").AddComponent<Camera>();
			hudCam.orthographic = true;
			GameObject goLight = Make("Directional Light");
			goLight.AddComponent<Light>();
			GameObject goEnvCam = Make("EnvCam");
			goEnvCam.AddComponent<Skybox>();
			GameObject goNight = Make("Night"), goAfternoon = Make("Afternoon");
			GameObject goBackdrop = Make("Backdrop", null, 0, 0, -45);
			// A 200 by 100 collider behind the boards; its tag lets scripts tell it from the
			// boards tagged "Target".
			goBackdrop.tag = "TargetBackGround";
			Box(goBackdrop, 200, 100, 1);

			GameManager manager = Make("GameManager").AddComponent<GameManager>();
			manager._goGameplayHandler = GameplayHandler(hudCam);
			manager._goDirLight = goLight;
			manager._goSplash = Splash();
			// Both arrays list night first and afternoon second.
			manager._goEnvironment = new[] { goNight, goAfternoon };
			manager._matSkyBox = new[] { new Material("NightSky"), new Material("AfternoonSky") };
			// The Camera goes onto EnvCam here, after its Skybox was added.
			manager._camEnvCam = goEnvCam.AddComponent<Camera>();

			UIHandler ui = Make("UIHandler").AddComponent<UIHandler>();
			// The list order matches ScreenNames.
			ui._lsUIList.AddRange(new[] { LevelSelect(), MainMenu(), GameplayHUD(), PausePopUp(), GameOver(), CoinPurchase(), Instruction(), Continue() });
		}

		/// <summary>The Arrow prefab's material, which the bow shop tints.</summary>
		static Material arrowMaterial;

		static GameObject Splash()
		{
			GameObject go = Make("Splash");
			go.AddComponent<SpriteRenderer>();
			go.AddComponent<Splash>();
			return Prefab(go);
		}

		// ---------------- gameplay prefabs ----------------

		static GameObject GameplayHandler(Camera hudCam)
		{
			// The bow and both board prefabs are built first, then held by reference in the
			// handler prefab.
			GameObject go = Make("GameplayHandler");
			GameplayHandler handler = go.AddComponent<GameplayHandler>();
			handler._goBowControl = Bow(hudCam);
			handler._goTargetBoard = TargetBoard();
			handler._goCircularTargetBoard = CircularTargetBoard();
			return Prefab(go);
		}

		static GameObject Bow(Camera hudCam)
		{
			GameObject go = Make("BOWP");
			BowAnimationControl control = go.AddComponent<BowAnimationControl>();
			go.AddComponent<TimeHandler>();
			Animation anim = go.AddComponent<Animation>();
			// Each clip is one second long and is added under its own name, so playing "Pull" or
			// "Shoot" finds it.
			control._aniPull = new AnimationClip("Pull", 1f);
			control._aniShoot = new AnimationClip("Shoot", 1f);
			anim.AddClip(control._aniPull, control._aniPull.name);
			anim.AddClip(control._aniShoot, control._aniShoot.name);

			GameObject goCross = Make("CrossMark");
			goCross.AddComponent<GUITexture>();
			goCross.AddComponent<Cross>();
			// CrossMark and the two joystick parts are separate root prefabs, not children of the
			// bow.
			control._goCrossMark = Prefab(goCross);
			GameObject goStick = Make("JoyStick"), goStickBtn = Make("JoyStickBtn");
			goStick.AddComponent<SpriteRenderer>();
			goStickBtn.AddComponent<SpriteRenderer>();
			control._goJoyStick = Prefab(goStick);
			control._goJoyStickBtn = Prefab(goStickBtn);
			// DummyArrow and TargetFinder are children placed 0.5 and 1 unit along -Z from the
			// bow, the way the camera faces.
			control._goDummyArrow = Make("DummyArrow", go, 0, 0, -0.5f);
			control._goDummyArrow.AddComponent<MeshRenderer>();
			control._goTagetFinder = Make("TargetFinder", go, 0, 0, -1);
			control._goShootingArrow = Arrow();
			// The same speed, 40, is given to the Arrow script.
			control._fSpeed = 40;
			control.HUDCam = hudCam;
			return Prefab(go);
		}

		static GameObject Arrow()
		{
			GameObject go = Make("Arrow");
			go.AddComponent<Arrow>()._fSpeed = 40;
			ArrowCollision collision = go.AddComponent<ArrowCollision>();
			// With a Rigidbody and an enabled collider, stub physics sends OnTriggerEnter for each
			// collider that a physics step's path enters.
			go.AddComponent<Rigidbody>();
			// The box is 1 unit long on Z and 0.1 on X and Y.
			Box(go, 0.1f, 0.1f, 1);
			// This is the shared arrowMaterial, so tinting it reaches every arrow made from this
			// prefab.
			go.AddComponent<MeshRenderer>().sharedMaterial = arrowMaterial;
			collision._goTrail1 = Make("Trail1", go);
			collision._goTrail2 = Make("Trail2", go);
			collision._matBlast = new Material("Blast");
			collision._texRedBlast = new Texture("RedBlast");
			collision._texGoldBlast = new Texture("GoldBlast");
			collision._fScoreMultiplier = new[] { 1f, 1.25f, 1.5f, 1.75f, 2f, 2.5f };

			GameObject goBlast = Make("TargetBlast");
			goBlast.AddComponent<TargetBlast>();
			// The blast renderer uses the same Material object as _matBlast, not a copy.
			goBlast.AddComponent<MeshRenderer>().sharedMaterial = collision._matBlast;
			goBlast.AddComponent<Rigidbody>();
			collision._goTargetBlast = Prefab(goBlast);
			GameObject goExtra = Make("ExtraTime");
			goExtra.AddComponent<ExtraTime>();
			goExtra.AddComponent<TextMesh>();
			goExtra.AddComponent<MeshRenderer>();
			collision._goExtraTime = Prefab(goExtra);
			return Prefab(go);
		}

		static GameObject TargetBoard()
		{
			// Placed at z -30 and tagged "Target", with a 3 by 3 by 0.3 box.
			GameObject go = Make("TargetBoard", null, 0, 0, -30);
			go.tag = "Target";
			TargetBoard board = go.AddComponent<TargetBoard>();
			board._goDummyChild = Make("Dummy", go);
			board._fSpeed = 1;
			Box(go, 3, 3, 0.3f);
			return Prefab(go);
		}

		static GameObject CircularTargetBoard()
		{
			// The collider and "Target" tag sit on this 1.2-unit piece, which becomes a prefab for
			// GenarateCircleShape; the board object itself has no collider.
			GameObject goTarget = Make("CircularTarget");
			goTarget.tag = "Target";
			goTarget.AddComponent<CircularPath>();
			goTarget.AddComponent<MeshRenderer>();
			Box(goTarget, 1.2f, 1.2f, 0.3f);
			GameObject go = Make("CircularTargetBoard", null, 0, 0, -30);
			GenarateCircleShape shape = go.AddComponent<GenarateCircleShape>();
			shape._goTargetBoard = Prefab(goTarget);
			shape._texGoldenTarget = new Texture("GoldenTarget");
			return Prefab(go);
		}

		// ---------------- screens ----------------

		static GameObject Screen(string sName)
		{
			// Every screen is a root object with a Canvas and a Background child, which is what
			// lets CurrentScreen find it.
			GameObject go = Make(sName);
			go.AddComponent<Canvas>();
			Make("Background", go).AddComponent<AdjustSizeandPos>()._bAdjustSizeAccordingToScreen = true;
			return go;
		}

		static GameObject LevelSelect()
		{
			GameObject go = Screen("LevelSelect");
			LevelSelect screen = go.AddComponent<LevelSelect>();
			screen._goCoinTxt = Label(go, "CoinTxt");
			screen._goSoundOn = Make("SoundOn", go);
			screen._goSoundOff = Make("SoundOff", go);
			screen._goMusicOn = Make("MusicOn", go);
			screen._goMusicOff = Make("MusicOff", go);
			foreach (string sMode in new[] { "Mode1Btn", "Mode2Btn", "Mode3Btn" })
				Make(sMode, go).AddComponent<ButtonBeat>().mvInitialSize = Vector3.one;
			Buttons(go, "BackBtn", "CoinBtn", "Leaderboard", "MoreGames", "TitleBtn", "Instruction");
			Make("FreeCoinBtn", go).AddComponent<ScaleAndStopAnim>();
			return Prefab(go);
		}

		static GameObject MainMenu()
		{
			GameObject go = Screen("MainMenu");
			MainMenu screen = go.AddComponent<MainMenu>();
			screen._goBuyBtn = Make("BuyBtn", go);
			// BuyCoinText is a child of BuyBtn, so hiding BuyBtn hides it as well and Player stops
			// printing it.
			screen._goBuyCoinText = Label(screen._goBuyBtn, "BuyCoinText");
			screen._goLocked = Make("Locked", go);
			screen._goCoinImg = Make("CoinImg", go);
			screen._goBow = Make("Bow", go);
			screen._goBow.AddComponent<MainMenuBowRotation>();
			screen._goCoinText = Label(go, "CoinText");
			screen._goProgress1 = Make("Progress1", go);
			screen._goProgress2 = Make("Progress2", go);
			screen._goSpeciality = Label(go, "Speciality");
			Buttons(go, "PlayBtn", "BackBtn", "LeftBtn", "RightBtn", "CoinBtn");
			screen._matBow = new Material("Bow");
			screen._matArrow = arrowMaterial;
			screen._arrBowColor = new[] { Color.white, new Color(1, 0, 0), new Color(0, 1, 0), new Color(0, 0, 1), new Color(1, 1, 0), new Color(1, 0, 1) };
			screen._iArrCoinVal = new[] { 500, 1000, 2000, 3000, 5000 };
			return Prefab(go);
		}

		static GameObject GameplayHUD()
		{
			GameObject go = Screen("GameplayHUD");
			GameplayHUD screen = go.AddComponent<GameplayHUD>();
			screen._goTimeText1 = Label(go, "TimeText1");
			screen._goTimeText2 = Label(go, "TimeText2");
			screen._goScoreText = Label(go, "ScoreText");
			screen._goCoinTxt = Label(go, "CoinTxt");
			screen._goWindTxt = Label(go, "WindTxt");
			screen._goWindIndicator = Make("WindIndicator", go);
			Buttons(go, "PauseBtn");
			return Prefab(go);
		}

		static GameObject PausePopUp()
		{
			GameObject go = Screen("PausePopUp");
			go.AddComponent<PausePopUp>()._goCoinText = Label(go, "CoinText");
			Buttons(go, "Resume", "Restart", "Menu", "CoinBtn");
			return Prefab(go);
		}

		static GameObject GameOver()
		{
			GameObject go = Screen("GameOver");
			GameOver screen = go.AddComponent<GameOver>();
			screen._goScoreText = Label(go, "ScoreText");
			screen._goCoinText = Label(go, "CoinText");
			screen._goHighScore = Label(go, "HighScore");
			Buttons(go, "Restart", "Menu", "CoinBtn");
			return Prefab(go);
		}

		static GameObject CoinPurchase()
		{
			GameObject go = Screen("CoinPurchase");
			CoinPurchase screen = go.AddComponent<CoinPurchase>();
			screen._goCoinText = Label(go, "CoinText");
			// This is the only label built with text already in place; the others start empty.
			screen._goRemoveAds = Label(go, "RemoveAds", "Remove Ads");
			Buttons(go, "BuyBtn1", "BuyBtn2", "BuyBtn3", "BuyBtn4", "BuyBtn5", "BuyBtn6", "BackBtn", "FreeCoinBtn");
			return Prefab(go);
		}

		static GameObject Instruction()
		{
			GameObject go = Screen("Instruction");
			Instruction screen = go.AddComponent<Instruction>();
			// These buttons are named "Back" and "Play", not "...Btn", so a click command must use
			// these names.
			screen._goBackBtn = Make("Back", go);
			screen._goPlayBtn = Make("Play", go);
			screen._goDontShowTick = Make("DontShowTick", go);
			Buttons(go, "DontShow");
			return Prefab(go);
		}

		static GameObject Continue()
		{
			// The builder is called Continue, but the screen is named "DoUWantToContinue" to match
			// ScreenNames.
			GameObject go = Screen("DoUWantToContinue");
			ContinueExtraTime screen = go.AddComponent<ContinueExtraTime>();
			screen._goCoinText = Label(go, "CoinText");
			screen._goTitleText = Label(go, "TitleText");
			Buttons(go, "Yes", "No", "CoinBtn");
			return Prefab(go);
		}
	}
}
