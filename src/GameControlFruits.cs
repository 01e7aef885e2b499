/*
 * Runs a five-reel slot machine screen. The spin button checks the stake against the balance,
 * animates the handle and raises five static events that each reel component listens to. Update
 * then polls every reel's rowStopped flag each frame, locking the bet and spin buttons while any
 * reel moves. Once all five have stopped, CheckResults scores four symbol lines across the reels,
 * and the balance is either raised by the prize or lowered by the stake, then saved to PlayerPrefs
 * under "balance". The resultsChecked flag, shared by Update and CheckResults, makes each spin
 * settle once; the remaining methods handle stake size, outside credit, the delayed reward and the
 * neon frames.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using System;

public class GameControlFruits : MonoBehaviour
{   
    /// <summary>
    /// Each event starts with an empty delegate, so invoking it in PullHandle does not throw when
    /// nothing has subscribed. Reels subscribe in their own Start: Row11 to Row44 listen on
    /// HandlePulled to HandlePulled4 in turn.
    /// </summary>
    public static event Action HandlePulled = delegate { };
    public static event Action HandlePulled2 = delegate { };
    public static event Action HandlePulled3 = delegate { };
    public static event Action HandlePulled4 = delegate { };
    public static event Action HandlePulled5 = delegate { };
    public Button plusButton, minusButton, spinnButton, maxBettButton, resetBettingAmount;
    public Slider _musicSlider;
    public Slider _sfxSlider;

    /// <summary>
    /// Indexes 0 to 3 frame the four lines scored by CheckLineForPrize to CheckLineForPrize4. Every
    /// element needs a SpriteRenderer for ToggleNeonFrames.
    /// </summary>
    public GameObject[] neonFrames;

    [SerializeField]
    TextMeshProUGUI prizeText;
    [SerializeField]
    TextMeshProUGUI cumulatedPrizeText;
    [SerializeField]
    Row11 rows;
    [SerializeField]
    Row22 rows2;
    [SerializeField]
    Row33 rows3;
    [SerializeField]
    Row44 rows4;
    [SerializeField]
    Row55 rows5;
    [SerializeField]
    Transform handle;
    [SerializeField]
    ParticleSystem winParticleSystem;

    [SerializeField]
    TextMeshProUGUI BettingAmountText;

 public GameObject popUpAd;

    /// <summary>
    /// Running prize for the spin being settled. The four line checks add to it, and Update sets it
    /// back to 0 both while reels move and after paying out.
    /// </summary>
    private int prizeValue;
    /// <summary>
    /// Balance in memory, loaded from the "balance" key in Awake. A losing spin subtracts the stake
    /// with no lower limit, so the value can drop below zero.
    /// </summary>
    public int cumulatedPrize;
    /// <summary>
    /// Stake, moved in steps of 50 from a start of 100. It leaves the balance only when a spin pays
    /// nothing.
    /// </summary>
    private int bettingAmount = 100;
    /// <summary>
    /// Update sets this false whenever any reel is moving, and CheckResults sets it true. Update
    /// settles a spin only while it is false and all reels have stopped.
    /// </summary>
    private bool resultsChecked = true;

    public Canvas noInternetCanvas;
    /// <summary>
    /// Polled through InvokeRepeating from Start. It only shows or hides the canvas and does not
    /// pause play.
    /// </summary>
    void CheckInternetConnection()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            noInternetCanvas.gameObject.SetActive(true); // Show the no internet message
        }
        else
        {
            noInternetCanvas.gameObject.SetActive(false); // Hide the message if there is internet
        }
    }

    /// <summary>
    /// Seeds a balance of 1000 on first launch only. Later launches read whatever was last saved,
    /// negative values included.
    /// </summary>
    void Awake()
{
    if (!PlayerPrefs.HasKey("balance"))
    {
          PlayerPrefs.SetInt("balance", 1000);
    }   
    cumulatedPrize = PlayerPrefs.GetInt("balance");
}
    void Start()
    {
        // InvokeRepeating finds methods by their string names, so renaming CheckInternetConnection
        // or ToggleNeonFrames silently stops these timers. The first check runs after 5 s, then
        // every 10 s.
        InvokeRepeating("CheckInternetConnection", 5f, 10f);
        AudioManager.Instance.PlaySFX("gameOpen");
        // Restores the saved slider positions, defaulting to full volume (1) when nothing is
        // stored. The SFX value is written straight back, so the key exists from then on.
        _sfxSlider.value = PlayerPrefs.GetFloat("sfxValue", 1f);
    PlayerPrefs.SetFloat("sfxValue", _sfxSlider.value);
    
    _musicSlider.value = PlayerPrefs.GetFloat("musicValue", 1f);
            
        AudioManager.Instance.MusicVolume(_musicSlider.value);

       
        popUpAd.SetActive(false);
        UpdateCumulatedPrizeText();
        // Replaces the serialized reference with the ParticleSystem on this same GameObject.
        winParticleSystem = GetComponent<ParticleSystem>();

         // Starts at once and flips the frame renderers every half second for a blinking effect.
         InvokeRepeating("ToggleNeonFrames", 0f, 0.5f);
    }

    void Update()
    {
       
 // Any moving reel locks every bet and spin button and hides the prize label. Clearing
 // resultsChecked here arms the settlement branch below for the frame in which the last reel
 // stops.
 if(!rows.rowStopped || !rows2.rowStopped || !rows3.rowStopped || !rows4.rowStopped || !rows5.rowStopped){
             prizeValue=0;
            prizeText.enabled=false;
            resultsChecked=false;
            spinnButton.interactable = false;
            maxBettButton.interactable = false;
            minusButton.interactable = false;
            plusButton.interactable = false;
            resetBettingAmount.interactable = false;
        }
        // Entered once per spin: on the first frame in which all five reels report stopped after
        // having moved.
        if (rows.rowStopped && rows2.rowStopped && rows3.rowStopped && rows4.rowStopped && rows5.rowStopped && !resultsChecked)
        {
            CheckResults();
      
            prizeText.enabled=true;
            prizeText.text = "Prize: "+ (prizeValue).ToString()+" $";
            spinnButton.interactable = true;
            maxBettButton.interactable = true;
            minusButton.interactable = true;
            plusButton.interactable = true;
            resetBettingAmount.interactable = true;


            // A winning spin adds the prize and keeps the stake; a spin with no prize subtracts
            // bettingAmount. Example: with a stake of 100 and a balance of 1000, one line of three
            // pays 300 and leaves 1300, while no winning line leaves 900.
            if (prizeValue > 0)
            {
                AudioManager.Instance.PlayMusic("win");
                cumulatedPrize += prizeValue;
                PlayerPrefs.SetInt("balance", cumulatedPrize);
                PlayerPrefs.Save();
                winParticleSystem.Play();
                UpdateCumulatedPrizeText();
            }
            else
            {
                cumulatedPrize -= bettingAmount;
                PlayerPrefs.SetInt("balance", cumulatedPrize);
                PlayerPrefs.Save();
                UpdateCumulatedPrizeText();
            }

            // Cleared so the next spin sums from 0.
            prizeValue = 0;
        }
        // Runs every frame; the wheel and free-credit methods set cumulatedPrize, so their amount
        // stays.
        UpdateCumulatedPrizeText();
    }

    //credit sent from the wheel. if won beful then cumulated prize should display wheel prize
     internal void UpdateCumulatedPrizeFromWheel(int balanceAmount)
    {
        // These credit setters only change the in-memory balance and its label. PlayerPrefs gets
        // the new value the next time a spin settles or a delayed reward is saved.
        cumulatedPrize = balanceAmount;
        cumulatedPrizeText.text = balanceAmount.ToString()+" $";
    }

    internal void UpdateCumulatedPrizeFromFree(int balanceAmountFree)
    {
        // As with the wheel, the passed amount replaces the balance rather than being added to it.
        cumulatedPrize = balanceAmountFree;
        cumulatedPrizeText.text = balanceAmountFree.ToString()+" $";
    }

    void UpdateCumulatedPrizeText()
    {
        cumulatedPrizeText.text = cumulatedPrize.ToString()+" $";
    }

    void ToggleNeonFrames()
    {
        // Flips whether each frame is drawn; which frames are lit stays with CheckResults.
        foreach (GameObject neonFrame in neonFrames)
        {
            // The component is looked up on every tick. A frame whose GameObject is inactive keeps
            // toggling its renderer but is not drawn until a line check reactivates it.
            SpriteRenderer frameRenderer = neonFrame.GetComponent<SpriteRenderer>();
            frameRenderer.enabled = !frameRenderer.enabled;
        }
    }

    public void IncreaseBet()
    {
        AudioManager.Instance.PlaySFX("cli");
        //check if user's bet is less than the credit amount stored in player prefs
        if(bettingAmount < cumulatedPrize)
        {
        // Raises the stake only while it is below the balance; otherwise the pop-up opens.
        // Example: with a balance of 300, a stake of 250 becomes 300, and the next press opens the
        // pop-up.
        bettingAmount+=50;
        BettingAmountText.text = bettingAmount.ToString();
        
        }else{
            popUpAd.SetActive(true);
        }
    }

    public void DecreaseBet()
    {
        AudioManager.Instance.PlaySFX("cli");
        // Floor of 50: from 100, one press gives 50 and further presses change nothing.
        if (bettingAmount>50)
        {
             bettingAmount-=50;
             BettingAmountText.text = bettingAmount.ToString();
        }
    }


    public void SpinButtonClicked()
    {

        AudioManager.Instance.PlaySFX("cli");
           // Clears all four line frames, so after the spin only the lines it wins are lit.
           neonFrames[1].SetActive(false);
                neonFrames[2].SetActive(false);
                neonFrames[0].SetActive(false);
                neonFrames[3].SetActive(false);
 
        // The stopped test covers rows, rows2 and rows3. While any of them moves, the click only
        // plays the sound and hides the frames. A stake above the balance opens the pop-up instead
        // of spinning.
        if (rows.rowStopped && rows2.rowStopped && rows3.rowStopped && bettingAmount<=cumulatedPrize)
        {

            // Started by its string name, so the coroutine must keep the name PullHandle.
            StartCoroutine("PullHandle");
            
            
        }else if(rows.rowStopped && rows2.rowStopped && rows3.rowStopped && bettingAmount>cumulatedPrize){
             popUpAd.SetActive(true);
             
        }
            
    }

    IEnumerator PullHandle()
    {
        // Tilts the handle by 0, 5 and 10 degrees, 0.1 s apart, for 15 degrees in total. The loop
        // after the events turns it back by the same 15 degrees.
        for (int i = 0; i < 15; i += 5)
        {
            handle.Rotate(0f, 0f, i);
            yield return new WaitForSeconds(0.1f);
        }
        // Fired mid-animation, each event starts one reel's Rotate. The reels then run on their
        // own, and Update watches their rowStopped flags.
        HandlePulled();
        HandlePulled2();
        HandlePulled3();
        HandlePulled4();
        HandlePulled5();
        AudioManager.Instance.PlaySFX("slotMachine");


        for (int i = 0; i < 15; i += 5)
        {
            
            handle.Rotate(0f, 0f, -i);
            yield return new WaitForSeconds(0.1f); 
        }
    }
    void CheckResults()
    {
        AudioManager.Instance.stopSFX();
        // Line k takes the k-th stoppedSlot field from each of the five reels. The result
        // therefore depends on every reel filling all four fields before it reports stopped.
        string s1 = rows.stoppedSlot;
        string s2 = rows2.stoppedSlot;
        string s3 = rows3.stoppedSlot;
        string s4 = rows4.stoppedSlot;
        string s5 = rows5.stoppedSlot;
        string s12 = rows.stoppedSlot2;
        string s22 = rows2.stoppedSlot2;
        string s32 = rows3.stoppedSlot2;
        string s42 = rows4.stoppedSlot2;
        string s52 = rows5.stoppedSlot2;
        string s13 = rows.stoppedSlot3;
        string s23 = rows2.stoppedSlot3;
        string s33 = rows3.stoppedSlot3;
        string s43 = rows4.stoppedSlot3;
        string s53 = rows5.stoppedSlot3;
        string s14 = rows.stoppedSlot4;
        string s24 = rows2.stoppedSlot4;
        string s34 = rows3.stoppedSlot4;
        string s44 = rows4.stoppedSlot4;
        string s54 = rows5.stoppedSlot4;

        // Each call adds to prizeValue and may light its neon frame. A line pays at most 1000, so
        // one spin pays at most 4 × 1000 = 4000.
        CheckLineForPrize(s1, s2, s3, s4, s5);
        CheckLineForPrize2(s12, s22, s32, s42, s52);
        CheckLineForPrize3(s13, s23, s33, s43, s53);
        CheckLineForPrize4(s14, s24, s34, s44, s54);
       

        resultsChecked = true;
        
        

        Debug.Log("Win triggered! Prize value: " + prizeValue);
    }
    void CheckLineForPrize(string s1, string s2, string s3, string s4, string s5)
    {
        // Scores a line by counting equal strings, whatever their positions among the five reels.
        // "wild" is counted as a symbol of its own, like any other string.
        string[] symbols = { s1, s2, s3, s4, s5 };
        Dictionary<string, int> symbolCount = new Dictionary<string, int>();

        foreach (string symbol in symbols)
        {
            if (symbolCount.ContainsKey(symbol))
            {
                symbolCount[symbol]++;
            }
            else
            {
                symbolCount[symbol] = 1;
            }
        }

        // With five entries, only one symbol can reach a count of 3, so at most one award is added
        // per line. Example: diamond, bell, diamond, lemon, diamond gives diamond = 3 and adds
        // 300, while two pairs add nothing.
        foreach (var symbol in symbolCount)
        {
            if (symbol.Value == 5)
            {
                prizeValue += 1000;
                neonFrames[0].SetActive(true);
            }
            else if (symbol.Value == 4) 
            {
                prizeValue += 600;
                neonFrames[0].SetActive(true);
            }
            else if (symbol.Value == 3)
            {
                prizeValue += 300;
                neonFrames[0].SetActive(true);
            }
        }
    }

    void CheckLineForPrize2(string s1, string s2, string s3, string s4, string s5)
    {
        // Counts the same way as CheckLineForPrize, for the second line.
        string[] symbols = { s1, s2, s3, s4, s5 };
        Dictionary<string, int> symbolCount = new Dictionary<string, int>();

        foreach (string symbol in symbols)
        {
            if (symbolCount.ContainsKey(symbol))
            {
                symbolCount[symbol]++;
            }
            else
            {
                symbolCount[symbol] = 1;
            }
        }

        foreach (var symbol in symbolCount)
        {
            // Any award here lights neonFrames[1].
            if (symbol.Value == 5)
            {
                prizeValue += 1000;
                 neonFrames[1].SetActive(true);
            }
            else if (symbol.Value == 4) 
            {
                prizeValue += 600;
                neonFrames[1].SetActive(true);
            }
            else if (symbol.Value == 3)
            {
                prizeValue += 300;
                 neonFrames[1].SetActive(true);
            }
        }
    }

    void CheckLineForPrize3(string s1, string s2, string s3, string s4, string s5)
    {
        // Same counting for the third line, lighting neonFrames[2] on a win.
        string[] symbols = { s1, s2, s3, s4, s5 };
        Dictionary<string, int> symbolCount = new Dictionary<string, int>();

        foreach (string symbol in symbols)
        {
            if (symbolCount.ContainsKey(symbol))
            {
                symbolCount[symbol]++;
            }
            else
            {
                symbolCount[symbol] = 1;
            }
        }

        foreach (var symbol in symbolCount)
        {
            if (symbol.Value == 5)
            {
                prizeValue += 1000;
                neonFrames[2].SetActive(true);
            }
            else if (symbol.Value == 4) 
            {
                prizeValue += 600;
                neonFrames[2].SetActive(true);
            }
            else if (symbol.Value == 3)
            {
                prizeValue += 300;
                neonFrames[2].SetActive(true);
            }
        }
    }

    void CheckLineForPrize4(string s1, string s2, string s3, string s4, string s5)
    {
        // Same counting for the fourth line, lighting neonFrames[3] on a win.
        string[] symbols = { s1, s2, s3, s4, s5 };
        Dictionary<string, int> symbolCount = new Dictionary<string, int>();

        foreach (string symbol in symbols)
        {
            if (symbolCount.ContainsKey(symbol))
            {
                symbolCount[symbol]++;
            }
            else
            {
                symbolCount[symbol] = 1;
            }
        }

        foreach (var symbol in symbolCount)
        {
            if (symbol.Value == 5)
            {
                prizeValue += 1000;
                neonFrames[3].SetActive(true);
            }
            else if (symbol.Value == 4) 
            {
                prizeValue += 600;
                neonFrames[3].SetActive(true);
            }
            else if (symbol.Value == 3)
            {
                prizeValue += 300;
                neonFrames[3].SetActive(true);
            }
        }
    }


    public void RewardClaimed()
    {

         // The credit arrives 7 s later through the coroutine. The label catches up through
         // Update's per-frame refresh.
         StartCoroutine(DelayedRewardClaim(7f));
        

    }

    IEnumerator DelayedRewardClaim(float delayTime)
{
    yield return new WaitForSeconds(delayTime);
    // Adds a flat 300 and saves it immediately. Calling RewardClaimed twice within the delay
    // queues two separate grants.
    cumulatedPrize += 300;
    PlayerPrefs.SetInt("balance", cumulatedPrize);
    PlayerPrefs.Save();
    winParticleSystem.Play();
}

    
    public void ClosePanelAd()
    {
        AudioManager.Instance.PlaySFX("cli");
        popUpAd.SetActive(false);
    }

    /// <summary>
    /// Example: a balance of 1234 gives floor(24.68) × 50 = 1200. A balance of 30 gives 0, which is
    /// raised to 50, so the stake can exceed a small balance and the next spin then opens the
    /// pop-up.
    /// </summary>
    public void MaxBet()
    {
        AudioManager.Instance.PlaySFX("cli");
        // Calculate the maximum bet as a multiple of 50, at least 50
        int maxBet = System.Math.Max(50, (int)System.Math.Floor((double)cumulatedPrize / 50) * 50);
        // Set the betting amount to the maximum bet
        bettingAmount = maxBet;
        // Update the UI with the new betting amount
        BettingAmountText.text = bettingAmount.ToString();
    }
    public void ResetBet(){
        AudioManager.Instance.PlaySFX("cli");
        // Returns to the starting stake of 100 from the field initialiser.
        bettingAmount = 100;
         BettingAmountText.text = bettingAmount.ToString();
    }

    /// <summary>
    /// Plays only the "cli" clip, with no other effect.
    /// </summary>
    public void cli()
    {
        AudioManager.Instance.PlaySFX("cli");
    }

}
