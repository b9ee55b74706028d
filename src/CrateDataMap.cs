/*
 * Serializable data asset for a map: a list of waves, each a list of entries holding enemySort,
 * numberEnemy and timeAppearEnemy values.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
[System.Serializable]
public class ParameterSortEnemy
{
	public int enemySort;
	public int numberEnemy;
	public float timeAppearEnemy;
}
[System.Serializable]
public class LisParaInWave
{
	public List<ParameterSortEnemy> lisEnemySortInWave = new List<ParameterSortEnemy>();
}
[CreateAssetMenu(fileName = "Map", menuName = "CreatDataMap/ParameterMap", order = 1)]
public class CrateDataMap : ScriptableObject 
{
	public List<LisParaInWave> parameterMap = new List<LisParaInWave>();
}
