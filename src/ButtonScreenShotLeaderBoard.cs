/*
 * Handles taps on a button that either opens a leaderboard or captures the screen, flashes an
 * overlay sprite and shares the capture. The capture runs as a coroutine so it can wait for
 * rendering to finish and step the flash once per frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ButtonScreenShotLeaderBoard : MonoBehaviour {

	public enum typeB{
		screenShot,
		leaderBoard
	}

	[SerializeField] typeB type;
	[SerializeField] AudioClip clipTakeScreenShot;
	[SerializeField] GameObject obj_WhenClickScreenShot;
	// True from a screenshot's capture to its share, so a second tap cannot run a flash of its own
	// against it.
	bool isScreenShot;

	private void OnMouseDown ()
	{
		if (type == typeB.leaderBoard) 
		{
			Debug.Log("LeaderBoard");
			OnlineManager.RankShow(AdMobLeaderBoard.LEADERBOARD_ID);
		}
		else
		{
			StartCoroutine(StartScreenShot());
		}
			
	}
	

	IEnumerator StartScreenShot()
	{
		yield return UploadPNG();

	}

	IEnumerator UploadPNG() {  
		if (isScreenShot) yield break;
		isScreenShot = true;
		// ReadPixels copies from the current render target, so waiting for the end of the frame
		// makes it read the finished image.
		yield return new WaitForEndOfFrame();  
		CallSoundPlaySingle(clipTakeScreenShot);
		int width = Screen.width;  
		int height = Screen.height; 
		Texture2D tex = new Texture2D( width, height, TextureFormat.RGB24, false );  
		// Read screen contents into the texture  
		tex.ReadPixels( new Rect(0, 0, width, height), 0, 0 );  
		tex.Apply();

		float speedA = +0.2f;
		float speedADown = -0.2f;
		SpriteRenderer sprRenderer = obj_WhenClickScreenShot.GetComponent<SpriteRenderer>();
		sprRenderer.color = new Color(1,1,1,0.2f);
		// Alpha starts at 0.2 and gains 0.2 per frame; once past 0.4 the step flips to -0.2, which
		// also raises the threshold to 0.8, so it never flips back, and the loop ends at alpha 0
		// or below.
		do {
			sprRenderer.color += new Color(0,0,0,speedA);
			if(sprRenderer.color.a > 0.6f - speedA){speedA = speedADown;}

			yield return null;
		}while(sprRenderer.color.a > 0);


		AndroidSocialGate.StartShareIntent(string.Empty, "https://www.facebook.com/ExampleGamesPage", tex, string.Empty);
		isScreenShot = false;
		yield return null;
		Destroy(tex);
	}  
	void CallSoundPlaySingle(AudioClip c)
	{
		SoundSceneBegin.instan.PlaySingle(c);
	}
}
