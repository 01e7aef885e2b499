using System;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

/// <summary>
/// Handles three free-coin buttons with cooldowns of 5, 15 and 30 minutes. Claim times persist in
/// PlayerPrefs, so cooldowns carry across sessions.
/// </summary>
public class InstantFreeCoins : MonoBehaviour
{
    private GameControl gameControl;
    public TextMeshProUGUI toastMessageText1; // TextMeshPro for the first toast message
    public TextMeshProUGUI toastMessageText2; // TextMeshPro for the second toast message
    public TextMeshProUGUI toastMessageText3; // TextMeshPro for the third toast message

    public Button firstButton;  // Button for +200 coins
    public Button secondButton; // Button for +500 coins
    public Button thirdButton;  // Button for +1000 coins

    /// <summary>
    /// The balance after the last claim: each claim adds its coins to the game's current
    /// cumulatedPrize. It is seeded from cumulatedPrize in Start.
    /// </summary>
    private int balanceAmountFree =0; // Balance used for free coin claims
    DateTime lastClaimTime;  // Variable to store last claim time

    private DateTime lastClaimTime1; // Variable to store last claim time for the first button
    private DateTime lastClaimTime2; // Variable to store last claim time for the second button
    private DateTime lastClaimTime3; // Variable to store last claim time for the third button

    public Animator animator1; // Animator for the first toast message
    public Animator animator2; // Animator for the second toast message
    public Animator animator3; // Animator for the third toast message
    
    void Awake()
    {
        // Looked up in Awake so that Start can read cumulatedPrize from it.
        gameControl = FindObjectOfType<GameControl>();
    }
    void Start()
    {
        
        // Copies the prize at startup; each claim starts again from the current cumulatedPrize.
        balanceAmountFree= gameControl.cumulatedPrize;
        // Add onClick listeners to the buttons
        firstButton.onClick.AddListener(Claim200Coins);
        secondButton.onClick.AddListener(Claim500Coins);
        thirdButton.onClick.AddListener(Claim1000Coins);
    }

    public void Claim200Coins()
    {
        // Check if enough time has passed (5 minutes)
        string lastClaimString1 = PlayerPrefs.GetString("LastClaimTime1", string.Empty);
        // With no stored time, the claim is granted at once.
        if (string.IsNullOrEmpty(lastClaimString1)) // First time claiming
        {
            balanceAmountFree = gameControl.cumulatedPrize + 200;  // Add 200 coins
            lastClaimTime1 = DateTime.Now;  // Set the last claim time for the first button
            // Writes the new total to the "balance" key and pushes it to GameControl. The stored
            // claim time is saved in the same step.
            PlayerPrefs.SetInt("balance", balanceAmountFree);
            PlayerPrefs.SetString("LastClaimTime1", lastClaimTime1.ToString());
            PlayerPrefs.Save();
            gameControl.UpdateCumulatedPrizeFromFree(balanceAmountFree);
        }
        else
        {
            // Parses the string written by ToString with the current culture's format.
            lastClaimTime1 = DateTime.Parse(lastClaimString1);
            TimeSpan timePassed1 = DateTime.Now - lastClaimTime1;

            // For example, a claim at 10:00 becomes available again from 10:05.
            if (timePassed1 >= TimeSpan.FromMinutes(5))
            {
                balanceAmountFree = gameControl.cumulatedPrize + 200;  // Add 200 coins
                lastClaimTime1 = DateTime.Now;  // Set the last claim time for the first button
                PlayerPrefs.SetInt("balance", balanceAmountFree);
                PlayerPrefs.SetString("LastClaimTime1", lastClaimTime1.ToString());
                PlayerPrefs.Save();
                gameControl.UpdateCumulatedPrizeFromFree(balanceAmountFree);
            }
            else
            {
                // The toast is triggered only while the cooldown is still running.
                animator1.SetTrigger("show");
                // Show toast message in the first TextMeshPro if 5 minutes haven't passed
                TimeSpan remainingTime = TimeSpan.FromMinutes(5) - timePassed1;
                // The mm:ss format omits hours. The longest cooldown here is 30 minutes, so it
                // always fits.
                toastMessageText1.text = "You can claim again in: " + remainingTime.ToString("mm\\:ss");
            }
        }
    }
    public void Claim500Coins()
    {
        // Check if enough time has passed (15 minutes)
        string lastClaimString2 = PlayerPrefs.GetString("LastClaimTime2", string.Empty);
        // Same flow as the 200-coin claim, with a 15-minute cooldown under the "LastClaimTime2"
        // key.
        if (string.IsNullOrEmpty(lastClaimString2)) // First time claiming
        {
            balanceAmountFree = gameControl.cumulatedPrize + 500;  // Add 500 coins
            lastClaimTime2 = DateTime.Now;  // Set the last claim time for the second button
            PlayerPrefs.SetInt("balance", balanceAmountFree);
            PlayerPrefs.SetString("LastClaimTime2", lastClaimTime2.ToString());
            PlayerPrefs.Save();
            gameControl.UpdateCumulatedPrizeFromFree(balanceAmountFree);
        }
        else
        {
            lastClaimTime2 = DateTime.Parse(lastClaimString2);
            TimeSpan timePassed2 = DateTime.Now - lastClaimTime2;

            // For example, with 9 minutes passed the toast shows 06:00 remaining.
            if (timePassed2 >= TimeSpan.FromMinutes(15))
            {
                balanceAmountFree = gameControl.cumulatedPrize + 500;  // Add 500 coins
                lastClaimTime2 = DateTime.Now;  // Set the last claim time for the second button
                PlayerPrefs.SetInt("balance", balanceAmountFree);
                PlayerPrefs.SetString("LastClaimTime2", lastClaimTime2.ToString());
                PlayerPrefs.Save();
                gameControl.UpdateCumulatedPrizeFromFree(balanceAmountFree);
            }
            else
            {
                // Show toast message in the second TextMeshPro if 15 minutes haven't passed
                animator2.SetTrigger("show");
                TimeSpan remainingTime = TimeSpan.FromMinutes(15) - timePassed2;
                toastMessageText2.text = "You can claim again in: " + remainingTime.ToString("mm\\:ss");
            }
        }
    }

    public void Claim1000Coins()
    {
        // Check if enough time has passed (30 minutes)
        string lastClaimString3 = PlayerPrefs.GetString("LastClaimTime3", string.Empty);
        // Same flow as the 200-coin claim, with a 30-minute cooldown under the "LastClaimTime3"
        // key.
        if (string.IsNullOrEmpty(lastClaimString3)) // First time claiming
        {
            balanceAmountFree = gameControl.cumulatedPrize + 1000;  // Add 1000 coins
            lastClaimTime3 = DateTime.Now;  // Set the last claim time for the third button
            PlayerPrefs.SetInt("balance", balanceAmountFree);
            PlayerPrefs.SetString("LastClaimTime3", lastClaimTime3.ToString());
            PlayerPrefs.Save();
             gameControl.UpdateCumulatedPrizeFromFree(balanceAmountFree);
        }
        else
        {
            lastClaimTime3 = DateTime.Parse(lastClaimString3);
            TimeSpan timePassed3 = DateTime.Now - lastClaimTime3;

            // The check is inclusive, so exactly 30 minutes since the last claim is enough.
            if (timePassed3 >= TimeSpan.FromMinutes(30))
            {
                balanceAmountFree = gameControl.cumulatedPrize + 1000;  // Add 1000 coins
                lastClaimTime3 = DateTime.Now;  // Set the last claim time for the third button
                PlayerPrefs.SetInt("balance", balanceAmountFree);
                PlayerPrefs.SetString("LastClaimTime3", lastClaimTime3.ToString());
                PlayerPrefs.Save();
                gameControl.UpdateCumulatedPrizeFromFree(balanceAmountFree);
            }
            else
            {
                // Show toast message in the third TextMeshPro if 30 minutes haven't passed
                animator3.SetTrigger("show");
                TimeSpan remainingTime = TimeSpan.FromMinutes(30) - timePassed3;
                toastMessageText3.text = "You can claim again in: " + remainingTime.ToString("mm\\:ss");
            }
        }
    }
}
