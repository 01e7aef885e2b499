/*
 * Spins a 2D wheel with physics torque and pays out by its final angle. Rotete gives one push and
 * Update bleeds off angular velocity. Once the wheel has rested at zero for half a second,
 * GetReward maps its Z angle to one of sixteen prizes, which Win stores in WheelResult. ClaimPrize
 * requests a rewarded ad, and two seconds later ClaimNowWheel adds WheelResult to GameControl's
 * current cumulatedPrize, returns the total to it and saves it under the "balance" PlayerPrefs
 * key.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class Roulette : MonoBehaviour
{
    public float RotatePower;
    public float StopPower;
    public TextMeshProUGUI resultText;
    public TextMeshProUGUI balanceText; // Added balance text
    /// <summary>
    /// Looked up in Awake; Start and ClaimNowWheel use it with no null check, so the scene needs a
    /// GameControl.
    /// </summary>
    private GameControl gameControl;
    public Image clickMe;
    public Button claimNow;

    private Rigidbody2D rbody;
    /// <summary>
    /// Set to 1 by Rotete and back to 0 by Update after the payout; it blocks extra torque and
    /// makes the payout fire once per spin.
    /// </summary>
    private int inRotate;
    private int balanceAmount;
    public Rewarded rewarded;
    private float t = 0;
    private int WheelResult;  // rahi etreset 3ind kal nazra

    private void Awake()
    {
        gameControl = FindObjectOfType<GameControl>();
        if (gameControl == null)
        {
            Debug.Log("GameControl not found in the scene.");
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        rbody = GetComponent<Rigidbody2D>();
            // Balance at start; ClaimNowWheel adds the prize to GameControl's current balance and
            // pushes the total back to it.
            balanceAmount =gameControl.cumulatedPrize;
        Debug.Log("l balance amount howa " +balanceAmount.ToString());

    }

    void UpdateBalanceText()
    {
        balanceText.text = gameControl.cumulatedPrize + "$";
    }
    // Update is called once per frame
    void Update()
    {
        // Clamping to 0 makes the wheel land on exactly 0, which the equality test below needs.
        // Example: velocity 4, StopPower 300 and deltaTime 0.02 give 4 − 6 = −2, clamped to 0.
        if (rbody.angularVelocity > 0)
        {
            rbody.angularVelocity -= (StopPower * Time.deltaTime);
            rbody.angularVelocity = Mathf.Clamp(rbody.angularVelocity, 0, 1440);
            resultText.text = "GOOD LUCK";
        }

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
        // eulerAngles.z is in [0, 360). The sectors are 22.5° wide starting at 12°, each open
        // below and closed above. Example: z = 40 is in (34.5, 57], the second sector, so the
        // prize is 150. The last branch joins (349.5, 360) with [0, 12], so each angle matches
        // exactly one branch.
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
    /// <summary>
    /// Each GetReward overwrites WheelResult, so ClaimNowWheel pays the latest spin.
    /// </summary>
    public void Win(int Score)
    {
        resultText.text = "You win: " + Score.ToString();
        AudioManager.Instance.PlayMusic("win");
        WheelResult = Score;          // rana etreset 3ind kal nazra
          Debug.Log("wheelResult howa " +WheelResult.ToString());
    }
    public void ClaimNowWheel()
    {
        // Uses GameControl's live balance, not the balanceAmount read in Start. Example:
        // cumulatedPrize 500 and WheelResult 150 give 650, which is sent to GameControl and to
        // PlayerPrefs.
        balanceAmount = gameControl.cumulatedPrize + WheelResult;
         Debug.Log("claimNowWheel rah sted3inaha w lbalance amount howa " + balanceAmount.ToString());
        AudioManager.Instance.PlayMusic("win");

        gameControl.UpdateCumulatedPrizeFromWheel(balanceAmount);
        PlayerPrefs.SetInt("balance", balanceAmount);
        PlayerPrefs.Save();

    }

    /// <summary>
    /// Hiding the button keeps it from being pressed again until the next spin stops. The claim
    /// itself runs on a fixed 2 s timer that starts alongside the ad request.
    /// </summary>
    public void ClaimPrize()
    {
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
