/*
 * Ties a music slider and a sound-effects slider to the shared AudioManager and saves each value
 * in PlayerPrefs, so the sliders get it back on the next start.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioPrefab : MonoBehaviour
{
    public Slider _musicSlider, _sfxSlider;

    void Start()
    {
        // Falls back to 1 when nothing has been saved yet.
        _sfxSlider.value = PlayerPrefs.GetFloat("sfxValue", 1f);
        _musicSlider.value = PlayerPrefs.GetFloat("musicValue", 1f);
    }

    public void cli()
    {
        AudioManager.Instance.PlaySFX("cli");
    }

    public void MusicVolume()
    {
        AudioManager.Instance.MusicVolume(_musicSlider.value);
        PlayerPrefs.SetFloat("musicValue", _musicSlider.value);
        // Save writes the value to disk now, not only when the app quits normally.
        PlayerPrefs.Save();
    }

    public void SFXVolume()
    {
        AudioManager.Instance.SFXVolume(_sfxSlider.value);
        PlayerPrefs.SetFloat("sfxValue", _sfxSlider.value);
        PlayerPrefs.Save();
    }
}
