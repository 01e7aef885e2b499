/*
 * Checks the lucky wheel and the free-coin buttons: where the wheel stops and what each sector
 * pays, and that a claim is paid through a rewarded ad onto whatever the balance is at claim time.
 * It also covers the delays and cooldowns of the coin, bonus and reward buttons. Payouts are read
 * from the balance text and from PlayerPrefs, where each change is saved.
 */
using System;
using UnityEngine;
using Xunit;

public class WheelAndFreeCoinsTests : Stage
{
    private const string Loss1 = "a b c d e", Loss2 = "f g h i j", Loss3 = "k l m n o", Loss4 = "p q r s t";

    [Fact]
    public void AWheelSpinStopsOnItsSectorAndTheClaimAddsItToTheCurrentBalance()
    {
        Open("Lobby");
        Host.Tap("spinWheel");
        // Two seconds in, the wheel still turns, shows GOOD LUCK and hides the claim button; by
        // six seconds it has stopped.
        Host.Wait(2);
        Assert.Equal("GOOD LUCK", Text("wheelResult"));
        Assert.False(Host.Find("claimNow").activeSelf);
        Host.Wait(4);
        Assert.Equal(0, Host.Find("wheel").GetComponent<Rigidbody2D>().angularVelocity);
        Assert.InRange(Host.Find("wheel").transform.eulerAngles.z, 237.01f, 259.5f);
        Assert.Equal("You win: 30", Text("wheelResult"));

        Host.Tap("coins200");
        Host.Wait(2.1f);
        Assert.Equal("1200 $", Text("balance"));
        // The 30 is added to the balance at claim time, 1200, within 2.1 seconds of the rewarded
        // ad, giving 1230.
        Host.Tap("claimNow");
        Assert.Contains("[ad] rewarded ad shown", printed.ToString());
        Host.Wait(2.1f);
        Assert.Equal("1230 $", Text("balance"));
        Assert.Equal(1230, PlayerPrefs.GetInt("balance"));
        Assert.False(Host.Find("claimNow").activeSelf);
    }

    [Theory]
    [InlineData(34.5f, "1")]
    [InlineData(34.6f, "150")]
    [InlineData(349.5f, "10")]
    [InlineData(350f, "2000")]
    [InlineData(0f, "2000")]
    [InlineData(12f, "2000")]
    [InlineData(12.1f, "1")]
    public void TheWheelPaysTheSectorItStopsIn(float angle, string prize)
    {
        Open("SampleScene");
        Roulette wheel = Host.Find("wheel").GetComponent<Roulette>();
        // Setting the angle by hand and calling GetReward skips the spin; the cases show the 2000
        // sector wraps through 0, from 350 up to 12 inclusive, and the 1 sector runs from just
        // past 12 to 34.5.
        wheel.transform.eulerAngles = new Vector3(0, 0, angle);
        wheel.GetReward();
        Assert.Equal("You win: " + prize, Text("wheelResult"));
    }

    [Fact]
    public void FreeCoinsComeTwoSecondsAfterATapAndThenWaitOutTheirCooldown()
    {
        Open("SampleScene");
        Host.Tap("coins200");
        // A second tap before the coins arrive is refused.
        Assert.False(Host.Tap("coins200"));
        Host.Wait(1.9f);
        Assert.Equal("1000 $", Text("balance"));
        Host.Wait(0.2f);
        Assert.Equal("1200 $", Text("balance"));
        Assert.Equal(1200, PlayerPrefs.GetInt("balance"));

        Host.Tap("coins200");
        // The toast counts down a five-minute cooldown.
        Assert.StartsWith("You can claim again in: 04:5", Text("coinsToast1"));
        Host.Wait(2.1f);
        Assert.Equal("1200 $", Text("balance"));

        // Backdating the stored claim time past the five minutes lets the next claim pay.
        PlayerPrefs.SetString("LastClaimTime1", DateTime.Now.AddMinutes(-6).ToString());
        Host.Tap("coins200");
        Host.Wait(2.1f);
        Assert.Equal("1400 $", Text("balance"));
    }

    [Fact]
    public void TheOtherFreeCoinButtonsAddAtOnce()
    {
        Open("SampleScene");
        Host.Tap("bonus1000");
        Assert.Equal("2000 $", Text("balance"));
        Assert.Equal(2000, PlayerPrefs.GetInt("balance"));
        Host.Tap("bonus1000");
        // This button's cooldown is thirty minutes.
        Assert.StartsWith("You can claim again in: 29:5", Text("bonusToast3"));
    }

    [Fact]
    public void TheRewardButtonShowsAnAdAndAdds300SevenSecondsLater()
    {
        Open("SampleScene");
        // Max then plus pushes the bet past the 1000 balance before the reward tap.
        Host.Tap("max");
        Host.Tap("plus");
        Host.Tap("reward");
        Assert.Contains("[ad] rewarded ad shown", printed.ToString());
        // The 300 arrives between 6.9 and 7.1 seconds after the tap.
        Host.Wait(6.9f);
        Assert.Equal("1000 $", Text("balance"));
        Host.Wait(0.2f);
        Assert.Equal("1300 $", Text("balance"));
        Assert.Equal(1300, PlayerPrefs.GetInt("balance"));
    }

    [Fact]
    public void AClaimAddsToTheBalanceLeftByASpin()
    {
        Open("SampleScene");
        Settle(Loss1, Loss2, Loss3, Loss4);
        Assert.Equal("900 $", Text("balance"));
        Host.Tap("coins200");
        Host.Wait(2.1f);
        Assert.Equal("1100 $", Text("balance"));

        Host.Tap("spinWheel");
        Host.Wait(6);
        // The losing spin leaves 1000, and the wheel's 30 is added to that, giving 1030.
        Settle(Loss1, Loss2, Loss3, Loss4);
        Host.Tap("claimNow");
        Host.Wait(2.1f);
        Assert.Equal("1030 $", Text("balance"));
        Assert.Equal(1030, PlayerPrefs.GetInt("balance"));
        Host.Tap("bonus1000");
        Assert.Equal(2030, PlayerPrefs.GetInt("balance"));
    }
}
