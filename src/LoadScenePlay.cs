using UnityEngine;

/// <summary>
/// Loads the GamePlay scene as soon as this object starts.
/// </summary>
public class LoadScenePlay : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		Application.LoadLevel ("GamePlay");
	}
}
