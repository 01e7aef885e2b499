using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

/// <summary>
/// Lobby screen: shows the stored balance, audio sliders, the offline canvas and scene changes.
/// </summary>
public class LobbyControl : MonoBehaviour
{
    public Slider _musicSlider;
    public Slider _sfxSlider;
    [SerializeField] public GameObject popUpAd;
    public TextMeshProUGUI cumulatedPrizeText;
    public int cumulatedPrize;
    public Canvas noInternetCanvas;

    private void Awake()
    {
        // Same first-run rule as the slot screen: a missing balance key becomes 1000.
        if (!PlayerPrefs.HasKey("balance"))
        {
            // If coinBalance is not set, initialize it to 1000
            PlayerPrefs.SetInt("balance", 1000);
        }

        // Retrieve coinBalance from PlayerPrefs
        cumulatedPrize = PlayerPrefs.GetInt("balance");
    }
    void Start()
    {
        // Add a game open
        AudioManager.Instance.PlaySFX("gameOpen");

        InvokeRepeating("CheckInternetConnection", 5f, 10f); // Check every 10 seconds

        popUpAd.SetActive(false);
        UpdateCumulatedPrizeText();

        _sfxSlider.value = PlayerPrefs.GetFloat("sfxValue", 1);
        PlayerPrefs.SetFloat("sfxValue", _sfxSlider.value);

        _musicSlider.value = PlayerPrefs.GetFloat("musicValue", 1);
        AudioManager.Instance.MusicVolume(_musicSlider.value);
    }

    internal void UpdateCumulatedPrizeFromWheel(int balanceAmount)
    {
        // Update the cumulated prize with the given balance
        cumulatedPrize = balanceAmount;

        // Update the UI text
        cumulatedPrizeText.text = balanceAmount + " $";
    }

    // Update is called once per frame
    void Update()
    {
        // Redraws every frame from cumulatedPrize, so text set by the Lobby-suffixed methods is
        // replaced on the next frame.
        UpdateCumulatedPrizeText();
    }
    private void UpdateCumulatedPrizeText()
    {
        cumulatedPrizeText.text = cumulatedPrize + " $";
    }

    public void OpenSecondScene()
    {
        // When the button is pressed, load the second scene
        SceneManager.LoadScene("SampleScene");
    }

    internal void UpdateCumulatedPrizeFromFree(int balanceAmountFree)
    {
        // Update the cumulated prize with the free balance
        cumulatedPrizeText.text = balanceAmountFree.ToString() + " $";
        cumulatedPrize = balanceAmountFree;
    }

    public void ClosePanelAd()
    {
        AudioManager.Instance.PlaySFX("cli");
        popUpAd.SetActive(false);
    }

    private void CheckInternetConnection()
    {
        // Check internet connectivity
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            // Activate the canvas if there is no internet
            noInternetCanvas.gameObject.SetActive(true);
        }
        else
        {
            // Deactivate the canvas if there is an internet connection
            noInternetCanvas.gameObject.SetActive(false);
        }
    }
    public void cli()
    {
        AudioManager.Instance.PlaySFX("cli");
    }

    public void MusicVolume()
    {
        AudioManager.Instance.MusicVolume(_musicSlider.value);
    }

    public void SFXVolume()
    {
        AudioManager.Instance.SFXVolume(_sfxSlider.value);
    }

    public void OpenHomeScene()
    {
        // Loads by scene name; the name must match a scene in the build list.
        SceneManager.LoadScene("Lobby");
    }

    internal void UpdateCumulatedPrizeFromWheelLobby(int balanceAmount)
    {
        // Update the UI text with the given balance
        cumulatedPrizeText.text = balanceAmount + " $";
    }

    internal void UpdateCumulatedPrizeFromFreeLobby(int balanceAmountFree)
    {
        // Update the UI text with the free balance
        cumulatedPrizeText.text = balanceAmountFree + " $";
    }

    public void RewardClaimed()
    {

        // Adds 300 after 7 seconds; leaving the scene first stops the coroutine and the coins are
        // not added.
        StartCoroutine(DelayedRewardClaim(7f)); // Delay by 7 seconds
    }

    private IEnumerator DelayedRewardClaim(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);

        // Adds to the balance read in Awake and saves, replacing the stored value.
        cumulatedPrize += 300;
        PlayerPrefs.SetInt("balance", cumulatedPrize);
        PlayerPrefs.Save();
    }
}
