/*
 * Plays the start scene's audio through two sources: one random music track and one-shot effects
 * sent by other scripts through the static instan.
 */
using UnityEngine;

public class SoundSceneBegin : MonoBehaviour {

	[SerializeField] AudioClip[] 	clipMusic;
	[SerializeField] AudioSource 	sourceSingle;
	[SerializeField] AudioSource	sourceMusic;
	public 	 static   SoundSceneBegin instan;


	void Start ()
	{
		if(instan == null)
			instan = this;

		// Music starts before the saved toggles run, and these then disable any source whose
		// setting is not 1.
		SoundTrack(clipMusic);
		ControlSoundNormal();
		ControlSoundTrack();
	}	


	void ControlSoundNormal()
	{
		if(PlayerPrefs.GetInt("SoundNormal",1) == 1)
			sourceSingle.enabled = true;
		else
			sourceSingle.enabled = false;
	}
	void ControlSoundTrack()
	{
		if(PlayerPrefs.GetInt("SoundTrack", 1) == 1)
			sourceMusic.enabled = true;
		else
			sourceMusic.enabled = false;
	}

	public void PlaySingle(AudioClip clip)
	{
		// Replacing the clip cuts off any effect still playing.
		sourceSingle.clip = clip;
		sourceSingle.Play();
	}
	void SoundTrack(AudioClip[] clip)
	{
		int index = Random.Range(0, clip.Length);
		sourceMusic.clip = clip[index];
		sourceMusic.Play();
	}
}
