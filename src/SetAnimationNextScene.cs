using UnityEngine;

public class SetAnimationNextScene : MonoBehaviour {

	[HideInInspector]
	public bool isSelectMap = false;
	[SerializeField] Transform posGooglePlus;

	public static SetAnimationNextScene instan;


	// Use this for initialization
	void Start () 
	{ if(instan == null)
			instan = this;

	}

	/// <summary>
	/// Named handler, apparently meant to be invoked by an animation event.
	/// </summary>
	void FinishAnimationSelectMap()
	{
		isSelectMap = true;
	}

	void WhenCloseLoadScenePlay()
	{
		Application.LoadLevel("SceneLoading");
	}
}
