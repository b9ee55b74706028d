/*
 * Moves the object along the sampled points and Z angles of a randomly picked road from
 * RoundController after a random delay of up to 10 seconds, then deactivates it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ObjMove : MonoBehaviour {

	[SerializeField][Range(0, 8)]float speedMove;
	[SerializeField][Range(0, 8)]float speedRotate;
	Coroutine moveByLis_Cor;
	float speedOld;
	private void Start()
	{
		SetSpeed(speedMove);
	}
	public void SetSpeed(float speed_Float){
		// A new speed of 0.01 or more restarts movement from the start of a freshly picked road. A
		// speed below 0.01 only stops the current run.
		if(speed_Float != speedOld && speed_Float >= 0.01f){
			if(moveByLis_Cor != null)
			{
				StopCoroutine(moveByLis_Cor);
				moveByLis_Cor = null;
			}
			// Any registered DrawPath, copies included; with none registered the lists are empty,
			// so the object deactivates after the delay.
			int indexRoad = Random.Range(0, RoundController.drawPathScript_Lis.Count);
			moveByLis_Cor = StartCoroutine(MoveByList(RoundController.instan.GetPointOnRoad(indexRoad), RoundController.instan.GetRotateZ(indexRoad), speed_Float));
		}else if(speed_Float < 0.01f && moveByLis_Cor != null)
		{
			StopCoroutine(moveByLis_Cor);
			moveByLis_Cor = null;
		}
		speedOld = speed_Float;
	}
	IEnumerator MoveByList(List<Vector3> pos_Lis,List<float> rotateZ_lis, float speed)
	{
		yield return new WaitForSeconds(Random.Range(0f, 10f));
		// At speed 1 or more the speed is truncated to a per-frame point stride, so 2.7 visits
		// every 2nd point. Below 1 each point waits 0.01/speed seconds, so 0.5 waits 0.02 s.
		if (speed >= 1) {
			int speedInt = (int)speed;
			for (int i = 0; i < pos_Lis.Count; i += speedInt) {
				transform.position = pos_Lis [i];
				transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.Euler (0, 0, rotateZ_lis [i]), Time.deltaTime * speedRotate);
				yield return null;
			}
		}else{
			float wait = 0.01f / speed;
			for (int i = 0; i < pos_Lis.Count; i ++) {
				transform.position = pos_Lis [i];
				transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.Euler (0, 0, rotateZ_lis [i]), Time.deltaTime * speedRotate);
				yield return new WaitForSeconds (wait);
			}
		}
		gameObject.SetActive (false);
	}
}
