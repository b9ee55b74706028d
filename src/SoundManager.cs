/*
 * Plays all game audio and lives across scene loads as the single instan object. Two switches are
 * stored in PlayerPrefs, "SoundNormal" for effects and "SoundTrack" for music, both on by default.
 * Effects are muted by disabling their sources; music is muted by setting the volume to 0, so it
 * keeps playing silently. Four looping channels remember which caller id started them, and
 * one-shot clips rotate through a pool of sources. A repeating invoke picks a random track
 * whenever the music source has stopped.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    [SerializeField]
    private AudioSource sourceLoopLaze, sourceLoopSlow,
        sourceLoopBurnFire, sourceLoopLight;

    [SerializeField]
    private AudioSource musicSource;

    /// <summary>
    /// Pool of one-shot sources used in turn by PlaySingle.
    /// </summary>
    [SerializeField]
    private AudioSource[] arrSourceSinger;

    [SerializeField]
    private AudioClip[] clipMusic;

    public AudioClip clipUpLevel;
    public AudioClip clipUpComplete;
    public AudioClip clipHellFire;

    public AudioClip clipButtonTargetNearest;
    public AudioClip clipButtonTargetStrongest;
    public AudioClip clipButtonTargetWeakest;
    public AudioClip clipButtonSell;

    [SerializeField]
    private TextMesh textButtonSoundNormal;

    [SerializeField]
    private TextMesh textButtonSoundTrack;

    public static SoundManager instan;

    /// <summary>
    /// The first instance becomes instan and a later duplicate destroys its own object. The saved
    /// switches are then applied and the button texts set to match. Looping effects are only
    /// started when effect sound is on.
    /// </summary>
    void Start() // create instance of SoundManage
    {
        if (instan == null)
        {
            instan = this;
        }
        else if (instan != this)
        {
            Destroy(gameObject);
        }
        if (StartScenePlaySoundNormal() == true)
        {
            textButtonSoundNormal.text = "Sound On";
            PlayAllSoundLoop();
        }
        else
        {
            textButtonSoundNormal.text = "Sound Off";
        }

        if (StartScenePlaySoundTrack() == true)
        {
            textButtonSoundTrack.text = "Music On";
        }
        else
        {
            textButtonSoundTrack.text = "Music Off";
        }
        // Music is checked at once, then every rd seconds; RandomizeMusic retimes the repeat to each
        // new track's rd.
        InvokeRepeating("RandomSoundTrack", 0f, rd);
        DontDestroyOnLoad(gameObject);
    }

    private bool StartScenePlaySoundNormal()
    {
        if (PlayerPrefs.GetInt("SoundNormal", 1) == 1)
        {
            OnAllSoundNormal();
            return true;
        }
        else
        {
            OffAllSoundNormal();
            return false;
        }
    }

    private bool StartScenePlaySoundTrack()
    {
        if (PlayerPrefs.GetInt("SoundTrack", 1) == 1)
        {
            OnSoundTrack();
            return true;
        }
        else
        {
            OffSoundTrack();
            return false;
        }
    }

    /// <summary>
    /// Flips the effect switch and returns the new state, true meaning on.
    /// </summary>
    public bool ControlSoundNormal()
    {
        if(PlayerPrefs.GetInt("SoundNormal", 1) == 1)
        {
            OffAllSoundNormal();
            return false;
        }
        else
        {
            OnAllSoundNormal();
            return true;
        }
    }

    public bool ControlSoundTrack()
    {
        if (PlayerPrefs.GetInt("SoundTrack", 1) == 1)
        {
            OffSoundTrack();
            return false;
        }
        else
        {
            OnSoundTrack();
            return true;
        }
    }
     /// <summary>
     /// Besides disabling every source, this clears the loop clips. Turning sound back on therefore
     /// leaves the loops silent until a Play...Loop call assigns a clip again.
     /// </summary>
     private void OffAllSoundNormal()
    {

        PlayerPrefs.SetInt("SoundNormal",0);

        sourceLoopBurnFire.enabled = false;
        sourceLoopBurnFire.clip = null;
        sourceLoopLaze.enabled = false;
        sourceLoopLaze.clip = null;
        sourceLoopSlow.enabled = false;
        sourceLoopSlow.clip = null;
        sourceLoopLight.enabled = false;
        sourceLoopLight.clip = null;

        foreach (AudioSource ob in arrSourceSinger)
        {
            ob.enabled = false;
        }
    }

    private void OnAllSoundNormal()
    {
        PlayerPrefs.SetInt("SoundNormal", 1);
        sourceLoopBurnFire.enabled = true;
        sourceLoopLaze.enabled = true;
        sourceLoopSlow.enabled = true;
        sourceLoopLight.enabled = true;

        foreach (AudioSource ob in arrSourceSinger)
        {
            ob.enabled = true;
        }
    }
    /// <summary>
    /// True only when the stored effect switch is 0.
    /// </summary>
    private bool CheckOffSoundNormal()
    {
        if(PlayerPrefs.GetInt("SoundNormal", 1) == 0)
        {
            return true;
        }
        return false;
    }
    private void OnSoundTrack()
    {
        PlayerPrefs.SetInt("SoundTrack",1);
        musicSource.volume = 1f;
    }

    private void OffSoundTrack()
    {
        PlayerPrefs.SetInt("SoundTrack",0);
        musicSource.volume = 0f;
    }
    /// <summary>
    /// Next index into arrSourceSinger, wrapped to 0 by PlaySingle.
    /// </summary>
    int countSound;

    private float rd = 23f;
    void RandomSoundTrack()
    {
        RandomizeMusic(clipMusic);
    }

    public void StopAllSoundLoop()
    {
        sourceLoopBurnFire.Stop();
        sourceLoopLaze.Stop();
        sourceLoopSlow.Stop();
        sourceLoopLight.Stop();
    }

    public void PlayAllSoundLoop()
    {
        sourceLoopBurnFire.Play();
        sourceLoopLaze.Play();
        sourceLoopSlow.Play();
        sourceLoopLight.Play();

        sourceLoopBurnFire.volume = 1;
        sourceLoopLaze.volume = 1;
        sourceLoopSlow.volume = 1;
        sourceLoopLight.volume = 1;
    }

    /// <summary>
    /// Id of the last caller that started the laser loop; -10 means no caller yet.
    /// </summary>
    private int lazeOldIndex = -10;

    public void PlayLazeLoop(AudioClip clip, int id)
    {
        if(CheckOffSoundNormal() == true)
        {
            return;
        }
        lazeOldIndex = id;
        sourceLoopLaze.clip = clip;
        sourceLoopLaze.Play();
    }

    /// <summary>
    /// Stops the loop only when id matches the last caller to start it. After Play with id 3 and
    /// then id 5, a Stop with id 3 is ignored. The clip argument is not used.
    /// </summary>
    public void StopLazeLoop(AudioClip clip, int id)
    {
        if (CheckOffSoundNormal() == true)
        {
            return;
        }
        if (lazeOldIndex != id)
        {
            return;
        }

        sourceLoopLaze.Stop();
        sourceLoopLaze.clip = null;
    }

    private int slowOldIndex = -10;

    public void PlaySlowLoop(AudioClip clip, int id)
    {
        if (CheckOffSoundNormal() == true)
        {
            return;
        }
        slowOldIndex = id;
        sourceLoopSlow.clip = clip;
        sourceLoopSlow.Play();
    }

    public void StopSlowLoop(AudioClip clip, int id)
    {
        if (CheckOffSoundNormal() == true)
        {
            return;
        }
        if (slowOldIndex != id)
        {
            return;
        }
        sourceLoopSlow.Stop();
        sourceLoopSlow.clip = null;
    }

    private int burnFireOldIndex = -10;

    public void PlayBurnFireLoop(AudioClip clip, int id)
    {
        if (CheckOffSoundNormal() == true)
        {
            return;
        }
        burnFireOldIndex = id;
        sourceLoopBurnFire.clip = clip;
        sourceLoopBurnFire.Play();
    }

    public void StopBurnFireLoop(AudioClip clip, int id)
    {
        if (CheckOffSoundNormal() == true)
        {
            return;
        }
        if (id != burnFireOldIndex)
        {
            return;
        }
        sourceLoopBurnFire.Stop();
        sourceLoopBurnFire.clip = null;
    }

    private int lightOldIndex = -10;

    public void PlayLightLoop(AudioClip clip, int id)
    {
        if (CheckOffSoundNormal() == true)
        {
            return;
        }
        lightOldIndex = id;
        sourceLoopLight.clip = clip;
        sourceLoopLight.Play();
    }

    public void StopLightLoop(AudioClip clip, int id)
    {
        if (CheckOffSoundNormal() == true)
        {
            return;
        }
        if (id != lightOldIndex)
        {
            return;
        }
        sourceLoopLight.Stop();
        sourceLoopLight.clip = null;
    }

    /// <summary>
    /// Round-robin over the pool: with 4 sources, calls use 0, 1, 2, 3 and then 0 again. That
    /// replaces whatever source 0 was still playing.
    /// </summary>
    public void PlaySingle(AudioClip clip)
    {
        if (CheckOffSoundNormal() == true)
        {
            return;
        }
        if (countSound >= arrSourceSinger.Length)
        {
            countSound = 0;
        }
        arrSourceSinger[countSound].clip = clip;
        arrSourceSinger[countSound].Play();
        countSound++;

    }

    /// <summary>
    /// Does nothing while a track is still playing, so an intended change only happens once the
    /// current clip has ended.
    /// </summary>
    public void RandomizeMusic(AudioClip[] clip)
    {
        int randomClip = Random.Range(0, clip.Length);

        if (!musicSource.isPlaying)
        {
            musicSource.clip = clip[randomClip];
            // The next check comes after the clip length plus 24 to 28 seconds.
            rd = UnityEngine.Random.Range(clip[randomClip].length + 24f, clip[randomClip].length + 28f);
            CancelInvoke("RandomSoundTrack");
            // The old repeat is cancelled first so only one schedule is active; a 120 s clip sets
            // the next check 144 to 148 s later.
            InvokeRepeating("RandomSoundTrack", rd, rd);
            musicSource.Play();
        }
    }
}
