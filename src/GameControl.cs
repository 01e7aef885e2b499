using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using TMPro;

/// <summary>
/// Drives the slot screen: bets, spin, reading the five reels, payouts and the stored balance.
/// </summary>
public class GameControl : MonoBehaviour
{
    public Button plusButton;
    public Button minusButton;
    public Button spinnButton;
    public Button maxBettButton;
    public Button resetBettingAmount;

    public GameObject[] neonFrames;

    [SerializeField] private TextMeshProUGUI prizeText;
    [SerializeField] private TextMeshProUGUI cumulatedPrizeText;

    [SerializeField] private Row rows;
    [SerializeField] private Row2 rows2;
    [SerializeField] private Row3 rows3;
    [SerializeField] private Row4 rows4;
    [SerializeField] private Row5 rows5;
    public Slider _musicSlider;
    public Slider _sfxSlider;

    [SerializeField] private Transform handle;
    [SerializeField] private ParticleSystem winParticleSystem;
    [SerializeField] private TextMeshProUGUI BettingAmountText;
    public GameObject popUpAd;

    private int prizeValue; 
    private int bettingAmount = 100;
    public int cumulatedPrize;
    private bool resultsChecked = true;
    public Canvas noInternetCanvas;


    /// <summary>
    /// Each event has an empty delegate, so raising it with no subscribers does not throw.
    /// </summary>
    public static event Action HandlePulled = delegate { };
    public static event Action HandlePulled2 = delegate { };
    public static event Action HandlePulled3 = delegate { };
    public static event Action HandlePulled4 = delegate { };
    public static event Action HandlePulled5 = delegate { };

    private void Awake()
    {
        // A missing key starts the stored balance at 1000; an existing balance, even 0 or
        // negative, is kept.
        if (!PlayerPrefs.HasKey("balance"))
        {
            // If coinBalance is not set, initialize it to 1000
            PlayerPrefs.SetInt("balance", 1000);
        }

        // Retrieve coinBalance from PlayerPrefs
        cumulatedPrize = PlayerPrefs.GetInt("balance");
    }

    private void Start()
    {

        // First check after 5 seconds, then every 10, so the offline canvas can lag a connection
        // change by up to 10 seconds.
        InvokeRepeating("CheckInternetConnection", 5f, 10f); // Check every 10 seconds


        // Add a game open
        AudioManager.Instance.PlaySFX("gameOpen");

        _sfxSlider.value = PlayerPrefs.GetFloat("sfxValue", 1);
        PlayerPrefs.SetFloat("sfxValue", _sfxSlider.value);

        _musicSlider.value = PlayerPrefs.GetFloat("musicValue", 1);
        AudioManager.Instance.MusicVolume(_musicSlider.value);

        popUpAd.SetActive(false);
        UpdateCumulatedPrizeText();
        // Replaces the serialized particle reference with one on this object; without a
        // ParticleSystem here, Play later fails.
        winParticleSystem = GetComponent<ParticleSystem>();

        InvokeRepeating("ToggleNeonFrames", 0f, 0.5f);
    }

    // Update is called once per frame
    void Update()
    {
        // Disable the controls while the rows are rotating
        if (!rows.rowStopped || !rows2.rowStopped || !rows3.rowStopped || !rows4.rowStopped || !rows5.rowStopped)
        {
            prizeValue = 0;
            prizeText.enabled = false;
            // Set false while any reel moves, so the next block settles the spin only once, after
            // all reels stop.
            resultsChecked = false;
            spinnButton.interactable = false;
            maxBettButton.interactable = false;
            minusButton.interactable = false;
            plusButton.interactable = false;
            resetBettingAmount.interactable = false;
        }

        // Runs once per spin: CheckResults sets resultsChecked to true, so later frames skip this
        // block.
        if (rows.rowStopped && rows2.rowStopped && rows3.rowStopped && rows4.rowStopped && rows5.rowStopped && !resultsChecked)
        {
            CheckResults();
            prizeText.enabled = true;
            prizeText.text = "Prize: " + prizeValue.ToString() + " $";
            spinnButton.interactable = true;
            maxBettButton.interactable = true;
            minusButton.interactable = true;
            plusButton.interactable = true;
            resetBettingAmount.interactable = true;

            // Update the balance after CheckResults
            if (prizeValue > 0)
            {
                // Play the win music
                AudioManager.Instance.PlayMusic("win");

                // Add the prize to the balance
                cumulatedPrize += prizeValue;
                PlayerPrefs.SetInt("balance", cumulatedPrize);
                PlayerPrefs.Save();
                winParticleSystem.Play();
                UpdateCumulatedPrizeText();
            }
            else
            {
                // A losing spin takes the bet off the balance; a winning spin adds the prize and
                // does not take the bet.
                cumulatedPrize -= bettingAmount;
                PlayerPrefs.SetInt("balance", cumulatedPrize);
                PlayerPrefs.Save();
                UpdateCumulatedPrizeText();
            }

            // Reset prize value after updating the balance
            prizeValue = 0;
        }

        UpdateCumulatedPrizeText();
    }

    internal void UpdateCumulatedPrizeFromWheel(int balanceAmount)
    {
        // Update the cumulated prize with the given balance
        cumulatedPrize = balanceAmount;

        // Update the UI text
        cumulatedPrizeText.text = balanceAmount + " $";
    }
    
    internal void UpdateCumulatedPrizeFromFree(int balanceAmountFree)
    {
        // Update the cumulated prize with the free balance
        cumulatedPrizeText.text = balanceAmountFree + " $";

        cumulatedPrize = balanceAmountFree;
    }

    private void UpdateCumulatedPrizeText()
    {
        cumulatedPrizeText.text = cumulatedPrize + " $";
    }

    private void ToggleNeonFrames()
    {
        // Flips whether each frame is drawn; which frames are lit stays with CheckResults.
        foreach (GameObject neonFrame in neonFrames)
        {
            SpriteRenderer frameRenderer = neonFrame.GetComponent<SpriteRenderer>();
            frameRenderer.enabled = !frameRenderer.enabled;
        }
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

    /// <summary>
    /// Raises by 50 only while the bet is below the balance; at 950 with balance 1000 it goes to
    /// 1000, then the ad pop-up shows.
    /// </summary>
    public void IncreaseBet() 
    {
        AudioManager.Instance.PlaySFX("cli");
        // Change the value of the betting amount
        // Add 50 to it for each clication
        if (bettingAmount < cumulatedPrize)
        {
            bettingAmount = bettingAmount + 50;
            BettingAmountText.text = "" + bettingAmount;
        }
        else
        {
            popUpAd.SetActive(true);
        }
    }

    public void DecreaseBet() 
    {
        AudioManager.Instance.PlaySFX("cli");
        // A bet of 50 cannot be lowered further.
        if(bettingAmount > 50)
        {
            // Change the value of the betting amount
            // Remove 50 to it for each clication
            // Stop at 50 $
            bettingAmount = bettingAmount - 50;
            BettingAmountText.text = "" + bettingAmount;
        }
    }

    public void SpinButtonClicked()
    {
        // Play the click sound
        AudioManager.Instance.PlaySFX("cli");
        // Frames are switched off on each press; a winning line turns its own frame back on in
        // CheckResults.
        neonFrames[1].SetActive(false);
        neonFrames[2].SetActive(false);
        neonFrames[0].SetActive(false);
        neonFrames[3].SetActive(false);

        // Start the roulette when all rows are stopped
        if (rows.rowStopped && rows2.rowStopped && rows3.rowStopped && bettingAmount <= cumulatedPrize)
        {
            StartCoroutine("PullHandle");
        }
        else if (rows.rowStopped && rows2.rowStopped && rows3.rowStopped && bettingAmount > cumulatedPrize)
        {
            // Show pop-up ad when the betting amount is higher than the balance
            popUpAd.SetActive(true);
        }
    }

    /// <summary>
    /// Turns the handle by 0, 5 and 10 degrees, raises all five reel events, then turns it back by
    /// the same steps.
    /// </summary>
    private IEnumerator PullHandle()
    {
        // Creates animation of handle pull
        for (int i = 0; i < 15; i += 5)
        {
            handle.Rotate(0, 0, i);
            yield return new WaitForSeconds(0.1f);
        }

        // Activate HandlePulled event to start rotating the rows
        HandlePulled();
        HandlePulled2();
        HandlePulled3();
        HandlePulled4();
        HandlePulled5();

        // Play the roulette music
        AudioManager.Instance.PlaySFX("slotMachine");

        for (int i = 0; i < 15; i += 5)
        {
            handle.Rotate(0, 0, -i);
            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// Builds four lines, each from the same slot index of all five reels, and adds each line's
    /// payout to prizeValue.
    /// </summary>
    private void CheckResults()
    {
        AudioManager.Instance.stopSFX();
        // Check every results of each row
        string stoppedSlot = rows.stoppedSlot;
        string stoppedSlot2 = rows2.stoppedSlot;
        string stoppedSlot3 = rows3.stoppedSlot;
        string stoppedSlot4 = rows4.stoppedSlot;
        string stoppedSlot5 = rows5.stoppedSlot;

        string stoppedSlot_2 = rows.stoppedSlot2;
        string stoppedSlot2_2 = rows2.stoppedSlot2;
        string stoppedSlot3_2 = rows3.stoppedSlot2;
        string stoppedSlot4_2 = rows4.stoppedSlot2;
        string stoppedSlot5_2 = rows5.stoppedSlot2;

        string stoppedSlot_3 = rows.stoppedSlot3;
        string stoppedSlot2_3 = rows2.stoppedSlot3;
        string stoppedSlot3_3 = rows3.stoppedSlot3;
        string stoppedSlot4_3 = rows4.stoppedSlot3;
        string stoppedSlot5_3 = rows5.stoppedSlot3;

        string stoppedSlot_4 = rows.stoppedSlot4;
        string stoppedSlot2_4 = rows2.stoppedSlot4;
        string stoppedSlot3_4 = rows3.stoppedSlot4;
        string stoppedSlot4_4 = rows4.stoppedSlot4;
        string stoppedSlot5_4 = rows5.stoppedSlot4;

        // Check each line
        CheckLineForPrize(stoppedSlot, stoppedSlot2, stoppedSlot3, stoppedSlot4, stoppedSlot5);
        CheckLineForPrize2(stoppedSlot_2, stoppedSlot2_2, stoppedSlot3_2, stoppedSlot4_2, stoppedSlot5_2);
        CheckLineForPrize3(stoppedSlot_3, stoppedSlot2_3, stoppedSlot3_3, stoppedSlot4_3, stoppedSlot5_3);
        CheckLineForPrize4(stoppedSlot_4, stoppedSlot2_4, stoppedSlot3_4, stoppedSlot4_4, stoppedSlot5_4);

        // Marks this spin settled, so Update does not pay it again.
        resultsChecked = true;
        Debug.Log("Win triggered! Prize value: " + prizeValue);

    }

    private void CheckLineForPrize(string s1, string s2, string s3, string s4, string s5)
    {
        // Put all the words in an array
        string[] lineSymbols = { s1, s2, s3, s4, s5 };

        // Counts each symbol in the line; positions do not matter, so three equal symbols anywhere
        // in the five pay.
        Dictionary<string, int> symbolCount = new Dictionary<string, int>();
        // Checks if something is in there
        foreach (string symbol in lineSymbols)
        {
            if (symbolCount.ContainsKey(symbol))
            {
                // If the dictionnary contains the word, we give it +1
                symbolCount[symbol]++;
            }
            else
            {
                // Else we set it to 1
                symbolCount[symbol] = 1;
            }
        }

        // This helps give a prize if something appear more than another thing
        // In our case, a lot of wins are possible
        foreach (var entry in symbolCount)
        {
            // Within one line only one symbol can reach 3 or more, so a line pays at most once: 5
            // gives 1000, 4 gives 600, 3 gives 300.
            if (entry.Value == 5)
            {
                // 5x the symbol => +1000
                prizeValue += 1000;
                neonFrames[0].SetActive(true);
            }
            else if (entry.Value == 4)
            {
                // 4x the symbol => +600
                prizeValue += 600;
                neonFrames[0].SetActive(true);
            }
            else if (entry.Value == 3)
            {
                // 3x the symbol => +300
                prizeValue += 300;
                neonFrames[0].SetActive(true);
            }
        }
    }
    
    private void CheckLineForPrize2(string s1, string s2, string s3, string s4, string s5)
    {
        // Put all the words in an array
        string[] lineSymbols = { s1, s2, s3, s4, s5 };

        Dictionary<string, int> symbolCount = new Dictionary<string, int>();
        // Checks if something is in there
        foreach (string symbol in lineSymbols)
        {
            if (symbolCount.ContainsKey(symbol))
            {
                // If the dictionnary contains the word, we give it +1
                symbolCount[symbol]++;
            }
            else
            {
                // Else we set it to 1
                symbolCount[symbol] = 1;
            }
        }

        // This helps give a prize if something appear more than another thing
        // In our case, a lot of wins are possible
        foreach (var entry in symbolCount)
        {
            if (entry.Value == 5)
            {
                // 5x the symbol => +1000
                prizeValue += 1000;
                neonFrames[1].SetActive(true);
            }
            else if (entry.Value == 4)
            {
                // 4x the symbol => +600
                prizeValue += 600;
                neonFrames[1].SetActive(true);
            }
            else if (entry.Value == 3)
            {
                // 3x the symbol => +300
                prizeValue += 300;
                neonFrames[1].SetActive(true);
            }
        }
    }
    
    private void CheckLineForPrize3(string s1, string s2, string s3, string s4, string s5)
    {
        // Put all the words in an array
        string[] lineSymbols = { s1, s2, s3, s4, s5 };

        Dictionary<string, int> symbolCount = new Dictionary<string, int>();
        // Checks if something is in there
        foreach (string symbol in lineSymbols)
        {
            if (symbolCount.ContainsKey(symbol))
            {
                // If the dictionnary contains the word, we give it +1
                symbolCount[symbol]++;
            }
            else
            {
                // Else we set it to 1
                symbolCount[symbol] = 1;
            }
        }

        // This helps give a prize if something appear more than another thing
        // In our case, a lot of wins are possible
        foreach (var entry in symbolCount)
        {
            if (entry.Value == 5)
            {
                // 5x the symbol => +1000
                prizeValue += 1000;
                neonFrames[2].SetActive(true);
            }
            else if (entry.Value == 4)
            {
                // 4x the symbol => +600
                prizeValue += 600;
                neonFrames[2].SetActive(true);
            }
            else if (entry.Value == 3)
            {
                // 3x the symbol => +300
                prizeValue += 300;
                neonFrames[2].SetActive(true);
            }
        }
    }
    
    private void CheckLineForPrize4(string s1, string s2, string s3, string s4, string s5)
    {
        // Put all the words in an array
        string[] lineSymbols = { s1, s2, s3, s4, s5 };

        Dictionary<string, int> symbolCount = new Dictionary<string, int>();
        // Checks if something is in there
        foreach (string symbol in lineSymbols)
        {
            if (symbolCount.ContainsKey(symbol))
            {
                // If the dictionnary contains the word, we give it +1
                symbolCount[symbol]++;
            }
            else
            {
                // Else we set it to 1
                symbolCount[symbol] = 1;
            }
        }

        // This helps give a prize if something appear more than another thing
        // In our case, a lot of wins are possible
        foreach (var entry in symbolCount)
        {
            if (entry.Value == 5)
            {
                // 5x the symbol => +1000
                prizeValue += 1000;
                neonFrames[3].SetActive(true);
            }
            else if (entry.Value == 4)
            {
                // 4x the symbol => +600
                prizeValue += 600;
                neonFrames[3].SetActive(true);
            }
            else if (entry.Value == 3)
            {
                // 3x the symbol => +300
                prizeValue += 300;
                neonFrames[3].SetActive(true);
            }
        }
    }

    public void ClosePanelAd()
    {
        // Close the pop-up ad panel
        AudioManager.Instance.PlaySFX("cli");
        popUpAd.SetActive(false);
    }

    /// <summary>
    /// Rounds the balance down to a multiple of 50; 1234 gives 1200, and a balance under 50 gives the
    /// lowest bet, 50.
    /// </summary>
    public void MaxBet()
    {
        // Define the betting amount has the current user's balance 
        AudioManager.Instance.PlaySFX("cli");
        // Round the betting amount down to a multiple of 50, but not below the lowest bet of 50.
        int roundedBettingAmount = Math.Max(50, (int)Math.Floor((double)cumulatedPrize / 50) * 50);
        // Assign the rounded value to the bettingAmount variable
        bettingAmount = roundedBettingAmount;  
        BettingAmountText.text = "" + bettingAmount;
    }

    public void ResetBet()
    {
        AudioManager.Instance.PlaySFX("cli");
        bettingAmount = 100;
        BettingAmountText.text = "" + bettingAmount;
    }

    public void cli()
    {
        AudioManager.Instance.PlaySFX("cli");
    }

    public void RewardClaimed()
    {
        // The 300 coins come after a fixed 7-second wait, not after any ad callback.
        StartCoroutine(DelayedRewardClaim(7f)); // Delay by 7 seconds
    }
    
    private IEnumerator DelayedRewardClaim(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);

        // Update the cumulated prize and save it to PlayerPrefs
        cumulatedPrize += 300;
        // Saved at once so the reward survives a scene change or quit.
        PlayerPrefs.SetInt("balance", cumulatedPrize);
        PlayerPrefs.Save();
        winParticleSystem.Play();
    }
}
