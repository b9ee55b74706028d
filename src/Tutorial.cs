using UnityEngine;

/// <summary>
/// The tutorial's state, set on the scene object; on map 1 it holds the camera and the buttons
/// while isTutorial is on.
/// </summary>
public class Tutorial : MonoBehaviour
{
	public static Tutorial instan;
	public bool isTutorial;
	public bool isTutoFly;

	private void Awake()
	{
		if (instan == null)
		{
			instan = this;
		}
	}
}
