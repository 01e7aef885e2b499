/*
 * Runs a five-reel slot machine screen. Spin starts the PullHandle coroutine, which swings the
 * handle and raises five static events that reel scripts subscribe to. Update then polls each
 * reel's rowStopped flag and locks the buttons while any reel turns. Once all five reels stop, it
 * calls CheckResults a single time. CheckResults reads four visible symbols per reel, scores four
 * straight rows plus up to four zigzag lines toggled by the ChangeSprite methods, and sums the
 * payout into prizeValue. Update then adds a win to the balance or takes the bet from it, and
 * saves the balance in PlayerPrefs under "balance".
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
public class GameControlVegas : MonoBehaviour
{
    /// <summary>
    /// Bet and spin controls. Update turns off all nine buttons listed here while any reel spins
    /// and turns them back on once the result is scored.
    /// </summary>
    public Button plusButton;
    public Button minusButton;
    public Button spinnButton;
    public Button maxBettButton;
    public Button resetBettingAmount;
    /// <summary>
    /// Zigzag line toggles. They are disabled with the other buttons during a spin, so the line
    /// count cannot be changed from the UI between the pull and the scoring.
    /// </summary>
    public Button one;
    public Button two;
    public Button three;
    public Button four;


    [SerializeField]
    private TextMeshProUGUI prizeText; // Reference to the Prize Text UI element
    [SerializeField]
    private TextMeshProUGUI cumulatedPrizeText; // Reference to the balance Text UI element

    /// <summary>
    /// The five reels, read only through rowStopped and their four stoppedSlot strings, one string
    /// per scored row.
    /// </summary>
    [SerializeField]
    private Row111 rows;

    [SerializeField]
    private Row222 rows2;
    [SerializeField]
    private Row333 rows3;
    [SerializeField]
    private Row444 rows4;
    [SerializeField]
    private Row555 rows5;


    [SerializeField]
    private Transform handle; // Reference to the slot machine handle

    /// <summary>
    /// PullHandle raises these in this order, one per reel, and Row111 listens to the first. The
    /// empty delegate initializers let each be invoked with no subscribers and no null check.
    /// </summary>
    public static event Action HandlePulled = delegate { };
    public static event Action HandlePulled2 = delegate { };
    public static event Action HandlePulled3 = delegate { };
    public static event Action HandlePulled4 = delegate { };
    public static event Action HandlePulled5 = delegate { };

    [SerializeField]
    private ParticleSystem winParticleSystem;

    [SerializeField]
    private TextMeshProUGUI BettingAmountText; // Reference to the Betting Amount Text UI element
    public Slider _musicSlider, _sfxSlider; // Reference to the Music and SFX sliders
    /// <summary>
    /// Indices 0 to 3 match straight rows 1 to 4 and are lit by CheckLineForPrize to
    /// CheckLineForPrize4. ToggleNeonFrames blinks their renderers.
    /// </summary>
    public GameObject[] neonFrames;
    public GameObject[] lineComb;
    /// <summary>
    /// Opened when the bet cannot be raised or exceeds the balance at spin time. ClosePanelAd hides
    /// it.
    /// </summary>
    public GameObject popUpAd;

    /// <summary>
    /// Running total for the current spin. The line checks add to it, and Update zeroes it on every
    /// spinning frame and again after applying it.
    /// </summary>
    private int prizeValue; // Variable to store the prize value
    /// <summary>
    /// Player balance. Awake loads it from PlayerPrefs, and it is saved after each scored spin and
    /// each delayed reward.
    /// </summary>
    public int cumulatedPrize;
    /// <summary>
    /// Always a multiple of 50 and at least 50 across all shown bet methods, since each one adds or
    /// subtracts 50, rounds to 50, or resets to 100.
    /// </summary>
    private int bettingAmount = 100;
    /// <summary>
    /// Starts at 4 for the straight rows, which are always scored. Each zigzag toggle adds or
    /// removes one, so the value stays between 4 and 8. Every line payout is divided by it.
    /// </summary>
    private int activeLineNumber = 4;
    /// <summary>
    /// Starts true so Update scores nothing before the first spin. Update clears it while reels
    /// turn, and CheckResults sets it again, which gives one scoring per spin.
    /// </summary>
    private bool resultsChecked = true; 


    /// <summary>
    /// Right-hand ends of the zigzag lines. Each ChangeSprite method swaps the right and left
    /// sprite of one line together.
    /// </summary>
    public GameObject right1;
    public GameObject right2;
    public GameObject right3;
    public GameObject right4;

    /// <summary>
    /// Right sprites shown when a line is switched on. The matching names ending in r are shown
    /// when it is switched off.
    /// </summary>
    public Sprite r11;
    public Sprite r22;
    public Sprite r33;
    public Sprite r44;

    public Sprite r11r;
    public Sprite r22r;
    public Sprite r33r;
    public Sprite r44r;

    /// <summary>
    /// Start fetches these from right1 to right4, so a ChangeSprite call before Start would find
    /// them unset.
    /// </summary>
    private SpriteRenderer r1;
    private SpriteRenderer r2;
    private SpriteRenderer r3;
    private SpriteRenderer r4;


    public GameObject left1;
    public GameObject left2;
    public GameObject left3;
    public GameObject left4;

    /// <summary>
    /// Left sprites shown when a line is switched on. The matching names ending in l are shown when
    /// it is switched off.
    /// </summary>
    public Sprite l11;
    public Sprite l22;
    public Sprite l33;
    public Sprite l44;

    public Sprite l11l;
    public Sprite l22l;
    public Sprite l33l;
    public Sprite l44l;

    private SpriteRenderer l1;
    private SpriteRenderer l2;
    private SpriteRenderer l3;
    private SpriteRenderer l4;
    /// <summary>
    /// Which zigzag lines CheckResults scores. All start false, so a new scene scores only the four
    /// straight rows.
    /// </summary>
    private bool line1Active;
    private bool line2Active;
    private bool line3Active;
    private bool line4Active;
    public Canvas noInternetCanvas;

    //Internet check
    private void CheckInternetConnection()
    {
        // Only NotReachable shows the canvas; any other reachability value hides it again.
        if (Application.internetReachability == NetworkReachability.NotReachable) // if internet is not Reachable
        {
            noInternetCanvas.gameObject.SetActive(true); 
        }
        else {
            noInternetCanvas.gameObject.SetActive(false);
        }
    }
    private void Awake()
    {
        // The first launch seeds a balance of 1000, and later launches keep the saved value.
        if (!PlayerPrefs.HasKey("balance"))
        {
            PlayerPrefs.SetInt("balance", 1000);
        }


        // Loaded in Awake so the balance is in place before Start draws it.
        cumulatedPrize = PlayerPrefs.GetInt("balance");
    }
    void Start()
    {
        // The first check runs 5 s after Start, then every 10 s.
        InvokeRepeating("CheckInternetConnection", 5f, 10f);
        AudioManager.Instance.PlaySFX("gameOpen");
        // Saved slider positions default to 1 when none are stored, and the music value is passed
        // on to AudioManager.
        _sfxSlider.value = PlayerPrefs.GetFloat("sfxValue", 1f);
        PlayerPrefs.SetFloat("sfxValue", _sfxSlider.value);
        _musicSlider.value = PlayerPrefs.GetFloat("musicValue", 1f);
        
        AudioManager.Instance.MusicVolume(_musicSlider.value);
        popUpAd.SetActive(false);

        UpdateCumulatedPrizeText();
        // Replaces any inspector-assigned system with the ParticleSystem on this same GameObject.
        // Wins and rewards play this one.
        winParticleSystem = GetComponent<ParticleSystem>();
        // Flips the frames every half second from the first frame, so a lit frame shows for 0.5 s
        // and hides for 0.5 s.
        InvokeRepeating("ToggleNeonFrames", 0f, 0.5f);

        r1 = right1.GetComponent<SpriteRenderer>();
        r2 = right2.GetComponent<SpriteRenderer>();
        r3 = right3.GetComponent<SpriteRenderer>();
        r4 = right4.GetComponent<SpriteRenderer>();


        l1 = left1.GetComponent<SpriteRenderer>();
        l2 = left2.GetComponent<SpriteRenderer>();
        l3 = left3.GetComponent<SpriteRenderer>();
        l4 = left4.GetComponent<SpriteRenderer>();
        // Making the disabled color match the normal one keeps these five buttons looking
        // unchanged when Update disables them mid-spin. The four line toggles keep their own
        // disabled color.
        ColorBlock cb1 = spinnButton.colors;
        cb1.disabledColor = spinnButton.colors.normalColor;
        spinnButton.colors = cb1;

        ColorBlock cb2 = resetBettingAmount.colors;
        cb2.disabledColor = resetBettingAmount.colors.normalColor;
        resetBettingAmount.colors = cb2;

        ColorBlock cb3 = plusButton.colors;
        cb3.disabledColor = plusButton.colors.normalColor;
        plusButton.colors = cb3;

        ColorBlock cb4 = minusButton.colors;
        cb4.disabledColor = minusButton.colors.normalColor;
        minusButton.colors = cb4;


        ColorBlock cb5 = maxBettButton.colors;
        cb5.disabledColor = maxBettButton.colors.normalColor;
        maxBettButton.colors = cb5;



    }


    public void ChangeSprite1() 
    {
        if (!line1Active)
        {
            r1.sprite = r11;
            l1.sprite = l11;
            line1Active = true;
            activeLineNumber++;
        }
        else
        {
            r1.sprite = r11r;
            l1.sprite = l11l;
            line1Active = false;
            activeLineNumber--;
        }
    }
    public void ChangeSprite2() 
    {
        if (!line2Active)
        {
            r2.sprite = r22;
            l2.sprite = l22;
            line2Active = true;
            activeLineNumber++;
        }
        else
        {
            r2.sprite = r22r;
            l2.sprite = l22l;
            line2Active = false;
            activeLineNumber--;
        }
    }
    public void ChangeSprite3()
    {
        if (!line3Active) 
        {
            r3.sprite = r33;
            l3.sprite = l33;
            line3Active = true;
            activeLineNumber++;
        }
        else
        {
            r3.sprite = r33r;
            l3.sprite = l33l;
            line3Active = false;
            activeLineNumber--;
        }
    }
    public void ChangeSprite4() 
    {
        if (!line4Active)
        {
            r4.sprite = r44;
            l4.sprite = l44;
            line4Active = true;
            activeLineNumber++;
        }
        else
        {
            r4.sprite = r44r;
            l4.sprite = l44l;
            line4Active = false;
            activeLineNumber--;
        }
    }

    void Update()
    {
        // While any reel is still moving, this clears the last spin's prize, hides its text,
        // re-arms resultsChecked and locks the buttons, on every frame of the spin.
        if (!rows.rowStopped || !rows2.rowStopped || !rows3.rowStopped || !rows4.rowStopped || !rows5.rowStopped)
        {

            prizeValue = 0;
            prizeText.enabled = false;
            resultsChecked = false;

            // Disable buttons during row rotation
            spinnButton.interactable = false;
            maxBettButton.interactable = false;
            minusButton.interactable = false;
            plusButton.interactable = false;
            resetBettingAmount.interactable = false;
            one.interactable = false;
            two.interactable = false;
            three.interactable = false;
            four.interactable = false;

        }

        // True on the first frame with all five reels stopped after a spin. Because CheckResults
        // sets resultsChecked, this branch does not run again until the next spin.
        if (rows.rowStopped && rows2.rowStopped && rows3.rowStopped && rows4.rowStopped && rows5.rowStopped && !resultsChecked)
        {

            // Has to run before the text and balance updates below, because it is what fills
            // prizeValue.
            CheckResults();

            prizeText.enabled = true;

            prizeText.text = "Prize: " + prizeValue.ToString() + " $";

            spinnButton.interactable = true;
            maxBettButton.interactable = true;

            minusButton.interactable = true;
            plusButton.interactable = true;
            resetBettingAmount.interactable = true;
            one.interactable = true;
            two.interactable = true;
            three.interactable = true;
            four.interactable = true;

            // Update the cumulative prize
            if (prizeValue > 0)
            {
                // A win credits the whole prize and keeps the stake. For example, a bet of 100
                // with 4 lines and one three-of-a-kind adds 100*10/4 = 250.
                AudioManager.Instance.PlayMusic("win");
                cumulatedPrize += prizeValue;
                PlayerPrefs.SetInt("balance", cumulatedPrize); // Save the cumulated balance
                PlayerPrefs.Save();
                winParticleSystem.Play();
                UpdateCumulatedPrizeText();
            }
            else
            {
                // A spin with no paying line costs exactly the bet. For example, a balance of 1000
                // becomes 900 at a bet of 100.
                cumulatedPrize -= bettingAmount;
                PlayerPrefs.SetInt("balance", cumulatedPrize); // Save the new cumulated balance
                PlayerPrefs.Save();
                UpdateCumulatedPrizeText();
            }

            prizeValue = 0; // Reset prizeValue for the next round
        }
        // Rewritten every frame from cumulatedPrize, which the wheel and free-spin methods also
        // set.
        UpdateCumulatedPrizeText();
    }

    /// <summary>
    /// Sets cumulatedPrize and the shown text; the caller saves the balance.
    /// </summary>
    internal void UpdateCumulatedPrizeFromWheel(int balanceAmount) // After claimed reward from balance wheel
    {
        cumulatedPrize = balanceAmount;
        cumulatedPrizeText.text = balanceAmount.ToString() + " $";
    }

    /// <summary>
    /// Like UpdateCumulatedPrizeFromWheel, this replaces the balance rather than adding to it, and
    /// it saves nothing itself.
    /// </summary>
    internal void UpdateCumulatedPrizeFromFree(int balanceAmountFree) // After claimed reward from N Free spin
    {
        cumulatedPrize = balanceAmountFree;
        cumulatedPrizeText.text = balanceAmountFree.ToString() + " $";
    }
    private void UpdateCumulatedPrizeText()
    {
        cumulatedPrizeText.text = cumulatedPrize.ToString() + " $";
    }
    private void ToggleNeonFrames()
    {
        // Flips whether each frame is drawn; which frames are lit stays with CheckResults.
        foreach (GameObject neonFrame in neonFrames)
        {
            // The renderer is flipped rather than the GameObject, so this blink and the SetActive
            // calls in the line checks each control a separate switch.
            SpriteRenderer frameRenderer = neonFrame.GetComponent<SpriteRenderer>();
            frameRenderer.enabled = !frameRenderer.enabled;
        }
    }
    public void IncreaseBet() //Event for increase bet button
    {

        AudioManager.Instance.PlaySFX("cli");
        // The bet is raised only while it is below the balance, so it can pass the balance by up
        // to 49. At a balance of 120, a bet of 100 goes to 150, and the next press opens the
        // pop-up.
        if (bettingAmount < cumulatedPrize)
        {
            bettingAmount += 50;
            BettingAmountText.text = bettingAmount.ToString();
        }
        else
        {
            popUpAd.SetActive(true);
        }

    }

    public void DecreaseBet() //Event for decrease bet button
    {

        AudioManager.Instance.PlaySFX("cli");
        // 50 is the floor, so at 50 a press only plays the click.
        if (bettingAmount > 50)
        {
            bettingAmount -= 50;
            BettingAmountText.text = bettingAmount.ToString();
        }

    }

    public void SpinButtonClicked()//Spin button after clicked
    {
        AudioManager.Instance.PlaySFX("cli");
        // Clears last spin's row frames and zigzag markers so only the new result lights them.
        neonFrames[1].SetActive(false);
        neonFrames[2].SetActive(false);
        neonFrames[0].SetActive(false);
        neonFrames[3].SetActive(false);

        lineComb[1].SetActive(false);
        lineComb[3].SetActive(false);
        lineComb[2].SetActive(false);
        lineComb[0].SetActive(false);
        // Tests reels 1 to 3. When they are idle and the bet fits the balance, the handle
        // coroutine starts by name. When the bet is larger, the pop-up opens instead.
        if (rows.rowStopped && rows2.rowStopped && rows3.rowStopped && bettingAmount <= cumulatedPrize)
        {
            StartCoroutine("PullHandle");


        }
        else if (rows.rowStopped && rows2.rowStopped && rows3.rowStopped && bettingAmount > cumulatedPrize)
        {
            popUpAd.SetActive(true);
        }



    }

    private IEnumerator PullHandle()//Handle rotation
    {
        // Turns the handle by 0, 5 and 10 degrees, 15 in all, in 0.1 s steps. The second loop
        // turns back the same 15, so the handle ends where it began.
        for (int i = 0; i < 15; i += 5)
        {
            handle.Rotate(0f, 0f, i);
            yield return new WaitForSeconds(0.1f);
        }

        // The reels start here, between the two swings, roughly 0.3 s after the click.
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

    private void CheckResults()
    {

        // Stops the spinning sound before any win music.
        AudioManager.Instance.stopSFX();
        // Reads a grid of 20 names: sN is row 1 of reel N, s2N is row 2, s3N is row 3 and s4N is
        // row 4.
        string s1 = rows.stoppedSlot;
        string s2 = rows2.stoppedSlot;
        string s3 = rows3.stoppedSlot;
        string s4 = rows4.stoppedSlot;
        string s5 = rows5.stoppedSlot;

        string s21 = rows.stoppedSlot2;
        string s22 = rows2.stoppedSlot2;
        string s23 = rows3.stoppedSlot2;
        string s24 = rows4.stoppedSlot2;
        string s25 = rows5.stoppedSlot2;


        string s31 = rows.stoppedSlot3;
        string s32 = rows2.stoppedSlot3;
        string s33 = rows3.stoppedSlot3;
        string s34 = rows4.stoppedSlot3;
        string s35 = rows5.stoppedSlot3;

        string s41 = rows.stoppedSlot4;
        string s42 = rows2.stoppedSlot4;
        string s43 = rows3.stoppedSlot4;
        string s44 = rows4.stoppedSlot4;
        string s45 = rows5.stoppedSlot4;

        // The four straight rows are scored on every spin.
        CheckLineForPrize(s1, s2, s3, s4, s5); //f
        CheckLineForPrize2(s21, s22, s23, s24, s25); //s
        CheckLineForPrize3(s31, s32, s33, s34, s35); //t 
        CheckLineForPrize4(s41, s42, s43, s44, s45); // for
        // Zigzag lines count only when toggled on. Each one alternates between two neighbouring
        // rows, and here that is rows 1 and 2, starting on row 1.
        if (line1Active)
        {
            CheckLineForPrize5(s1, s22, s3, s24, s5); //fifth

        }
        if (line2Active)
        {
            CheckLineForPrize6(s21, s2, s23, s4, s25); //sixth
        }
        if (line3Active)
        {

            CheckLineForPrize7(s31, s22, s33, s24, s35); //sev

        }
        if (line4Active)
        {
            CheckLineForPrize8(s41, s32, s43, s34, s45); //eight

        }

        // Lets Update apply the prize exactly once.
        resultsChecked = true;
        Debug.Log("Win triggered! Prize value: " + prizeValue);
    }

    /// <summary>
    /// Scores one line by counting each symbol name. A count of 3, 4 or 5 adds bettingAmount times
    /// 10, 30 or 100, divided by activeLineNumber, and lights neonFrames[0]. Because 3+3 exceeds 5,
    /// at most one symbol can pay on a line.
    /// </summary>
    private void CheckLineForPrize(string s1, string s2, string s3, string s4, string s5)
    {




        string[] stoppedSlots = { s1, s2, s3, s4, s5 };
        Dictionary<string, int> slotOccurrences = new Dictionary<string, int>();

        // Count the occurrences of each symbol in the line
        foreach (string symbol in stoppedSlots)
        {
            if (slotOccurrences.ContainsKey(symbol))
            {
                slotOccurrences[symbol]++;
            }
            else
            {
                slotOccurrences[symbol] = 1;
            }
        }

        // Check for winning conditions based on symbol counts
        foreach (var pair in slotOccurrences)
        {
            if (pair.Value == 5)
            {
                // The multiplication comes before the integer division, so only the final fraction
                // is dropped. For example, a bet of 150 across 8 lines with five of a kind gives
                // 15000/8 = 1875.
                prizeValue += bettingAmount * 100 / activeLineNumber;
                neonFrames[0].SetActive(true);

            }
            else if (pair.Value == 4)
            {
                // A bet of 150 across 8 lines with four of a kind gives 4500/8 = 562.5, truncated
                // to 562.
                prizeValue += bettingAmount * 30 / activeLineNumber;
                neonFrames[0].SetActive(true);

            }
            else if (pair.Value == 3)
            {
                prizeValue += bettingAmount * 10 / activeLineNumber;
                neonFrames[0].SetActive(true);

            }
        }
    }

    /// <summary>
    /// Same scoring for straight row 2, lighting neonFrames[1].
    /// </summary>
    private void CheckLineForPrize2(string s1, string s2, string s3, string s4, string s5)
    {


     
        string[] stoppedSlots = { s1, s2, s3, s4, s5 };
        Dictionary<string, int> slotOccurrences = new Dictionary<string, int>();

        // Count the occurrences of each symbol in the line
        foreach (string symbol in stoppedSlots)
        {
            if (slotOccurrences.ContainsKey(symbol))
            {
                slotOccurrences[symbol]++;
            }
            else
            {
                slotOccurrences[symbol] = 1;
            }
        }


        // Counts of 1 or 2 match no branch and add nothing.
        foreach (var pair in slotOccurrences)
        {
            if (pair.Value == 5)
            {
                prizeValue += bettingAmount * 100 / activeLineNumber;
                neonFrames[1].SetActive(true);

            }
            else if (pair.Value == 4)
            {
                prizeValue += bettingAmount * 30 / activeLineNumber;
                neonFrames[1].SetActive(true);

            }
            else if (pair.Value == 3)
            {
                prizeValue += bettingAmount * 10 / activeLineNumber;
                neonFrames[1].SetActive(true);

            }
        }
    }
    /// <summary>
    /// Same scoring for straight row 3, lighting neonFrames[2].
    /// </summary>
    private void CheckLineForPrize3(string s1, string s2, string s3, string s4, string s5)
    {



        
        string[] stoppedSlots = { s1, s2, s3, s4, s5 };
        Dictionary<string, int> slotOccurrences = new Dictionary<string, int>();

        // Count the occurrences of each symbol in the line
        foreach (string symbol in stoppedSlots)
        {
            if (slotOccurrences.ContainsKey(symbol))
            {
                slotOccurrences[symbol]++;
            }
            else
            {
                slotOccurrences[symbol] = 1;
            }
        }


        foreach (var pair in slotOccurrences)
        {
            if (pair.Value == 5)
            {
                prizeValue += bettingAmount * 100 / activeLineNumber;
                neonFrames[2].SetActive(true);

            }
            else if (pair.Value == 4)
            {
                prizeValue += bettingAmount * 30 / activeLineNumber;
                neonFrames[2].SetActive(true);

            }
            else if (pair.Value == 3)
            {
                prizeValue += bettingAmount * 10 / activeLineNumber;
                neonFrames[2].SetActive(true);
            }
        }
    }
    /// <summary>
    /// Same scoring for straight row 4, lighting neonFrames[3].
    /// </summary>
    private void CheckLineForPrize4(string s1, string s2, string s3, string s4, string s5)
    {



        string[] stoppedSlots = { s1, s2, s3, s4, s5 };
        Dictionary<string, int> slotOccurrences = new Dictionary<string, int>();

        // Count the occurrences of each symbol in the line
        foreach (string symbol in stoppedSlots)
        {
            if (slotOccurrences.ContainsKey(symbol))
            {
                slotOccurrences[symbol]++;
            }
            else
            {
                slotOccurrences[symbol] = 1;
            }
        }


        foreach (var pair in slotOccurrences)
        {
            if (pair.Value == 5)
            {
                prizeValue += bettingAmount * 100 / activeLineNumber;
                neonFrames[3].SetActive(true);

            }
            else if (pair.Value == 4)
            {
                prizeValue += bettingAmount * 30 / activeLineNumber;
                neonFrames[3].SetActive(true);

            }
            else if (pair.Value == 3)
            {
                prizeValue += bettingAmount * 10 / activeLineNumber;
                neonFrames[3].SetActive(true);
            }
        }
    }

    private void CheckLineForPrize8(string s1, string s2, string s3, string s4, string s5)
    {



        string[] stoppedSlots = { s1, s2, s3, s4, s5 };
        Dictionary<string, int> slotOccurrences = new Dictionary<string, int>();

        // Count the occurrences of each symbol in the line
        foreach (string symbol in stoppedSlots)
        {
            if (slotOccurrences.ContainsKey(symbol))
            {
                slotOccurrences[symbol]++;
            }
            else
            {
                slotOccurrences[symbol] = 1;
            }
        }


        foreach (var pair in slotOccurrences)
        {
            if (pair.Value == 5)
            {
                prizeValue += bettingAmount * 100 / activeLineNumber;
                lineComb[3].SetActive(true);

            }
            else if (pair.Value == 4)
            {
                prizeValue += bettingAmount * 30 / activeLineNumber;
                lineComb[3].SetActive(true);

            }
            else if (pair.Value == 3)
            {
                prizeValue += bettingAmount * 10 / activeLineNumber;
                lineComb[3].SetActive(true);
            }
        }
    }
    private void CheckLineForPrize7(string s1, string s2, string s3, string s4, string s5)
    {



        string[] stoppedSlots = { s1, s2, s3, s4, s5 };
        Dictionary<string, int> slotOccurrences = new Dictionary<string, int>();

        // Count the occurrences of each symbol in the line
        foreach (string symbol in stoppedSlots)
        {
            if (slotOccurrences.ContainsKey(symbol))
            {
                slotOccurrences[symbol]++;
            }
            else
            {
                slotOccurrences[symbol] = 1;
            }
        }


        foreach (var pair in slotOccurrences)
        {
            if (pair.Value == 5)
            {
                prizeValue += bettingAmount * 100 / activeLineNumber;
                lineComb[2].SetActive(true);

            }
            else if (pair.Value == 4)
            {
                prizeValue += bettingAmount * 30 / activeLineNumber;
                lineComb[2].SetActive(true);

            }
            else if (pair.Value == 3)
            {
                prizeValue += bettingAmount * 10 / activeLineNumber;
                lineComb[2].SetActive(true);
            }
        }
    }
    private void CheckLineForPrize6(string s1, string s2, string s3, string s4, string s5)
    {



        string[] stoppedSlots = { s1, s2, s3, s4, s5 };
        Dictionary<string, int> slotOccurrences = new Dictionary<string, int>();

        // Count the occurrences of each symbol in the line
        foreach (string symbol in stoppedSlots)
        {
            if (slotOccurrences.ContainsKey(symbol))
            {
                slotOccurrences[symbol]++;
            }
            else
            {
                slotOccurrences[symbol] = 1;
            }
        }


        foreach (var pair in slotOccurrences)
        {
            if (pair.Value == 5)
            {
                prizeValue += bettingAmount * 100 / activeLineNumber;
                lineComb[1].SetActive(true);

            }
            else if (pair.Value == 4)
            {
                prizeValue += bettingAmount * 30 / activeLineNumber;
                lineComb[1].SetActive(true);

            }
            else if (pair.Value == 3)
            {
                prizeValue += bettingAmount * 10 / activeLineNumber;
                lineComb[1].SetActive(true);
            }
        }
    }
    private void CheckLineForPrize5(string s1, string s2, string s3, string s4, string s5)
    {



        string[] stoppedSlots = { s1, s2, s3, s4, s5 };
        Dictionary<string, int> slotOccurrences = new Dictionary<string, int>();

        // Count the occurrences of each symbol in the line
        foreach (string symbol in stoppedSlots)
        {
            if (slotOccurrences.ContainsKey(symbol))
            {
                slotOccurrences[symbol]++;
            }
            else
            {
                slotOccurrences[symbol] = 1;
            }
        }


        foreach (var pair in slotOccurrences)
        {
            if (pair.Value == 5)
            {
                prizeValue += bettingAmount * 100 / activeLineNumber;
                lineComb[0].SetActive(true);

            }
            else if (pair.Value == 4)
            {
                prizeValue += bettingAmount * 30 / activeLineNumber;
                lineComb[0].SetActive(true);

            }
            else if (pair.Value == 3)
            {
                prizeValue += bettingAmount * 10 / activeLineNumber;
                lineComb[0].SetActive(true);
            }
        }
    }
    /// <summary>
    /// Hides the pop-up opened by IncreaseBet or SpinButtonClicked.
    /// </summary>
    public void ClosePanelAd()
    {
        AudioManager.Instance.PlaySFX("cli");
        popUpAd.SetActive(false);
    }

    public void MaxBet() //Event for the max bet button
    {
        AudioManager.Instance.PlaySFX("cli");
        // Rounds the balance down to a multiple of 50. A balance of 1234 gives a bet of 1200, and
        // a balance under 50 gives the lowest bet, 50.
        int maxBet = Math.Max(50, (int)Math.Floor(cumulatedPrize / 50d) * 50);
        // MaxBet can set a bet below the balance, never above it, except for the 50 floor when the
        // balance is under 50.
        bettingAmount = maxBet; 
        BettingAmountText.text = bettingAmount.ToString();
    }
    public void ResetBet() //Event for the reset bet button
    {
        AudioManager.Instance.PlaySFX("cli");
        // Returns to the starting bet of 100, whatever the balance is.
        bettingAmount = 100;
        BettingAmountText.text = bettingAmount.ToString();
    }
    public void cli()//Event for the cli sound played when any button is clicked
    {
        AudioManager.Instance.PlaySFX("cli");
    }

    public void RewardClaimed()
    {
        // Waits 7 s before crediting the reward.
        StartCoroutine(DelayedRewardClaim(7.0f)); // Start a coroutine to delay the execution of code
    }

    private IEnumerator DelayedRewardClaim(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        // Adds a fixed 300 and saves it. The shown balance catches up on the next Update, which
        // redraws it every frame.
        cumulatedPrize += 300;
        PlayerPrefs.SetInt("balance", cumulatedPrize); // Save the new cumulated balance
        PlayerPrefs.Save();
        winParticleSystem.Play();
    }
}
