/*
 * Checks sound over two runs. The first run logs the map music and the gunshot and jump effects,
 * and shows jump as heard. After SoundOff, the second run logs neither effect, pauses the listener
 * and stores 0 as the audio option.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SoundTests
{
    [Fact]
    public void EffectsAndMusicPlayThroughTheAudioAndNoneWhenSoundIsOff()
    {
        Runs.Enter(1);
        Assert.Contains("music_map01", AudioSource.Log);
        // Clearing here leaves only the run's own sounds in the log, not the entry music.
        AudioSource.Log.Clear();
        Runs.Go();
        Runs.JumpTrees(1);
        Assert.Contains("gunshot", AudioSource.Log);
        Assert.Contains("jump", AudioSource.Log);
        Assert.Matches("heard: .*jump", Host.Show());

        Runs.Enter(1);
        OptionsManager.SoundOff();
        AudioSource.Log.Clear();
        Runs.Go();
        Runs.JumpTrees(1);
        Assert.DoesNotContain("jump", AudioSource.Log);
        Assert.DoesNotContain("gunshot", AudioSource.Log);
        Assert.True(AudioListener.pause);
        Assert.Equal(0, PlayerPrefs.GetInt(GameConstants.OPTIONS_AUDIO));
        Assert.DoesNotContain("heard", Host.Show());
    }
}
