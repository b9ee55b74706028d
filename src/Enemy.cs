using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An enemy of the pool: walks the road EnemyMoveController hands it and, at the road's end, costs
/// one health and leaves the field.
/// </summary>
public class Enemy : MonoBehaviour
{
	/// <summary>
	/// The enemy's sort, from the first character of its prefab's name.
	/// </summary>
	public string enemyIndex;
	public List<Vector3> pos_Lis = new List<Vector3>();
	public List<float> rotateZ_lis = new List<float>();
	public int alarmIndex;

	public void Move(float timeDelay, float speed)
	{
		base.StartCoroutine(this.MoveOnRoad(timeDelay, speed));
	}

	/// <summary>
	/// Waits timeDelay seconds of game time, then advances speed points a frame times the time
	/// scale, so it stands still while paused and runs double at 2x.
	/// </summary>
	private IEnumerator MoveOnRoad(float timeDelay, float speed)
	{
		yield return new WaitForSeconds(timeDelay);
		float index = 0f;
		bool isAlarm = false;
		while (index < this.pos_Lis.Count - 1)
		{
			int i = (int)index;
			base.transform.position = this.pos_Lis[i];
			base.transform.rotation = Quaternion.Euler(0f, 0f, this.rotateZ_lis[i]);
			if (!isAlarm && i >= this.alarmIndex)
			{
				isAlarm = true;
				GameController.instan.Alarm();
			}
			yield return null;
			index += speed * Time.timeScale;
		}
		GameController.instan.AddHelth(-1);
		EnemyMoveController.instan.AddNumberAndDisplayEnemy(-1);
		// Leaving enemyObjects lets EnemyMoveController see an empty field.
		base.transform.SetParent(null);
		base.gameObject.SetActive(false);
	}
}
