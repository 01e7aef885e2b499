/*
 * Plays the three slot scenes and checks what a settled spin pays. Most tests skip the reels'
 * random stop by calling Settle, which writes a symbol per reel into each of the four lines and
 * lets the game check the results on the next frame. A losing spin takes the 100 bet, and a win
 * adds the prize without taking it. No letter repeats within the blank lines, so those lines never
 * pay.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SlotMachineTests : Stage
{
    private const string Blank2 = "f g h i j", Blank3 = "k l m n o", Blank4 = "p q r s t";

    [Theory]
    [InlineData("SampleScene")]
    [InlineData("Fruits")]
    [InlineData("Vegas")]
    public void ASpinSettlesTheBalance(string scene)
    {
        // A fixed seed makes the spin's outcome the same on every run.
        Random.InitState(7);
        Open(scene);
        Assert.Equal("1000 $", Text("balance"));

        Assert.True(Host.Tap("spin"));
        Host.Wait(1);
        // A second tap while the reels turn is refused.
        Assert.False(Host.Tap("spin"));
        Host.Wait(15);

        int prize = int.Parse(Text("prize").Split(' ')[1]);
        // The prize text's second word is the amount: a win adds it to 1000, and a loss leaves
        // 1000 minus the 100 bet.
        int balance = prize > 0 ? 1000 + prize : 900;
        Assert.Equal(balance + " $", Text("balance"));
        Assert.Equal(balance, PlayerPrefs.GetInt("balance"));
        // Every reel object named Row must have stopped on some symbol.
        Assert.All(Engine.sceneObjects.Where(o => o.name.StartsWith("Row")),
            reel => Assert.NotEqual("", reel.GetComponent<MonoBehaviour>().GetType().GetField("stoppedSlot").GetValue(reel.GetComponent<MonoBehaviour>())));
    }

    [Theory]
    [InlineData("SampleScene")]
    [InlineData("Fruits")]
    public void ThreeFourAndFiveOfAKindOnALinePay300600And1000(string scene)
    {
        Open(scene);
        Settle("a b c d e", Blank2, Blank3, Blank4);
        Assert.Equal("900 $", Text("balance"));
        Settle("a b c d e", "x g x i x", Blank3, Blank4);
        Assert.Equal("1200 $", Text("balance"));
        Assert.True(Host.Find("neon2").activeSelf);
        Assert.False(Host.Find("neon1").activeSelf);
        Settle("a b c d e", Blank2, "x x m x x", Blank4);
        Assert.Equal("1800 $", Text("balance"));
        Settle("a b c d e", Blank2, Blank3, "x x x x x");
        Assert.Equal("2800 $", Text("balance"));
        Assert.Equal(2800, PlayerPrefs.GetInt("balance"));
    }

    [Fact]
    public void VegasPaysTheBetTimes10_30And100OverTheActiveLinesAndExtraLinesOnlyWhenOn()
    {
        Open("Vegas");
        // Vegas divides bet × multiplier by the active lines, four by default: 100 × 10 / 4 = 250,
        // so 1250; four of a kind 100 × 30 / 4 = 750; five 100 × 100 / 4 = 2500.
        Settle("x b x d x", Blank2, Blank3, Blank4);
        Assert.Equal("1250 $", Text("balance"));
        Settle("x x c x x", Blank2, Blank3, Blank4);
        Assert.Equal("2000 $", Text("balance"));
        Settle("x x x x x", Blank2, Blank3, Blank4);
        Assert.Equal("4500 $", Text("balance"));

        // Extra line 1 runs through reel 1, 3 and 5 of line 1 and reel 2 and 4 of line 2.
        Settle("x b x d e", "f x h x j", Blank3, Blank4);
        // Each normal line holds only two x, so the spin loses the 100 bet.
        Assert.Equal("4400 $", Text("balance"));
        Assert.False(Host.Find("lineComb1").activeSelf);
        Host.Tap("one");
        Assert.Equal("r11", Host.Find("right1").GetComponent<SpriteRenderer>().sprite.name);
        Settle("x b x d e", "f x h x j", Blank3, Blank4);
        Assert.Equal("5000 $", Text("balance"));
        Assert.True(Host.Find("lineComb1").activeSelf);
        Host.Tap("one");
        Settle("x b x d e", "f x h x j", Blank3, Blank4);
        Assert.Equal("4900 $", Text("balance"));

        // Extra line 2 runs the other way: reel 1, 3 and 5 of line 2 and reel 2 and 4 of line 1.
        Host.Tap("two");
        Settle("a x c x e", "x g h i j", Blank3, Blank4);
        Assert.Equal("5100 $", Text("balance"));
    }

    [Theory]
    [InlineData("SampleScene")]
    [InlineData("Fruits")]
    [InlineData("Vegas")]
    public void BetButtonsKeepTheBetWithinTheBalance(string scene)
    {
        PlayerPrefs.SetInt("balance", 1234);
        Open(scene);
        Assert.Equal("1234 $", Text("balance"));

        // The bet goes no lower than 50.
        Host.Tap("minus");
        Host.Tap("minus");
        Assert.Equal("50", Text("bet"));
        // Max rounds the balance down to a multiple of 50: 1234 gives 1200.
        Host.Tap("max");
        Assert.Equal("1200", Text("bet"));
        Host.Tap("plus");
        Assert.False(Host.Find("popUpAd").activeSelf);
        // Raising the bet past the balance brings up the pop-up.
        Host.Tap("plus");
        Assert.Equal("1250", Text("bet"));
        Assert.True(Host.Find("popUpAd").activeSelf);
        Host.Tap("close");
        Assert.False(Host.Find("popUpAd").activeSelf);

        // A spin with the 1250 bet over the 1234 balance only shows the pop-up; no spin starts, so
        // a tap a second later is still taken and the balance stays the same.
        Host.Tap("spin");
        Assert.True(Host.Find("popUpAd").activeSelf);
        Host.Wait(1);
        Assert.True(Host.Tap("spin"));
        Assert.Equal("1234 $", Text("balance"));

        // Below 50 the max bet is still 50, which the balance can't cover.
        Host.Tap("close");
        Host.Tap("max");
        Settle("a b c d e", Blank2, Blank3, Blank4);
        Assert.Equal("34 $", Text("balance"));
        Host.Tap("max");
        Assert.Equal("50", Text("bet"));
        Host.Tap("spin");
        Assert.True(Host.Find("popUpAd").activeSelf);
    }

    [Fact]
    public void ALitFrameBlinksAndAnUnlitOneStaysDark()
    {
        Open("SampleScene");
        Settle("x x x d e", Blank2, Blank3, Blank4);
        SpriteRenderer lit = Host.Find("neon1").GetComponent<SpriteRenderer>();
        bool drawn = lit.enabled;
        // The lit frame's renderer flips every half second.
        Host.Wait(0.5f);
        Assert.NotEqual(drawn, lit.enabled);
        Host.Wait(0.5f);
        Assert.Equal(drawn, lit.enabled);
        Assert.True(Host.Find("neon1").activeInHierarchy);
        Assert.False(Host.Find("neon2").activeInHierarchy);
    }
}
