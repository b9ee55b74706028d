/*
 * Generates a map's wave list when Start runs. It fills a price table of five tower types over
 * five levels and a table of seventeen enemy entries. It then simulates a player who buys and
 * upgrades towers with the start money plus all kill rewards so far. For each wave it picks random
 * enemies whose summed cost fits the towers' summed fireHearted. Each wave is appended as text to
 * textWaves, and SaveFileText then parses that text back into dataMap.parameterMap, so both tables
 * must be filled before Map runs.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class CreatMap : MonoBehaviour
{
	[SerializeField]
	private int mapIndex;

	[SerializeField]
	private int waveMax;

	[SerializeField]
	private int moneyStart;

	/// <summary>
	/// Base number of budget rounds LiRandomEnemy spends per wave; later waves add 3, 6 or 10 to
	/// it.
	/// </summary>
	[SerializeField]
	private int difficleIndex;

	/// <summary>
	/// Caps the enemy index LiRandomEnemy may pick and bounds the sorts WriteFileText counts, so it
	/// should not exceed the enemy table's 17 entries.
	/// </summary>
	[SerializeField]
	private int numberSortEnemy;

	/// <summary>
	/// Full tower table; MoneyTotalFireCracker reads this field directly rather than a parameter,
	/// so it must stay filled.
	/// </summary>
	public List<FireCreackerParameter> fireCreacker = new List<FireCreackerParameter>();
	public List<Enemy1> enemy = new List<Enemy1>();


	private string path;
	/// <summary>
	/// Starts null and grows by one block per wave; the first += on null yields just that block.
	/// </summary>
	private string textWaves;

	public CrateDataMap dataMap;

	// Use this for initialization
	void Start ()
	{
		// Each name and level pair appears once, because FireCrackerLevel returns the first match.
		fireCreacker.Add (new FireCreackerParameter ("FireNormal", 1, 200, 20));
		fireCreacker.Add (new FireCreackerParameter ("FireNormal", 2, 477, 20));
		fireCreacker.Add (new FireCreackerParameter ("FireNormal", 3, 860, 40));
		fireCreacker.Add (new FireCreackerParameter ("FireNormal", 4, 1660, 80));
		fireCreacker.Add (new FireCreackerParameter ("FireNormal", 5, 3200, 160));

		fireCreacker.Add (new FireCreackerParameter ("FireLaze", 1, 540, 50));
		fireCreacker.Add (new FireCreackerParameter ("FireLaze", 2, 1077, 50));
		fireCreacker.Add (new FireCreackerParameter ("FireLaze", 3, 2027, 100));
		fireCreacker.Add (new FireCreackerParameter ("FireLaze", 4, 4072, 200));
		fireCreacker.Add (new FireCreackerParameter ("FireLaze", 5, 8081, 400));

		fireCreacker.Add (new FireCreackerParameter ("FireRocket", 1, 833, 80));
		fireCreacker.Add (new FireCreackerParameter ("FireRocket", 2, 1600, 80));
		fireCreacker.Add (new FireCreackerParameter ("FireRocket", 3, 3200, 160));
		fireCreacker.Add (new FireCreackerParameter ("FireRocket", 4, 6403, 320));
		fireCreacker.Add (new FireCreackerParameter ("FireRocket", 5, 12670, 640));


		fireCreacker.Add (new FireCreackerParameter ("FireBurn", 1, 1009, 120));
		fireCreacker.Add (new FireCreackerParameter ("FireBurn", 2, 2462, 120));
		fireCreacker.Add (new FireCreackerParameter ("FireBurn", 3, 4833, 240));
		fireCreacker.Add (new FireCreackerParameter ("FireBurn", 4, 9035, 480));
		fireCreacker.Add (new FireCreackerParameter ("FireBurn", 5, 18003, 960));

		fireCreacker.Add (new FireCreackerParameter ("FireLight", 1, 1212, 200));
		fireCreacker.Add (new FireCreackerParameter ("FireLight", 2, 3000, 200));
		fireCreacker.Add (new FireCreackerParameter ("FireLight", 3, 6555, 400));
		fireCreacker.Add (new FireCreackerParameter ("FireLight", 4, 12319, 800));
		fireCreacker.Add (new FireCreackerParameter ("FireLight", 5, 24108, 1600));


		enemy.Add (new Enemy1 (1, 50, 2, 1f));
		enemy.Add (new Enemy1 (2, 250, 4, 1.4f));
		enemy.Add (new Enemy1 (3, 500, 8, 1.7f));
		enemy.Add (new Enemy1 (4, 1000, 16, 2.4f));
		enemy.Add (new Enemy1 (5, 2000, 30, 2f));
		enemy.Add (new Enemy1 (6, 400, 8, 1.4f));
		enemy.Add (new Enemy1 (7, 4000, 40, 3.7f));
		enemy.Add (new Enemy1 (8, 7000, 60, 2.8f));
		enemy.Add (new Enemy1 (9, 13000, 90, 2.2f));
		enemy.Add (new Enemy1 (10, 23000, 130, 2.6f));
		enemy.Add (new Enemy1 (11, 35000, 180, 3.5f));
		enemy.Add (new Enemy1 (12, 68000, 240, 3.9f));
		enemy.Add (new Enemy1 (13, 105000, 300, 4.2f));
		enemy.Add (new Enemy1 (14, 200000, 350, 3.9f));
		enemy.Add (new Enemy1 (15, 400000, 410, 3.9f));
		enemy.Add (new Enemy1 (16, 680000, 500, 3f));
		enemy.Add (new Enemy1 (17, 1000000, 500, 3f));

		// With mapIndex 3 this gives "Assets/Resources/Map3.txt".
		path = "Assets/Resources/Map" + mapIndex + ".txt";

		Map (moneyStart, waveMax, fireCreacker, enemy);
	}

	private void Map (int moneyStart, int waveMax, List<FireCreackerParameter> fCracker, List<Enemy1> enemy)
	{
		List<FireCreackerParameter> fCrackerPlaying = null;
		List<Enemy1> enemyWave = new List<Enemy1> ();

		enemyWave.Clear ();
		int i = 1;
		// Wave 1 buys only level-1 towers from the starting money; fCrackerPlaying is null here, so
		// LiChoseFires creates the list.
		fCrackerPlaying = LiChoseFires ("New", moneyStart, fCrackerPlaying, fCracker);
		enemyWave = LiRandomEnemy(HeartFire(fCrackerPlaying), enemy, i);
		WriteFileText (i, enemyWave);

		// The do-while body runs at least once, so wave 2 is generated even when waveMax is 1 or
		// less.
		i = 2;
		int moneyNext = MoneyTotalEnemy (enemyWave);
		do {
			int moneyCurrent = MoneyTotalFireCracker (fCrackerPlaying);
			// Budget is start money plus all kill rewards so far, minus the price of every tower
			// bought; an upgraded tower counts the price of each level up to its own.
			int MoneyRemain = moneyStart + moneyNext - moneyCurrent;

			// Range(0, 3) yields 0, 1 or 2, so below 12 towers a new purchase has a one-in-three
			// chance and an upgrade two in three; at 12 or more, only upgrades happen.
			if (fCrackerPlaying.Count < 12) {
				int choice = UnityEngine.Random.Range (0, 3);
				if (choice == 0) {
					fCrackerPlaying = LiChoseFires ("New", MoneyRemain, fCrackerPlaying, fCracker);
				} else {
					fCrackerPlaying = LiChoseFires ("FireCrackerUp", MoneyRemain, fCrackerPlaying, fCracker);
				}
			} else {
				fCrackerPlaying = LiChoseFires ("FireCrackerUp", MoneyRemain, fCrackerPlaying, fCracker);
			}

			enemyWave = LiRandomEnemy (HeartFire (fCrackerPlaying), enemy, i);
			WriteFileText (i, enemyWave);
			i++;
			// Rewards are added after the wave is written, so the next wave's budget includes this
			// wave's kills.
			moneyNext += MoneyTotalEnemy (enemyWave);

			enemyWave.Clear ();
		} while (i <= waveMax);

		SaveFileText (path, textWaves);
	}

	/// <summary>
	/// Turns one wave's enemies into lines of "sort:count:time", in ascending sort order, and
	/// appends them under a "WaveN" header to textWaves.
	/// </summary>
	private void WriteFileText (int wIndex, List<Enemy1> lisEnemy)
	{
		string enemyWave = String.Empty;
		foreach (var item in lisEnemy) {
			enemyWave += String.Empty + item.index + "\n";
		}

		// The trailing "\n" leaves one empty last element; TryParse gives it 0, so it never
		// matches a sort from 1 up.
		char[] charSplit1 = { '\n' };
		string[] lisEnemyWave = enemyWave.Split (charSplit1);
		for (int i = 0; i < lisEnemyWave.Length-1; i++) {
			for (int j = i + 1; j < lisEnemyWave.Length; j++) {
				int index_i = 1;
				int index_j = 1;
				int.TryParse (lisEnemyWave [i], out index_i);
				int.TryParse (lisEnemyWave [j], out index_j);
				if(index_i > index_j)
				{
					lisEnemyWave [i] = String.Empty + index_j;
					lisEnemyWave [j] = String.Empty + index_i;
				}
			}
		}
			
		string wave = "Wave" + wIndex + "\n";
		// Every sort from 1 to numberSortEnemy, the top one that LiRandomEnemy can pick included.
		for (int i = 1; i <= numberSortEnemy; i++) {
			int count = 0;

			foreach (var item in lisEnemyWave) {
				if (item.Equals(String.Empty + i)) {
					count ++;
				}
			}

			// Sorts with no picks in this wave get no line.
			if (count != 0) {
				// With picks 2, 1 and 2 in wave 3, the block is "Wave3", then "1:1:t1" and
				// "2:2:t2", where t is the timeAppear of table entry i - 1.
				wave += String.Empty + i + ":" + count + ":" + enemy [i - 1].timeAppear + "\n";
			}
		}
		textWaves += wave;
	}

	/// <summary>
	/// Parses the "WaveN" blocks back into one LisParaInWave per wave, each holding one
	/// ParameterSortEnemy per "sort:count:time" line, and then marks dataMap dirty.
	/// </summary>
	private void SaveFileText (string path, string text)
	{
		print ("Text: " + text);

		char[] charSplit = { '\n' };
		char[] charSplit1 = { ':' };
		string[] allLine = text.Split (charSplit);
		// The generated waves replace any the asset held.
		dataMap.parameterMap.Clear ();
		for (int i = 0; i < allLine.Length; i++) {
			if (allLine [i].Contains ("Wave")) {
				continue;
			}

			LisParaInWave lisEnemySortInwave = new LisParaInWave ();
			List<ParameterSortEnemy> waveEnemyParameter = new List<ParameterSortEnemy> ();
			List<int> soldier = new List<int> ();
			// Consumes data lines until the next header; the empty element left by the final "\n"
			// fails the length check and ends the last wave. The outer i++ then steps past the
			// header that stopped this loop.
			do {
				string[] data = allLine [i].Split (charSplit1);
				if (data.Length >= 2) {
					int sortEnemy;
					int.TryParse (data [0], out sortEnemy);
					int num_enemy;
					int.TryParse (data [1], out num_enemy);
					float time_enemy;
					float.TryParse (data [2], out time_enemy);

					ParameterSortEnemy parEnemyInWave = new ParameterSortEnemy ();
					parEnemyInWave.enemySort = sortEnemy;
					parEnemyInWave.numberEnemy = num_enemy;
					parEnemyInWave.timeAppearEnemy = time_enemy;
					waveEnemyParameter.Add (parEnemyInWave);

					i ++;
				} else {
					break;
				}
			}while(!allLine [i].Contains ("Wave") && i < allLine.Length);
			lisEnemySortInwave.lisEnemySortInWave = waveEnemyParameter;

			dataMap.parameterMap.Add (lisEnemySortInwave);
		}

		dataMap.SetDirty ();
	}

	/// <summary>
	/// "New" appends randomly bought level-1 towers to the list, creating it when null. Any other
	/// type upgrades towers in place, so the returned list is the same object that was passed in.
	/// </summary>
	private List<FireCreackerParameter> LiChoseFires (string type, int money, List<FireCreackerParameter> fCrackerPlaying, List<FireCreackerParameter> fCracker)
	{
		List<FireCreackerParameter> fireCracker = fCrackerPlaying;
		if (type == "New") {
			if (fireCracker == null) {
				fireCracker = LiRandomFireCreacker (money, LiFireCrackerLevel (1, fCracker));
			} else {
				fireCracker.AddRange (LiRandomFireCreacker (money, LiFireCrackerLevel (1, fCracker)).ToArray ());
			}
		} else {
			// The loop stops when money falls below 20 or below the cheapest current entry in the
			// owned list, not the next-level price.
			int count = 0;
			// An upgrade replaces the tower's entry with the next-level one; count caps retries at
			// 100 when random picks hit a max-level or unaffordable tower.
			while (checkMoney(money, fCrackerPlaying) && count < 100){
				count ++;
				int index = UnityEngine.Random.Range (0, fCrackerPlaying.Count);
				// Returns null for a level-5 tower, since no level 6 exists, so that pick is
				// skipped.
				FireCreackerParameter fcPar = FireCrackerLevel (fCrackerPlaying [index].name, fCrackerPlaying [index].level + 1, fCracker);
				if (fcPar != null) {
					if (money >= fcPar.moneyBuy) {
						money -= fcPar.moneyBuy;
						fireCracker [index] = fcPar;
					}
				}
			}
		}
		return fireCracker;
	}

	/// <summary>
	/// Filters the table by level; level 1 yields the five base towers in table order.
	/// </summary>
	private List<FireCreackerParameter> LiFireCrackerLevel (int level, List<FireCreackerParameter> fCracker)
	{
		List<FireCreackerParameter> fireCracker = new List<FireCreackerParameter> ();
		for (int i = 0; i < fCracker.Count; i++) {
			if (fCracker [i].level == level) {
				fireCracker.Add (fCracker [i]);
			}
		}
		return fireCracker;
	}

	private FireCreackerParameter FireCrackerLevel (string nameFireCracker, int level, List<FireCreackerParameter> fCracker)
	{
		foreach (var item in fCracker) {
			if (item.name == nameFireCracker && item.level == level) {
				return item;
			}
		}
		return null;
	}

	/// <summary>
	/// Picks with replacement, so the same tower may be bought several times. Each affordable pick
	/// is deducted; an unaffordable one only uses up one of the 100 attempts.
	/// </summary>
	private List<FireCreackerParameter> LiRandomFireCreacker (int money, List<FireCreackerParameter> fCracker)
	{
		List<FireCreackerParameter> fireCracker = new List<FireCreackerParameter> ();
		fireCracker.Clear ();
		int count = 0;
		while (checkMoney(money, fCracker) && count <100) {
			count ++;
			int index = UnityEngine.Random.Range (0, fCracker.Count);
			if (fCracker [index].moneyBuy <= money) {
				fireCracker.Add (fCracker [index]);
				money -= fCracker [index].moneyBuy;
			}
		}
		return fireCracker;
	}

	private int HeartFire (List<FireCreackerParameter> fCracker)
	{
		int heartFire = 0;
		foreach (var item in fCracker) {
			heartFire += item.fireHearted;
		}
		return heartFire;
	}

	private int MoneyTotalEnemy (List<Enemy1> enemy)
	{
		int money = 0;
		foreach (var item in enemy) {
			money += item.moneyDied;
		}
		return money;
	}

	/// <summary>
	/// Sums the purchase price of every level up to each tower's own. A level-3 FireNormal adds the
	/// moneyBuy of its level 1, 2 and 3 entries from fireCreacker.
	/// </summary>
	private int MoneyTotalFireCracker (List<FireCreackerParameter> fCracker)
	{
		int money = 0;
		foreach (var item in fCracker) {
			for (int level = 1; level <= item.level; level++) {
				money += FireCrackerLevel (item.name, level, fireCreacker).moneyBuy;
			}
		}
		return money;
	}

	/// <summary>
	/// Returns false when money is under 20 or under the cheapest moneyBuy in the list. An empty
	/// list leaves the minimum at 1000000, so it returns false for any smaller sum.
	/// </summary>
	private bool checkMoney (int money, List<FireCreackerParameter> fCracker)
	{
		if (money < 20) {
			return false;
		}

		int minMoney = 1000000;
		foreach (var item in fCracker) {
			if (minMoney >= item.moneyBuy) {
				minMoney = item.moneyBuy;
			}
		}
		if (money < minMoney) {
			return false;
		}

		return true;
	}


	/// <summary>
	/// Each outer round spends a fresh copy of the full heartFire budget, so a wave's total enemy
	/// cost is about maxSortEnemy times heartFire. The picks are table entries, with zero-based
	/// index i meaning sort i + 1.
	/// </summary>
	private List<Enemy1> LiRandomEnemy (int heartFire, List<Enemy1> enemyList, int waveCurrent)
	{
		List<Enemy1> lisSortEnemy = new List<Enemy1> ();
		int index = 0;
		// From wave 13 this adds 3, from wave 17 it adds 6, and past wave 18 it adds 10.
		int maxSortEnemy = difficleIndex;

		if (waveCurrent >= 13) {
			maxSortEnemy = difficleIndex + 3;
		}
		if (waveCurrent >= 17) {
			maxSortEnemy = difficleIndex + 6;
		}
		if (waveCurrent > 18) {
			maxSortEnemy = difficleIndex + 10;
		}
		while (index < maxSortEnemy) {

			int heartFireTemp = heartFire;
			index += 1;
			// Range's upper bound is exclusive: by default f is 1–5 and b is 1–3. Waves 6–10 use f
			// 1–7 and b 1–2. Waves 11–15 use f 1–9 and b fixed at 1. Waves after 17 redraw b from
			// 1–3.
			int f = UnityEngine.Random.Range (1, 6);
			int b = UnityEngine.Random.Range (1, 4);

			if (waveCurrent >= 6 && waveCurrent <= 10) {
				f = UnityEngine.Random.Range (1, 8);
				b = UnityEngine.Random.Range (1, 3);
			}

			if (waveCurrent > 10 && waveCurrent < 16) {
				f = UnityEngine.Random.Range (1, 10);
				b = UnityEngine.Random.Range (1, 2);
			} else if (waveCurrent > 17) {
				b = UnityEngine.Random.Range (1, 4);
			}

			int maxEnemyInWave = waveCurrent + f;
			if (maxEnemyInWave > numberSortEnemy) {
				maxEnemyInWave = numberSortEnemy;
			}

			// For wave 4 with f = 3 and b = 2, max is 7 and min is min(2, 7 − 5) = 2, so Range(2,
			// 7) picks indices 2–6.
			int minEnemyInWave = waveCurrent - b;
			if (minEnemyInWave > maxEnemyInWave - (f + b)) {
				minEnemyInWave = maxEnemyInWave - (f + b);
			}
			if (minEnemyInWave < 0) {
 				minEnemyInWave = 0;
			}

			// Wave 1 uses the lowest entries: only index 0 when heartFireTemp is at most 468,
			// index 0 or 1 up to 860, and otherwise the usual range.
			if (waveCurrent == 1) {
				minEnemyInWave = 0;
				if (heartFireTemp <= 468) {
					maxEnemyInWave = 1;
				} else if(heartFireTemp <= 860) {
					maxEnemyInWave = 2;
				}
			}

			// Draws until 50 or less of the budget remains or 100 draws are spent; an entry
			// costing more than the remaining budget is skipped rather than ending the round.
			int count = 0;
			while (heartFireTemp > 50 && count < 100) {
				count ++;
				int i = UnityEngine.Random.Range (minEnemyInWave, maxEnemyInWave);
				if (enemyList [i].heart <= heartFireTemp) {
					lisSortEnemy.Add (enemyList [i]);
					heartFireTemp -= enemyList [i].heart;
				}
			}
		}

		return lisSortEnemy;
	}

}
