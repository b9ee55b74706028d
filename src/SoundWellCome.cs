using UnityEngine;

public class SoundWellCome : MonoBehaviour {


	[SerializeField] AudioClip clipCloseWellCome;
	[SerializeField] AudioClip clipOpenWellCome;

	

	/// <summary>
	/// Handlers apparently fired by animation events on the welcome panel.
	/// </summary>
	void SoundCloseWellCome()
	{
		CallSound(clipCloseWellCome);
	}
	void SoundOpenWellCome()
	{
		CallSound(clipOpenWellCome);
	}

	void CallSound(AudioClip clip)
	{
		SoundSceneBegin.instan.PlaySingle(clip);
	}
}
