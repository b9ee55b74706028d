/*
 * Plays the GamePlay scene through the Run harness and checks what the player sees and what the
 * game state holds. It covers labels, button tints and colliders, road copies, wave timing, enemy
 * movement, health loss, buying, bomb and fly charges, frame-time calibration, the mover and the
 * tutorial hand. Each test starts a map with Run.Play, sometimes with a wave script. It then
 * advances time with Wait or Until and reads scene objects by name. Some tests change static state
 * such as Time.timeScale or GameController.isEndGame directly.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GamePlayTests
{
	/// <summary>
	/// This tint marks a shop button or price the player cannot use yet, either because it is too
	/// expensive or not yet charged. White marks a usable one.
	/// </summary>
	static readonly Color NotMoney = new Color(0.5f, 0.5f, 0.5f);
	static readonly Color White = new Color(1f, 1f, 1f);
	static Color Tint(string name) { return Run.Find(name).GetComponent<UITexture>().color; }
	/// <summary>
	/// Spawned enemies are children of this object, so its childCount counts the enemies alive.
	/// </summary>
	static Transform Enemies { get { return Run.Find("Enemies").transform; } }

	[Fact]
	public void J11_StartingAMapSetsMoneyLabelsTintsAndAchievement()
	{
		Run.Play(1);
		Run.Wait(0.5f);
		// The achievement appears only after more than 0.5 s: the check at 0.5 s finds nothing,
		// and the one at 1.1 s finds it.
		Assert.False(Run.Printed("achievement unlocked"));
		Run.Wait(0.6f);
		// Map 1 opens with 100$ and 30 health over two waves. At that money slot 3 is affordable
		// and slot 4 is not, and the tint applies to both the button and its price label.
		Assert.Equal(new[] { "Map 1", "WAVE 1/2", "100$", "30" }, new[] { Run.Text("LabelMap"), Run.Text("LabelWave"), Run.Text("LabelMoney"), Run.Text("LabelHealth") });
		Assert.Equal(White, Tint("Button_BuyFireCreacker3"));
		Assert.Equal(White, Run.Find("Price3").GetComponent<UILabel>().color);
		Assert.Equal(NotMoney, Tint("Button_BuyFireCreacker4"));
		Assert.Equal(NotMoney, Run.Find("Price4").GetComponent<UILabel>().color);
		// Slot 3 is tinted as affordable but has no collider on map 1, because slots open up with
		// the map index.
		Assert.Null(Run.Find("Button_BuyFireCreacker3").GetComponent<BoxCollider>());
		Assert.True(Run.Printed("achievement unlocked: achievement_map1"));
	}

	[Fact]
	public void J11_SlotsOpenUpToTheMapAndTheBombSlotFromItsMap()
	{
		Run.Play(3);
		Run.Wait(0.1f);
		Assert.Equal("200$", Run.Text("LabelMoney"));
		// On map 3, slots 3 and 4 are open and have no child, while slot 5 stays closed and keeps
		// one child.
		foreach (int slot in new[] { 3, 4 })
		{
			Assert.NotNull(Run.Find("Button_BuyFireCreacker" + slot).GetComponent<BoxCollider>());
			Assert.Equal(0, Run.Find("Button_BuyFireCreacker" + slot).transform.childCount);
		}
		Assert.Null(Run.Find("Button_BuyFireCreacker5").GetComponent<BoxCollider>());
		Assert.Equal(1, Run.Find("Button_BuyFireCreacker5").transform.childCount);
		// The bomb slot 7 gets its collider from map 6 on.
		Run.Play(6);
		Assert.NotNull(Run.Find("Button_BuyFireCreacker7").GetComponent<BoxCollider>());
	}

	[Fact]
	public void J11_MapPastTheLastIsClampedAndStartsWith120()
	{
		Run.Play(9);
		Run.Wait(1.1f);
		// Map 9 is past the last map, so mapIndex is clamped to 6, money starts at 120, and no
		// achievement is printed even after 1.1 s.
		Assert.Equal(6, GameController.instan.mapIndex);
		Assert.Equal(120, GameController.instan.GetMoney());
		Assert.False(Run.Printed("achievement unlocked"));
	}

	[Fact]
	public void J12_RoadsGetJitteredCopiesWithSmoothedPoints()
	{
		Run.Play(2);
		// Each template road is followed by numberRoadRandom jittered copies, as J23 relies on. So
		// 6 roads fit two templates with two copies each, which is why indices 1 and 2 are
		// compared with index 0.
		Assert.Equal(6, RoundController.drawPathScript_Lis.Count);
		Transform template = RoundController.drawPathScript_Lis[0].tranPosInRoundParent;
		for (int r = 1; r < 3; r++)
		{
			Transform copy = RoundController.drawPathScript_Lis[r].tranPosInRoundParent;
			Assert.NotSame(template, copy);
			for (int k = 0; k < template.childCount; k++)
			{
				Vector3 d = copy.GetChild(k).position - template.GetChild(k).position;
				// Each control point of a copy may move at most 0.3 in x and in y from the
				// template's point.
				Assert.True(Mathf.Abs(d.x) <= 0.3f && Mathf.Abs(d.y) <= 0.3f);
			}
		}
		foreach (DrawPath path in RoundController.drawPathScript_Lis)
		{
			var points = path.pointMoves_Lis;
			// Paths are resampled into more than 1000 points spaced 0.0068 apart, with one
			// rotation per point.
			Assert.Equal(points.Count, path.angleZ_Lis.Count);
			Assert.True(points.Count > 1000);
			Assert.Equal(0.0068f, Vector3.Distance(points[10], points[11]), 4);
			// alarmIndex is the last point at least 4.68 from the road's end, so the next point is
			// already inside that radius.
			Assert.True(Vector2.Distance(points[path.alarmIndex], points[points.Count - 1]) >= 4.68f);
			Assert.True(Vector2.Distance(points[path.alarmIndex + 1], points[points.Count - 1]) < 4.68f);
		}
		// Copies keep their own point lists instead of sharing the template's.
		Assert.NotSame(RoundController.drawPathScript_Lis[0].pointMoves_Lis, RoundController.drawPathScript_Lis[1].pointMoves_Lis);
		// An unknown road index such as 99 returns empty lists and a default alarm index of 5.
		Assert.Empty(RoundController.instan.GetPointOnRoad(99));
		Assert.Empty(RoundController.instan.GetRotateZ(99));
		Assert.Equal(5, RoundController.instan.GetAlarmIndex(99));
	}

	[Fact]
	public void J12_MapsAbove35UseTwelveCopiesAndGizmosDrawTheRoad()
	{
		Run.Fresh();
		Player.LoadScene("GamePlay");
		// mapIndex is set before the first frame so that road setup sees 36. The resulting 26
		// roads fit two templates with twelve copies each.
		GameController.instan.mapIndex = 36;
		Player.RunFrame();
		Assert.Equal(26, RoundController.drawPathScript_Lis.Count);
		DrawPath path = RoundController.drawPathScript_Lis[0];
		path.gameObject.SendMessage("OnDrawGizmos");
		// Gizmos draw nothing until isDrawRoad is set. After that, the first road draws 80 lines.
		Assert.Empty(Gizmos.lines);
		Inspector.Set(path, "isDrawRoad", true);
		path.gameObject.SendMessage("OnDrawGizmos");
		Assert.Equal(80, Gizmos.lines.Count);
	}

	[Fact]
	public void J13_WaveButtonCountsDownThenSpawnsTheFirstWave()
	{
		Run.Play(2);
		Run.Tap("ButtonWave");
		// The first tap starts an 8 s countdown in the label and disables the button. The first
		// wave spawns when the countdown runs out.
		Assert.Equal("Next Wave 8", Run.Text("LabelNextWave"));
		Assert.False(Run.Find("ButtonWave").GetComponent<BoxCollider>().enabled);
		Run.Wait(1f);
		Assert.Equal("Next Wave 7", Run.Text("LabelNextWave"));
		Run.Wait(7f);
		Assert.True(Run.Printed("plays NewWave"));
		Assert.Equal("WAVE 1/2", Run.Text("LabelWave"));
		// The label shows remaining enemies over the wave's total. Both enemies exist 0.1 s later.
		Assert.Equal("2/2", Run.Text("LabelNumberEnemy"));
		Run.Wait(0.1f);
		Assert.Equal(2, Enemies.childCount);
		Run.Wait(19f);
		// The button is still disabled about 19 s after the spawn and is enabled again, with the
		// WaveOn texture, by 21 s. Tapping it then starts wave 2 at once with no countdown, and
		// its enemies join those still alive.
		Assert.False(Run.Find("ButtonWave").GetComponent<BoxCollider>().enabled);
		Run.Wait(2f);
		Assert.True(Run.Find("ButtonWave").GetComponent<BoxCollider>().enabled);
		Assert.Equal("WaveOn", Run.Find("ButtonWave").GetComponent<UITexture>().mainTexture.name);
		Run.Tap("ButtonWave");
		Assert.Equal("WAVE 2/2", Run.Text("LabelWave"));
		Assert.Equal(4, Enemies.childCount);

		// One sort in two groups of a wave: the pool holds both groups.
		Run.Play(2, "1:2:1 2:1:1 1:2:1");
		Run.Tap("ButtonWave");
		Run.Wait(12f);
		// The expected 5 is the 2 + 1 + 2 enemies of the three groups in the script.
		Assert.Equal(5, Enemies.childCount);
	}

	[Fact]
	public void J13_EmptyFieldCountsDownToTheNextWaveAndTheLastWins()
	{
		// The wave script has two waves separated by "|", with one enemy each.
		Run.Play(2, "1:1:1.2 | 1:1:1.2");
		Run.Tap("ButtonWave");
		Run.Wait(9f);
		Assert.True(Run.Until(() => Enemies.childCount == 0, 60f));
		Run.Wait(0.1f);
		// Once the field is empty the next-wave countdown restarts at 8. The alarm shows by the
		// time it reaches 3 and hides when wave 2 begins.
		Assert.Equal("Next Wave 8", Run.Text("LabelNextWave"));
		Assert.True(Run.Until(() => Run.Text("LabelNextWave") == "Next Wave 3", 6f));
		Assert.True(Run.Find("AlarmNewWave").activeSelf);
		Assert.True(Run.Until(() => Run.Text("LabelWave") == "WAVE 2/2", 5f));
		Assert.False(Run.Find("AlarmNewWave").activeSelf);
		// The score is submitted only after the last wave is cleared, not after the first.
		Assert.False(Run.Printed("score submitted"));
		Run.Wait(1f);
		Assert.True(Run.Until(() => Enemies.childCount == 0, 60f));
		Run.Wait(0.1f);
		Assert.True(Run.Printed("score submitted: " + AdMobLeaderBoard.LEADERBOARD_ID + " 3"));
	}

	[Fact]
	public void J14_EnemyWalksItsRoadRaisesTheAlarmAndCostsHealth()
	{
		Run.Play(2, "1:1:1.2");
		Run.Tap("ButtonWave");
		Run.Wait(9.5f);
		Transform enemy = Run.Find("enemy0").transform;
		Enemy script = enemy.GetComponent<Enemy>();
		// enemyIndex holds the enemy's sort as a string.
		Assert.Equal("1", script.enemyIndex);
		Vector3 before = enemy.position;
		Run.Wait(1f);
		// The expected distance is the 0.0068 point spacing from J12, times the 1.156 factor from
		// J22 (0.017 × 68), times 60. That comes to about 0.47 per second, checked to one decimal.
		Assert.Equal(0.0068f * 1.156f * 60f, Vector3.Distance(before, enemy.position), 1);
		// Movement follows Time.timeScale: at 0 the enemy stands still, and at 2 it covers about
		// 0.94 per second.
		Time.timeScale = 0f;
		before = enemy.position;
		Run.Wait(1f);
		Assert.Equal(before, enemy.position);
		Time.timeScale = 2f;
		Run.Wait(1f);
		Assert.Equal(2f * 0.0068f * 1.156f * 60f, Vector3.Distance(before, enemy.position), 1);
		Time.timeScale = 1f;
		// The alarm comes on once the enemy is within 4.6 of its road's end and goes off between
		// 1.8 s and 1.9 s later.
		Assert.True(Run.Until(() => Run.Find("Alarm").activeSelf, 40f));
		Assert.True(Vector2.Distance(enemy.position, script.pos_Lis[script.pos_Lis.Count - 1]) >= 4.6f);
		Run.Wait(1.8f);
		Assert.True(Run.Find("Alarm").activeSelf);
		Run.Wait(0.1f);
		Assert.False(Run.Find("Alarm").activeSelf);
		// Reaching the end costs 1 health and scales the health label to 1.4 for under 0.2 s. It
		// also drops the count to 0/1 and leaves the enemy inactive and detached from Enemies.
		Assert.True(Run.Until(() => Run.Text("LabelHealth") == "29", 20f));
		Assert.Equal(1.4f, Run.Find("LabelHealth").transform.localScale.x);
		Assert.Equal("0/1", Run.Text("LabelNumberEnemy"));
		Assert.False(enemy.gameObject.activeSelf);
		Assert.Null(enemy.parent);
		Run.Wait(0.2f);
		Assert.Equal(1f, Run.Find("LabelHealth").transform.localScale.x);
	}

	[Fact]
	public void J14_HealthZeroShowsTheFailPanel()
	{
		// The script sends 31 enemies, spaced 0.3 apart, against 30 health, which drives health to
		// 0 and ends the game.
		Run.Play(2, "1:31:0.3");
		Run.Tap("ButtonWave");
		Assert.True(Run.Until(() => Run.Text("LabelHealth") == "0", 80f));
		Assert.True(GameController.isEndGame);
		Run.Wait(1.9f);
		// The fail panel opens between 1.9 s and 2.1 s after the end and pauses the game with
		// timeScale 0.
		Assert.False(Run.Find("YouLose").activeSelf);
		Run.Wait(0.2f);
		Assert.True(Run.Find("YouLose").activeSelf);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal("PanelFail", Run.Find("Frame").GetComponent<SpriteRenderer>().sprite.name);
		Transform row = Run.Find("Buttons").transform;
		Assert.Equal(new[] { "Restart Mission", "Back Map", "Rate Game", "FaceBook" }, Enumerable.Range(0, 4).Select(i => row.GetChild(i).GetComponent<TextMesh>().text));
	}

	[Fact]
	public void J15_BuyingNeedsMoneyAndARunningGame()
	{
		Run.Play(2);
		Run.Tap("Button_BuyFireCreacker1");
		// A bought tower is cloned under FireCrackers at its slot's buy place.
		Transform bought = Run.Find("FireCrackers").transform.GetChild(0);
		Assert.Equal("FireNormal(Clone)", bought.name);
		Assert.Equal(Run.Find("BuyPlace1").transform.position, bought.position);
		Assert.True(Run.Printed("plays Buy"));
		Run.Tap("Button_BuyFireCreacker3");
		Assert.Equal("FireRocket(Clone)", Run.Find("FireCrackers").transform.GetChild(1).name);
		// Taking 140 money away blocks buying in slot 1. With the money restored, isEndGame alone
		// still blocks the purchase.
		GameController.instan.AddMoney(-140);
		Run.Tap("Button_BuyFireCreacker1");
		Assert.Equal(2, Run.Find("FireCrackers").transform.childCount);
		GameController.instan.AddMoney(140);
		GameController.isEndGame = true;
		Run.Tap("Button_BuyFireCreacker1");
		Assert.Equal(2, Run.Find("FireCrackers").transform.childCount);
	}

	[Fact]
	public void J15_ButtonTwoOnMapOneWaitsForTheHand()
	{
		Run.Play(1);
		// On map 1, slot 2 does nothing until OffHand dismisses the tutorial hand.
		Run.Tap("Button_BuyFireCreacker2");
		Assert.Equal(0, Run.Find("FireCrackers").transform.childCount);
		GameController.instan.OffHand();
		Run.Tap("Button_BuyFireCreacker2");
		Assert.Equal("FireLaze(Clone)", Run.Find("FireCrackers").transform.GetChild(0).name);
	}

	[Fact]
	public void J16_BombsChargeToFiveAndAreUsedOneByOne()
	{
		Run.Play(6, "1:3:60");
		// The bomb cannot be used before any charge has built up.
		Run.Tap("Button_BuyFireCreacker7");
		Assert.Equal(0, Run.Find("FireCrackers").transform.childCount);
		Run.Tap("ButtonWave");
		Run.Wait(1f);
		// Charging starts with the wave: 6% after 1 s, and the first bomb is ready by about 20 s.
		Assert.Equal("6%", Run.Label("PercentBomb"));
		Assert.Equal(NotMoney, Tint("Button_BuyFireCreacker7"));
		Run.Wait(19.2f);
		Assert.Equal("1", Run.Label("NumberBomb"));
		Assert.Equal(White, Tint("Button_BuyFireCreacker7"));
		Run.Wait(81f);
		Assert.Equal("5", Run.Label("NumberBomb"));
		string percent = Run.Label("PercentBomb");
		Run.Wait(1f);
		// Once five bombs are stored, the percent stops rising.
		Assert.Equal(percent, Run.Label("PercentBomb"));
		Run.Tap("Button_BuyFireCreacker7");
		Assert.Equal("Bomb(Clone)", Run.Find("FireCrackers").transform.GetChild(0).name);
		Assert.Equal("4", Run.Label("NumberBomb"));
	}

	[Fact]
	public void J16_FlyChargesThenRestartsWhenCalled()
	{
		Run.Play(1);
		Run.Tap("ButtonWave");
		Run.Tap("Button_BuyFireCreacker8");
		Assert.Equal(0, Run.Find("FireCrackers").transform.childCount);
		// Fly charges to full between 29.5 s and 30.5 s after the wave starts. Using it restarts
		// the charge from near zero and greys the button again.
		Run.Wait(29.5f);
		Assert.Equal(NotMoney, Tint("Button_BuyFireCreacker8"));
		Run.Wait(1f);
		Assert.Equal("100%", Run.Label("PercentFly"));
		Assert.Equal(White, Tint("Button_BuyFireCreacker8"));
		Run.Tap("Button_BuyFireCreacker8");
		Assert.Equal("Fly(Clone)", Run.Find("FireCrackers").transform.GetChild(0).name);
		Run.Wait(0.35f);
		Assert.True(ButtonGame.instan.percentageFireFight <= 2);
		Assert.NotEqual("100%", Run.Label("PercentFly"));
		Assert.Equal(NotMoney, Tint("Button_BuyFireCreacker8"));
	}

	[Fact]
	public void J22_FirstRunCalibratesTheFrameTime()
	{
		Run.Play(2);
		// With no stored frame time, calibration runs in the first 0.6 s. It saves 0.017 under
		// DentaTimeStable, sets the speed factor to 0.017 × 68 = 1.156 and removes TestTime.
		Assert.False(EnemyMoveController.instan.isTestTimeScale);
		Run.Wait(0.6f);
		Assert.Equal(0.017f, PlayerPrefs.GetFloat("DentaTimeStable", -1f));
		Assert.True(EnemyMoveController.instan.isTestTimeScale);
		Assert.Equal(0.017f * 68f, Run.Field<float>(EnemyMoveController.instan, "speedTestMobie"), 4);
		Assert.Null(Run.Find("TestTime"));
	}

	[Fact]
	public void J22_StoredFrameTimeRemovesTheObject()
	{
		Run.Fresh();
		// A stored 0.02 skips measuring: the factor becomes 0.02 × 68 = 1.36 and TestTime is
		// removed.
		PlayerPrefs.SetFloat("DentaTimeStable", 0.02f);
		Player.LoadScene("GamePlay");
		Run.Wait(0.1f);
		Assert.Null(Run.Find("TestTime"));
		Assert.True(EnemyMoveController.instan.isTestTimeScale);
		Assert.Equal(1.36f, Run.Field<float>(EnemyMoveController.instan, "speedTestMobie"), 4);
	}

	[Fact]
	public void J23_MoverWalksARoadThenDeactivates()
	{
		Run.Play(2);
		GameObject mover = Run.Find("ObjMove");
		// The mover leaves its start within about 10 s and deactivates at the end of its road.
		Vector3 start = mover.transform.position;
		Run.Wait(10.1f);
		Assert.NotEqual(start, mover.transform.position);
		Assert.True(Run.Until(() => !mover.activeSelf, 30f));

		// Each new speed picks a road among every template's copies, the second template's too.
		int secondRoad = RoundController.instan.numberRoadRandom + 1, farthest = 0;
		mover.SetActive(true);
		for (int speed = 3; speed < 8; speed++)
		{
			mover.GetComponent<ObjMove>().SetSpeed(speed);
			Run.Wait(10.1f);
			farthest = System.Math.Max(farthest, RoundController.drawPathScript_Lis.FindIndex(d => d.pointMoves_Lis.Contains(mover.transform.position)));
		}
		Assert.True(farthest >= secondRoad);
	}

	[Fact]
	public void J23_SetSpeedBelowTheMinimumStopsTheMover()
	{
		Run.Play(2);
		GameObject mover = Run.Find("ObjMove");
		// A speed of 0 is below the minimum, so the mover stays active at the origin.
		mover.GetComponent<ObjMove>().SetSpeed(0f);
		Run.Wait(40f);
		Assert.True(mover.activeSelf);
		Assert.Equal(Vector3.zero, mover.transform.position);
	}

	[Fact]
	public void J24_HandGoesToTheFirstFreeSpotOrOff()
	{
		Run.Play(2);
		// The camera is moved away first to check that showing the hand recentres it at (0, 0,
		// -10).
		Camera.main.transform.position = new Vector3(2f, 1f, -10f);
		GameController.instan.OnHandTest();
		Animator hand = Run.Find("HandSprite").GetComponent<Animator>();
		Assert.True(Run.Find("Hand").activeSelf);
		// The hand shows type 1 with no tower placed and type 2 once TutorialSpot1 holds one. It
		// turns off, setting isOffHand, when all three spots are taken.
		Assert.Equal(1, hand.GetInteger("TypeHand"));
		Assert.False(GameController.instan.isOffHand);
		Assert.Equal(new Vector3(0f, 0f, -10f), Camera.main.transform.position);
		GameObject defender = Run.Field<GameObject[]>(ButtonGame.instan, "fireCreackerObjectStart")[0];
		ButtonGame.instan.CreatObj(defender, Run.Find("TutorialSpot1").transform.position);
		GameController.instan.OnHandTest();
		Assert.Equal(2, hand.GetInteger("TypeHand"));
		foreach (string spot in new[] { "TutorialSpot2", "TutorialSpot3" }) ButtonGame.instan.CreatObj(defender, Run.Find(spot).transform.position);
		GameController.instan.OnHandTest();
		Assert.False(Run.Find("Hand").activeSelf);
		Assert.True(GameController.instan.isOffHand);
	}

	[Fact]
	public void J24_CallFlyAndOnOffYouLose()
	{
		Run.Play(2);
		// CallFly restarts the fly charge, so it reads 2% after 1 s.
		ButtonGame.instan.CallFly();
		Run.Wait(1f);
		Assert.Equal("2%", Run.Label("PercentFly"));
		// OnOffYouLose(true) shows the panel only after the settings button has been pressed, and
		// false hides it.
		GameController.instan.OnOffYouLose(true);
		Assert.False(Run.Find("YouLose").activeSelf);
		ButtonGame.instan.ButtonSetting();
		Run.Wait(0.1f);
		GameController.instan.OnOffYouLose(false);
		Assert.False(Run.Find("YouLose").activeSelf);
		GameController.instan.OnOffYouLose(true);
		Assert.True(Run.Find("YouLose").activeSelf);
	}
}
