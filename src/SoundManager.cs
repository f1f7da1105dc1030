/*
 * Keeps one audio manager alive across scene loads, with music on one AudioSource and effects on
 * another. Awake makes the first instance the static one and destroys any later copy's game
 * object. Start sets both volumes to full and starts the main menu music. Effects go through a
 * coroutine that sets clip, pitch and volume before playing, and the toggles switch each volume
 * between 0 and 1 and update the matching on/off flag.
 */
using UnityEngine;
using System.Collections;

public class SoundManager : MonoBehaviour
{
    public static SoundManager soundManager;

    public AudioClip mainMenuMusic;
    public AudioClip gamePlayMusic;
    public AudioClip cutSceneMusic;
    public AudioClip buttonSound;
    public AudioClip levelCompleteSound;
    public AudioClip levelFailSound;
    public AudioClip itemCollectSound;
    public AudioClip itemDropSound;
    public AudioClip typingSound;

    public AudioSource musicAudioSource;
    public AudioSource soundAudioSource;

    /// <summary>
    /// The Inspector can show musicVol, but Start overwrites it with 1.0 when the scene runs.
    /// </summary>
    [SerializeField]
    private float musicVol;
    private float soundVol;
    private bool isMusicON;
    private bool isSoundON;

    private SoundManager()
    {
    }

    /// <summary>
    /// Returns null until some instance's Awake has set the static field.
    /// </summary>
    public static SoundManager Instance
    {
        get{ return soundManager;}
    }

    // Use this for initialization
    void Awake ()
    {
        if (soundManager == null)
        {
            soundManager = this;
        }
        else if (soundManager != this)
        {
            GameObject.Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        musicVol = 1.0f;
        soundVol = 1.0f;
        isMusicON = true;
        isSoundON = true;

        PlayMusic(0);
    }
	
	/// <summary>
	/// IDs 0, 1 and 2 pick the menu, gameplay and cutscene clips and unmute the source, which
	/// undoes the mute set by the fail and complete sounds. Any other ID skips the switch and just
	/// restarts whatever clip was last assigned.
	/// </summary>
	public void PlayMusic(int musicID)
    {
        switch (musicID)
        {
            case 0:
                musicAudioSource.clip = mainMenuMusic;
                musicAudioSource.mute = false;
                musicAudioSource.volume = musicVol;
                break;
            case 1:
                musicAudioSource.clip = gamePlayMusic;
                musicAudioSource.mute = false;
                musicAudioSource.volume = musicVol;
                break;
            case 2:
                musicAudioSource.clip = cutSceneMusic;
                musicAudioSource.mute = false;
                musicAudioSource.volume = musicVol;
                break;
        }
        musicAudioSource.Play();
    }

    /// <summary>
    /// Plays various sound effect
    /// </summary>
    /// <param name="soundID"></param>
    public void PlaySound(int soundID)
    {
        // IDs 1 and 2 mute the music so the fail or complete clip is heard alone, and the music
        // stays muted until PlayMusic runs again. All effects share soundAudioSource, so a new one
        // replaces a clip still playing. Unknown IDs do nothing.
        switch (soundID)
        {
            case 0:
                StartCoroutine(PlaySoundWithDelay(buttonSound, 0, 1.0f, soundVol));
                break;
            case 1:
                musicAudioSource.mute = true;
                StartCoroutine(PlaySoundWithDelay(levelFailSound, 0, 1.0f, soundVol));
                break;
            case 2:
                musicAudioSource.mute = true;
                StartCoroutine(PlaySoundWithDelay(levelCompleteSound, 0, 1.0f, soundVol));
                break;
            case 3:
                StartCoroutine(PlaySoundWithDelay(itemCollectSound, 0, 1.0f, soundVol));
                break;
            case 4:
                StartCoroutine(PlaySoundWithDelay(itemDropSound, 0, 1.0f, soundVol));
                break;
            case 5:
                StartCoroutine(PlaySoundWithDelay(typingSound, 0, 1.0f, soundVol));
                break;
        }
    }

    /// <summary>
    /// The clip is set and played only after the wait ends, not during PlaySound's own call.
    /// </summary>
    IEnumerator PlaySoundWithDelay(AudioClip pAudioClip,float delay,float pitch,float vol)
    {
        yield return new WaitForSeconds (delay);
        soundAudioSource.clip = pAudioClip;
        soundAudioSource.pitch = pitch;
        soundAudioSource.volume = vol;
        soundAudioSource.Play();
    }

    /// <summary>
    /// Toggles the music volume on/off
    /// </summary>
    public int ToggleMusicVolum()
    {
        // Any positive volume counts as on, so a volume of 0.5 goes to 0. The cast returns 0 or 1
        // for the caller to show.
        if (musicVol > 0)
        {
            musicVol = 0;
            isMusicON = false;
            musicAudioSource.volume = musicVol;
            return (int)musicVol;
        }
        else
        {
            musicVol = 1.0f;
            isMusicON = true;
            musicAudioSource.volume = musicVol;
            return (int)musicVol;
        }
    }

    /// <summary>
    /// Toggles the sound volume
    /// </summary>
    public int ToggleSoundVolum()
    {
        if (soundVol > 0)
        {
            soundVol = 0;
            isSoundON = false;
        }
        else
        {
            soundVol = 1.0f;
            isSoundON = true;
        }
        
        // Also covers later effects, because PlaySound passes the new soundVol to each one.
        soundAudioSource.volume = soundVol;
        return (int)soundVol;
    }

    /// <summary>
    /// The flags mirror the volumes and follow the last toggle, or Start.
    /// </summary>
    public bool isSoundOnOff()
    {
        return isSoundON;
    }

    public bool isMusicOnOff()
    {
        return isMusicON;
    }
}
