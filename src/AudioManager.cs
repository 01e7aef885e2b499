/*
 * Music replaces the music source's clip and plays it, while an effect plays as a one-shot on the
 * sfx source; a name with no match is only logged and nothing plays. Awake puts each instance into
 * the static Instance, so the last one to wake is the one other scripts reach.
 */
using System;
using UnityEngine;

/// <summary>
/// Plays the game's music and sound effects by name on two sources; the sounds are set in the
/// Inspector.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public static AudioManager Instance;

    public Sound[] musicSounds, sfxSounds;
    public AudioSource musicSource, sfxSource;

    private void Awake()
    {
        Instance = this;
    }

    public void PlayMusic(string name)
    {
        // Array.Find takes the first match, so with duplicate names the earlier Sound wins.
        Sound s = Array.Find(musicSounds, x => x.name == name);

        if (s == null)
        {
            Debug.Log("Sound Not Found: " + name);
        }
        else
        {
            musicSource.clip = s.clip;
            musicSource.Play();
        }
    }

    public void PlaySFX(string name)
    {
        Sound s = Array.Find(sfxSounds, x => x.name == name);

        if (s == null)
        {
            Debug.Log("Sound Not Found: " + name);
        }
        else
        {
            sfxSource.PlayOneShot(s.clip);
        }
    }

    public void MusicVolume(float volume)
    {
        musicSource.volume = volume;
    }

    public void SFXVolume(float volume)
    {
        sfxSource.volume = volume;
    }

    public void stopSFX()
    {
        sfxSource.Stop();
    }
}
