/*
 * Over maxTime+1 frames, records Time.deltaTime rounded to milliseconds, then saves the most
 * frequent value under "DentaTimeStable" and hands it to EnemyMoveController.
 */
using UnityEngine;
using System.Collections.Generic;

public class TestTimeDeltatime : MonoBehaviour {

	// Use this for initialization
	[SerializeField] int maxTime;
	int count = 0;
	List<float> lisTimeD = new List<float>();
	List<float> lisTimeCheck = new List<float>();
	void Start () 
	{
		float dataTime = PlayerPrefs.GetFloat ("DentaTimeStable", -1f);
		if ( dataTime != -1 && dataTime != 0) {
			// Destroy takes effect at frame end, so the count is pushed past maxTime to make
			// Update return at once.
			count = maxTime + 10;
			Destroy(this.gameObject);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(count > maxTime)
		{
			Destroy(this.gameObject);
			return;
		}

		float dT = Time.deltaTime;
		dT = Mathf.Round(dT * 1000f) / 1000f;
		lisTimeD.Add(dT);
		
		if(!lisTimeCheck.Contains(dT))
		{
			lisTimeCheck.Add(dT);
		}
		if(count == maxTime)
		{
			DisPlayParameter();
		}

		count++;
	}

	void DisPlayParameter()
	{
		int count = 1;
		float dT = lisTimeCheck[0];
		for(int i = 0; i < lisTimeCheck.Count;i++)
		{
			int cT = NumberType(lisTimeCheck[i], lisTimeD);
			// Only a strict win replaces the pick, so ties keep the earlier value.
			if(count < cT)
			{
				count = cT;
				dT = lisTimeCheck[i];
			}
		}
		print ("DeltaTimeStable: "+dT + " number: "+count);
		PlayerPrefs.SetFloat("DentaTimeStable", dT);
		EnemyMoveController.instan.SetSpeedEnemy(dT);
	
	}

	int NumberType(float a, List<float> lisFloat)
	{
		int count = 0;
		foreach(float c in lisFloat)
		{
			if(a.Equals(c))
			{
				count++;
			}	
		}
		return count;
	}


}
