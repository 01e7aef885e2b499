/*
 * Runs a physics prize wheel whose winnings go to LobbyControl. A tap on Rotete adds torque and
 * Update slows the Rigidbody2D each frame. Half a second after the wheel stops, GetReward reads
 * the Z angle and picks one of sixteen prizes, which Win keeps in WheelResult. ClaimPrize shows a
 * rewarded ad and starts a two-second wait, after which ClaimNowWheel adds WheelResult to
 * LobbyControl's cumulatedPrize, passes the sum back through UpdateCumulatedPrizeFromWheel and
 * stores it as the "balance" PlayerPrefs value.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class RouletteLoby : MonoBehaviour
{
    public float RotatePower;
    public float StopPower;
    public TextMeshProUGUI resultText;
    public TextMeshProUGUI balanceText; // Added balance text
    /// <summary>
    /// Set in Awake, before Start reads cumulatedPrize from it; neither Start nor ClaimNowWheel
    /// checks it for null.
    /// </summary>
    private LobbyControl lobbyControl;
    public Image clickMe;
    public Button claimNow;
    public Rewarded rewarded;
    private Rigidbody2D rbody;
    /// <summary>
    /// Equals 1 while a spin is waiting for its payout and 0 when idle.
    /// </summary>
    private int inRotate;
    private int balanceAmount;
    /// <summary>
    /// Rest timer in seconds, counted only while the wheel is stopped with a spin pending.
    /// </summary>
    private float t = 0;
    private int WheelResult = 0;


    private void Awake()
    {
        lobbyControl = FindObjectOfType<LobbyControl>();
        if (lobbyControl == null)
        {
            Debug.Log("lobbyControl not found in the scene.");
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        rbody = GetComponent<Rigidbody2D>();
            // Balance at start; ClaimNowWheel adds the prize to LobbyControl's current balance and
            // pushes the total back to it.
            balanceAmount =lobbyControl.cumulatedPrize;
        Debug.Log("l balance amount howa& " +balanceAmount.ToString());
    }
    void UpdateBalanceText()
    {
        balanceText.text = lobbyControl.cumulatedPrize + "$";
    }
    // Update is called once per frame
    void Update()
    {
        if (rbody.angularVelocity > 0)
        {
            // Each frame removes StopPower × deltaTime and clamps the result into [0, 1440]; the
            // lower bound turns an overshoot into exactly 0. Example: 10 − 300 × 0.05 = −5 becomes
            // 0.
            rbody.angularVelocity -= (StopPower * Time.deltaTime);
            rbody.angularVelocity = Mathf.Clamp(rbody.angularVelocity, 0, 1440);
            resultText.text = "GOOD LUCK";
        }

        // Exact zero plus inRotate 1 starts the 0.5 s settle count. Clearing inRotate and t after
        // GetReward prevents a second payout.
        if (rbody.angularVelocity == 0 && inRotate == 1)
        {
            t += 1 * Time.deltaTime;
            if (t >= 0.5f)
            {
                GetReward();
                claimNow.gameObject.SetActive(true);
                inRotate = 0;
                t = 0;
            }
        }
    }

    public void Rotete()
    {
        // While a spin is pending, further taps add no torque.
        if (inRotate == 0)
        {
            rbody.AddTorque(RotatePower);
            inRotate = 1;
        }
        clickMe.enabled = false;
    }

    public void GetReward()
    {
        // Radi varieabled win f qimat lro ydr l score wfiha we7d o7na mta3 l amount prize
        float rotationZ = transform.eulerAngles.z;
        // The 0–360 angle is split into 22.5° sectors offset by 12°. Example: z = 200 lies in
        // (192, 214.5], the ninth sector, so the prize is 0. Angles of 12 or less, or above 349.5,
        // fall to the final branch and pay 2000.
        if (rotationZ > 12 && rotationZ <= 12 + 22.5 * 1)
        {
            Win(1);
        }
        else if (rotationZ > 12 + 22.5 * 1 && rotationZ <= 12 + 22.5 * 2)
        {
            Win(150);
        }
        else if (rotationZ > 12 + 22.5 * 2 && rotationZ <= 12 + 22.5 * 3)
        {
            Win(50);
        }
        else if (rotationZ > 12 + 22.5 * 3 && rotationZ <= 12 + 22.5 * 4)
        {
            Win(200);
        }
        else if (rotationZ > 12 + 22.5 * 4 && rotationZ <= 12 + 22.5 * 5)
        {
            Win(10);
        }
        else if (rotationZ > 12 + 22.5 * 5 && rotationZ <= 12 + 22.5 * 6)
        {
            Win(1000);
        }
        else if (rotationZ > 12 + 22.5 * 6 && rotationZ <= 12 + 22.5 * 7)
        {
            Win(300);
        }
        else if (rotationZ > 12 + 22.5 * 7 && rotationZ <= 12 + 22.5 * 8)
        {
            Win(10);
        }
        else if (rotationZ > 12 + 22.5 * 8 && rotationZ <= 12 + 22.5 * 9)
        {
            Win(0);
        }
        else if (rotationZ > 12 + 22.5 * 9 && rotationZ <= 12 + 22.5 * 10)
        {
            Win(50);
        }
        else if (rotationZ > 12 + 22.5 * 10 && rotationZ <= 12 + 22.5 * 11)
        {
            Win(30);
        }
        else if (rotationZ > 12 + 22.5 * 11 && rotationZ <= 12 + 22.5 * 12)
        {
            Win(250);
        }
        else if (rotationZ > 12 + 22.5 * 12 && rotationZ <= 12 + 22.5 * 13)
        {
            Win(100);
        }
        else if (rotationZ > 12 + 22.5 * 13 && rotationZ <= 12 + 22.5 * 14)
        {
            Win(50);
        }
        else if (rotationZ > 12 + 22.5 * 14 && rotationZ <= 12 + 22.5 * 15)
        {
            Win(10);
        }
        else if ((rotationZ > 12 + 22.5 * 15 && rotationZ <= 12 + 22.5 * 16) || rotationZ <= 12)
        {
            Win(2000);
        }

        AudioManager.Instance.PlaySFX("wheelWin");
    }

    public void UpdateBalance()
    {
        balanceText.text = balanceAmount + " $";
    }
    public void Win(int Score)
    {
        resultText.text = "You win: " + Score.ToString();
        AudioManager.Instance.PlayMusic("win");
        WheelResult = Score;          // rana etreset 3ind kal nazra
         Debug.Log("wheelResult howa " +WheelResult.ToString());

    }
    public void ClaimNowWheel()
    {
        // Adds the latest prize to LobbyControl's current balance, not to balanceAmount from
        // Start. Example: 1200 + 30 = 1230.
        balanceAmount = lobbyControl.cumulatedPrize + WheelResult;
         Debug.Log("claimNowWheel rah sted3inaha w lbalance amount howa " + balanceAmount.ToString());

        AudioManager.Instance.PlayMusic("win");

        lobbyControl.UpdateCumulatedPrizeFromWheel(balanceAmount);
        PlayerPrefs.SetInt("balance", balanceAmount);
        PlayerPrefs.Save();

    }

    public void ClaimPrize()
    {
        // Update shows the button again only after the next spin stops. ClaimNowWheel runs two
        // seconds later, on a timer started alongside the ad request.
        claimNow.gameObject.SetActive(false);
        AudioManager.Instance.PlayMusic("win");
        rewarded.ShowRewardedAd();
        StartCoroutine(ClaimNowWheelWithDelay(2.0f)); // Delay of 2 seconds, adjust as needed
    }
    public void WheelSpinningSound()
    {
        AudioManager.Instance.PlaySFX("wheelSpinning");
    }
    private IEnumerator ClaimNowWheelWithDelay(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        ClaimNowWheel();
    }
}
