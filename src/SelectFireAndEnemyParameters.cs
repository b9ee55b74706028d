/*
 * Plain holders for firecracker and enemy settings; each constructor only copies its arguments
 * into public fields, taking the firecracker's name first and storing the enemy's tAppear as
 * timeAppear.
 */
using UnityEngine;

public class FireCreackerParameter{

	public int level;
	public string name;
	public int fireHearted;
	public int moneyBuy;
	public FireCreackerParameter(string name, int level, int fireHearted, int moneyBuy)
	{
		this.level = level;
		this.name = name;
		this.fireHearted = fireHearted;
		this.moneyBuy = moneyBuy;
	}
}


public class Enemy1{

	public int index; 
	public int heart;
	public int moneyDied;
	public float timeAppear;
	public Enemy1(int index, int heart, int moneyDied, float tAppear)
	{
		this.index = index;
		this.heart = heart;
		this.moneyDied = moneyDied;
		this.timeAppear = tAppear;
	}
}
