using UnityEngine;
using Xunit;

public class SoundTests
{
    [Fact]
    public void SoundManagerTogglesAndPlays()
    {
        GameObject holder = new GameObject("SoundManager");
        SoundManager sound = holder.AddComponent<SoundManager>();
        sound.musicAudioSource = holder.AddComponent<AudioSource>();
        sound.soundAudioSource = new GameObject("Sound").AddComponent<AudioSource>();
        sound.gamePlayMusic = new AudioClip { name = "gamePlayMusic" };
        Engine.Frame(0.02f);

        Assert.Equal(0, sound.ToggleMusicVolum());
        Assert.Equal(0, sound.ToggleSoundVolum());
        Assert.False(sound.isMusicOnOff());
        Assert.False(sound.isSoundOnOff());
        Assert.Equal(0, sound.musicAudioSource.volume);
        Assert.Equal(1, sound.ToggleMusicVolum());
        Assert.Equal(1, sound.ToggleSoundVolum());
        Assert.True(sound.isMusicOnOff() && sound.isSoundOnOff());

        sound.PlayMusic(1);
        Assert.Equal("gamePlayMusic", sound.musicAudioSource.clip.name);
        sound.PlaySound(2);
        Assert.True(sound.musicAudioSource.mute);
    }
}
