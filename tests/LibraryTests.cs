/*
 * Calls the static helpers directly instead of through clicks. It covers the gift timer kept as
 * Timer_D, Timer_H, Timer_M and Timer_S preference keys, the role names, the Saver flags and their
 * defaults on empty preferences, Sound as seen in its console lines, and Timer's daily reset
 * against a faked SDK clock.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>Constant, DataManager, Saver, Sound and Timer as the game calls them.</summary>
public class LibraryTests : Play
{
    [Fact]
    public void ConstantGiftIsReadyFirstThenWaitsFromItsStampAndPays()
    {
        Assert.True(Constant.CheckIsGiftAvailable());

        Constant.IS_GIFT_AVAILABLE = false;
        // The stamp is 20 seconds back unless that would cross into another hour, and then it is
        // now. At 10:00:05 it stays 10:00:05, so 0 seconds have elapsed and 59 to 60 should
        // remain. With a 20-second-old stamp, 39 to 40 should remain.
        DateTime now = DateTime.Now, stamp = now.AddSeconds(-20).Hour == now.Hour ? now.AddSeconds(-20) : now;
        PlayerPrefs.SetInt("Timer_D", stamp.Day);
        PlayerPrefs.SetInt("Timer_H", stamp.Hour);
        PlayerPrefs.SetInt("Timer_M", stamp.Minute);
        PlayerPrefs.SetInt("Timer_S", stamp.Second);
        Assert.False(Constant.CheckIsGiftAvailable());
        Assert.InRange(Constant.GIFT_TIME_SEC_REMAIN, 59 - (now - stamp).Seconds, 60 - (now - stamp).Seconds);

        Constant.COIN = 10;
        // GetGift adds 300 to 499 to COIN, saves the sum under the COIN key and restarts the
        // one-minute wait from now.
        int gift = Constant.GetGift();
        Assert.InRange(gift, 300, 499);
        Assert.Equal(10 + gift, PlayerPrefs.GetInt("COIN"));
        Assert.False(Constant.CheckIsGiftAvailable());
        Assert.InRange(Constant.GIFT_TIME_SEC_REMAIN, 59, 60);
    }

    [Fact]
    public void DataManagerReadsTheRoleNamesFromPlayerInfo()
    {
        DataManager.InitData();
        Assert.Equal(10, DataManager.GetRoleListLength());
        Assert.Equal("Role0", DataManager.GetRoleName(0));
        Assert.Equal("Role9", DataManager.GetRoleName(9));
    }

    [Fact]
    public void SaverFlagsReadAsTheirCallersExpect()
    {
        Assert.True(Saver.GetIsGameContinue());
        Saver.SetIsGameContinue(1);
        Assert.False(Saver.GetIsGameContinue());
        Assert.True(Saver.GetIsPopupComment());
        Saver.SetIsPopupComment();
        Assert.False(Saver.GetIsPopupComment());
        Assert.True(Saver.GetFirstPay(1));
        Saver.SetFirstPay(1, 1);
        Assert.False(Saver.GetFirstPay(1));
        // Role 1 reads as owned under any name. Other roles read as owned only under the name
        // given to SetRoleOwn.
        Assert.True(Saver.GetRoleOwn(1, "any"));
        Assert.False(Saver.GetRoleOwn(3, "cat"));
        Saver.SetRoleOwn(3, "cat");
        Assert.True(Saver.GetRoleOwn(3, "cat"));
        Assert.False(Saver.GetRoleOwn(3, "dog"));
        Assert.Equal(-1, Saver.GetTimer("X"));
        // 3725 seconds is 1 h 2 min 5 s, printed as two-digit fields.
        Assert.Equal("01:02:05", Saver.TimeCycle(3725));
        Assert.Equal("00:00:09", Saver.TimeCycle(9));
    }

    [Fact]
    public void SoundPlaysOnlyWhileOnAndTheSwitchStopsAndRestartsMusic()
    {
        Sound sound = Sound.Instance;
        Assert.Contains("sound: coin", Capture(() => sound.PlayEffect("coin")));
        Assert.Contains("music stops: bg_music", Capture(() => { sound.PlayBg("bg_music"); sound.SetEffect(0); }));
        Assert.Equal("", Capture(() => { sound.PlayEffect("coin"); sound.PlayBg("bg_music"); }));
        Assert.Contains("music: bg_music", Capture(() => sound.SetEffect(1)));
    }

    [Fact]
    public void TimerResetMakesSignInDueWrapsTheWeekAndMovesWholeDays()
    {
        long reset = 1700000000;
        // The clock answer is 3 days and 100 seconds past the stored reset. After two seconds
        // SignIsTime holds 3, a SignIn of 7 wraps to 0 and FirstShare reads true again. The next
        // reset moves on by whole days only, to reset plus 4 days.
        AndroidJavaObject.answers["GetTime"] = a => AndroidJavaObject.Answer("TimeBack", (reset + 3 * 86400 + 100).ToString());
        Restart("string FixedUndateTime " + reset, "int SignIn 7", "int FirstShare 1");
        Do("wait 2");
        Assert.Equal(3, PlayerPrefs.GetInt("SignIsTime"));
        Assert.Equal(0, PlayerPrefs.GetInt("SignIn"));
        Assert.True(Saver.GetFirstShare());
        Assert.Equal((reset + 4 * 86400).ToString(), Saver.GetUpdateTime());
    }
}
