/*
 * Offers three timed coin rewards of 200, 500 and 1000 coins, each with its own button and a
 * cooldown of 5, 15 or 30 minutes. A tap reads the last claim time from PlayerPrefs. If no time is
 * stored or the cooldown has passed, it asks Rewarded to show an ad and starts a coroutine that
 * credits the coins two seconds later; otherwise it shows a countdown toast. Each coroutine adds
 * the reward to GameControl's current balance, saves the total and the claim time, then passes the
 * total to GameControl. The claim-time keys are the same ones FreeCoinsLobby uses, so a claim on
 * either screen starts the cooldown for both.
 */
using System;
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class FreeCoins : MonoBehaviour
{
    public GameControl gameControl;
    public Rewarded rewarded;
    public TextMeshProUGUI toastMessageText1, toastMessageText2, toastMessageText3;
    public Button firstButton, secondButton, thirdButton;
    private int balanceAmountFree;
    private DateTime lastClaimTime, lastClaimTime1, lastClaimTime2;
    private DateTime lastClaimTime3;
    public Animator animator1, animator2, animator3;

    private void Awake()
    {
        // Replaces any reference set in the Inspector with the first GameControl found in the
        // scene; if none is found the field is null and Start fails when it reads the balance.
        gameControl = FindObjectOfType<GameControl>();
    }

    private void Start()
    {
        // Balance at start; each claim adds its coins to GameControl's current balance and writes
        // the total back.
        balanceAmountFree = gameControl.cumulatedPrize;
        firstButton.onClick.AddListener(Claim200Coins);
        secondButton.onClick.AddListener(Claim500Coins);
        thirdButton.onClick.AddListener(Claim1000Coins);
    }

    /// <summary>
    /// All three claim methods follow this pattern: an empty stored time means the reward was never
    /// claimed, so the ad and the credit start without a cooldown check.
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
            // The stored text comes from DateTime.ToString() in the coroutines and is read back
            // with DateTime.Parse, both in the current culture; text that cannot be parsed throws
            // here.
            lastClaimTime1 = DateTime.Parse(lastClaimTimeString1);
            TimeSpan timeSinceLastClaim1 = DateTime.Now - lastClaimTime1;

            // Elapsed time is measured against the local clock; a stored time later than now gives
            // a negative span, so the toast branch runs.
            if (timeSinceLastClaim1 >= TimeSpan.FromMinutes(5))
            {
                rewarded.ShowRewardedAd();
                StartCoroutine(DelayedClaim2CoinsBack(2f));
            }
            else
            {
                animator1.SetTrigger("show");
                // Example: last claim at 12:00:00 and now 12:03:20, so 3:20 has elapsed and the
                // toast reads 01:40; the format shows only the minutes and seconds parts.
                TimeSpan remainingTime = TimeSpan.FromMinutes(5) - timeSinceLastClaim1;
                toastMessageText1.text = "You can claim again in: " + remainingTime.ToString("mm\\:ss");
            }
        }
    }

    public void Claim500Coins()
    {
        // Same flow as Claim200Coins, with its own key, a 15 minute cooldown and the second
        // button, toast and animator.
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
                TimeSpan remainingTime = TimeSpan.FromMinutes(15) - timeSinceLastClaim2;
                toastMessageText2.text = "You can claim again in: " + remainingTime.ToString("mm\\:ss");
            }
        }
    }

    /// <summary>
    /// Same flow with a 30 minute cooldown; claimed at 12:00:00 and now 12:10:00, the toast reads
    /// 20:00.
    /// </summary>
    public void Claim1000Coins()
    {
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
                toastMessageText3.text = "You can claim again in: " + remainingTime.ToString("mm\\:ss");
            }
        }
    }
    
    /// <summary>
    /// Adds the reward, then stores the new balance and the claim time so the cooldown survives a
    /// restart. The button is off while the claim waits, so another tap can't claim again.
    /// </summary>
    private IEnumerator DelayedClaim1CoinsBack(float delayTime)
    {
        firstButton.interactable = false;
        yield return new WaitForSeconds(delayTime);
        firstButton.interactable = true;
        // The balance is read after the wait, so coins gained at GameControl in the meantime are
        // kept: a balance of 1,000 becomes 1,200.
        balanceAmountFree = gameControl.cumulatedPrize + 200;
        lastClaimTime1 = DateTime.Now;
        PlayerPrefs.SetInt("balance", balanceAmountFree);
        PlayerPrefs.SetString("LastClaimTime1", lastClaimTime1.ToString());
        PlayerPrefs.Save();
        AudioManager.Instance.PlaySFX("claiming");
        gameControl.UpdateCumulatedPrizeFromFree(balanceAmountFree);
    }
    
    /// <summary>
    /// Runs when the cooldown has passed; its steps, key and reward match DelayedClaim1CoinsBack,
    /// so both branches of Claim200Coins credit the same way.
    /// </summary>
    private IEnumerator DelayedClaim2CoinsBack(float delayTime)
    {
        firstButton.interactable = false;
        yield return new WaitForSeconds(delayTime);
        firstButton.interactable = true;
        balanceAmountFree = gameControl.cumulatedPrize + 200;
        lastClaimTime1 = DateTime.Now;
        PlayerPrefs.SetInt("balance", balanceAmountFree);
        PlayerPrefs.SetString("LastClaimTime1", lastClaimTime1.ToString());
        PlayerPrefs.Save();
        AudioManager.Instance.PlaySFX("claiming");
        gameControl.UpdateCumulatedPrizeFromFree(balanceAmountFree);
    }
    
    /// <summary>
    /// Credits the 500 coin reward on a first claim; it calls GameControl before the sound plays,
    /// the reverse of the 200 coin coroutines.
    /// </summary>
    private IEnumerator DelayedClaim3CoinsBack(float delayTime)
    {
        secondButton.interactable = false;
        yield return new WaitForSeconds(delayTime);
        secondButton.interactable = true;
        balanceAmountFree = gameControl.cumulatedPrize + 500;
        lastClaimTime2 = DateTime.Now;
        PlayerPrefs.SetInt("balance", balanceAmountFree);
        PlayerPrefs.SetString("LastClaimTime2", lastClaimTime2.ToString());
        PlayerPrefs.Save();
        gameControl.UpdateCumulatedPrizeFromFree(balanceAmountFree);
        AudioManager.Instance.PlaySFX("claiming");
    }
    
    /// <summary>
    /// Credits 500 coins after the 15 minute cooldown, with the same steps as
    /// DelayedClaim3CoinsBack.
    /// </summary>
    private IEnumerator DelayedClaim4CoinsBack(float delayTime)
    {
        secondButton.interactable = false;
        yield return new WaitForSeconds(delayTime);
        secondButton.interactable = true;
        balanceAmountFree = gameControl.cumulatedPrize + 500;
        lastClaimTime2 = DateTime.Now;
        PlayerPrefs.SetInt("balance", balanceAmountFree);
        PlayerPrefs.SetString("LastClaimTime2", lastClaimTime2.ToString());
        PlayerPrefs.Save();
        gameControl.UpdateCumulatedPrizeFromFree(balanceAmountFree);
        AudioManager.Instance.PlaySFX("claiming");
    }
    
    /// <summary>
    /// Credits 1000 coins on a first claim and records the time under "LastClaimTime3".
    /// </summary>
    private IEnumerator DelayedClaim5CoinsBack(float delayTime)
    {
        thirdButton.interactable = false;
        yield return new WaitForSeconds(delayTime);
        thirdButton.interactable = true;
        balanceAmountFree = gameControl.cumulatedPrize + 1000;
        lastClaimTime3 = DateTime.Now;
        PlayerPrefs.SetInt("balance", balanceAmountFree);
        PlayerPrefs.SetString("LastClaimTime3", lastClaimTime3.ToString());
        PlayerPrefs.Save();
        gameControl.UpdateCumulatedPrizeFromFree(balanceAmountFree);
        AudioManager.Instance.PlaySFX("claiming");
    }
    
    /// <summary>
    /// Credits 1000 coins once the 30 minute cooldown has passed, with the same steps as
    /// DelayedClaim5CoinsBack.
    /// </summary>
    private IEnumerator DelayedClaim6CoinsBack(float delayTime)
    {
        thirdButton.interactable = false;
        yield return new WaitForSeconds(delayTime);
        thirdButton.interactable = true;
        balanceAmountFree = gameControl.cumulatedPrize + 1000;
        lastClaimTime3 = DateTime.Now;
        PlayerPrefs.SetInt("balance", balanceAmountFree);
        PlayerPrefs.SetString("LastClaimTime3", lastClaimTime3.ToString());
        PlayerPrefs.Save();
        gameControl.UpdateCumulatedPrizeFromFree(balanceAmountFree);
        AudioManager.Instance.PlaySFX("claiming");
    }
}
