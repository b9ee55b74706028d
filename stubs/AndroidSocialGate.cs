// Stand-in for the Android native sharing plug-in: the share intent is printed with the image's size.
using UnityEngine;

public static class AndroidSocialGate
{
	public static void StartShareIntent(string caption, string message, Texture2D texture, string packageNamePattern)
	{
		Player.Print("share: " + message + " image " + texture.width + "x" + texture.height);
	}
}
