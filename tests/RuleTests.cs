/*
 * Parameterised and boundary cases for rules the job tests rely on: record saving and pay, coin
 * prices, control layouts, swipe and tap distances, store refusal and the fallback interstitial.
 * Each case sets stored values or Settings fields before the scene that reads them loads.
 */
using System.Linq;
using Unibill;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;
using static Play;

/// <summary>The rules that the jobs rest on, related cases together.</summary>
public class RuleTests
{
    [Theory]
    [InlineData(0f, true)]
    [InlineData(10f, true)]
    [InlineData(2f, false)]
    public void BestTimeIsSavedOnlyWhenFirstOrFaster(float best, bool record)
    {
        Fresh();
        Frames();
        PlayerPrefs.SetFloat("level01", best);
        Host.Load("level01");
        DriveToFinish();
        Frames();
        float saved = PlayerPrefs.GetFloat("level01");
        Assert.Equal(record, saved != best);
        Assert.Equal(record, Shown.Contains("NEW RECORD: 00:03:"));
        Assert.Equal(record ? 100 : 50, Find<coinscomp>("Coins").coins);
        if (!record) Assert.Contains("CURRENT: 00:03:", Shown);
        if (!record) Assert.Contains("BEST: 00:02:000", Shown);
    }

    [Theory]
    [InlineData(1, "BuywCoins1", 5000)]
    [InlineData(2, "BuywCoins2", 10000)]
    public void CoinBuyShowsFromThePriceOn(int car, string button, int price)
    {
        // At one coin below the price the Buy button still shows, but the coin buy cannot be
        // clicked. At the exact price it can.
        foreach (int coins in new[] { price - 1, price })
        {
            Fresh();
            PlayerPrefs.SetInt("coins", coins);
            ToGarage();
            Click("Carselect");
            for (int i = 0; i < car; i++) Click("Right");
            Assert.Contains("button  Buy" + car, Shown);
            Assert.Equal(coins == price, Host.Click(button));
        }
    }

    [Theory]
    [InlineData(0, "gaspedal at 1155", "steerwheel at 258", 100, 400, "steerwheel at 258,658 125x125 rotated -90")]
    [InlineData(1, "gaspedal at 125", "steerwheel at 898", 1200, 300, "steerwheel at 898,658 125x125 rotated 90")]
    [InlineData(2, "gaspedal at 1155", "steerright at 418", 100, 600, "steerlefttap at 98")]
    [InlineData(3, "gaspedal at 125", "steerleft at 738", 1200, 400, "steerrighttap at 1058")]
    public void ControlModesLayOutPedalsAndSteering(int mode, string gas, string steer, float x, float y, string steered)
    {
        Fresh();
        Frames();
        Find<Settings>("Settings").currentcontrol = mode;
        Host.Load("level01");
        Frames();
        Assert.Contains(gas, Shown);
        Assert.Contains(steer, Shown);
        Host.Touch(x, y);
        Frames(2);
        Assert.Contains(steered, Shown);
    }

    [Fact]
    public void GarageTapSwipeAndLevelWrap()
    {
        Fresh();
        ToGarage();
        Click("Play");
        // The 151 px drags count as swipes and the 149 px drag does not. The net result goes from
        // level01 to 02, back to 01, and then wraps to 24.
        Swipe(800, 651);
        Swipe(800, 649);
        Swipe(500, 651);
        Swipe(500, 651);
        Swipe(640, 652);
        Assert.Equal("garage", Application.loadedLevelName);
        // A 12 px drag is not a tap, while this 9 px drag is, so level24 starts.
        Swipe(640, 649);
        Frames(3);
        Assert.Equal("level24", Application.loadedLevelName);
        Host.Load("garage");
        Frames();
        Click("Right");
        Click("Play");
        Frames(2);
        Assert.Equal("level01", Application.loadedLevelName);
    }

    [Fact]
    public void StoreRefusesUnlessATestLetsThePurchaseThrough()
    {
        Fresh();
        ToGarage();
        Click("Carselect");
        Click("Right");
        Click("Buy1");
        Click("Right");
        // The allowance passes only the next purchase, so Buy1 was refused and Buy2 goes through.
        Unibiller.AllowNextPurchase = true;
        Click("Buy2");
        Assert.Contains("render  carplacard02: cardefmat", Shown);
        Assert.Contains("render  carplacard03: carboughtmat", Shown);
        Assert.Equal(0, PlayerPrefs.GetInt("car02"));
        Assert.Equal(5, PlayerPrefs.GetInt("car03"));
        Assert.True(Find<Purchases>("Settings").purchased);
        Assert.Contains("button  Garage", Shown);
        Find<Unibillmanage>("Unibill").RestoreTransactions();
        // The allowed product's line is logged twice, while the refused product's line never
        // appears.
        Assert.Equal(2, Printed("Purchase OK: 1364460518"));
        Assert.Equal(0, Printed("Purchase OK: 1050475574"));
    }

    [Fact]
    public void LevelFallbackInterstitialShowsOnce()
    {
        Fresh();
        Frames();
        // With the video zone not ready, the level start falls back to the interstitial and clears
        // timetoshow. Because of that, the garage reload shows no second interstitial.
        Advertisement.NotReadyZones.Add("defaultVideoAndPictureZone");
        var adtimer = Find<AdTimer>("AdTimer");
        adtimer.timetoshow = true;
        Host.Load("level01");
        Frames(100);
        Assert.Equal(1, Printed("interstitial YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID: shown"));
        Assert.False(adtimer.timetoshow);
        Host.Load("garage");
        Frames(20);
        Assert.Equal(1, Printed("interstitial YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID: shown"));
    }
}
