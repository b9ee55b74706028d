using UnityEngine;

public class SoundWellCome : MonoBehaviour {


	[SerializeField] AudioClip clipCloseWellCome;
	[SerializeField] AudioClip clipOpenWellCome;

	

	/// <summary>
	/// Called by the welcome panel's animation events.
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
