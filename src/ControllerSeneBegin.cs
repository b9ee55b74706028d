/*
 * Lays out the map-select screen from saved progress: the highest reached map, read from "MapMax"
 * with a default of 1, gets the target marker and sprite and is scrolled into view, and each
 * earlier map is shown as finished with its saved star count.
 */
using UnityEngine;

public class ControllerSeneBegin : MonoBehaviour {

	[SerializeField] GameObject objectTarget;
	[SerializeField] GameObject objectSelectMap;
	[SerializeField] Sprite spriteMapTarget;
	[SerializeField] Sprite spriteMapFinished;
	[SerializeField] Sprite[] spriteStar;
	[SerializeField] Transform positionDisplayTarget;

	// Use this for initialization
	void Start () 
	{
		PosTarget();
		DisPlayStar();
	}
	void PosTarget()
	{
		int mapMax = PlayerPrefs.GetInt("MapMax", 1);
		objectTarget.transform.position = objectSelectMap.transform.GetChild(mapMax-1).transform.position;
		objectSelectMap.transform.GetChild(mapMax-1).gameObject.GetComponent<SpriteRenderer>().sprite = spriteMapTarget;
		
		// Example: marker at x 5 and display point at x 1 give 4, so the map shifts 4 left and the
		// marker lands at x 1.
		float xTargetPos = objectTarget.transform.position.x - positionDisplayTarget.position.x;
		Vector3 posCurrent = objectSelectMap.transform.position;
		posCurrent.x -= xTargetPos;
		objectSelectMap.transform.position = posCurrent;
		
	}
	void DisPlayStar()
	{
		int i = 0;
		for(i= 0; i < PlayerPrefs.GetInt("MapMax", 1)-1; i++)
		{
			objectSelectMap.transform.GetChild(i).gameObject.GetComponent<SpriteRenderer>().sprite = spriteMapFinished;
			// A "NumberStar" value of n picks spriteStar[n-1].
			objectSelectMap.transform.GetChild(i).transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().sprite = spriteStar[PlayerPrefs.GetInt("NumberStar"+(i+1), 1)-1];
			objectSelectMap.transform.GetChild(i).transform.GetChild(1).gameObject.SetActive(true);
		}
		objectSelectMap.transform.GetChild(i).transform.GetChild(1).gameObject.SetActive(true);
	}
}
