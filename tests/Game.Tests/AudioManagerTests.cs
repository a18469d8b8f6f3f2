/*
 * Checks that the sound and music buttons take effect at once and that their setting survives a
 * PlayerLoop.Reset followed by reopening the menu. The checks read the AudioManager's effects and
 * background sources.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class AudioManagerTests : PlayerTest
{
    private static AudioSource Effects => AudioManager.Instance.EffectsAudio;

    [Fact]
    public void SoundOffSilencesTheNextRoundAndOnAgainAfterARestartBringsItBack()
    {
        OpenMainMenu();
        Run("click SoundButton");
        StartRound();
        // Several drags and 80 s of play give the effects source many chances to play while sound
        // is off.
        Run("drag D U S T", "drag D U S T", "drag J A D", "wait 80");
        Assert.False(Effects.isPlaying);

        PlayerLoop.Reset();
        OpenMainMenu();
        Assert.False(AudioManager.Instance.SoundOn);
        Run("click SoundButton", "click StartButton", "wait 4");
        // Four seconds after Start the effects source holds the countdown clip.
        Assert.Equal(AudioManager.Instance.CountdownClip, Effects.clip);
        Run("wait 4");
        // The first six-letter word covers all six tiles. LetterClips follow the press count: the
        // first press gives clip 0 and the sixth gives clip 5, and the release of a valid word
        // gives the correct clip.
        string[] letters = Game.AllWords["6"][0].Select(c => c.ToString()).ToArray();
        Press(letters[0]);
        Assert.Equal(AudioManager.Instance.LetterClips[0], Effects.clip);
        Press(letters[1..]);
        Assert.Equal(AudioManager.Instance.LetterClips[5], Effects.clip);
        Release();
        Assert.Equal(AudioManager.Instance.CorrectClip, Effects.clip);
    }

    [Fact]
    public void MusicOffStopsAtOnceAndStaysOffAfterARestart()
    {
        OpenMainMenu();
        Assert.True(AudioManager.Instance.BackgroundAudio.isPlaying);
        Run("click MusicButton");
        Assert.False(AudioManager.Instance.BackgroundAudio.isPlaying);
        Assert.Equal(MainMenuManager.Instance.MusicOffImage, MainMenuManager.Instance.MusicButton.image.sprite);

        PlayerLoop.Reset();
        OpenMainMenu();
        Assert.False(AudioManager.Instance.BackgroundAudio.isPlaying);
        Run("click MusicButton");
        Assert.True(AudioManager.Instance.BackgroundAudio.isPlaying);
    }
}
