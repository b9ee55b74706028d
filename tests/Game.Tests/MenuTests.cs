/*
 * Runs the Menu scene with chosen PlayerPrefs and checks the map board, map selection, quit popup,
 * swipe row, sound sources, ads, the cross-promotion prompt, screenshot sharing and the
 * screen-layout helpers. Run.Start loads the scene with key/value prefs. Tap and Drag feed input
 * by object name or screen point, and Wait advances time. Results are read from sprites, animator
 * flags, positions and the printed output log.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	static Sprite SpriteOf(string name) { return Run.Find(name).GetComponent<SpriteRenderer>().sprite; }
	/// <summary>
	/// Board nodes are children of MapBoard in map order, so map i is child i - 1.
	/// </summary>
	static Transform Node(int i) { return Run.Find("MapBoard").transform.GetChild(i - 1); }

	/// <summary>
	/// Presses Play and waits 1 s, after which the selection view is open and taps on nodes
	/// register.
	/// </summary>
	static void OpenSelection()
	{
		Run.Tap("ButtonPlay");
		Run.Wait(1f);
	}

	[Fact]
	public void J1_BoardShowsFinishedMapsStarsAndTarget()
	{
		// MapMax 3 marks maps 1 and 2 finished with their stored star counts, makes map 3 the
		// target and leaves map 4 locked.
		Run.Start("Menu", "MapMax", 3, "NumberStar1", 3, "NumberStar2", 2);
		Assert.Equal("MapFinished", SpriteOf("1").name);
		Assert.Equal("Star3", Node(1).GetChild(0).GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal("Star2", Node(2).GetChild(0).GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal("MapTarget", SpriteOf("3").name);
		Assert.Equal("MapLocked", SpriteOf("4").name);
		// The second child of a node is shown for maps up to the target and hidden past it.
		Assert.True(Node(1).GetChild(1).gameObject.activeSelf && Node(3).GetChild(1).gameObject.activeSelf);
		Assert.False(Node(4).GetChild(1).gameObject.activeSelf);
		// The target sits on node 3 while its x matches PositionDisplayTarget, so the board has
		// shifted to bring node 3 to that x.
		Assert.Equal(Node(3).position, Run.Find("Target").transform.position);
		Assert.Equal(Run.Find("PositionDisplayTarget").transform.position.x, Run.Find("Target").transform.position.x);
	}

	[Fact]
	public void J1_BoardHoldsTheMapMaxThatWinningTheLastMapRecords()
	{
		// A MapMax one past the last map leaves every map finished and puts the target on the
		// extra node after them.
		Run.Start("Menu", "MapMax", Scenes.MapCount + 1);
		for (int i = 1; i <= Scenes.MapCount; i++) Assert.Equal("MapFinished", SpriteOf(i.ToString()).name);
		Assert.Equal("MapTarget", SpriteOf((Scenes.MapCount + 1).ToString()).name);
		Assert.Equal(Node(Scenes.MapCount + 1).position, Run.Find("Target").transform.position);
	}

	[Fact]
	public void J2_PlayOpensMapSelection()
	{
		Run.Start("Menu");
		OpenSelection();
		// Play disables its own collider, plays the button sound on SourceSingle and sets the
		// selection animator flag.
		Assert.False(Run.Find("ButtonPlay").GetComponent<BoxCollider>().enabled);
		Assert.True(Run.Printed("sound: SourceSingle plays Button"));
		Assert.True(Run.Find("SelectMap").GetComponent<Animator>().GetBool("isSelectMap"));
		Assert.True(SetAnimationNextScene.instan.isSelectMap);
	}

	[Fact]
	public void J2_BackFromGamePlayOpensSelectionAtStart()
	{
		Run.Fresh();
		// Setting this static flag before loading makes the menu open straight into selection.
		ButtonSceneBegin.isBackFromGamePlay = true;
		Player.LoadScene("Menu");
		Run.Wait(1f);
		Assert.True(SetAnimationNextScene.instan.isSelectMap);
	}

	[Fact]
	public void J3_ChoosingAnOpenMapLoadsGamePlayOnIt()
	{
		Run.Start("Menu", "MapMax", 2);
		OpenSelection();
		// Tapping locked map 4 does nothing and does not close the selection.
		Run.Tap("4");
		Assert.False(Run.Find("SelectMap").GetComponent<Animator>().GetBool("isClose"));
		// After map 2 is chosen, the tap on map 1 does not replace it. The choice is saved under
		// Map, and GamePlay loads on map 2 through the loading scene within 2 s.
		Run.Tap("2");
		Run.Tap("1");
		Assert.Equal(2, PlayerPrefs.GetInt("Map", 0));
		Assert.True(Run.Find("Target").GetComponent<Animator>().GetBool("isClicktarget"));
		Assert.Equal(Node(2).position, Run.Find("Target").transform.position);
		Run.Wait(2f);
		Assert.True(Run.Printed("scene loaded: SceneLoading"));
		Assert.Equal(2, GameController.instan.mapIndex);
	}

	[Fact]
	public void J3_DragChoosesNothingAndDefense99OpensItsPage()
	{
		Run.Start("Menu", "MapMax", 2);
		OpenSelection();
		Vector2 node = Program.ScreenPointOf("1");
		// A drag that starts on node 1 is not a tap, so no map is saved.
		Program.Drag(node, node + new Vector2(20f, 0f));
		Assert.Equal(0, PlayerPrefs.GetInt("Map", 0));
		Run.Tap("Defense99");
		Assert.True(Run.Printed("url opened: https://play.google.com/store/apps/details?id=com.DrabeVia.Jump.Jumping.Go"));
		// Title gets a collider here only so it can be tapped. Tapping it saves no map and does
		// not close the selection.
		Run.Find("Title").AddComponent<BoxCollider>();
		Run.Tap("Title");
		Assert.Equal(-1, PlayerPrefs.GetInt("Map", -1));
		Assert.False(Run.Find("SelectMap").GetComponent<Animator>().GetBool("isClose"));
	}

	static void Escape()
	{
		// The key is held for exactly one frame, so each call counts as one press.
		Input.SetKey(KeyCode.Escape, true);
		Player.RunFrame();
		Input.SetKey(KeyCode.Escape, false);
	}

	[Fact]
	public void J4_QuitPopupSlidesAndAnswers()
	{
		Run.Start("Menu");
		OpenSelection();
		Escape();
		Vector3 first = Run.Find("PopupQuit").transform.position;
		// One frame after the press, the popup is at y 12 × 0.32 = 3.84.
		Assert.Equal(12f * 0.32f, first.y, 3);
		Escape();
		Run.Wait(0.5f);
		// By 0.5 s after the second press, the popup rests at PopupShown.
		Assert.Equal(Run.Find("PopupShown").transform.position, Run.Find("PopupQuit").transform.position);
		// A node tap while the popup is shown selects no map and slides the popup back to
		// PopupHidden.
		Run.Tap("1");
		Assert.Equal(0, PlayerPrefs.GetInt("Map", 0));
		Run.Wait(0.5f);
		Assert.Equal(Run.Find("PopupHidden").transform.position, Run.Find("PopupQuit").transform.position);
		Escape();
		Run.Wait(0.5f);
		// With the popup open again, Moregame opens the store page and Yes quits the application.
		Run.Tap("Moregame");
		Assert.True(Run.Printed("url opened: https://play.google.com/store/apps/dev?id=YOUR_DEVELOPER_ID"));
		Run.Tap("Yes");
		Assert.True(Run.Printed("application quit"));
		// A key held past the 0.3 s throttle is still one press.
		Vector3 before = Run.Find("PopupQuit").transform.position;
		Input.SetKey(KeyCode.Escape, true);
		Run.Wait(0.5f);
		Input.SetKey(KeyCode.Escape, false);
		Run.Wait(0.5f);
		Assert.NotEqual(before, Run.Find("PopupQuit").transform.position);
	}

	[Fact]
	public void J5_DragMovesTheRowFlingsAndEasesBack()
	{
		Run.Start("Menu", "MapMax", 3);
		Transform board = Run.Find("MapBoard").transform;
		// A 300 pixel drag to the right moves the board right and leaves it with a positive
		// velocity. Within 3 s it eases back to x 0 and stops.
		Program.Drag(new Vector2(100f, 300f), new Vector2(400f, 300f));
		Assert.True(board.position.x > -3f);
		Assert.True(board.GetComponent<Rigidbody2D>().velocity.x > 0f);
		Run.Wait(3f);
		Assert.Equal(0f, board.position.x, 2);
		Assert.Equal(0f, board.GetComponent<Rigidbody2D>().velocity.x);
	}

	[Fact]
	public void J5_VerticalSwipeClampsInsideTheAnchors()
	{
		Run.Start("Menu");
		SwipeMap1 swipe = Run.Find("SwipeMap").GetComponent<SwipeMap1>();
		// With Y swipes, the anchors and move limits are placed on the y axis.
		swipe.stypeSwipe = StypeSwipe.Y;
		Run.Find("AnchorLeft").transform.position = new Vector3(0f, -2f, 0f);
		Run.Find("AnchorRight").transform.position = new Vector3(0f, 2f, 0f);
		Run.Find("MoveLeft").transform.position = new Vector3(0f, -1f, 0f);
		Run.Find("MoveRight").transform.position = new Vector3(0f, 1f, 0f);
		Program.Drag(new Vector2(640f, 300f), new Vector2(640f, 600f));
		float y = Run.Find("MapBoard").transform.position.y;
		// A 300 pixel upward drag ends between 1.5 and 1.9, inside AnchorRight at 2. The board
		// then eases back to MoveRight at 1.
		Assert.True(y > 1.5f && y <= 1.9f);
		Run.Wait(3f);
		Assert.Equal(1f, Run.Find("MapBoard").transform.position.y, 2);
	}

	[Fact]
	public void J6_MenuSoundPlaysOnItsSources()
	{
		Run.Start("Menu");
		Run.Wait(0.1f);
		// Music plays on SourceMusic, while the WellCome animation events play their clips on
		// SourceSingle.
		Assert.True(Run.Printed("sound: SourceMusic plays MenuMusic"));
		Run.Find("WellCome").SendMessage("SoundOpenWellCome");
		Run.Find("WellCome").SendMessage("SoundCloseWellCome");
		Assert.True(Run.Printed("sound: SourceSingle plays OpenWellCome") && Run.Printed("sound: SourceSingle plays CloseWellCome"));
	}

	[Fact]
	public void J6_SoundPrefsOffSilenceTheirSources()
	{
		// With both sound prefs at 0, the music is not playing and even a button tap prints no
		// SourceSingle sound.
		Run.Start("Menu", "SoundNormal", 0, "SoundTrack", 0);
		Run.Wait(0.1f);
		Run.Tap("ButtonPlay");
		Assert.False(Run.Find("SourceMusic").GetComponent<AudioSource>().isPlaying);
		Assert.DoesNotContain(Player.Output, l => l.StartsWith("sound: SourceSingle"));
	}

	[Fact]
	public void J7_MenuShowsFullScreenAds()
	{
		Run.Start("Menu");
		// Resuming from pause shows one full-screen ad.
		Player.ApplicationPause(true);
		Player.ApplicationPause(false);
		Assert.Single(Player.Output, l => l == "ad: full-screen ad shown");
		Program.Tap(new Vector2(5f, 5f));
		// Another full-screen ad comes between 7.5 s and 8.5 s later, and ShowIntertitial shows
		// one at once.
		Run.Wait(7.5f);
		Assert.Single(Player.Output, l => l == "ad: full-screen ad shown");
		Run.Wait(1f);
		Assert.Equal(2, Player.Output.FindAll(l => l == "ad: full-screen ad shown").Count);
		Run.Find("WellCome").SendMessage("ShowIntertitial");
		Assert.Equal(3, Player.Output.FindAll(l => l == "ad: full-screen ad shown").Count);
	}

	[Fact]
	public void J7_NoAdObjectIsLogged()
	{
		Run.Start("Menu");
		// With no ad instance, ShowIntertitial logs a message instead of showing an ad.
		AdMobClass.instan = null;
		Run.Find("WellCome").SendMessage("ShowIntertitial");
		Assert.True(Run.Printed("log: Dang ko o scense playGame"));
	}

	[Fact]
	public void J8_CrossPromotionPromptsOrStartsTheApp()
	{
		Run.Start("Menu");
		// While the app is not installed, the icon shows the download prompt. The close and
		// download buttons both hide it, and download also opens the store page.
		Run.Tap("ClickIcon");
		Assert.True(Run.Find("PromptDownload").activeSelf);
		Run.Tap("OffThisPobup");
		Assert.False(Run.Find("PromptDownload").activeSelf);
		Run.Tap("ClickIcon");
		Run.Tap("DownloadDefense2");
		Assert.True(Run.Printed("url opened: https://play.google.com/store/apps/details?id=com.DrabeVia.Defense.Legend2"));
		Assert.False(Run.Find("PromptDownload").activeSelf);
		// Once the package is listed as installed, the icon starts that app, and the prompt stays
		// hidden.
		AndroidJavaObject.installedPackages.Add("com.DrabeVia.Defense.Legend2");
		Run.Tap("ClickIcon");
		Assert.True(Run.Printed("android activity started: com.DrabeVia.Defense.Legend2"));
		Assert.False(Run.Find("PromptDownload").activeSelf);
	}

	[Fact]
	public void J9_ScreenshotFlashesThenSharesAndLeaderboardShows()
	{
		Run.Start("Menu");
		Run.Wait(0.3f);
		Run.Tap("TakeScreenShot");
		Assert.True(Run.Printed("sound: SourceSingle plays ScreenShot"));
		SpriteRenderer flash = Run.Find("ScreenFlash").GetComponent<SpriteRenderer>();
		// The flash starts bright, and the share is printed only after it has faded, within 0.5 s,
		// with a 1280x720 image.
		Assert.True(flash.color.a > 0.2f);
		Assert.False(Run.Printed("share:"));
		Run.Wait(0.5f);
		Assert.True(flash.color.a <= 0f);
		Assert.True(Run.Printed("share: https://www.facebook.com/ExampleGamesPage image 1280x720"));
		// A second tap during the flash runs no flash of its own, so the share still comes.
		Player.Output.Clear();
		Run.Tap("TakeScreenShot");
		Run.Tap("TakeScreenShot");
		Run.Wait(0.5f);
		// Two quick taps give a single share, and the flash still ends fully faded.
		Assert.Single(Player.Output, l => l.StartsWith("share:"));
		Assert.True(flash.color.a <= 0f);
		Run.Tap("Leaderboard");
		Assert.True(Run.Printed("leaderboard shown: " + AdMobLeaderBoard.LEADERBOARD_ID));
	}

	[Fact]
	public void J10_LayoutHelpersPlaceAndScale()
	{
		Run.Start("Menu");
		Run.Wait(0.1f);
		// TakeScreenShot is moved under ButtonsBar between 0.1 s and 0.3 s after start.
		Assert.Null(Run.Find("TakeScreenShot").transform.parent);
		Run.Wait(0.2f);
		Assert.Equal("ButtonsBar", Run.Find("TakeScreenShot").transform.parent.name);
		Assert.Equal(-20f, Run.Find("Leaderboard").transform.position.z);
		// Title is scaled to 30% of the 1280 pixel screen width, which is 384 pixels.
		Assert.Equal(1280f * 0.3f, PreviewScreenUtil.getObjectBounds(Run.Find("Title")).width, 1);
		Camera cam = Camera.main;
		GameObject marker = new GameObject("Marker");
		// The UpperLeft offset (10, 20) is measured down from the top of the 720 pixel screen,
		// giving screen point (10, 700) at depth 30.
		marker.ScreenPlacement(ScreenPosition.UpperLeft, new Vector2(10f, 20f));
		Assert.Equal(cam.ScreenToWorldPoint(new Vector3(10f, 700f, 30f)), marker.transform.position);
		// LowerRight places the marker at the screen corner (1280, 0).
		marker.transform.ScreenPlacement(ScreenPosition.LowerRight, cam);
		Assert.Equal(new Vector2(1280f, 0f), (Vector2)cam.WorldToScreenPoint(marker.transform.position));
	}

	[Fact]
	public void J10_ScaleDownOnlyKeepsANarrowerObject()
	{
		Run.Start("Menu");
		XScaleModifayer title = Run.Find("Title").GetComponent<XScaleModifayer>();
		// With scaleDownOnly set, an XMaxSize of 50 would widen the title past its 30%, so the
		// width stays 384. A size of 20 narrows it to 1280 × 0.2 = 256 pixels.
		title.scaleDownOnly = true;
		title.XMaxSize = 50f;
		Run.Wait(0.1f);
		Assert.Equal(1280f * 0.3f, PreviewScreenUtil.getObjectBounds(title.gameObject).width, 1);
		title.XMaxSize = 20f;
		Run.Wait(0.1f);
		Assert.Equal(1280f * 0.2f, PreviewScreenUtil.getObjectBounds(title.gameObject).width, 1);
	}
}
