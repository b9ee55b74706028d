/*
 * Drives the game's scenes through the host-controlled Player to check the pause and speed
 * buttons, the settings and win panels, scene changes, online links, sound and camera control.
 * Each test starts a scene through Run.Play, Run.Start or Run.Fresh, then taps named objects,
 * waits simulated seconds and asserts on scene objects, Time.timeScale, PlayerPrefs and the lines
 * collected in Player.Output. Waits are counted in 1/60 s frames, so timings in the asserts land
 * on frame boundaries. Static switches such as AdUnity.videoLoaded and AdMobClass.deviceOnline are
 * set directly by the tests that need them.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ControlsTests
{
	static int Count(string line) { return Player.Output.Count(l => l == line); }
	static string Texture(string name) { return Run.Find(name).GetComponent<UITexture>().mainTexture.name; }
	/// <summary>
	/// A screen point the tests tap or drag from as a press that lands on no button.
	/// </summary>
	static readonly Vector2 Nothing = new Vector2(200f, 200f);

	/// <summary>GamePlay on a map, run until the frame time is calibrated.</summary>
	static void Calibrated(int map = 2, string waves = null)
	{
		Run.Play(map, waves);
		Run.Wait(0.6f);
	}

	[Fact]
	public void J17_PauseKeeps2xAndShowsAnAdAfterEightIdleSeconds()
	{
		Calibrated();
		Run.Tap("ButtonFaster");
		Assert.Equal(2f, Time.timeScale);
		Assert.Equal("Faster2x", Texture("ButtonFaster"));
		AudioSource loop = Run.Find("sourceLoopLaze").GetComponent<AudioSource>();
		SoundManager.instan.PlayLazeLoop(new AudioClip("Laze", 60f), 1);
		Run.Tap("ButtonPause");
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal("PauseOff", Texture("ButtonPause"));
		Assert.True(Run.Find("ScreenShotButton").activeSelf);
		Assert.False(loop.isPlaying);
		// Time.time stays still while timeScale is 0, so the eight idle seconds have to be counted
		// in frames or real time rather than game time: 7.9 s is 474 frames, just short of eight
		// seconds, and the next 0.2 s crosses it.
		Run.Wait(7.9f);
		Assert.False(Run.Printed("ad: full-screen ad shown"));
		Run.Wait(0.2f);
		Assert.Equal(1, Count("ad: full-screen ad shown"));
		// While paused the faster button leaves the scale at 0, and unpausing restores the 2x
		// chosen before the pause.
		Run.Tap("ButtonFaster");
		Assert.Equal(0f, Time.timeScale);
		Run.Tap("ButtonPause");
		Assert.Equal(2f, Time.timeScale);
		Assert.Equal("PauseOn", Texture("ButtonPause"));
		Assert.False(Run.Find("ScreenShotButton").activeSelf);
		Run.Tap("ButtonFaster");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal("Faster1x", Texture("ButtonFaster"));
	}

	[Fact]
	public void J17_TapWhilePausedSkipsTheAdAnd2xWaitsForCalibration()
	{
		Run.Play(2);
		// Without the 0.6 s calibration wait the faster button stays at 1x.
		Run.Tap("ButtonFaster");
		Assert.Equal(1f, Time.timeScale);
		Run.Tap("ButtonPause");
		// The tap on empty space while paused is what keeps the ad from showing, even after nine
		// seconds.
		Program.Tap(Nothing);
		Run.Wait(9f);
		Assert.False(Run.Printed("ad: full-screen ad shown"));
	}

	[Fact]
	public void J17_SettingsByButtonEscapeOrATapOnNothing()
	{
		Calibrated();
		Run.Tap("ButtonSetting");
		Assert.True(Run.Find("YouLose").activeSelf);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal("PanelPause", Run.Find("Frame").GetComponent<SpriteRenderer>().sprite.name);
		Transform row = Run.Find("Buttons").transform;
		Assert.Equal(new[] { "Restart Mission", "Back Map", "Rate Game", "FaceBook" }, Enumerable.Range(0, 4).Select(i => row.GetChild(i).name));
		// With a video loaded one of the two reward notes shows and the money text turns yellow.
		Assert.True(Run.Find("NoteGetHealth").activeSelf || Run.Find("NoteGetMoney").activeSelf);
		Assert.Equal(new Color(1f, 0.9f, 0f), GameController.instan.textGetMoney.color);
		Run.Tap("ButtonPause");
		Assert.Equal(0f, Time.timeScale);
		Run.Tap("ButtonSetting");
		Assert.False(Run.Find("YouLose").activeSelf);
		Assert.False(Run.Find("NoteGetHealth").activeInHierarchy || Run.Find("NoteGetMoney").activeInHierarchy);
		Assert.Equal(1f, Time.timeScale);
		// Holding Escape for a single frame makes GetKeyDown true on exactly that frame.
		Input.SetKey(KeyCode.Escape, true);
		Player.RunFrame();
		Input.SetKey(KeyCode.Escape, false);
		Assert.True(Run.Find("YouLose").activeSelf);
		Program.Tap(Nothing);
		Assert.False(Run.Find("YouLose").activeSelf);
		Assert.Equal(1f, Time.timeScale);
		// A back key held past the 0.1 s throttle is still one press.
		Run.Wait(0.2f);
		Input.SetKey(KeyCode.Escape, true);
		Run.Wait(0.15f);
		Input.SetKey(KeyCode.Escape, false);
		Assert.True(Run.Find("YouLose").activeSelf);
	}

	[Fact]
	public void J17_NoVideoLeavesTheNotesOffAndTextsNormal()
	{
		AdUnity.videoLoaded = false;
		Run.Play(2);
		// Set again after Run.Play so that the flag is false when the settings panel opens,
		// whatever Play does with it.
		AdUnity.videoLoaded = false;
		Run.Tap("ButtonSetting");
		Assert.True(Run.Find("YouLose").activeSelf);
		Assert.False(Run.Find("NoteGetHealth").activeSelf || Run.Find("NoteGetMoney").activeSelf);
		Assert.Equal(new Color(1f, 1f, 1f), GameController.instan.textGetMoney.color);
	}

	/// <summary>Plays a one-enemy wave to its end with the health shifted first, then waits for the stars and the ad.</summary>
	static void Win(int healthShift)
	{
		Run.Play(2, "1:1:1.2");
		// The health shift applied before the wave decides the star count: +4 gives three stars, 0
		// gives two and -10 gives one.
		GameController.instan.AddHelth(healthShift);
		Run.Tap("ButtonWave");
		Assert.True(Run.Until(() => Run.Printed("score submitted"), 60f));
	}

	[Fact]
	public void J18_WinShowsThePanelThreeStarsAndAnAd()
	{
		Win(4);
		// Winning map 2 stores 3 as MapMax and also submits 3 to the leaderboard.
		Assert.Equal(3, PlayerPrefs.GetInt("MapMax", 0));
		Assert.Equal(3, OnlineManager.scores[AdMobLeaderBoard.LEADERBOARD_ID]);
		// The game is frozen 2.1 s after the win, but the panel only appears about three seconds
		// later.
		Run.Wait(2.1f);
		Assert.Equal(0f, Time.timeScale);
		Assert.False(Run.Find("YouLose").activeSelf);
		Run.Wait(3f);
		Assert.True(Run.Find("YouLose").activeSelf);
		Assert.Equal("PanelWin", Run.Find("Frame").GetComponent<SpriteRenderer>().sprite.name);
		Assert.False(Run.Find("Ribbon").activeSelf);
		Transform row = Run.Find("Buttons").transform;
		Assert.Equal(new[] { "Next Map", "Back Map", "Rate Game", "FaceBook" }, Enumerable.Range(0, 4).Select(i => row.GetChild(i).GetComponent<TextMesh>().text));
		Assert.Equal(3, PlayerPrefs.GetInt("NumberStar2", 0));
		// Stars show one at a time: Star1 within 2 s, Star2 not yet at that point, Star3 within 1
		// s more, with StarWin played three times.
		Assert.True(Run.Until(() => Run.Find("Star1").activeSelf, 2f));
		Assert.False(Run.Find("Star2").activeSelf);
		Assert.True(Run.Until(() => Run.Find("Star3").activeSelf, 1f));
		Assert.Equal(3, Player.Output.Count(l => l.EndsWith("plays StarWin")));
		// The ad follows the last star only after a further 1.3 s.
		Assert.False(Run.Printed("ad: full-screen ad shown"));
		Run.Wait(1.3f);
		Assert.True(Run.Printed("ad: full-screen ad shown"));
	}

	[Fact]
	public void J18_StarsFollowTheHealthLeft()
	{
		Win(0);
		Run.Wait(8f);
		Assert.Equal(2, PlayerPrefs.GetInt("NumberStar2", 0));
		Assert.False(Run.Find("Star3").activeSelf);
		// A second Win call starts the scene over, so the stored star count is replaced by the
		// lower result.
		Win(-10);
		Run.Wait(8f);
		Assert.Equal(1, PlayerPrefs.GetInt("NumberStar2", 0));
		Assert.False(Run.Find("Star2").activeSelf);
	}

	[Fact]
	public void J18_AWinBelowTheStoredMapMaxKeepsIt()
	{
		Run.Fresh();
		// A stored MapMax above the map being won must neither be lowered nor cause a score
		// submission.
		PlayerPrefs.SetInt("MapMax", 5);
		PlayerPrefs.SetInt("Map", 2);
		Player.LoadScene("GamePlay");
		Player.RunFrame();
		GameController.instan.YouWin();
		Assert.Equal(5, PlayerPrefs.GetInt("MapMax", 0));
		Assert.False(Run.Printed("score submitted"));
	}

	[Fact]
	public void J19_NextMapReloadsOnTheNextMapAndFlashesTheButton()
	{
		Win(0);
		Assert.True(Run.Until(() => Run.Find("YouLose").activeSelf, 6f));
		Run.Tap("Next Map");
		SpriteRenderer flash = Run.Find("Next Map").transform.GetChild(0).GetComponent<SpriteRenderer>();
		// The tapped button's child sprite flashes orange, and after 0.4 s it is white again.
		Assert.Equal(new Color(1f, 0.8f, 0.2f), flash.color);
		Assert.True(Run.Find("WellComeClose").activeSelf);
		Run.Wait(0.4f);
		Assert.Equal(new Color(1f, 1f, 1f), flash.color);
		Assert.Equal(3, PlayerPrefs.GetInt("Map", 0));
		Run.Wait(1.4f);
		// Two loads: one from Run.Play and the reload after Next Map, which comes up on map 3 at
		// normal speed.
		Assert.Equal(2, Player.Output.Count(l => l == "scene loaded: GamePlay"));
		Assert.Equal(3, GameController.instan.mapIndex);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void J19_NextMapIsRefusedWhileTheNextMapIsLocked()
	{
		Win(0);
		Assert.True(Run.Until(() => Run.Find("YouLose").activeSelf, 6f));
		// Lowering MapMax to 2 makes map 3 locked, so Next Map must change nothing and show no
		// closing screen.
		PlayerPrefs.SetInt("MapMax", 2);
		Run.Tap("Next Map");
		Run.Wait(2f);
		Assert.Equal(2, PlayerPrefs.GetInt("Map", 0));
		Assert.False(Run.Find("WellComeClose").activeSelf);
	}

	[Fact]
	public void J19_RestartAndBackMapLoadTheirScenes()
	{
		Run.Play(2);
		Run.Tap("ButtonSetting");
		Run.Tap("Restart Mission");
		Run.Wait(1.8f);
		// One load from Run.Play plus the one from Restart Mission.
		Assert.Equal(2, Player.Output.Count(l => l == "scene loaded: GamePlay"));
		// The extra 0.1 s lets the reloaded scene settle before the settings button is tapped
		// again.
		Run.Wait(0.1f);
		Run.Tap("ButtonSetting");
		Run.Tap("Back Map");
		Run.Wait(1.8f);
		Assert.True(Run.Printed("scene loaded: Menu"));
		Run.Wait(1f);
		Assert.True(SetAnimationNextScene.instan.isSelectMap);
	}

	[Fact]
	public void J19_RateFacebookAndLeaderboardGoOutOnline()
	{
		Run.Play(2);
		Run.Tap("ButtonSetting");
		Run.Tap("Rate Game");
		Assert.True(Run.Printed("url opened: https://play.google.com/store/apps/details?id=com.DrabeVia.Defense.Legend"));
		Run.Tap("ButtonLeaderBoard");
		Assert.True(Run.Printed("leaderboard shown: " + AdMobLeaderBoard.LEADERBOARD_ID));
		Run.Tap("FaceBook");
		Assert.True(Run.Printed("url opened: https://www.facebook.com/DrabeviaGames"));
		// With the app package reported as installed, the FaceBook button opens the app link
		// instead of the web page.
		AndroidJavaObject.installedPackages.Add("com.facebook.katana");
		Run.Tap("FaceBook");
		Assert.True(Run.Printed("url opened: fb://page/0000000000000000"));
		Player.Output.Clear();
		// With the device offline, neither rating nor the leaderboard reaches the outside.
		AdMobClass.deviceOnline = false;
		Run.Tap("Rate Game");
		Run.Tap("ButtonLeaderBoard");
		Assert.False(Run.Printed("url opened") || Run.Printed("leaderboard shown"));
	}

	[Fact]
	public void J19_SoundMusicScreenshotAndRewardVideos()
	{
		Run.Play(2);
		Run.Tap("ButtonSetting");
		Run.Tap("Button_SoundNormal");
		Assert.Equal("Sound Off", Run.Text("Button_SoundNormal"));
		Assert.Equal(0, PlayerPrefs.GetInt("SoundNormal", 1));
		Run.Tap("Button_SoundNormal");
		Assert.Equal("Sound On", Run.Text("Button_SoundNormal"));
		Run.Tap("Button_SoundTrack");
		Assert.Equal("Music Off", Run.Text("Button_SoundTrack"));
		Assert.Equal(0, PlayerPrefs.GetInt("SoundTrack", 1));
		Run.Tap("Button_GetMoney");
		Assert.Equal("418$", Run.Text("LabelMoney"));
		Run.Tap("Button_GetHealth");
		Assert.Equal("34", Run.Text("LabelHealth"));
		Assert.False(Run.Find("NoteGetMoney").activeSelf || Run.Find("NoteGetHealth").activeSelf);
		AdUnity.videoLoaded = false;
		// Without a loaded video the reward is refused, the money label keeps its value and a log
		// line is printed.
		Run.Tap("Button_GetMoney");
		Assert.Equal("418$", Run.Text("LabelMoney"));
		Assert.True(Run.Printed("log: Chua Load Duoc video"));
		// A second tap during the flash runs no flash of its own, so the share still comes.
		Run.Tap("TakeScreenShot");
		Run.Tap("TakeScreenShot");
		Run.Wait(0.5f);
		Assert.Equal(1, Count("share: https://www.facebook.com/DrabeviaGames image 1280x720"));
	}

	[Fact]
	public void J20_OneSoundManagerPlaysRoundRobinAndStopsLoopsByTheirLastStarter()
	{
		Run.Play(2);
		SoundManager first = SoundManager.instan;
		Player.LoadScene("GamePlay");
		Run.Wait(0.1f);
		Assert.Same(first, SoundManager.instan);
		Assert.Single(Player.SceneObjects, o => o.name == "SoundManager");
		Assert.Equal("Sound On", Run.Text("Button_SoundNormal"));
		AudioClip clip = new AudioClip("Effect", 1f);
		// Five plays cycle through four sources: Single1 to Single4, then back to Single1.
		for (int i = 0; i < 5; i++) first.PlaySingle(clip);
		Assert.Equal(new[] { "Single1", "Single2", "Single3", "Single4", "Single1" }, Player.Output.Where(l => l.EndsWith("plays Effect")).Select(l => l.Split(' ')[1]));
		AudioSource laze = Run.Find("sourceLoopLaze").GetComponent<AudioSource>();
		first.PlayLazeLoop(new AudioClip("LazeA", 60f), 1);
		first.PlayLazeLoop(new AudioClip("LazeB", 60f), 2);
		// A loop stops only for the id that started it last, so the stop with id 1 is ignored
		// after id 2 took the source over.
		first.StopLazeLoop(null, 1);
		Assert.True(laze.isPlaying);
		first.StopLazeLoop(null, 2);
		Assert.False(laze.isPlaying);
		AudioSource music = Run.Find("Music").GetComponent<AudioSource>();
		music.Stop();
		Player.Output.Clear();
		// Waits out the manager's private field rd plus 0.1 s, after which the stopped music must
		// start again on its own.
		Run.Wait(Run.Field<float>(first, "rd") + 0.1f);
		Assert.True(Run.Printed("sound: Music plays GameMusic"));
	}

	[Fact]
	public void J20_SoundOffClearsLoopsAndSilencesEffects()
	{
		// Starts the scene with music already saved as off, so the music volume begins at 0.
		Run.Start("GamePlay", "Map", 2, "SoundTrack", 0);
		Assert.Equal("Music Off", Run.Text("Button_SoundTrack"));
		Assert.Equal(0f, Run.Find("Music").GetComponent<AudioSource>().volume);
		SoundManager.instan.PlayBurnFireLoop(new AudioClip("Burn", 60f), 3);
		// Turning effects off returns false and empties the looping source's clip.
		Assert.False(SoundManager.instan.ControlSoundNormal());
		Assert.Null(Run.Find("sourceLoopBurnFire").GetComponent<AudioSource>().clip);
		Player.Output.Clear();
		SoundManager.instan.PlaySingle(new AudioClip("Effect", 1f));
		SoundManager.instan.PlayLightLoop(new AudioClip("Light", 60f), 4);
		Assert.DoesNotContain(Player.Output, l => l.StartsWith("sound:"));
		// Turning music back on returns true and raises the music volume to 1.
		Assert.True(SoundManager.instan.ControlSoundTrack());
		Assert.Equal(1f, Run.Find("Music").GetComponent<AudioSource>().volume);
	}

	static Transform Cam { get { return Camera.main.transform; } }

	[Fact]
	public void J21_CameraPansZoomsAndStaysInsideTheMap()
	{
		Run.Play(2);
		Run.Wait(0.2f);
		Assert.Same(Cam.GetComponent<CameraController>(), CameraController.instan);
		Assert.Equal(6f, Camera.main.orthographicSize, 3);
		Program.Drag(new Vector2(640f, 200f), new Vector2(640f, 400f));
		// Orthographic size 6 shows 12 world units over 720 pixels, so a 200-pixel drag upward
		// moves the camera by 200 × 12 / 720 ≈ 3.33 units down.
		Assert.Equal(-200f * 12f / 720f, Cam.position.y, 2);
		Program.Drag(new Vector2(640f, 400f), new Vector2(900f, 700f));
		Assert.Equal(0f, Cam.position.x);
		// The second drag would add 5 more units down, so the camera is held at the -3.9 limit.
		Assert.Equal(-3.9f, Cam.position.y, 3);
		Program.Pinch(new Vector2(600f, 360f), new Vector2(680f, 360f), new Vector2(560f, 360f), new Vector2(720f, 360f));
		Assert.True(Camera.main.orthographicSize < 6f && Camera.main.orthographicSize > 2f);
		// Spreading the fingers from 200 to 1000 pixels apart zooms in until the size is clamped
		// at the minimum of 2.
		Program.Pinch(new Vector2(540f, 360f), new Vector2(740f, 360f), new Vector2(140f, 360f), new Vector2(1140f, 360f));
		Assert.Equal(2f, Camera.main.orthographicSize);
		for (int i = 0; i < 3; i++) Program.Drag(new Vector2(100f, 360f), new Vector2(1200f, 360f));
		// At size 2 the half-width is 2 × 1280 / 720 ≈ 3.556, so the left limit is -(15 - 3.556 -
		// 0.1) ≈ -11.344. The three 1100-pixel drags (about 6.1 units each) overshoot it and are
		// clamped.
		Assert.Equal(-(15f - 2f * 1280f / 720f - 0.1f), Cam.position.x, 3);
		Program.Pinch(new Vector2(140f, 360f), new Vector2(1140f, 360f), new Vector2(600f, 360f), new Vector2(680f, 360f));
		Assert.Equal(6f, Camera.main.orthographicSize, 3);
		Assert.Equal(0f, Cam.position.x);
		Cam.GetComponent<CameraController>().SetDefaultCamera();
		Assert.Equal(new Vector3(0f, 0f, -10f), Cam.position);
	}

	[Fact]
	public void J21_NoCameraInputInSettingsWithAToBuyObjectOrWhileShaking()
	{
		Run.Play(2);
		Run.Wait(0.2f);
		Run.Tap("ButtonSetting");
		Program.Drag(new Vector2(640f, 200f), new Vector2(640f, 400f));
		Program.Tap(Nothing);
		Assert.Equal(0f, Cam.position.y);
		// Any object tagged ToBuy blocks camera drags.
		new GameObject("Placing").tag = "ToBuy";
		Program.Drag(new Vector2(640f, 200f), new Vector2(640f, 400f));
		Assert.Equal(0f, Cam.position.y);
		Object.Destroy(Run.Find("Placing"));
		// A shaking camera also ignores drags.
		Cam.GetComponent<VibrateCamera>().isVibrate = true;
		Program.Drag(new Vector2(640f, 200f), new Vector2(640f, 400f));
		Assert.Equal(0f, Cam.position.y);
	}

	[Fact]
	public void J21_MapOneWaitsForTheHand()
	{
		Run.Play(1);
		Run.Wait(0.6f);
		Assert.True(Run.Find("Hand").activeSelf);
		// On map 1 the hand sits on the first buy button, and camera drags stay blocked until
		// OffHand is called.
		Assert.Equal(Run.Find("Button_BuyFireCreacker1").transform.position, Run.Find("Hand").transform.position);
		Program.Drag(new Vector2(640f, 200f), new Vector2(640f, 400f));
		Assert.Equal(0f, Cam.position.y);
		GameController.instan.OffHand();
		Program.Drag(new Vector2(640f, 200f), new Vector2(640f, 400f));
		Assert.NotEqual(0f, Cam.position.y);
	}
}
