/*
 * Serializable group of a buy-fire button, its price text and price.
 */
using UnityEngine;

[System.Serializable]
public class ButtonFireSprite {
	public GameObject buttonBuyFire;
	public GameObject moneyBuyFireText;
	public int moneyBuy;
}
