// Stand-in for the ad services (an AdMob banner class and a Unity Ads video class): a full-screen ad
// is only printed; a reward video counts as watched to the end, so it calls its callback. Whether a
// video is loaded and whether the device is online are settings, on by default.
using UnityEngine;

public class AdMobClass : MonoBehaviour
{
	public static AdMobClass instan;
	/// <summary>Setting: whether the stand-in device is online.</summary>
	public static bool deviceOnline = true;
	public bool isInternet = true;

	void Awake()
	{
		if (instan == null) instan = this;
	}

	public void ShowFullBanner() { Player.Print("ad: full-screen ad shown"); }

	public void CheckInternet() { isInternet = deviceOnline; }
}

public class AdUnity : MonoBehaviour
{
	public delegate void deleVoid();
	public static AdUnity instan;
	/// <summary>Setting: whether a reward video is loaded.</summary>
	public static bool videoLoaded = true;
	public deleVoid videoFinishCallBack;

	void Awake()
	{
		if (instan == null) instan = this;
	}

	public bool isLoadVideo() { return videoLoaded; }

	public void ShowVideoUnity()
	{
		Player.Print("ad: reward video shown");
		if (videoFinishCallBack != null) videoFinishCallBack();
	}
}
