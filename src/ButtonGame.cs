/*
 * Runs the in-game HUD: pause, speed, wave and settings buttons are wired to NGUI in Start, and
 * Update raycasts each tap to buy fire crackers or press end-game buttons by object name. Pause
 * and settings both go through PauseGame, which sets Time.timeScale to zero and back and remembers
 * which caller paused, so only that caller can resume. Crackers 1–6 are bought with money through
 * CheckMoney. Cracker 7 is a stock refilled by the repeating CountTimeBomb, and cracker 8 a charge
 * filled by CountTimeFly; the first wave call starts both. Spawned crackers report back through
 * delegates set in CreatObj, which spend stock or reset the charge.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ButtonGame : MonoBehaviour
{
	/// <summary>
	/// Holds the object names that Update compares the second camera's raycast hits against.
	/// </summary>
	private ButtonEndGame buttonEndGame = new ButtonEndGame();
	[SerializeField]
	private AudioClip clipButton;
	[SerializeField]
	private AudioClip clipButtonBuyFireCracker;
	[SerializeField]
	private AudioClip clipNextWave;
	[SerializeField]
	private AudioClip clipTakeScreenShot;
	[SerializeField]
	private int mapUnlockFireCracker7;
	[SerializeField]
	private float time100FireCreacker7;
	[SerializeField]
	private float time100FireCreacker8;
	[SerializeField]
	public int[] fireCreackerPrise;
	[SerializeField]
	private GameObject obj_TackScreenShot;
	[SerializeField]
	private GameObject obj_WhenClickScreenShot;
	[SerializeField]
	private GameObject objectBuyFireCreaker;
	[SerializeField]
	private GameObject[] objectOpenBuyFireCreaker;
	[SerializeField]
	private GameObject[] fireCreackerObjectStart;
	[SerializeField]
	private Transform[] positionBuyFireCreacker;
	[SerializeField]
	private UITexture textureButtonBomb;
	[SerializeField]
	private UITexture textureButtonFly;
	[SerializeField]
	private UILabel percentageFireCreacker7;
	[SerializeField]
	private UILabel percentageFireCreacker8;
	[SerializeField]
	private UILabel textNumberFC7;
	[SerializeField]
	private Camera cameraButtonFireCreacker;
	[SerializeField]
	private Camera cameraButtonFireCreacker1;
	[SerializeField]
	private GameObject objectFireCreackerParent;
	[SerializeField]
	private UIButton buttonPause;
	[SerializeField]
	private UIButton buttonFaster;
	[SerializeField]
	private UIButton buttonWave;
	[SerializeField]
	private UIButton buttonSetting;
	[SerializeField]
	private GameObject wellcomClose;
	public TextureUIButton textureUIButton;
	[SerializeField]
	private Color colorButtonEndGame;
	/// <summary>
	/// Static singleton; the first instance to run Start keeps it.
	/// </summary>
	public static ButtonGame instan;
	private bool isRunning = true;
	private int currentMap;
	public static bool isClickWave;
	/// <summary>
	/// Zero until the first wave call; that first call starts the stock and charge timers instead
	/// of calling the next wave.
	/// </summary>
	private int ClickWaveCount;
	private bool isBomb;
	/// <summary>
	/// Charge for cracker 8 in percent, held at 0–100. CallFireCreackerFly only starts the charge
	/// timer while it is zero.
	/// </summary>
	public int percentageFireFight;
	/// <summary>
	/// Time scale to restore on resume, so a game paused at 2x comes back at 2x.
	/// </summary>
	private float timeOld = 1f;
	private float timeScaleFaster = 1f;
	public bool isSetting;
	private bool isClickShowFull = true;
	/// <summary>
	/// Pause type that owns the current pause, or null when PauseGame has not paused the game.
	/// </summary>
	private string typePauseOld;
	private Coroutine checkTimePause;
	/// <summary>
	/// Taps counted while timeScale is zero; CheckTouchScreen reads it.
	/// </summary>
	private int checkClickWhenPause;
	private RaycastHit hit;
	private RaycastHit hitBuyFireCreacker;
	private float timeNextEscape;
	/// <summary>
	/// True from a screenshot's capture to its share, so a second tap cannot run a flash of its own
	/// against it.
	/// </summary>
	private bool isScreenShot;
	private Color colorObjDefault = new Color(1f, 1f, 1f, 1f);
	public bool isBuyOnce;
	/// <summary>
	/// Bomb stock; CountTimeBomb only adds while it is below 5.
	/// </summary>
	private int numberFC7;
	private int percentFC7;
	/// <summary>
	/// True once the fly charge reaches 100; reset by ResetPersendFly when a spawned cracker calls
	/// back.
	/// </summary>
	private bool isFlight;
	
	private void Start()
	{
		if (instan == null)
		{
			ButtonGame.instan = this;
		}
		this.isBuyOnce = false;
		UnityEngine.Time.timeScale = 1f;
		this.currentMap = PlayerPrefs.GetInt("Map", 1);
		// Map 1 overrides the serialized fill time with 30 s, so the fly charge ticks every 0.3 s.
		if (GameController.instan.mapIndex == 1)
		{
			this.time100FireCreacker8 = 30f;
		}
		this.SetMapOpenFireCreacker(GameController.instan.mapIndex);
		this.textureButtonBomb.color = GameController.instan.colorButtonFireNotMoney;
		this.textureButtonFly.color = GameController.instan.colorButtonFireNotMoney;
		EventDelegate.Add(this.buttonPause.onClick, new EventDelegate.Callback(this.ButtonPause));
		EventDelegate.Add(this.buttonFaster.onClick, new EventDelegate.Callback(this.ButtonFaster));
		EventDelegate.Add(this.buttonWave.onClick, new EventDelegate.Callback(this.ButtonWave));
		EventDelegate.Add(this.buttonSetting.onClick, new EventDelegate.Callback(this.ButtonSetting));
	}

	/// <summary>
	/// Unlocks slots from index 2 up to mIndex, capped at the array end, by adding a collider the
	/// raycast can hit and removing the slot's children. Slots 0 and 1 are never touched, and the
	/// last slot opens only from mapUnlockFireCracker7 on. With 8 slots and mIndex 3, slotEnd is 4
	/// and slots 2 and 3 open; with mIndex 10, slotEnd is 8 and slots 2–6 open, plus slot 7 if the
	/// map is past the unlock.
	/// </summary>
	private void SetMapOpenFireCreacker(int mIndex)
	{
		int slotEnd = (mIndex + 1 >= this.objectOpenBuyFireCreaker.Length) ? this.objectOpenBuyFireCreaker.Length : (mIndex + 1);
		for (int i = 2; i < slotEnd; i++)
		{
			if (i < this.objectOpenBuyFireCreaker.Length - 1)
			{
				this.objectOpenBuyFireCreaker[i].gameObject.AddComponent<BoxCollider>().size = new Vector3(0.68f, 0.86f, 0f);
				NGUITools.DestroyChildren(this.objectOpenBuyFireCreaker[i].transform);
			}
			else if (mIndex >= this.mapUnlockFireCracker7)
			{
				this.objectOpenBuyFireCreaker[i].gameObject.AddComponent<BoxCollider>().size = new Vector3(0.68f, 0.86f, 0f);
				NGUITools.DestroyChildren(this.objectOpenBuyFireCreaker[i].transform);
			}
		}
	}

	/// <summary>
	/// The first press starts the timers and calls the enemy wave with 10, and later presses call
	/// the next wave. The button then disables itself until TextureButtonWaveOnOff("On") is called.
	/// </summary>
	private void ButtonWave()
	{
		if (GameController.isEndGame)
		{
			return;
		}
		ButtonGame.isClickWave = true;
		this.CallSoundPlaySingle(this.clipNextWave);
		if (this.ClickWaveCount == 0)
		{
			this.CallFireCreackerFly();
			EnemyMoveController.instan.CallWave(10);
		}
		else
		{
			GameController.instan.CallNextWave();
		}
		this.ClickWaveCount++;
		this.TextureButtonWaveOnOff("Off");
	}

	/// <summary>
	/// Starts the timers without a wave and counts as the first click, so the next ButtonWave goes
	/// straight to CallNextWave.
	/// </summary>
	public void CallFly()
	{
		if (this.ClickWaveCount == 0)
		{
			this.ClickWaveCount++;
			this.CallFireCreackerFly();
		}
	}

	/// <summary>
	/// Any string other than "On" turns the button off and disables its collider.
	/// </summary>
	public void TextureButtonWaveOnOff(string type)
	{
		if (type.Equals("On"))
		{
			this.buttonWave.gameObject.GetComponent<UITexture>().mainTexture = this.textureUIButton.textureUIButtonDefault.buttonNewWaveOn;
			this.buttonWave.GetComponent<BoxCollider>().enabled = true;
		}
		else
		{
			this.buttonWave.gameObject.GetComponent<UITexture>().mainTexture = this.textureUIButton.textureUIButtonClicked.buttonNewWaveOff;
			this.buttonWave.GetComponent<BoxCollider>().enabled = false;
		}
	}

	private void CallBomb()
	{
		// isBomb keeps a second call from stacking another repeating CountTimeBomb.
		if (!this.isBomb && GameController.instan.mapIndex >= this.mapUnlockFireCracker7)
		{
			base.InvokeRepeating("CountTimeBomb", 0f, this.time100FireCreacker7 / 100f);
			this.isBomb = true;
		}
	}

	private void CallFireCreackerFly()
	{
		this.CallBomb();
		if (this.percentageFireFight == 0)
		{
			base.InvokeRepeating("CountTimeFly", 0f, this.time100FireCreacker8 / 100f);
		}
	}

	/// <summary>
	/// Toggles isSetting after the tutorial, end-game, paused and isOffHand guards. When opening
	/// with a video loaded, Range(0, 3) yields 0, 1 or 2, so the health note shows one time in
	/// three and the money note otherwise.
	/// </summary>
	public void ButtonSetting()
	{
		if (GameController.instan.isTutoItem6)
		{
			return;
		}
		if (GameController.instan.mapIndex == 1 && Tutorial.instan.isTutorial)
		{
			return;
		}
		if (GameController.isEndGame || !this.isRunning || !GameController.instan.isOffHand)
		{
			return;
		}
		if (!this.isSetting)
		{
			if (AdUnity.instan.isLoadVideo())
			{
				if (UnityEngine.Random.Range(0, 3) == 0)
				{
					TutorialVideo.instan.DisplayNote(TypeNote.noteGetHelth);
				}
				else
				{
					TutorialVideo.instan.DisplayNote(TypeNote.noteGetMoney);
				}
			}
			this.isSetting = true;
		}
		else
		{
			this.isSetting = false;
		}
		this.CallSoundPlaySingle(this.clipButton);
		GameController.instan.PauseGameToSetting();
		this.PauseGame(PauseType.buttonSetting);
	}

	private void AutoOnOffObject(GameObject oOnOf)
	{
		if (!oOnOf.activeInHierarchy)
		{
			oOnOf.SetActive(true);
		}
		else
		{
			oOnOf.SetActive(false);
		}
	}

	private void AutoOnOffObject(GameObject oOnOf, string type)
	{
		if (type == "On")
		{
			oOnOf.SetActive(true);
		}
		else
		{
			oOnOf.SetActive(false);
		}
	}

	/// <summary>
	/// Only the type that paused can resume: with buttonPause owning the pause, a buttonSetting
	/// call returns without change. Whether this call pauses or resumes is decided by the current
	/// scale, with anything at or above 0.1 counted as running.
	/// </summary>
	public void PauseGame(string pauseType)
	{
		if (this.typePauseOld == null)
		{
			this.typePauseOld = pauseType;
		}
		else if (pauseType.Equals(this.typePauseOld))
		{
			this.typePauseOld = null;
		}
		else
		{
			return;
		}
		if (UnityEngine.Time.timeScale >= 0.1f)
		{
			this.timeOld = UnityEngine.Time.timeScale;
			UnityEngine.Time.timeScale = 0f;
			this.obj_TackScreenShot.SetActive(true);
			SoundManager.instan.StopAllSoundLoop();
		}
		else
		{
			this.obj_TackScreenShot.SetActive(false);
			UnityEngine.Time.timeScale = this.timeOld;
		}
	}

	/// <summary>
	/// Swaps the button texture and isRunning, then starts an 8 s watch for taps, stopping any
	/// earlier one so only one runs.
	/// </summary>
	private void ButtonPause()
	{
		if (GameController.isEndGame)
		{
			return;
		}
		this.CallSoundPlaySingle(this.clipButton);
		if (UnityEngine.Time.timeScale >= 0.1f)
		{
			this.buttonPause.gameObject.GetComponent<UITexture>().mainTexture = this.textureUIButton.textureUIButtonClicked.buttonPauseOff;
			this.isRunning = false;
			this.checkClickWhenPause = 0;
			if (this.checkTimePause != null)
			{
				base.StopCoroutine(this.checkTimePause);
			}
			this.checkTimePause = base.StartCoroutine(this.CheckTouchScreen());
		}
		else
		{
			this.buttonPause.gameObject.GetComponent<UITexture>().mainTexture = this.textureUIButton.textureUIButtonDefault.buttonPauseOn;
			this.isRunning = true;
		}
		this.PauseGame(PauseType.buttonPause);
	}

	/// <summary>
	/// Waits 8 real seconds, which pass even at timeScale zero. It shows the interstitial only if
	/// no tap was counted and the game is still paused.
	/// </summary>
	private IEnumerator CheckTouchScreen()
	{
		yield return base.StartCoroutine(CoroutineUtil.WaitForRealSeconds(8f));
		if (this.checkClickWhenPause < 1 && UnityEngine.Time.timeScale == 0f)
		{
			this.ShowFullBanner();
		}
	}

	private void OnApplicationPause(bool isPause)
	{
		// Going to background opens settings, and leaves them open when they already are.
		if (isPause)
		{
			if (!this.isSetting)
			{
				this.ButtonSetting();
			}
		}
	}

	private void ShowFullBanner()
	{
		// Exceptions from the ad call are swallowed so a failing ad does not break the pause flow.
		try
		{
			AdMobClass.instan.ShowFullBanner();
		}
		catch
		{
		}
	}

	private void ShowLeaderBoard()
	{
		OnlineManager.RankShow(AdMobLeaderBoard.LEADERBOARD_ID);
	}

	/// <summary>
	/// Toggles between 1x and 2x only while running; a paused game is left alone so the button
	/// cannot unpause it.
	/// </summary>
	private void ButtonFaster()
	{
		if (GameController.isEndGame || !this.isRunning || !EnemyMoveController.instan.isTestTimeScale)
		{
			return;
		}
		this.CallSoundPlaySingle(this.clipButton);
		if (UnityEngine.Time.timeScale >= 0.1f)
		{
			if (this.timeScaleFaster == 1f)
			{
				this.timeScaleFaster = 2f;
				this.buttonFaster.gameObject.GetComponent<UITexture>().mainTexture = this.textureUIButton.textureUIButtonClicked.buttonFaster2x;
			}
			else
			{
				this.timeScaleFaster = 1f;
				this.buttonFaster.gameObject.GetComponent<UITexture>().mainTexture = this.textureUIButton.textureUIButtonDefault.buttonFaster1x;
			}
			UnityEngine.Time.timeScale = this.timeScaleFaster;
		}
	}

	private void Update()
	{
		if (GameController.instan.isTutoItem6)
		{
			return;
		}
		// Taps are counted before the tutorial return below, so the pause watch sees them even
		// during the tutorial.
		if (UnityEngine.Time.timeScale == 0f && UnityEngine.Input.GetMouseButtonDown(0))
		{
			this.checkClickWhenPause++;
		}
		if (GameController.instan.mapIndex == 1 && Tutorial.instan.isTutorial && !Tutorial.instan.isTutoFly)
		{
			return;
		}
		// Escape toggles once a press, however long the key is held, and timeNextEscape throttles
		// the toggle to once per 0.1 s of real time.
		if (Time.realtimeSinceStartup > this.timeNextEscape && Input.GetKeyDown(KeyCode.Escape))
		{
			this.timeNextEscape = Time.realtimeSinceStartup + 0.1f;
			this.ButtonSetting();
		}
		// At end of game ButtonSetting returns at once, so Escape only takes the ButtonBack path.
		if (GameController.isEndGame && Input.GetKeyDown(KeyCode.Escape))
		{
			this.ButtonBack();
		}
		// A tap first tries the purchase camera. Only when that ray hits nothing does it try the
		// end-game camera, and if that also misses while settings are open, the tap closes
		// settings.
		if (UnityEngine.Input.GetMouseButtonDown(0))
		{
			if (this.isClickShowFull && AdUnity.instan.isLoadVideo())
			{
				this.isClickShowFull = false;
				TutorialVideo.instan.DisplayNote(TypeNote.noteSetting);
			}
			try
			{
				// Exceptions from the connectivity check are swallowed.
				AdMobClass.instan.CheckInternet();
			}
			catch
			{
			}
			Ray ray = this.cameraButtonFireCreacker1.ScreenPointToRay(UnityEngine.Input.mousePosition);
			if (Physics.Raycast(ray))
			{
				if (Physics.Raycast(ray, out this.hitBuyFireCreacker))
				{
					string objName = this.hitBuyFireCreacker.transform.gameObject.name;
					switch (objName)
					{
					case "Button_BuyFireCreacker1":
						this.BuyFireCreacker1();
						break;
					case "Button_BuyFireCreacker2":
						this.BuyFireCreacker2();
						break;
					case "Button_BuyFireCreacker3":
						this.BuyFireCreacker3();
						break;
					case "Button_BuyFireCreacker4":
						this.BuyFireCreacker4();
						break;
					case "Button_BuyFireCreacker5":
						this.BuyFireCreacker5();
						break;
					case "Button_BuyFireCreacker6":
						this.BuyFireCreacker6();
						break;
					case "Button_BuyFireCreacker7":
						this.BuyFireCreacker7();
						break;
					case "Button_BuyFireCreacker8":
						this.BuyFireCreacker8();
						break;
					}
				}
			}
			else
			{
				Ray ray2 = this.cameraButtonFireCreacker.ScreenPointToRay(UnityEngine.Input.mousePosition);
				if (Physics.Raycast(ray2, out this.hitBuyFireCreacker))
				{
					string objName = this.hitBuyFireCreacker.transform.gameObject.name;
					if (objName == this.buttonEndGame.soundNormal)
					{
						if (SoundManager.instan.ControlSoundNormal())
						{
							this.DisplayTextSound(this.hitBuyFireCreacker.collider.gameObject, "Sound On");
						}
						else
						{
							this.DisplayTextSound(this.hitBuyFireCreacker.collider.gameObject, "Sound Off");
						}
						this.CallSoundPlaySingle(this.clipButton);
						this.StateButtonEndGame(this.hitBuyFireCreacker);
					}
					else if (objName == this.buttonEndGame.soundTrack)
					{
						if (SoundManager.instan.ControlSoundTrack())
						{
							this.DisplayTextSound(this.hitBuyFireCreacker.collider.gameObject, "Music On");
						}
						else
						{
							this.DisplayTextSound(this.hitBuyFireCreacker.collider.gameObject, "Music Off");
						}
						this.CallSoundPlaySingle(this.clipButton);
						this.StateButtonEndGame(this.hitBuyFireCreacker);
					}
					else if (objName == this.buttonEndGame.back)
					{
						this.ButtonBack();
						this.StateButtonEndGame(this.hitBuyFireCreacker);
					}
					else if (objName == this.buttonEndGame.nextMap)
					{
						// Advances only while the current map is below the highest unlocked one
						// (default 1). It writes the new "Map" and reloads the current scene,
						// because LoadSceneMenu reloads for any name other than "Menu".
						if (this.currentMap < PlayerPrefs.GetInt("MapMax", 1))
						{
							this.CallSoundPlaySingle(this.clipButton);
							PlayerPrefs.SetInt("Map", this.currentMap + 1);
							base.StartCoroutine(this.LoadSceneMenu("GamePlay"));
						}
						this.StateButtonEndGame(this.hitBuyFireCreacker);
					}
					else if (objName == this.buttonEndGame.restartMission)
					{
						this.CallSoundPlaySingle(this.clipButton);
						base.StartCoroutine(this.LoadSceneMenu("GamePlay"));
						this.StateButtonEndGame(this.hitBuyFireCreacker);
					}
					else if (objName == this.buttonEndGame.moreGame)
					{
						this.CallSoundPlaySingle(this.clipButton);
						this.StateButtonEndGame(this.hitBuyFireCreacker);
					}
					else if (objName == this.buttonEndGame.faceBook)
					{
						this.CallSoundPlaySingle(this.clipButton);
						this.StateButtonEndGame(this.hitBuyFireCreacker);
						this.FacebookMethod();
					}
					else if (objName == this.buttonEndGame.shareFace)
					{
						this.CallSoundPlaySingle(this.clipButton);
						this.StateButtonEndGame(this.hitBuyFireCreacker);
					}
					else if (objName == this.buttonEndGame.inviteFace)
					{
						this.CallSoundPlaySingle(this.clipButton);
						this.StateButtonEndGame(this.hitBuyFireCreacker);
					}
					else if (objName == this.buttonEndGame.takeScreenShot)
					{
						// Unlike the other buttons, no tint feedback is shown here.
						base.StartCoroutine(this.StartScreenShot());
						this.CallSoundPlaySingle(this.clipButton);
					}
					else if (objName == this.buttonEndGame.rate)
					{
						this.CallSoundPlaySingle(this.clipButton);
						this.StateButtonEndGame(this.hitBuyFireCreacker);
						if (AdMobClass.instan.isInternet)
						{
							Application.OpenURL("https://play.google.com/store/apps/details?id=com.DrabeVia.Defense.Legend");
						}
					}
					else if (objName == this.buttonEndGame.leaderBoard)
					{
						this.StateButtonEndGame(this.hitBuyFireCreacker);
						this.CallSoundPlaySingle(this.clipButton);
						if (AdMobClass.instan.isInternet)
						{
							this.ShowLeaderBoard();
						}
					}
					else if (!GameController.isEndGame && objName == this.buttonEndGame.getMoney)
					{
						this.StateButtonEndGame(this.hitBuyFireCreacker);
						this.CallSoundPlaySingle(this.clipButton);
						if (AdUnity.instan.isLoadVideo())
						{
							this.isBuyOnce = true;
							UnityEngine.Debug.Log("Load duoc -> Show");
							AdUnity.instan.videoFinishCallBack = new AdUnity.deleVoid(this.VideoFinishGetMoney);
							AdUnity.instan.ShowVideoUnity();
						}
						else
						{
							UnityEngine.Debug.Log("Chua Load Duoc video");
						}
					}
					else if (!GameController.isEndGame && objName == this.buttonEndGame.getHealth)
					{
						this.StateButtonEndGame(this.hitBuyFireCreacker);
						this.CallSoundPlaySingle(this.clipButton);
						if (AdUnity.instan.isLoadVideo())
						{
							this.isBuyOnce = true;
							UnityEngine.Debug.Log("Load duoc -> Show");
							AdUnity.instan.videoFinishCallBack = new AdUnity.deleVoid(this.VideoFinishGetHealth);
							AdUnity.instan.ShowVideoUnity();
						}
						else
						{
							UnityEngine.Debug.Log("Chua Load Duoc video");
						}
					}
				}
				else if (this.isSetting)
				{
					this.ButtonSetting();
				}
			}
		}
	}

	/// <summary>
	/// Grants 268 money and re-arms the one-time settings note for the next tap.
	/// </summary>
	private void VideoFinishGetMoney()
	{
	    this.isClickShowFull = true;
		TutorialVideo.instan.OffAllNote();
		GameController.instan.AddMoney(268);
	}

	/// <summary>
	/// Grants 4 health and re-arms the one-time settings note for the next tap.
	/// </summary>
	private void VideoFinishGetHealth()
	{
	    this.isClickShowFull = true;
		TutorialVideo.instan.OffAllNote();
		GameController.instan.AddHelth(4);
	}

	private IEnumerator StartScreenShot()
	{
		yield return this.UploadPNG();
	}

	/// <summary>
	/// isScreenShot drops repeat taps. WaitForEndOfFrame lets ReadPixels copy the finished frame.
	/// </summary>
	private IEnumerator UploadPNG()
	{
		if (this.isScreenShot)
		{
			yield break;
		}
		this.isScreenShot = true;
		yield return new WaitForEndOfFrame();
		this.CallSoundPlaySingle(this.clipTakeScreenShot);
		int width = Screen.width;
		int height = Screen.height;
		Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
		tex.ReadPixels(new Rect(0f, 0f, width, height), 0, 0);
		tex.Apply();
		// Alpha starts at 0.2 and rises 0.2 per frame until it passes about 0.4. Then it falls 0.2
		// per frame and the loop ends at zero or below, a handful of frames in all.
		float speedA = 0.2f;
		float speedADown = -0.2f;
		SpriteRenderer sprRenderer = this.obj_WhenClickScreenShot.GetComponent<SpriteRenderer>();
		sprRenderer.color = new Color(1f, 1f, 1f, 0.2f);
		for (;;)
		{
			sprRenderer.color += new Color(0f, 0f, 0f, speedA);
			if (sprRenderer.color.a > 0.6f - speedA)
			{
				speedA = speedADown;
			}
			yield return null;
			if (sprRenderer.color.a <= 0f)
			{
				break;
			}
		}
		AndroidSocialGate.StartShareIntent(string.Empty, "https://www.facebook.com/DrabeviaGames", tex, string.Empty);
		this.isScreenShot = false;
		// The texture is destroyed one frame after the share call, not in the same frame.
		yield return null;
		UnityEngine.Object.Destroy(tex);
	}

	private void OnInviteFriendFace()
	{
	}

	private void FacebookMethod()
	{
		// Opens the page in the installed app when its package is found, otherwise in the browser.
		if (this.checkPackageAppIsPresent("com.facebook.katana"))
		{
			Application.OpenURL("fb://page/0000000000000000");
		}
		else
		{
			Application.OpenURL("https://www.facebook.com/DrabeviaGames");
		}
	}

	/// <summary>
	/// Asks the Android package manager through JNI for every installed package on each call and
	/// compares names exactly. Needs an Android runtime.
	/// </summary>
	private bool checkPackageAppIsPresent(string package)
	{
		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject packageManager = currentActivity.Call<AndroidJavaObject>("getPackageManager");
		AndroidJavaObject installedPackages = packageManager.Call<AndroidJavaObject>("getInstalledPackages", 0);
		int packageCount = installedPackages.Call<int>("size");
		for (int i = 0; i < packageCount; i++)
		{
			string packageName = installedPackages.Call<AndroidJavaObject>("get", i).Get<string>("packageName");
			if (packageName.CompareTo(package) == 0)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Tints the hit object's first child for 0.3 real seconds as press feedback.
	/// </summary>
	private void StateButtonEndGame(RaycastHit hitBuyFireCreacker)
	{
		if (hitBuyFireCreacker.transform.GetChild(0) != null)
		{
			base.StartCoroutine(this.StateButtonSettingEndGame(hitBuyFireCreacker.transform.GetChild(0).gameObject));
		}
	}

	private IEnumerator StateButtonSettingEndGame(GameObject objButton)
	{
		objButton.GetComponent<SpriteRenderer>().color = this.colorButtonEndGame;
		yield return CoroutineUtil.WaitForRealSeconds(0.3f);
		objButton.GetComponent<SpriteRenderer>().color = this.colorObjDefault;
	}

	private void ButtonBack()
	{
		this.CallSoundPlaySingle(this.clipButton);
		ButtonSceneBegin.isBackFromGamePlay = true;
		base.StartCoroutine(this.LoadSceneMenu("Menu"));
	}

	private void DisplayTextSound(GameObject obj, string text)
	{
		obj.GetComponent<TextMesh>().text = string.Empty + text;
	}

	/// <summary>
	/// The closing overlay doubles as a guard: a second call while it is active skips the load. The
	/// 1.68 s wait is in real time so it runs at timeScale zero. timeScale is reset to 1 in both
	/// cases.
	/// </summary>
	private IEnumerator LoadSceneMenu(string nameScene)
	{
		if (!this.wellcomClose.activeInHierarchy)
		{
			this.wellcomClose.SetActive(true);
			yield return base.StartCoroutine(CoroutineUtil.WaitForRealSeconds(1.68f));
			if (nameScene == "Menu")
			{
				UnityEngine.Application.LoadLevel(string.Empty + nameScene);
			}
			else
			{
				UnityEngine.Application.LoadLevel(UnityEngine.Application.loadedLevel);
			}
		}
		UnityEngine.Time.timeScale = 1f;
		yield return null;
	}

	private void BuyFireCreacker1()
	{
		if (this.CheckMoney(0))
		{
			this.CallSoundPlaySingle(this.clipButtonBuyFireCracker);
		}
	}

	private void BuyFireCreacker2()
	{
		// On map 1 this slot cannot be bought while isOffHand is false.
		if (GameController.instan.mapIndex == 1 && !GameController.instan.isOffHand)
		{
			return;
		}
		if (this.CheckMoney(1))
		{
			this.CallSoundPlaySingle(this.clipButtonBuyFireCracker);
		}
	}

	private void BuyFireCreacker3()
	{
		if (this.CheckMoney(2))
		{
			this.CallSoundPlaySingle(this.clipButtonBuyFireCracker);
		}
	}

	private void BuyFireCreacker4()
	{
		if (this.CheckMoney(3))
		{
			this.CallSoundPlaySingle(this.clipButtonBuyFireCracker);
		}
	}

	private void BuyFireCreacker5()
	{
		if (this.CheckMoney(4))
		{
			this.CallSoundPlaySingle(this.clipButtonBuyFireCracker);
		}
	}

	private void BuyFireCreacker6()
	{
		if (this.CheckMoney(5))
		{
			this.CallSoundPlaySingle(this.clipButtonBuyFireCracker);
		}
	}

	/// <summary>
	/// Spawns from stock. The stock is decremented later by MinusBomb, through the delegate
	/// CreatObj sets.
	/// </summary>
	private void BuyFireCreacker7()
	{
		if (this.numberFC7 > 0)
		{
			this.CreatObj(this.fireCreackerObjectStart[6], this.positionBuyFireCreacker[6].position, false);
		}
	}

	private void MinusBomb()
	{
		this.numberFC7--;
		this.textNumberFC7.text = string.Empty + this.numberFC7;
	}

	/// <summary>
	/// Each tick adds 1 percent while the stock is below 5, and at 100 adds one bomb and restarts
	/// at 0. The button shows full colour while any stock remains.
	/// </summary>
	private void CountTimeBomb()
	{
		if (this.numberFC7 < 5)
		{
			this.percentFC7++;
			this.percentageFireCreacker7.text = string.Empty + this.percentFC7 + "%";
			if (this.percentFC7 >= 100)
			{
				this.numberFC7++;
				this.textNumberFC7.text = string.Empty + this.numberFC7;
				this.percentFC7 = 0;
			}
		}
		if (this.numberFC7 > 0)
		{
			this.textureButtonBomb.color = this.colorObjDefault;
		}
		else
		{
			this.textureButtonBomb.color = GameController.instan.colorButtonFireNotMoney;
		}
	}

	/// <summary>
	/// The label shows the value before this tick's increment. At 100 the charge is clamped and the
	/// button coloured.
	/// </summary>
	private void CountTimeFly()
	{
		this.percentageFireCreacker8.text = string.Empty + this.percentageFireFight + "%";
		if (this.percentageFireFight >= 100)
		{
			if (this.textureButtonFly.color == GameController.instan.colorButtonFireNotMoney)
			{
				this.textureButtonFly.color = this.colorObjDefault;
			}
			this.isFlight = true;
			this.percentageFireFight = 100;
		}
		else
		{
			if (this.textureButtonFly.color == this.colorObjDefault)
			{
				this.textureButtonFly.color = GameController.instan.colorButtonFireNotMoney;
			}
			this.percentageFireFight++;
		}
	}

	private void BuyFireCreacker8()
	{
		if (GameController.isEndGame)
		{
			return;
		}
		// The sound plays even when the charge is not full.
		this.CallSoundPlaySingle(this.clipButtonBuyFireCracker);
		if (this.isFlight)
		{
			this.CreatObj(this.fireCreackerObjectStart[7], this.positionBuyFireCreacker[7].position, false);
		}
	}

	private void ResetPersendFly()
	{
		this.isFlight = false;
		this.percentageFireFight = 0;
	}

	/// <summary>
	/// Compares money with the price and spawns; the price is not deducted in this method.
	/// </summary>
	private bool CheckMoney(int fireCreackerIdex)
	{
		if (GameController.isEndGame)
		{
			return false;
		}
		if (GameController.instan.GetMoney() >= this.fireCreackerPrise[fireCreackerIdex])
		{
			this.CreatObj(this.fireCreackerObjectStart[fireCreackerIdex], this.positionBuyFireCreacker[fireCreackerIdex].position, false);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Parents the clone under objectFireCreackerParent and hooks its callbacks: fly crackers reset
	/// the charge and bombs spend stock.
	/// </summary>
	public void CreatObj(GameObject obj, Vector3 posAppear, bool isItem6 = false)
	{
		GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(obj, posAppear, Quaternion.identity);
		gameObject.transform.SetParent(this.objectFireCreackerParent.transform);
		if (gameObject.GetComponent<FlyCallFirst>() != null)
		{
			gameObject.GetComponent<FlyCallFirst>().checkMoveObjDelegate = new FlyCallFirst.CheckMoveObj(this.ResetPersendFly);
		}
		if (gameObject.GetComponent<BombCalledFirst>() != null)
		{
			gameObject.GetComponent<BombCalledFirst>().checkMoveObjDelegate = new BombCalledFirst.CheckMoveObj(this.MinusBomb);
		}
	}

	private void CallSoundPlaySingle(AudioClip c)
	{
		SoundManager.instan.PlaySingle(c);
	}
}
