/*
 * Covers the SDK-facing buttons, reached through ToResult. Android calls appear in the captured
 * output as "android: Method(args)" lines. Replies are faked by replacing entries in
 * AndroidJavaObject.answers with calls to AndroidJavaObject.Answer, giving a reply name and value.
 * Play's constructor resets playGameNum and the answers, so run counts and replies start afresh in
 * each test. Rewards are read from the saved coin total, and messages from the last visible tip.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The result screen's videos, share and rating, the shop, redeem code, about and the clock.</summary>
public class SdkTests : Play
{
    void ToResult()
    {
        ToGame();
        Die();
        // The sign-in panel is closed only if its hide button is shown.
        if (Shown("UISign.OnClickHide")) Do("click UISign.OnClickHide", "wait 1");
    }

    [Fact]
    public void FreeCoinVideoPaysThenWaits180Seconds()
    {
        ToResult();
        int coins = Coins;
        // The free video pays 100 and starts a 180-second cooldown, shown as 00:03:00 or 00:02:59.
        // The cooldown outlasts a new run, and once it expires the text clears and the button
        // returns.
        Do("click RestartScript.OnClickVideo", "wait 0.1");
        Assert.Equal(coins + 100, Coins);
        Assert.Contains(Text("txt_VideoCountdown"), new[] { "00:03:00", "00:02:59" });
        Assert.False(Shown("RestartScript.OnClickVideo"));
        Do("click SDKInteractive.OnChangeScene", "wait 1");
        Die();
        Assert.False(Shown("RestartScript.OnClickVideo"));
        // A string comparison is enough because the fixed hh:mm:ss format sorts in time order. Any
        // remaining time up to 00:02:59 passes.
        Assert.InRange(string.Compare(Text("txt_VideoCountdown"), "00:02:59"), -1, 0);
        Do("wait 180");
        Assert.Equal("", Text("txt_VideoCountdown") ?? "");
        Assert.True(Shown("RestartScript.OnClickVideo"));
        Do("click SDKInteractive.OnChangeScene", "wait 1");
        Die();
        Assert.True(Shown("RestartScript.OnClickVideo"));
    }

    [Fact]
    public void ReviveOnceBringsTheBallBackBlinkingWithoutCollisions()
    {
        ToResult();
        float z = Ball.transform.position.z;
        // Revive puts the ball in the middle lane at most 3 units further on, with its collider
        // off and its renderer off 0.2 seconds later. Both are on again within 44 units. After the
        // next death the revive button stays hidden.
        Do("click RestartScript.OnClickReliveVideo", "wait 0.1");
        Assert.Equal(GameControlState.PLAYING, State);
        Assert.Equal(0, Ball.transform.position.x);
        Assert.InRange(Ball.transform.position.z, z, z + 3);
        Assert.False(Ball.GetComponent<SphereCollider>().enabled);
        Do("wait 0.2");
        Assert.False(Ball.GetComponent<MeshRenderer>().enabled);
        Steer(true, Ball.transform.position.z + 44);
        Assert.True(Ball.GetComponent<SphereCollider>().enabled && Ball.GetComponent<MeshRenderer>().enabled);
        Die();
        Assert.Equal(GameControlState.END, State);
        Assert.False(Shown("RestartScript.OnClickReliveVideo"));
    }

    [Fact]
    public void ShareRewardsTheFirstShareOfTheDayAfterTwoSecondsAway()
    {
        ToResult();
        int coins = Coins;
        // Leaving and returning at once pays nothing. Two seconds away pays 200 for the day's
        // first share, with its tip. A later share that day only shows the thanks tip.
        Do("click RestartScript.OnClickShare", "leave", "return");
        Assert.Equal(coins, Coins);
        Do("click RestartScript.OnClickShare", "leave", "wait 2", "return");
        Assert.Equal(coins + 200, Coins);
        Assert.Equal("每日首次分享获得奖励", Tip);
        Do("wait 2", "click RestartScript.OnClickShare", "leave", "wait 2", "return");
        Assert.Equal(coins + 200, Coins);
        Assert.Equal("感谢您的分享", Tip);
    }

    [Fact]
    public void RateButtonAndALowRatingThanks()
    {
        ToResult();
        int coins = Coins;
        // Three stars close the rating panel with a feedback tip and no coins.
        Do("click SDKInteractive.OnClickGoodComment", "click UIGoodComment.OnClickStar3", "click UIGoodComment.OnClickOk", "wait 1");
        Assert.Equal("感谢您的反馈，我们会更加努力做得更好", Tip);
        Assert.False(Object("goodComment").activeSelf);
        Assert.Equal(coins, Coins);
    }

    [Fact]
    public void ThirdRunAsksForARatingAndFiveStarsPayOnReturnFromTheStore()
    {
        // The rating panel stays closed on the first two result screens and opens on the third. OK
        // sends GotoMarket, and three seconds later 500 coins arrive and the rate button is
        // hidden.
        ToResult();
        Assert.False(Object("goodComment").activeSelf);
        Do("click SDKInteractive.OnChangeScene", "wait 1");
        Die();
        Assert.False(Object("goodComment").activeSelf);
        Do("click SDKInteractive.OnChangeScene", "wait 1");
        Die();
        Assert.True(Object("goodComment").activeSelf);
        int coins = Coins;
        string store = Do("click UIGoodComment.OnClickOk", "wait 3");
        Assert.Contains("android: GotoMarket()", store);
        Assert.Equal(coins + 500, Coins);
        Assert.False(Shown("SDKInteractive.OnClickGoodComment"));
    }

    [Fact]
    public void InterstitialsComeEverySecondRunAndAfter30IdleSeconds()
    {
        ToGame();
        // The first death shows no interstitial, and the second does. On the result screen, 29
        // idle seconds after a tap show nothing, and just past 30 the no-action interstitial
        // shows.
        Assert.DoesNotContain("ShowInterstitial(end)", Capture(() => Die()));
        Assert.Contains("ShowInterstitial(end)", Capture(() => { Do("click SDKInteractive.OnChangeScene", "wait 1"); Die(); }));
        Assert.DoesNotContain("ShowInterstitial(noaction)", Do("tap 540 1900", "wait 29"));
        Assert.Contains("ShowInterstitial(noaction)", Do("wait 1.1"));
        // Key A writes a screenshot named sreen0.png in the working directory, which the test then
        // deletes.
        Do("key A");
        Assert.True(File.Exists("sreen0.png"));
        File.Delete("sreen0.png");
    }

    [Fact]
    public void ShopShowsThePacksAndBillingAnswersUnpaid()
    {
        ToResult();
        // Without a changed answer, the purchase reports unpaid. DoPay goes out with 6 and 1
        // first, the failure tip shows and no coins move. Hiding the shop brings back the result
        // screen.
        string shop = Do("click SDKInteractive.ShowShop", "wait 1");
        Assert.Equal("3000 coins for 6", Text("pack1"));
        Assert.Equal("39100 coins for 68", Text("pack4"));
        Assert.Equal("首冲双倍", Text("txt_firstTips"));
        Assert.Contains("-----------ShowAdTip", shop);
        Assert.Equal("计费暂时不可用", Text("txt_AdTip"));
        int coins = Coins;
        Assert.Contains("android: DoPay(6, 1,", Do("click buy1", "wait 0.1"));
        Assert.Equal("payment failed: not paid", Tip);
        Assert.Equal(coins, Coins);
        Do("click UIShop.OnClickHide", "wait 1");
        Assert.True(Object("result").activeSelf);
        Assert.False(Object("shop").activeSelf);
    }

    [Fact]
    public void PaidPacksArriveAndTheFirstPackIsDoubledOnce()
    {
        // DoPay is answered with BuyDiams and its second argument, the pack. Pack 1 pays 6000 the
        // first time, double its 3000, and hides the first-pay tip. After that, pack 1 pays 3000
        // and pack 2 pays 6300.
        AndroidJavaObject.answers["DoPay"] = a => AndroidJavaObject.Answer("BuyDiams", a[1]);
        ToResult();
        Do("click SDKInteractive.ShowShop", "wait 1");
        int coins = Coins;
        Do("click buy1", "wait 0.1");
        Assert.Equal(coins + 6000, Coins);
        Assert.False(Object("firstTips").activeSelf);
        Do("click buy1", "wait 0.1", "click buy2", "wait 0.1");
        Assert.Equal(coins + 6000 + 3000 + 6300, Coins);
    }

    [Fact]
    public void RedeemCodeRefusesEmptyRepeatedAndRefusedCodesAndPaysARewardId()
    {
        ToResult();
        Do("click SDKInteractive.OnClickSetting", "wait 1", "click UISetting.OnClickRedeemCode", "wait 1");
        // Empty input gives a tip. CODE1 is sent to GetRedeemCode and refused with the default
        // answer. Sending CODE1 again gives the repeat tip. A reply of "2" pays 6300.
        Do("click UIRedeemCode.OnClickOk");
        Assert.Equal("输入不能为空", Tip);
        Assert.Contains("android: GetRedeemCode(CODE1)", Do("type redeemInput CODE1", "click UIRedeemCode.OnClickOk", "wait 0.1"));
        Assert.Equal("redeem code refused", Tip);
        Do("wait 2", "type redeemInput CODE1", "click UIRedeemCode.OnClickOk");
        Assert.Equal("请不要重复输入", Tip);
        AndroidJavaObject.answers["GetRedeemCode"] = a => AndroidJavaObject.Answer("GetRedeemCode", "2");
        int coins = Coins;
        Do("type redeemInput CODE2", "click UIRedeemCode.OnClickOk", "wait 0.1");
        Assert.Equal(coins + 6300, Coins);
    }

    [Fact]
    public void AboutShowsTheVersionCallsQQAndGoesBack()
    {
        ToResult();
        Do("click SDKInteractive.OnClickSetting", "wait 1", "click UISetting.OnClickAboutUs", "wait 1");
        // About shows version 1.0, its QQ button calls SkipQQChat, and back returns to settings.
        Assert.Equal("版本号：1.0", Text("txt_versionName"));
        Assert.Contains("android: SkipQQChat()", Do("click UIAboutUs.OnClickQQChat"));
        Do("click UIAboutUs.OnClickBack", "wait 1");
        Assert.False(Object("about").activeSelf);
        Assert.True(Object("setting").activeSelf);
    }

    [Fact]
    public void ClockComesFromTheSdkAndEscapeTwiceWithin3SecondsExits()
    {
        // The faked clock answer sets GameTime to 1800000000 plus the few seconds of play.
        AndroidJavaObject.answers["GetTime"] = a => AndroidJavaObject.Answer("TimeBack", "1800000000");
        Restart();
        ToGame();
        Assert.InRange(Timer.Instance.GameTime, 1800000000, 1800000005);
        // Escapes 3.1 seconds apart never quit. Two within 3 seconds (2.9) call Application.Quit
        // and set isQuitting.
        Do("key Escape", "wait 3.1", "key Escape", "wait 3.1");
        Assert.False(Application.isQuitting);
        Assert.Contains("Application.Quit", Do("key Escape", "wait 2.9", "key Escape", "wait 0.1"));
        Assert.True(Application.isQuitting);
    }
}
