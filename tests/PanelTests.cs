/*
 * Drives the result-screen panels through Play's command helpers. Each test reaches the result
 * screen with ToGame and Die, then clicks buttons by name, waits out panel transitions and reads
 * texts, button states and saved preferences. Rewards are checked as changes in the saved coin
 * total. SDK replies are faked by replacing entries in AndroidJavaObject.answers.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Daily sign-in, the timed gift, settings and the role picker.</summary>
public class PanelTests : Play
{
    /// <summary>
    /// Coins paid for sign-in days 1 to 7, indexed by the SignIn value before the claim.
    /// </summary>
    static readonly int[] rewards = { 100, 100, 300, 200, 200, 200, 500 };

    [Fact]
    public void SignInPopsUpAfterTheFirstRunAndTheVideoDoublesTheDay()
    {
        ToGame();
        Die();
        Assert.True(Object("sign").activeSelf);
        // The timer line shows its ready text while a claim is due.
        Assert.Equal("当前可以领取", Text("txt_timer"));
        int coins = Coins;
        // Day 1 pays rewards[0], 100, and the double video pays the same again, hence +200. SignIn
        // then reads 1, and the day is marked claimed.
        Do("click btn_get", "wait 1", "click UISign.DoubleGetSign", "wait 0.1");
        Assert.Equal(coins + 200, Coins);
        Assert.Equal(1, Saver.GetSignIn());
        Assert.Equal("claimed", Text("signOk1"));
        Assert.False(Shown("btn_get"));
        Assert.StartsWith("下一次领取：", Text("txt_timer"));
        // Moving the game clock 5 seconds past the saved update time makes the next claim due. The
        // wait of over a second gives the panel time to refresh its text and button.
        Timer.Instance.GameTime = long.Parse(Saver.GetUpdateTime()) + 5;
        Do("wait 1.1");
        Assert.Equal("当前可以领取", Text("txt_timer"));
        Assert.True(Shown("btn_get"));
    }

    [Fact]
    public void EachSignInDayPaysItsRewardWithoutAVideo()
    {
        // The ad SDK answers NoAwardAds, so each claim pays the plain day reward with no video.
        AndroidJavaObject.answers["HasAwardAds"] = a => AndroidJavaObject.Answer("NoAwardAds", a[0]);
        ToGame();
        Die();
        for (int day = 0; day < 7; day++)
        {
            // Each pass forces the day and the due flag, then hides and reopens the panel so that
            // it reads them afresh before the claim.
            Saver.SetSignIn(day);
            Saver.SetSignIsTime(1);
            Do("click UISign.OnClickHide", "wait 1", "click SDKInteractive.OnClickSignIn", "wait 1");
            int coins = Coins;
            Do("click btn_get", "wait 0.1");
            Assert.Equal(coins + rewards[day], Coins);
            Assert.Equal(day + 1, Saver.GetSignIn());
            Assert.False(Saver.GetSignIsTime());
        }
    }

    [Fact]
    public void GiftCountsDownThenPaysAndWaitsTenMinutesAgain()
    {
        ToGame();
        Die();
        Do("click UISign.OnClickHide", "wait 1");
        int coins = Coins;
        // The gift pays 200 to 299 and shows the amount as "+n" in the countdown text. Then a
        // ten-minute countdown starts, which reads 10 : 00, 09 : 59 or 09 : 58 after 1.5 seconds,
        // depending on where the frames fall.
        Do("click UIGift.GetGfit", "wait 0.1");
        Assert.InRange(Coins - coins, 200, 299);
        Assert.Equal("+" + (Coins - coins), Text("text_GiftCountdown"));
        Do("wait 1.5");
        Assert.Contains(Text("text_GiftCountdown"), new[] { "10 : 00", "09 : 59", "09 : 58" });
        Assert.False(Shown("UIGift.GetGfit"));
        // Only after the whole 600 seconds is the gift button shown again.
        Do("wait 600");
        Assert.True(Shown("UIGift.GetGfit"));
    }

    [Fact]
    public void GiftRemainingTimeFollowsItsStampAfterAReload()
    {
        // A stamp 120 seconds old, reloaded from preferences, leaves 600 − 120 = 480 seconds. The
        // 10 seconds of slack cover the run played before the result screen appears.
        DateTime stamp = DateTime.Now.AddSeconds(-120);
        Restart("int Timer_D " + stamp.Day, "int Timer_H " + stamp.Hour, "int Timer_M " + stamp.Minute, "int Timer_S " + stamp.Second);
        ToGame();
        Die();
        string[] left = Text("text_GiftCountdown").Split(" : ");
        Assert.InRange(int.Parse(left[0]) * 60 + int.Parse(left[1]), 470, 480);
    }

    [Fact]
    public void SettingsSwitchSoundShareAndOpenRedeemAndAbout()
    {
        ToGame();
        Die();
        // The saved SwitchAboutUs answer is swapped for a no-op, so the About button stays hidden
        // on the first opening of settings. Putting it back and reopening shows the button.
        var openAboutUs = AndroidJavaObject.answers["SwitchAboutUs"];
        AndroidJavaObject.answers["SwitchAboutUs"] = a => { };
        Do("click UISign.OnClickHide", "wait 1", "click SDKInteractive.OnClickSetting", "wait 1");
        Assert.False(Shown("UISetting.OnClickAboutUs"));
        AndroidJavaObject.answers["SwitchAboutUs"] = openAboutUs;
        Do("click UISetting.OnClickBack", "wait 1", "click SDKInteractive.OnClickSetting", "wait 1");
        Assert.True(Shown("UISetting.OnClickAboutUs"));
        // The sound icon's override sprite follows the switch: closeSound1 when off and sound1
        // when on, while the music stops and restarts.
        Image icon = Object("UISetting.OnClickSound").GetComponent<Image>();
        Assert.Contains("music stops: bg_music", Do("click UISetting.OnClickSound"));
        Assert.Equal("closeSound1", icon.overrideSprite.name);
        Assert.Contains("music: bg_music", Do("click UISetting.OnClickSound"));
        Assert.Equal("sound1", icon.overrideSprite.name);
        Assert.Contains("android: Share(", Do("click UISetting.OnClickShare"));
        Do("click UISetting.OnClickRedeemCode", "wait 1");
        Assert.True(Object("redeem").activeSelf && !Object("setting").activeSelf);
        Do("click UIRedeemCode.OnClickBack", "wait 1", "click UISetting.OnClickAboutUs", "wait 1");
        Assert.True(Object("about").activeSelf && !Object("setting").activeSelf);
        Do("click UIAboutUs.OnClickBack", "wait 1", "click UISetting.OnClickBack", "wait 1");
        Assert.False(Object("setting").activeSelf);
    }

    [Fact]
    public void RolePickerSnapsUnlocksAndTheNextRunUsesTheRole()
    {
        // 6000 coins cover the 5000 that unlocking role 3 costs.
        Restart("int TotalGoldNum 6000");
        ToGame();
        Die();
        // A 650-unit drag to the left snaps to role 3, with the strip's anchored x between 295 and
        // 305. Dragging it back to 0 afterwards leaves role 3 chosen.
        Do("click UISign.OnClickHide", "wait 1", "drag contant -650", "wait 2");
        Assert.Equal(3, Constant.ROLE_INDEX);
        Assert.InRange(((RectTransform)Object("contant").transform).anchoredPosition.x, 295, 305);
        Do("drag contant 0", "wait 2");
        Assert.Equal(3, Constant.ROLE_INDEX);
        Assert.True(Shown("UI_Role.unlockRole"));
        int coins = Coins;
        // Unlocking takes 5000 coins, saves ROLE_3 as 1 and hides the button. The next run's ball
        // then uses the role3 material and has its box_4 effect shown.
        Do("click UI_Role.unlockRole", "wait 1");
        Assert.Equal(coins - 5000, Coins);
        Assert.Equal(1, PlayerPrefs.GetInt("ROLE_3"));
        Assert.False(Shown("UI_Role.unlockRole"));
        Do("click SDKInteractive.OnChangeScene", "wait 1");
        Assert.Equal("role3", Ball.GetComponent<Renderer>().material.name);
        Assert.True(Ball.transform.Find("fx").Find("box_4").gameObject.activeSelf);
    }

    [Fact]
    public void LockedRolesWithTooFewCoinsOpenTheShop()
    {
        ToGame();
        Die();
        // Role 2, reached by a 400-unit drag, can't be paid for from a fresh coin total. Unlocking
        // it opens the shop in place of the result screen and saves nothing. Clicking the object
        // named 5 after hiding the shop opens it again.
        Do("click UISign.OnClickHide", "wait 1", "drag contant -400", "wait 2", "click UI_Role.unlockRole", "wait 1");
        Assert.True(Object("shop").activeSelf && !Object("result").activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("ROLE_2"));
        Do("click UIShop.OnClickHide", "wait 1", "click 5", "wait 1");
        Assert.True(Object("shop").activeSelf && !Object("result").activeSelf);
    }

    [Fact]
    public void TryOutVideoPlaysOneRunWithTheRole()
    {
        ToGame();
        Die();
        // The try-out video starts a run at once with role 5's material. The run after that is
        // back to role0.
        Do("click UISign.OnClickHide", "wait 1", "drag contant -1000", "wait 2", "click UI_Role.OnClickTryUseRole", "wait 1");
        Assert.Equal(GameControlState.PLAYING, State);
        Assert.Equal("role5", Ball.GetComponent<Renderer>().material.name);
        Die();
        Do("click SDKInteractive.OnChangeScene", "wait 1");
        Assert.Equal("role0", Ball.GetComponent<Renderer>().material.name);
    }
}
