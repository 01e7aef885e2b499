/*
 * Builds a minimal scene by hand with an AudioManager, its two sources and one named clip for
 * each. It then checks that sounds play by name on the right source, that an unknown name only
 * prints a notice, that volumes land on the sources and that stopSFX stops only the effects
 * source.
 */
using UnityEngine;
using Xunit;

public class AudioManagerTests : Stage
{
    [Fact]
    public void PlaysNamedSoundsOnTheirSourcesAndSetsVolumes()
    {
        Engine.RegisterScene("Sound", () =>
        {
            AudioManager manager = new GameObject("AudioManager").AddComponent<AudioManager>();
            manager.musicSource = new GameObject("music").AddComponent<AudioSource>();
            manager.sfxSource = new GameObject("sfx").AddComponent<AudioSource>();
            manager.musicSounds = new[] { new Sound { name = "win", clip = new AudioClip { name = "win" } } };
            manager.sfxSounds = new[] { new Sound { name = "cli", clip = new AudioClip { name = "cli" } } };
        });
        Engine.LoadScene("Sound");
        // One frame runs the new objects' startup, so AudioManager.Instance refers to the manager
        // built above.
        Engine.Frame(0.02f);
        AudioManager audio = AudioManager.Instance;

        audio.PlaySFX("cli");
        audio.PlayMusic("win");
        audio.PlaySFX("nothing");
        audio.MusicVolume(0.25f);
        audio.SFXVolume(0.5f);

        // Carriage returns are stripped, so the check holds with either line ending.
        Assert.Equal("[sound] sfx: cli\n[sound] music: win\nSound Not Found: nothing\n", printed.ToString().Replace("\r", ""));
        Assert.Equal("win", audio.musicSource.clip.name);
        Assert.Equal(0.25f, audio.musicSource.volume);
        Assert.Equal(0.5f, audio.sfxSource.volume);
        Assert.True(audio.sfxSource.isPlaying);
        audio.stopSFX();
        Assert.False(audio.sfxSource.isPlaying);
        Assert.True(audio.musicSource.isPlaying);
    }
}
