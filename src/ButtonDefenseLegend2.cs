/*
 * Handles taps on a collider-based button in one of three configured roles: launch another
 * installed Android app, open its store page and hide the button's parent, or only hide the
 * parent. When the app cannot be launched, the assigned download prompt object is shown instead.
 */
using UnityEngine;
using System;

public class ButtonDefenseLegend2 : MonoBehaviour {
	[SerializeField]private typeBDLegend2 type;
	[SerializeField]GameObject obj_YesNoDownLoad;
	void OnMouseDown()
	{
		if (type == typeBDLegend2.open) {
			OpenApp ("com.DrabeVia.Defense.Legend2");
		} else if (type == typeBDLegend2.clickYes) {
			Application.OpenURL ("https://play.google.com/store/apps/details?id=com.DrabeVia.Defense.Legend2");
			transform.parent.gameObject.SetActive (false);
		} else if (type == typeBDLegend2.clickNo) {
			transform.parent.gameObject.SetActive (false);
		}
	}
	/// <summary>
	/// A launch-intent lookup that throws or returns null counts as "not installed". The Java
	/// wrappers are disposed after use, whichever branch ran.
	/// </summary>
	void OpenApp(string packageName)
	{
		bool fail = false;
		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject packageManager = currentActivity.Call<AndroidJavaObject>("getPackageManager");
		AndroidJavaObject launchIntent = null;
		try {
			launchIntent = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", packageName);
		} catch (Exception) {
			fail = true;
		}
		if (fail || launchIntent == null) {
			obj_YesNoDownLoad.SetActive (true);
		} else {
			currentActivity.Call ("startActivity", launchIntent);
		}
		unityPlayer.Dispose ();
		currentActivity.Dispose ();
		packageManager.Dispose ();
		if (launchIntent != null) {
			launchIntent.Dispose ();
		}
	}
}
