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
	/// Called by the select-map animation's event when its opening clip ends.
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
