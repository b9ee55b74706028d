/*
 * Checks the map-data generator end to end. The helper makes a fresh run, adds a CreatMap to a new
 * object, sets its inspector fields and gives it an empty CrateDataMap. It then runs one frame,
 * and the tests inspect the filled asset. One test calls the private LiChoseFires through
 * reflection to see whether an upgrade changes the tower object it was passed.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class CreatMapTests
{
	static CrateDataMap Generate(int waveMax, int moneyStart, int difficleIndex, int numberSortEnemy)
	{
		// The fields and dataMap must all be set before RunFrame, because the waves are generated
		// during that frame.
		Run.Fresh(7);
		CrateDataMap data = ScriptableObject.CreateInstance<CrateDataMap>();
		CreatMap creat = new GameObject("CreatMap").AddComponent<CreatMap>();
		Inspector.Set(creat, "waveMax", waveMax);
		Inspector.Set(creat, "moneyStart", moneyStart);
		Inspector.Set(creat, "difficleIndex", difficleIndex);
		Inspector.Set(creat, "numberSortEnemy", numberSortEnemy);
		creat.dataMap = data;
		Player.RunFrame();
		return data;
	}

	[Fact]
	public void J25_StartFillsEveryWaveFromTheEnemiesTable()
	{
		CrateDataMap data = Generate(6, 200, 2, 8);
		Assert.Equal(6, data.parameterMap.Count);
		Assert.True(data.isDirty);
		// These are the expected timeAppearEnemy values keyed by enemySort. A sort that is missing
		// from this table makes the indexer throw, which fails the test.
		Dictionary<int, float> times = new Dictionary<int, float> { { 1, 1f }, { 2, 1.4f }, { 3, 1.7f }, { 4, 2.4f }, { 5, 2f }, { 6, 1.4f }, { 7, 3.7f }, { 8, 2.8f } };
		foreach (LisParaInWave wave in data.parameterMap)
		{
			Assert.NotEmpty(wave.lisEnemySortInWave);
			foreach (ParameterSortEnemy entry in wave.lisEnemySortInWave)
			{
				Assert.True(entry.numberEnemy > 0);
				Assert.Equal(times[entry.enemySort], entry.timeAppearEnemy);
			}
		}
	}

	[Fact]
	public void J25_AnUpgradeRaisesItsTowerInPlace()
	{
		Generate(2, 200, 2, 8);
		CreatMap creat = Run.Find("CreatMap").GetComponent<CreatMap>();
		List<FireCreackerParameter> towers = new List<FireCreackerParameter> { creat.fireCreacker[0] };
		// The arguments follow the parameter order. The list holds the same object as
		// fireCreacker[0], so a level of 5 shows the upgrade changed the existing tower rather
		// than a copy.
		object[] args = { "FireCrackerUp", 1000, towers, creat.fireCreacker };
		typeof(CreatMap).GetMethod("LiChoseFires", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(creat, args);
		Assert.Equal(new[] { 5 }, towers.Select(t => t.level));
	}

	[Fact]
	public void J25_TheTopSortIsWrittenToo()
	{
		CrateDataMap data = Generate(4, 500, 3, 2);
		// With numberSortEnemy 2, at least one wave must contain sort 2, the highest sort allowed.
		Assert.Contains(data.parameterMap, wave => wave.lisEnemySortInWave.Exists(e => e.enemySort == 2));
	}
}
