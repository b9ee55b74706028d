using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The game's scenes, built in code the way Unity would load them: every object the scripts walk,
/// every serialized field they read, blank art with names. Build order: 0 Menu, 1 SceneLoading,
/// 2 GamePlay.
/// </summary>
public static class Scenes
{
	public const int MapCount = 6;
	public const int LayerFireCreacker = 8;
	/// <summary>Each map's waves as "sort:count:time" entries, waves split by '|'.</summary>
	public static readonly Dictionary<int, string> mapWaves = new Dictionary<int, string>();
	/// <summary>Waves for the map that GamePlay loads next, set by the input script.</summary>
	public static string nextWaves;

	/// <summary>Hands the player the scene list and the builder.</summary>
	public static void Install()
	{
		Player.SceneNames = new[] { "Menu", "SceneLoading", "GamePlay" };
		Player.SceneBuilder = Build;
		LayerMask.layerNames = new string[32];
		string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
		names.CopyTo(LayerMask.layerNames, 0);
		LayerMask.layerNames[LayerFireCreacker] = "FireCreacker";
		mapWaves.Clear();
		for (int i = 1; i <= MapCount; i++) mapWaves[i] = "1:2:1.2 | 1:1:1.2 2:1:1.4";
		nextWaves = null;
	}

	static void Build(string scene)
	{
		if (scene == "Menu") BuildMenu();
		else if (scene == "SceneLoading") Make("LoadScenePlay").AddComponent<LoadScenePlay>();
		else BuildGamePlay();
	}

	static GameObject Make(string name, GameObject parent = null, float x = 0f, float y = 0f, float z = 0f)
	{
		return Inspector.Make(name, parent == null ? null : parent.transform, x, y, z);
	}

	static GameObject Inactive(GameObject go)
	{
		go.SetActive(false);
		return go;
	}

	static SpriteRenderer Art(GameObject go, string sprite, float w = 1f, float h = 1f)
	{
		SpriteRenderer r = go.AddComponent<SpriteRenderer>();
		r.sprite = new Sprite(sprite) { size = new Vector2(w, h) };
		return r;
	}

	static GameObject Button(string name, GameObject parent, float x, float y, float z = 0f, float w = 1f, float h = 1f)
	{
		GameObject go = Make(name, parent, x, y, z);
		go.AddComponent<BoxCollider>().size = new Vector3(w, h, 0f);
		return go;
	}

	static TextMesh Text(GameObject go, string text)
	{
		TextMesh t = go.AddComponent<TextMesh>();
		t.text = text;
		return t;
	}

	static AudioClip Clip(string name, float length = 0.5f) { return new AudioClip(name, length); }

	static Camera MakeCamera(string name, float x, float depth, string tag = "Untagged", float z = -10f)
	{
		GameObject go = Make(name, null, x, 0f, z);
		go.tag = tag;
		Camera c = go.AddComponent<Camera>();
		c.depth = depth;
		return c;
	}

	static void BuildMenu()
	{
		// Far enough back to see the buttons that FixPosButton brings forward to z -20.
		Camera camera = MakeCamera("Main Camera", 0f, 0f, "MainCamera", -30f);
		GameObject board = Make("MapBoard");
		board.AddComponent<Rigidbody2D>();
		// A node for each of GamePlay's maps, and one more, locked, for the MapMax that winning the last map records.
		for (int i = 1; i <= MapCount + 1; i++)
		{
			GameObject node = Button(i.ToString(), board, (i - 1) * 3f, 0f);
			Art(node, "MapLocked");
			Art(Make("Star", node, 0f, -0.6f), "StarNone");
			Inactive(Make("Flag", node, 0f, 0.6f));
		}
		Art(Button("Defense99", board, -1.5f, 2.5f), "Defense99");
		GameObject target = Make("Target", board, 0f, 0f, -0.5f);
		Art(target, "Target");
		target.AddComponent<Animator>();
		GameObject selectMap = Make("SelectMap");
		Animator selectAnimator = selectMap.AddComponent<Animator>();
		selectAnimator.AddClipEvent("isSelectMap", "FinishAnimationSelectMap", 0.5f);
		selectAnimator.AddClipEvent("isClose", "WhenCloseLoadScenePlay", 0.5f);
		Inspector.Set(selectMap.AddComponent<SetAnimationNextScene>(), "posGooglePlus", Make("PosGooglePlus", null, 8f, -4f).transform);

		ControllerSeneBegin controller = Make("ControllerSeneBegin").AddComponent<ControllerSeneBegin>();
		Inspector.Set(controller, "objectTarget", target);
		Inspector.Set(controller, "objectSelectMap", board);
		Inspector.Set(controller, "spriteMapTarget", new Sprite("MapTarget"));
		Inspector.Set(controller, "spriteMapFinished", new Sprite("MapFinished"));
		Inspector.Set(controller, "spriteStar", new[] { new Sprite("Star1"), new Sprite("Star2"), new Sprite("Star3") });
		Inspector.Set(controller, "positionDisplayTarget", Make("PositionDisplayTarget").transform);

		Art(Button("ButtonPlay", null, 0f, -3.5f, 0f, 2f, 1f), "ButtonPlay");
		GameObject popup = Make("PopupQuit", null, 0f, 12f, -1f);
		Button("Yes", popup, -1.5f, 0f);
		Button("Moregame", popup, 1.5f, 0f);
		ButtonSceneBegin buttons = Make("ButtonSceneBegin").AddComponent<ButtonSceneBegin>();
		Inspector.Set(buttons, "pobUp", popup);
		Inspector.Set(buttons, "posAppearPobUp", Make("PopupShown", null, 0f, 0f, -1f).transform);
		Inspector.Set(buttons, "posEnablePobUp", Make("PopupHidden", null, 0f, 12f, -1f).transform);
		Inspector.Set(buttons, "clipButton", Clip("Button"));
		Inspector.Set(buttons, "SelectMap", selectMap);
		Inspector.Set(buttons, "target", target);
		Inspector.Set(buttons, "cameraView", camera);

		SwipeMap1 swipe = Make("SwipeMap").AddComponent<SwipeMap1>();
		swipe.stypeSwipe = StypeSwipe.X;
		Inspector.Set(swipe, "speed", 5f);
		Inspector.Set(swipe, "force", 1f);
		Inspector.Set(swipe, "selectMapObject", board);
		// Released, the row eases back to show its last node at x 0 at the most; dragged, it goes 8 further.
		float lastNode = MapCount * 3f;
		Inspector.Set(swipe, "posAnchorLeft", Make("AnchorLeft", null, -lastNode - 8f, 0f).transform);
		Inspector.Set(swipe, "posAnchorRight", Make("AnchorRight", null, 8f, 0f).transform);
		Inspector.Set(swipe, "posMoveLeft", Make("MoveLeft", null, -lastNode, 0f).transform);
		Inspector.Set(swipe, "posMoveRight", Make("MoveRight", null, 0f, 0f).transform);

		GameObject sound = Make("SoundSceneBegin");
		SoundSceneBegin soundScript = sound.AddComponent<SoundSceneBegin>();
		Inspector.Set(soundScript, "clipMusic", new[] { Clip("MenuMusic1", 60f), Clip("MenuMusic2", 60f) });
		Inspector.Set(soundScript, "sourceSingle", Make("SourceSingle", sound).AddComponent<AudioSource>());
		Inspector.Set(soundScript, "sourceMusic", Make("SourceMusic", sound).AddComponent<AudioSource>());
		GameObject welcome = Make("WellCome");
		Inspector.Set(welcome.AddComponent<SoundWellCome>(), "clipCloseWellCome", Clip("CloseWellCome"));
		Inspector.Set(welcome.GetComponent<SoundWellCome>(), "clipOpenWellCome", Clip("OpenWellCome"));
		welcome.AddComponent<CloseShowIntertitial>();

		GameObject prompt = Inactive(Make("PromptDownload", null, 6f, -2f, -2f));
		PromoButton(Button("ClickIcon", null, 7f, 4f), typeBDLegend2.open, prompt);
		PromoButton(Button("DownloadDefense2", prompt, -1f, 0f), typeBDLegend2.clickYes, prompt);
		PromoButton(Button("OffThisPobup", prompt, 1f, 0f), typeBDLegend2.clickNo, prompt);

		GameObject flash = Make("ScreenFlash", null, 0f, 0f, -5f);
		Art(flash, "Flash").color = new Color(1f, 1f, 1f, 0f);
		GameObject bar = Make("ButtonsBar");
		GameObject shot = Button("TakeScreenShot", null, -7f, 4f);
		GameObject board2 = Button("Leaderboard", null, -5.5f, 4f);
		foreach (GameObject b in new[] { shot, board2 })
		{
			ButtonScreenShotLeaderBoard s = b.AddComponent<ButtonScreenShotLeaderBoard>();
			Inspector.Set(s, "type", b == shot ? ButtonScreenShotLeaderBoard.typeB.screenShot : ButtonScreenShotLeaderBoard.typeB.leaderBoard);
			Inspector.Set(s, "clipTakeScreenShot", Clip("ScreenShot"));
			Inspector.Set(s, "obj_WhenClickScreenShot", flash);
		}
		Inspector.Set(bar.AddComponent<FixPosButton>(), "button", new[] { shot.transform, board2.transform });
		GameObject title = Make("Title", null, 0f, 3f);
		Art(title, "Title", 4f, 1f);
		title.AddComponent<XScaleModifayer>().XMaxSize = 30f;

		GameObject ads = Make("Ads");
		ads.AddComponent<AdMobClass>();
		ads.AddComponent<AdUnity>();
	}

	static void PromoButton(GameObject go, typeBDLegend2 type, GameObject prompt)
	{
		ButtonDefenseLegend2 b = go.AddComponent<ButtonDefenseLegend2>();
		Inspector.Set(b, "type", type);
		Inspector.Set(b, "obj_YesNoDownLoad", prompt);
	}

	static void BuildGamePlay()
	{
		if (nextWaves != null)
		{
			int map = Mathf.Min(System.Math.Max(PlayerPrefs.GetInt("Map", 1), 1), MapCount);
			mapWaves[map] = nextWaves;
			nextWaves = null;
		}
		Camera main = MakeCamera("Main Camera", 0f, 0f, "MainCamera");
		Camera buttonCamera = MakeCamera("CameraButton", 1000f, 1f);
		Camera panelCamera = MakeCamera("CameraPanel", 2000f, 2f);
		GameObject ui = Make("UIBar", null, 1000f, 0f);
		GameObject panelRoot = Make("UIPanel", null, 2000f, 0f);

		// Buy buttons 1..8 along the bottom; 3..7 start locked under a cover.
		int[] prices = { 20, 50, 80, 120, 200, 300, 0, 0 };
		GameObject[] buy = new GameObject[8];
		GameObject[] priceLabels = new GameObject[8];
		for (int i = 0; i < 8; i++)
		{
			buy[i] = Make("Button_BuyFireCreacker" + (i + 1), ui, -7f + 2f * i, -4f);
			buy[i].AddComponent<UITexture>();
			if (i < 2 || i == 7) buy[i].AddComponent<BoxCollider>().size = new Vector3(0.68f, 0.86f, 0f);
			else Make("Lock", buy[i]);
			priceLabels[i] = Make("Price" + (i + 1), ui, -7f + 2f * i, -3.2f);
			priceLabels[i].AddComponent<UILabel>().text = prices[i] + "$";
		}
		UIButton[] controls = new UIButton[4];
		string[] controlNames = { "ButtonWave", "ButtonFaster", "ButtonPause", "ButtonSetting" };
		for (int i = 0; i < 4; i++)
		{
			GameObject b = Button(controlNames[i], ui, 2f * i, 4f);
			b.AddComponent<UITexture>();
			controls[i] = b.AddComponent<UIButton>();
		}
		GameObject hud = Make("HUD", ui, -6f, 3f);
		TextMesh labelMoney = Text(Make("LabelMoney", hud, 0f, 0f), "");
		TextMesh labelHealth = Text(Make("LabelHealth", hud, 1.5f, 0f), "");
		TextMesh labelWave = Text(Make("LabelWave", hud, 3f, 0f), "");
		TextMesh labelMap = Text(Make("LabelMap", hud, 4.5f, 0f), "");
		TextMesh labelNextWave = Text(Make("LabelNextWave", hud, 6f, 0f), "");
		GameObject numberBackground = Make("BackgroundNumberEnemy", hud, 7.5f, 0f);
		TextMesh labelNumberEnemy = Text(Make("LabelNumberEnemy", numberBackground), "");
		UILabel percentBomb = Make("PercentBomb", ui, 5f, -2.5f).AddComponent<UILabel>();
		UILabel numberBomb = Make("NumberBomb", ui, 5f, -2f).AddComponent<UILabel>();
		numberBomb.text = "0";
		UILabel percentFly = Make("PercentFly", ui, 7f, -2.5f).AddComponent<UILabel>();
		GameObject alarm = Inactive(Make("Alarm", hud, 0f, -1f));
		GameObject alarmWave = Inactive(Make("AlarmNewWave", hud, 1.5f, -1f));

		// The end panel: frame (sprite, row of four buttons, ribbon), stars, settings buttons.
		GameObject youLose = Inactive(Make("YouLose", panelRoot));
		GameObject frame = Make("Frame", youLose);
		Art(frame, "Panel");
		GameObject row = Make("Buttons", frame, 0f, -1f);
		for (int i = 0; i < 4; i++) PanelButton("EndButton" + (i + 1), row, -4.5f + 3f * i, 0f);
		Make("Ribbon", frame, 0f, 3f);
		GameObject stars = Make("Stars", youLose);
		for (int i = 0; i < 3; i++) Art(Inactive(Make("Star" + (i + 1), stars, -1.5f + 1.5f * i, 2f)), "StarWin");
		GameObject settings = Make("Settings", youLose);
		ButtonEndGame names = new ButtonEndGame();
		TextMesh soundText = PanelButton(names.soundNormal, settings, -4.5f, 1.5f);
		TextMesh musicText = PanelButton(names.soundTrack, settings, -1.5f, 1.5f);
		TextMesh moneyText = PanelButton(names.getMoney, settings, 1.5f, 1.5f);
		TextMesh healthText = PanelButton(names.getHealth, settings, 4.5f, 1.5f);
		// The reward notes point at these two buttons and close with the panel.
		GameObject noteHealth = Inactive(Make("NoteGetHealth", settings, 4.5f, 2.5f));
		GameObject noteMoney = Inactive(Make("NoteGetMoney", settings, 1.5f, 2.5f));
		PanelButton(names.leaderBoard, settings, 0f, -2.5f);
		GameObject screenShot = Inactive(Make("ScreenShotButton", panelRoot));
		PanelButton(names.takeScreenShot, screenShot, 7f, -3f);
		GameObject flash = Make("ScreenFlash", panelRoot, 0f, 0f, -5f);
		Art(flash, "Flash").color = new Color(1f, 1f, 1f, 0f);
		GameObject closing = Inactive(Make("WellComeClose", panelRoot, 0f, 0f, -6f));

		// World objects: defenders' parent, buy places, tutorial spots and hand.
		GameObject defenders = Make("FireCrackers");
		Transform[] buyPlaces = new Transform[8];
		for (int i = 0; i < 8; i++) buyPlaces[i] = Make("BuyPlace" + (i + 1), null, -7f + 2f * i, -5.5f).transform;
		List<Transform> spots = new List<Transform>();
		for (int i = 0; i < 3; i++) spots.Add(Make("TutorialSpot" + (i + 1), null, -3f + 3f * i, 2f).transform);
		GameObject hand = Inactive(Make("Hand", null, 0f, 0f, -1f));
		Make("HandSprite", hand).AddComponent<Animator>();

		GameObject[] units = new GameObject[8];
		string[] unitNames = { "FireNormal", "FireLaze", "FireRocket", "FireBurn", "FireLight", "FireIce", "Bomb", "Fly" };
		for (int i = 0; i < 8; i++)
		{
			units[i] = Make(unitNames[i]);
			Art(units[i], unitNames[i]);
			if (i < 6)
			{
				units[i].layer = LayerFireCreacker;
				units[i].AddComponent<CircleCollider2D>();
			}
			Player.MakePrefab(units[i]);
		}
		units[6].AddComponent<BombCalledFirst>();
		units[7].AddComponent<FlyCallFirst>();

		GameObject[] maps = new GameObject[MapCount];
		for (int i = 0; i < MapCount; i++) maps[i] = BuildMap(i + 1);

		GameObject sm = Make("SoundManager");
		SoundManager sound = sm.AddComponent<SoundManager>();
		foreach (string field in new[] { "sourceLoopLaze", "sourceLoopSlow", "sourceLoopBurnFire", "sourceLoopLight" })
			Inspector.Set(sound, field, Make(field, sm).AddComponent<AudioSource>());
		Inspector.Set(sound, "musicSource", Make("Music", sm).AddComponent<AudioSource>());
		AudioSource[] singles = new AudioSource[4];
		for (int i = 0; i < 4; i++) singles[i] = Make("Single" + (i + 1), sm).AddComponent<AudioSource>();
		Inspector.Set(sound, "arrSourceSinger", singles);
		Inspector.Set(sound, "clipMusic", new[] { Clip("GameMusic1", 90f), Clip("GameMusic2", 90f) });
		Inspector.Set(sound, "textButtonSoundNormal", soundText);
		Inspector.Set(sound, "textButtonSoundTrack", musicText);

		GameObject gc = Make("GameController");
		GameController game = gc.AddComponent<GameController>();
		Inspector.Set(game, "idAchievement", new List<string> { "achievement_map1", "achievement_map2", "achievement_map3" });
		Inspector.Set(game, "setMoney", new[] { 0, 100, 150, 200 });
		Inspector.Set(game, "timeEndGame", 2f);
		game.numberRoadRandom = 2;
		game.widthRoad = 0.3f;
		Inspector.Set(game, "clipWin", Clip("Win"));
		Inspector.Set(game, "clipStarWin", Clip("StarWin"));
		Inspector.Set(game, "clipFalse", Clip("Fail"));
		Inspector.Set(game, "objectMap", maps);
		game.colorButtonFireNotMoney = new Color(0.5f, 0.5f, 0.5f);
		Inspector.Set(game, "youLose", youLose);
		game.textGetMoney = moneyText;
		game.textGetHealt = healthText;
		Inspector.Set(game, "objectAlarm", alarm);
		Inspector.Set(game, "alarmNewWaveEnemy", alarmWave);
		Inspector.Set(game, "objHand", hand);
		for (int i = 0; i < 6; i++) game.buttonFireSprite.Add(new ButtonFireSprite { buttonBuyFire = buy[i], moneyBuyFireText = priceLabels[i], moneyBuy = prices[i] });
		Inspector.Set(game, "obj_BackgroundTextNumberEnemy", numberBackground);
		Inspector.Set(game, "labelMoney", labelMoney);
		Inspector.Set(game, "labelHealth", labelHealth);
		Inspector.Set(game, "labelWave", labelWave);
		Inspector.Set(game, "labelCountTimeNextWave", labelNextWave);
		Inspector.Set(game, "tex_NumberEnemyInWave", labelNumberEnemy);
		Inspector.Set(game, "labelMap", labelMap);
		Inspector.Set(game, "spriteWin", new Sprite("PanelWin"));
		Inspector.Set(game, "spritePause", new Sprite("PanelPause"));
		Inspector.Set(game, "spriteYouLose", new Sprite("PanelFail"));
		Inspector.Set(game, "layerFireCracker", (LayerMask)(1 << LayerFireCreacker));
		Inspector.Set(game, "lis_PosTutorialPut", spots);
		game.clipNewWave = Clip("NewWave");

		ButtonGame bg = gc.AddComponent<ButtonGame>();
		Inspector.Set(bg, "clipButton", Clip("Button"));
		Inspector.Set(bg, "clipButtonBuyFireCracker", Clip("Buy"));
		Inspector.Set(bg, "clipNextWave", Clip("NextWave"));
		Inspector.Set(bg, "clipTakeScreenShot", Clip("ScreenShot"));
		Inspector.Set(bg, "mapUnlockFireCracker7", 6);
		Inspector.Set(bg, "time100FireCreacker7", 20f);
		Inspector.Set(bg, "time100FireCreacker8", 40f);
		bg.fireCreackerPrise = prices;
		Inspector.Set(bg, "obj_TackScreenShot", screenShot);
		Inspector.Set(bg, "obj_WhenClickScreenShot", flash);
		Inspector.Set(bg, "objectBuyFireCreaker", ui);
		Inspector.Set(bg, "objectOpenBuyFireCreaker", new[] { buy[0], buy[1], buy[2], buy[3], buy[4], buy[5], buy[6] });
		Inspector.Set(bg, "fireCreackerObjectStart", units);
		Inspector.Set(bg, "positionBuyFireCreacker", buyPlaces);
		Inspector.Set(bg, "textureButtonBomb", buy[6].GetComponent<UITexture>());
		Inspector.Set(bg, "textureButtonFly", buy[7].GetComponent<UITexture>());
		Inspector.Set(bg, "percentageFireCreacker7", percentBomb);
		Inspector.Set(bg, "percentageFireCreacker8", percentFly);
		Inspector.Set(bg, "textNumberFC7", numberBomb);
		Inspector.Set(bg, "cameraButtonFireCreacker", panelCamera);
		Inspector.Set(bg, "cameraButtonFireCreacker1", buttonCamera);
		Inspector.Set(bg, "objectFireCreackerParent", defenders);
		Inspector.Set(bg, "buttonPause", controls[2]);
		Inspector.Set(bg, "buttonFaster", controls[1]);
		Inspector.Set(bg, "buttonWave", controls[0]);
		Inspector.Set(bg, "buttonSetting", controls[3]);
		Inspector.Set(bg, "wellcomClose", closing);
		bg.textureUIButton = new TextureUIButton
		{
			textureUIButtonDefault = new TexttureUIButtonDefault { buttonNewWaveOn = new Texture("WaveOn"), buttonPauseOn = new Texture("PauseOn"), buttonFaster1x = new Texture("Faster1x"), buttonSettingOn = new Texture("SettingOn") },
			textureUIButtonClicked = new TexttureUIButtonClicked { buttonNewWaveOff = new Texture("WaveOff"), buttonPauseOff = new Texture("PauseOff"), buttonFaster2x = new Texture("Faster2x"), buttonSettingOff = new Texture("SettingOff") }
		};
		Inspector.Set(bg, "colorButtonEndGame", new Color(1f, 0.8f, 0.2f));

		VibrateCamera vibrate = main.gameObject.AddComponent<VibrateCamera>();
		CameraController cc = main.gameObject.AddComponent<CameraController>();
		Inspector.Set(cc, "objHand", hand);
		Inspector.Set(cc, "buttonFireNormal", buy[0].transform);
		Inspector.Set(cc, "cameraButton", buttonCamera.gameObject);
		Inspector.Set(cc, "cameraZoom", main.gameObject);
		Inspector.Set(cc, "pixelWidthMap", 3000f);
		Inspector.Set(cc, "pixelHeightMap", 2000f);
		Inspector.Set(cc, "minZoomSize", 2f);
		Inspector.Set(cc, "maxZoomSize", 8f);
		Inspector.Set(cc, "vibrateCameraScript", vibrate);

		Inspector.Set(Make("TestTime").AddComponent<TestTimeDeltatime>(), "maxTime", 30);
		Make("Tutorial").AddComponent<Tutorial>();
		GameObject notes = Make("TutorialVideo", panelRoot, 0f, -4f);
		Inspector.Set(notes.AddComponent<TutorialVideo>(), "objNote", new[] { noteHealth, noteMoney, Inactive(Make("NoteSetting", notes)) });
		MenuButtonParameter colours = Make("MenuButtonParameter").AddComponent<MenuButtonParameter>();
		Inspector.Set(colours, "colorTextNormal", new Color(1f, 1f, 1f));
		Inspector.Set(colours, "colorTextCanChose", new Color(1f, 0.9f, 0f));
		Make("UiGame").AddComponent<UiGame>();
		GameObject ads = Make("Ads");
		ads.AddComponent<AdMobClass>();
		ads.AddComponent<AdUnity>();
	}

	static TextMesh PanelButton(string name, GameObject parent, float x, float y)
	{
		GameObject b = Button(name, parent, x, y, 0f, 2.5f, 1f);
		Art(Make("Flash", b), "ButtonFlash");
		return Text(b, name);
	}

	/// <summary>A map prefab: its enemy controller with its waves and enemy prefabs, two road templates and a mover.</summary>
	static GameObject BuildMap(int index)
	{
		GameObject map = Make("Map" + index);
		GameObject emcObject = Make("EnemyMoveController", map);
		EnemyMoveController emc = emcObject.AddComponent<EnemyMoveController>();
		emc.landPutFireCracker = Make("Land", emcObject);
		Inspector.Set(emc, "isTurnAutomatic", true);
		Inspector.Set(emc, "enemyObjects", Make("Enemies", emcObject).transform);
		Inspector.Set(emc, "pointMoveTutorial", Make("PointMoveTutorial", emcObject));
		Inspector.Set(emc, "obj_Sea", new GameObject[0]);
		GameObject[] enemies = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			enemies[i] = Make((i + 1) + "Enemy");
			Art(enemies[i], "Enemy" + (i + 1));
			enemies[i].AddComponent<Enemy>();
			Player.MakePrefab(enemies[i]);
		}
		Inspector.Set(emc, "gameObjectMove", enemies);
		Inspector.Set(emc, "dataMap", Waves(mapWaves[index]));

		GameObject roads = Make("RoundController", map);
		roads.AddComponent<RoundController>();
		Road(roads, "RoadA", new[] { -6f, 4f, -2f, 2f, 2f, 0f, 6f, -2f });
		Road(roads, "RoadB", new[] { -6f, -4f, -2f, -2f, 2f, -1f, 6f, 0f });
		GameObject mover = Make("ObjMove", map);
		Art(mover, "Bird");
		ObjMove move = mover.AddComponent<ObjMove>();
		Inspector.Set(move, "speedMove", 2f);
		Inspector.Set(move, "speedRotate", 2f);
		return Player.MakePrefab(map);
	}

	static void Road(GameObject parent, string name, float[] xy)
	{
		GameObject road = Make(name, parent);
		DrawPath path = road.AddComponent<DrawPath>();
		GameObject points = Make("Points", road);
		for (int i = 0; i < xy.Length; i += 2) Make("P" + i / 2, points, xy[i], xy[i + 1]);
		path.tranPosInRoundParent = points.transform;
		Inspector.Set(path, "pathColor", new Color(1f, 0f, 0f));
	}

	/// <summary>A map's wave data from "sort:count:time" entries, waves split by '|'.</summary>
	public static CrateDataMap Waves(string spec)
	{
		CrateDataMap data = ScriptableObject.CreateInstance<CrateDataMap>();
		foreach (string wave in spec.Split('|'))
		{
			LisParaInWave w = new LisParaInWave();
			foreach (string entry in wave.Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries))
			{
				string[] p = entry.Split(':');
				w.lisEnemySortInWave.Add(new ParameterSortEnemy { enemySort = int.Parse(p[0]), numberEnemy = int.Parse(p[1]), timeAppearEnemy = float.Parse(p[2], CultureInfo.InvariantCulture) });
			}
			data.parameterMap.Add(w);
		}
		return data;
	}
}
