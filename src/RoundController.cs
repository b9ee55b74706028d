/*
 * At startup, wraps each child road of this object in its own new parent and adds numberRoadRandom
 * jittered copies beside it. It then has every DrawPath under those parents compute its sampled
 * points and angles, collecting them into a static list that callers index by road number. The
 * controller then deactivates itself, so this runs once per enable.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoundController : MonoBehaviour {
	public static RoundController instan;
	[HideInInspector] public int numberRoadRandom;
	float epsilon;
	[HideInInspector]public List<Transform> roadParent_Lis = new List<Transform>();
	/// <summary>
	/// Static and cleared only in Start, so it holds the roads of the most recently started
	/// controller.
	/// </summary>
	public static List<DrawPath> drawPathScript_Lis = new List<DrawPath>();
	void Start () {
		if (instan == null) {
			instan = this;
		}
		// Maps up to 35 take the copy count and jitter from GameController. Later maps use a fixed
		// 12 copies and 0.268 jitter.
		if (GameController.instan.mapIndex <= 35) {
			numberRoadRandom = GameController.instan.numberRoadRandom;
			epsilon = GameController.instan.widthRoad;
		} else {
			numberRoadRandom = 12;
			epsilon = 0.268f;
		}
		CreatRandomRoads ();
		drawPathScript_Lis.Clear();
		for (int i = 0; i < roadParent_Lis.Count; i++) {
			for (int j = 0; j < roadParent_Lis [i].transform.childCount; j++) {
				DrawPath dp = roadParent_Lis [i].transform.GetChild (j).GetComponent <DrawPath>();
				dp.DrawPathNew ();
				drawPathScript_Lis.Add (dp);
			}
		}
		gameObject.SetActive (false);
	}
	public List<Vector3> GetPointOnRoad(int i){
		if (i < drawPathScript_Lis.Count) {
			return drawPathScript_Lis [i].pointMoves_Lis;
		}
		return new List<Vector3>();
	}
	public List<float> GetRotateZ(int i){
		if (i < drawPathScript_Lis.Count) {
			return drawPathScript_Lis [i].angleZ_Lis;
		}
		return new List<float>();
	}
	public int GetAlarmIndex(int i){
		if (i < drawPathScript_Lis.Count) {
			return drawPathScript_Lis [i].alarmIndex;
		}
		// An out-of-range index yields 5 instead of throwing.
		return 5;
	}
	void CreatRandomRoads(){
		int roundsCount = gameObject.transform.childCount;
		if (roundsCount > 0) {
			for (int i = 0; i < roundsCount; i++) {
				GameObject roadParent = new GameObject ("Road" + i);
				roadParent_Lis.Add (roadParent.transform);
			}
			// Reparenting removes a child from this object's list, so going from the last index
			// down keeps GetChild(i) on the road meant for parent i.
			for (int i = roundsCount - 1; i >= 0; i--) {
				gameObject.transform.GetChild (i).transform.SetParent (roadParent_Lis [i].transform);
			}
			for (int i = 0; i < roadParent_Lis.Count; i++) {
				GameObject obj = roadParent_Lis [i].transform.GetChild (0).gameObject;
				for (int j = 0; j < numberRoadRandom; j++) {
					GameObject objNew = Instantiate (obj, obj.transform.position, transform.rotation);
					Transform tranPosInRound = objNew.GetComponent <DrawPath> ().tranPosInRoundParent;
					// A road that reads its points from its own children has those copied children
					// shifted. Otherwise its point container is duplicated, shifted and assigned
					// to the copy. Each axis moves by up to epsilon either way, so 0.268 gives
					// offsets in [-0.268, 0.268].
					if (tranPosInRound.childCount < 2) {
						for (int k = 0; k < objNew.transform.childCount; k++) {
							Vector3 pos3 = objNew.transform.GetChild (k).position;
							pos3 = new Vector3 (pos3.x + Random.Range (-epsilon, epsilon), pos3.y + Random.Range (-epsilon, epsilon), pos3.z);
							objNew.transform.GetChild (k).position = pos3;
						}
					} else {
						GameObject objPosIn1 = Instantiate (tranPosInRound.gameObject, tranPosInRound.position, tranPosInRound.rotation);
						objPosIn1.transform.SetParent (objNew.transform);
						for (int k = 0; k < tranPosInRound.childCount; k++) {
							Vector3 pos3 = objPosIn1.transform.GetChild (k).position;
							pos3 = new Vector3 (pos3.x + Random.Range (-epsilon, epsilon), pos3.y + Random.Range (-epsilon, epsilon), pos3.z);
							objPosIn1.transform.GetChild (k).position = pos3;
						}
						objNew.GetComponent <DrawPath> ().tranPosInRoundParent = objPosIn1.transform;
					}
					objNew.transform.SetParent (roadParent_Lis [i].transform);
				}
			}
			for (int i = 0; i < roadParent_Lis.Count; i++) {
				roadParent_Lis [i].transform.SetParent (gameObject.transform);
			}
		} else {
			print ("Ban can Add Road (Co component class <DrawPath>) lam con cua doi tuong chua class RoundController");
		}
	}
}
