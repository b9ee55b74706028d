/*
 * Registers the first instance as a static singleton and holds a private method that shows an
 * interstitial, printing a message if the call throws.
 */
using UnityEngine;

public class CloseShowIntertitial : MonoBehaviour
{
	public static CloseShowIntertitial instan;
	
	private void Start()
	{
		if (instan == null)
		{
			CloseShowIntertitial.instan = this;
		}
	}

	private void ShowIntertitial()
	{
		try
		{
			AdMobClass.instan.ShowFullBanner();
		}
		catch
		{
			print("Dang ko o scense playGame");
		}
	}
}
