using UnityEngine;

/// <summary>
/// Music and sounds; survives scene loads. The switches start from the "soundOn" and "musicOn"
/// keys that MainMenuManager saves, on when unset.
/// </summary>
public class AudioManager : Singleton<AudioManager>
{
    public AudioSource BackgroundAudio;
    public AudioSource EffectsAudio;

    /// <summary>
    /// One clip per letter of the word being dragged, indexed by its length so far.
    /// </summary>
    public AudioClip[] LetterClips;
    public AudioClip HintClip, CoinClip, TadaaClip, TenSecondsWarningClip, CorrectClip,
    AlreadyFoundClip, WrongClip, ShuffleClip, CountdownClip;

    public bool SoundOn { get; set; }

    public bool MusicOn { get; set; }

    private void Awake()
    {
        base.Awake();
        DontDestroyOnLoad(gameObject);
        SoundOn = PlayerPrefs.GetInt("soundOn", 1) == 1;
        MusicOn = PlayerPrefs.GetInt("musicOn", 1) == 1;
    }

    public void PlayMusic()
    {
        if (MusicOn)
        {
            BackgroundAudio.Play();
        }
    }

    public void PlayClip(int index)
    {
        Play(LetterClips[index]);
    }

    public void PlayHintSound()
    {
        Play(HintClip);
    }

    public void PlayCoinSound()
    {
        Play(CoinClip);
    }

    public void PlayTadaaSound()
    {
        Play(TadaaClip);
    }

    public void Play10SecondsWarningSound()
    {
        Play(TenSecondsWarningClip);
    }

    public void PlayCorrectSound()
    {
        Play(CorrectClip);
    }

    public void PlayAlreadyFoundSound()
    {
        Play(AlreadyFoundClip);
    }

    public void PlayWrongSound()
    {
        Play(WrongClip);
    }

    public void PlayShuffleSound()
    {
        Play(ShuffleClip);
    }

    public void PlayCountdownSound()
    {
        Play(CountdownClip);
    }

    private void Play(AudioClip clip)
    {
        if (SoundOn)
        {
            EffectsAudio.clip = clip;
            EffectsAudio.Play();
        }
    }
}
