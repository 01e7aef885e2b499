/*
 * Gives out three timed coin rewards of 200, 500 and 1000 coins behind cooldowns of 5, 15 and 30
 * minutes, working against LobbyControl's balance. Each button handler checks the stored claim
 * time. It then either shows a rewarded ad and starts a coroutine that credits the coins after two
 * seconds, or shows a toast with the time left. The coroutines add the reward to LobbyControl's
 * balance, save the total and the claim time to PlayerPrefs, and pass the new total back to
 * LobbyControl. Because the keys "balance" and "LastClaimTime1" to "LastClaimTime3" match those in
 * FreeCoins, cooldowns and balance carry over between the two screens.
 */
using System;
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class FreeCoinsLobby : MonoBehaviour
{
    private LobbyControl lobbyControl;
    public Rewarded rewarded;
    public TextMeshProUGUI toastMessageText1, toastMessageText2, toastMessageText3;
    public Button firstButton, secondButton, thirdButton;
    private int balanceAmountFree;
    private DateTime lastClaimTime, lastClaimTime1, lastClaimTime2;
    private DateTime lastClaimTime3;
    public Animator animator1, animator2, animator3;

    private void Awake()
    {
        // lobbyControl is private and set only here, from the first LobbyControl in the scene;
        // without one it stays null and Start throws when it reads the balance.
        lobbyControl = FindObjectOfType<LobbyControl>();
    }

    private void Start()
    {
        // Balance at start; each claim adds its coins to LobbyControl's current balance and writes
        // the total back.
        balanceAmountFree = lobbyControl.cumulatedPrize;
        firstButton.onClick.AddListener(Claim200Coins);
        secondButton.onClick.AddListener(Claim500Coins);
        thirdButton.onClick.AddListener(Claim1000Coins);
    }

    /// <summary>
    /// A missing key reads as an empty string, which counts as a first claim and skips the cooldown
    /// check.
    /// </summary>
    public void Claim200Coins()
    {
        string lastClaimTimeString1 = PlayerPrefs.GetString("LastClaimTime1", string.Empty);

        if (string.IsNullOrEmpty(lastClaimTimeString1))
        {
            rewarded.ShowRewardedAd();
            StartCoroutine(DelayedClaim1CoinsBack(2f));
        }
        else
        {
            // Parse reads the text written by DateTime.ToString() below, both in the current
            // culture; text that cannot be parsed throws a FormatException.
            lastClaimTime1 = DateTime.Parse(lastClaimTimeString1);
            TimeSpan timeSinceLastClaim1 = DateTime.Now - lastClaimTime1;

            // The ad is requested and the coroutine started in the same frame; the coins arrive
            // after the fixed two second wait, not from an ad callback in this code.
            if (timeSinceLastClaim1 >= TimeSpan.FromMinutes(5))
            {
                rewarded.ShowRewardedAd();
                StartCoroutine(DelayedClaim2CoinsBack(2f));
            }
            else
            {
                animator1.SetTrigger("show");
                // Example: claimed at 09:00:00 and now 09:01:15, so 1:15 has elapsed and the toast
                // shows 03:45.
                TimeSpan remainingTime = TimeSpan.FromMinutes(5) - timeSinceLastClaim1;
                toastMessageText1.text = "You can claim again in: " + remainingTime.ToString("mm\\:ss");
            }
        }
    }

    public void Claim500Coins()
    {
        // Same check as Claim200Coins, with the "LastClaimTime2" key and a 15 minute cooldown.
        string lastClaimTimeString2 = PlayerPrefs.GetString("LastClaimTime2", string.Empty);

        if (string.IsNullOrEmpty(lastClaimTimeString2))
        {
            rewarded.ShowRewardedAd();
            StartCoroutine(DelayedClaim3CoinsBack(2f));
        }
        else
        {
            lastClaimTime2 = DateTime.Parse(lastClaimTimeString2);
            TimeSpan timeSinceLastClaim2 = DateTime.Now - lastClaimTime2;

            if (timeSinceLastClaim2 >= TimeSpan.FromMinutes(15))
            {
                rewarded.ShowRewardedAd();
                StartCoroutine(DelayedClaim4CoinsBack(2f));
            }
            else
            {
                animator2.SetTrigger("show");
                // Example: claimed at 10:00:00 and now 10:05:30, which leaves 09:30 on the toast.
                TimeSpan remainingTime = TimeSpan.FromMinutes(15) - timeSinceLastClaim2;
                toastMessageText2.text = "You can claim again in: " + remainingTime.ToString("mm\\:ss");
            }
        }
    }

    public void Claim1000Coins()
    {
        // Same check again, with "LastClaimTime3", a 30 minute cooldown and the third animator and
        // toast.
        string lastClaimTimeString3 = PlayerPrefs.GetString("LastClaimTime3", string.Empty);

        if (string.IsNullOrEmpty(lastClaimTimeString3))
        {
            rewarded.ShowRewardedAd();
            StartCoroutine(DelayedClaim5CoinsBack(2f));
        }
        else
        {
            lastClaimTime3 = DateTime.Parse(lastClaimTimeString3);
            TimeSpan timeSinceLastClaim3 = DateTime.Now - lastClaimTime3;

            if (timeSinceLastClaim3 >= TimeSpan.FromMinutes(30))
            {
                rewarded.ShowRewardedAd();
                StartCoroutine(DelayedClaim6CoinsBack(2f));
            }
            else
            {
                animator3.SetTrigger("show");
                TimeSpan remainingTime = TimeSpan.FromMinutes(30) - timeSinceLastClaim3;
                // The format shows minutes and seconds only; remaining times up to 30:00 fit it.
                toastMessageText3.text = "You can claim again in: " + remainingTime.ToString("mm\\:ss");
            }
        }
    }
    
    /// <summary>
    /// Updates the balance and claim time together and saves immediately so a quit right after
    /// keeps both. The button is off while the claim waits, so another tap can't claim again.
    /// </summary>
    private IEnumerator DelayedClaim1CoinsBack(float delayTime)
    {
        firstButton.interactable = false;
        yield return new WaitForSeconds(delayTime);
        firstButton.interactable = true;
        // Reads LobbyControl's balance after the wait, so a change made in the meantime is kept;
        // 350 coins becomes 550.
        balanceAmountFree = lobbyControl.cumulatedPrize + 200;
        lastClaimTime1 = DateTime.Now;
        PlayerPrefs.SetInt("balance", balanceAmountFree);
        PlayerPrefs.SetString("LastClaimTime1", lastClaimTime1.ToString());
        PlayerPrefs.Save();
        AudioManager.Instance.PlaySFX("claiming");
        lobbyControl.UpdateCumulatedPrizeFromFree(balanceAmountFree);
    }
    
    /// <summary>
    /// Cooldown-passed path for the 200 coin reward; identical to DelayedClaim1CoinsBack, including
    /// the "LastClaimTime1" key.
    /// </summary>
    private IEnumerator DelayedClaim2CoinsBack(float delayTime)
    {
        firstButton.interactable = false;
        yield return new WaitForSeconds(delayTime);
        firstButton.interactable = true;
        balanceAmountFree = lobbyControl.cumulatedPrize + 200;
        lastClaimTime1 = DateTime.Now;
        PlayerPrefs.SetInt("balance", balanceAmountFree);
        PlayerPrefs.SetString("LastClaimTime1", lastClaimTime1.ToString());
        PlayerPrefs.Save();
        AudioManager.Instance.PlaySFX("claiming");
        lobbyControl.UpdateCumulatedPrizeFromFree(balanceAmountFree);
    }
    
    /// <summary>
    /// First 500 coin claim; LobbyControl is updated before the sound plays, unlike in the 200 coin
    /// coroutines.
    /// </summary>
    private IEnumerator DelayedClaim3CoinsBack(float delayTime)
    {
        secondButton.interactable = false;
        yield return new WaitForSeconds(delayTime);
        secondButton.interactable = true;
        // For example, a balance of 550 becomes 1,050, which is stored and passed on.
        balanceAmountFree = lobbyControl.cumulatedPrize + 500;
        lastClaimTime2 = DateTime.Now;
        PlayerPrefs.SetInt("balance", balanceAmountFree);
        PlayerPrefs.SetString("LastClaimTime2", lastClaimTime2.ToString());
        PlayerPrefs.Save();
        lobbyControl.UpdateCumulatedPrizeFromFree(balanceAmountFree);
        AudioManager.Instance.PlaySFX("claiming");
    }
    
    /// <summary>
    /// 500 coin claim after the 15 minute cooldown, with the same steps as DelayedClaim3CoinsBack.
    /// </summary>
    private IEnumerator DelayedClaim4CoinsBack(float delayTime)
    {
        secondButton.interactable = false;
        yield return new WaitForSeconds(delayTime);
        secondButton.interactable = true;
        balanceAmountFree = lobbyControl.cumulatedPrize + 500;
        lastClaimTime2 = DateTime.Now;
        PlayerPrefs.SetInt("balance", balanceAmountFree);
        PlayerPrefs.SetString("LastClaimTime2", lastClaimTime2.ToString());
        PlayerPrefs.Save();
        lobbyControl.UpdateCumulatedPrizeFromFree(balanceAmountFree);
        AudioManager.Instance.PlaySFX("claiming");
    }
    
    /// <summary>
    /// First 1000 coin claim; the time it stores starts the 30 minute cooldown that Claim1000Coins
    /// checks.
    /// </summary>
    private IEnumerator DelayedClaim5CoinsBack(float delayTime)
    {
        thirdButton.interactable = false;
        yield return new WaitForSeconds(delayTime);
        thirdButton.interactable = true;
        balanceAmountFree = lobbyControl.cumulatedPrize + 1000;
        lastClaimTime3 = DateTime.Now;
        PlayerPrefs.SetInt("balance", balanceAmountFree);
        PlayerPrefs.SetString("LastClaimTime3", lastClaimTime3.ToString());
        PlayerPrefs.Save();
        lobbyControl.UpdateCumulatedPrizeFromFree(balanceAmountFree);
        AudioManager.Instance.PlaySFX("claiming");
    }
    
    /// <summary>
    /// 1000 coin claim after the cooldown, with the same steps as DelayedClaim5CoinsBack.
    /// </summary>
    private IEnumerator DelayedClaim6CoinsBack(float delayTime)
    {
        thirdButton.interactable = false;
        yield return new WaitForSeconds(delayTime);
        thirdButton.interactable = true;
        balanceAmountFree = lobbyControl.cumulatedPrize + 1000;
        lastClaimTime3 = DateTime.Now;
        PlayerPrefs.SetInt("balance", balanceAmountFree);
        PlayerPrefs.SetString("LastClaimTime3", lastClaimTime3.ToString());
        PlayerPrefs.Save();
        lobbyControl.UpdateCumulatedPrizeFromFree(balanceAmountFree);
        AudioManager.Instance.PlaySFX("claiming");
    }
}
