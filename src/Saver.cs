/*
 * Stores the game's flags and counters in PlayerPrefs through getter and setter pairs, builds
 * Unix-second timestamps, turns second counts into clock text, and forwards calls to the Android
 * activity. Most getters turn a stored int into a bool by comparing it with 0, and a missing key
 * reads as 0. Which side maps to true differs from pair to pair, so check each getter before
 * choosing the value passed to its setter. TimeCycle splits seconds into hours, minutes and
 * seconds, each shown with at least two digits; for example, 3725 becomes "01:02:05" and 36000
 * becomes "10:00:00". Every Android wrapper does nothing on other platforms. On Android it fetches
 * the current activity from UnityPlayer on each call and invokes a Java method by name, reading no
 * value back.
 */
using UnityEngine;
using System;

//存储类
public static class Saver
{
    #region  ------------通关进度------------
    //获取进度
    public static int GetProgress()
    {
        return 0;
    }

    //设置进度
    public static void SetProgress(int index)
    {
    }
    #endregion

    #region  ------------金币数------------
    //获取金币数
    public static int GetCoin()
    {
        // UI_Role reads and compares "TotalGoldNum" directly, so this key name must stay the same
        // for both to see one balance.
        return PlayerPrefs.GetInt("TotalGoldNum", 0);
    }

    //设置金币数
    public static void SetCoin(int num)
    {
        // Overwrites the total outright, so a caller that adds or spends coins must read the
        // balance, adjust it and write it back itself.
        PlayerPrefs.SetInt("TotalGoldNum", num);

    }
    #endregion

    #region  ------------拥有角色------------
    //获取是否拥有角色
    public static bool GetRoleOwn(int id,string name)
    {
        // Id 1 counts as owned without reading storage, so SetRoleOwn for id 1 changes nothing
        // visible.
        if (id == 1)
        {
            return true;
        }
        else
        {
            // The key joins id and name, so id 3 with name "x" reads "Role_3_x", and the same id
            // under another name is a separate flag. UI_Role's "ROLE_" plus index keys are
            // different keys and are not touched here.
            if (PlayerPrefs.GetInt("Role_" + id.ToString() + "_"+ name, 0) == 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

       
    }

    //设置拥有角色
    public static void SetRoleOwn(int id,string name)
    {
        // Only ever writes 1, so ownership can be granted through this class but not taken back.
        PlayerPrefs.SetInt("Role_" + id.ToString() + "_" + name, 1);

    }
    #endregion

    #region  ------------该皮肤是否被试用过----------
    //获取是否试用过相应皮肤
    public static bool GetIsTryUseOn(int index)
    {
        // The key is "IsTryUseOn" plus the index, so index 4 reads "IsTryUseOn4". UI_Role.Start
        // calls this for each slot to grey out roles that were tried but not bought.
        if (PlayerPrefs.GetInt("IsTryUseOn" + index, 0) == 0)
        {
            return false;
        }
        return true;
    }

    //设置是否试用了相应皮肤
    public static void SetIsTryUseOn(int index)
    {
        // Writes only 1, so once a skin is marked as tried it stays tried.
        PlayerPrefs.SetInt("IsTryUseOn" + index, 1);
    }
    #endregion

    #region  ------------当前是否试用皮肤中----------

    //获取是否在试用广告中
    public static bool GetIsTryUseing()
    {
        // Any nonzero stored value counts as true, so only SetIsTryUseing(0) clears it.
        if (PlayerPrefs.GetInt("IsTryUseing", 0) == 0)
        {
            return false;
        }
        return true;
    }

    //设置是否在试用广告中
    public static void SetIsTryUseing(int num)
    {
        PlayerPrefs.SetInt("IsTryUseing", num);
    }
    #endregion

    #region  ------------生死猫是否继续游戏------------

    //获取生死猫游戏记录
    public static bool GetIsGameContinue()
    {
        // The sense is inverted: a missing key or a stored 0 returns true, and any other number
        // returns false.
        if (PlayerPrefs.GetInt("IsGameContinue", 0) == 0)
        {
            return true;
        }
        return false;
    }

    //设置生死猫游戏记录
    public static void SetIsGameContinue(int num)
    {
        PlayerPrefs.SetInt("IsGameContinue", num);
    }
    #endregion

    #region  --------------是否弹出评价界面------------
    //获取是否弹出过评价界面
    public static bool GetIsPopupComment()
    {
        // Returns true until SetIsPopupComment has run once, because the setter writes only 1 and
        // the getter treats only 0 as true.
        if (PlayerPrefs.GetInt("IsPopupComment", 0) == 0)
        {
            return true;
        }
        return false;
    }

    //设置是否弹出的评价界面
    public static void SetIsPopupComment()
    {
        PlayerPrefs.SetInt("IsPopupComment", 1);
    }
    #endregion

    #region  ------------------登录奖励相关------------
    //设置登录的记录时间
    public static void SetTimer()
    {
        // Each field is stored as its own int key. Only day of month, hour, minute and second are
        // kept; month and year are not.
        PlayerPrefs.SetInt("Timer_D", System.DateTime.Now.Day);
        PlayerPrefs.SetInt("Timer_H", System.DateTime.Now.Hour);
        PlayerPrefs.SetInt("Timer_M", System.DateTime.Now.Minute);
        PlayerPrefs.SetInt("Timer_S", System.DateTime.Now.Second);
    }

    //获取登录的记录时间
    public static int GetTimer(string timeType)
    {
        // An unknown letter returns -1. A known letter read before SetTimer has ever run returns
        // 0, because GetInt without a default gives 0 for a missing key.
        switch (timeType)
        {
            case "D":
                return PlayerPrefs.GetInt("Timer_D");
            case "H":
                return PlayerPrefs.GetInt("Timer_H");
            case "M":
                return PlayerPrefs.GetInt("Timer_M");
            case "S":
                return PlayerPrefs.GetInt("Timer_S");
            default:
                return -1;
        }
    }

    //时间转换
    public static string TimeCycle(long time)
    {
        //小时
        string h = (time / 3600).ToString();
        //分钟
        string m = ((time % 3600) / 60).ToString();
        //秒
        string s = (time % 60).ToString();

        //播放出来
        return string.Format("{0}{1}:{2}{3}:{4}{5}",
            h.Length >= 2 ? int.Parse(h.Substring(0, h.Length - 1)) : 0,
            h.Length >= 2 ? int.Parse(h.Substring(h.Length - 1, 1)) : int.Parse(h.Substring(0, 1)),
             m.Length == 2 ? int.Parse(m.Substring(0, 1)) : 0,
            m.Length == 2 ? int.Parse(m.Substring(1, 1)) : int.Parse(m.Substring(0, 1)),
            s.Length == 2 ? int.Parse(s.Substring(0, 1)) : 0,
            s.Length == 2 ? int.Parse(s.Substring(1, 1)) : int.Parse(s.Substring(0, 1))
            );
    }

    #endregion

    #region  ------------总计的时间戳------------
    //获取记录的时间戳
    public static string GetUpdateTime()
    {
        // The value is kept as a string of Unix seconds. If nothing has been saved, the fixed
        // default string is returned. The key must stay exactly as written, or saved values are no
        // longer found.
        return PlayerPrefs.GetString("FixedUndateTime", "1514736000");
    }

    //设置记录的时间戳
    public static void SetUpdateTime(string time)
    {
        PlayerPrefs.SetString("FixedUndateTime", time);
    }

    //获取当前时间
    public static int GetNowTime()
    {
        // Gives the same value as GetTimeStamp, parsed into an int.
        return int.Parse(GetTimeStamp());
    }

    //获取当前时间戳
    public static string GetTimeStamp()
    {
        // Counts seconds since the Unix epoch from UtcNow, so the device's time zone does not
        // shift the value. Convert.ToInt64 rounds the fractional seconds to the nearest whole
        // second.
        return Convert.ToInt64((DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds).ToString();
    }

    #endregion

    #region  --------------获取是否可以领取奖励----------
    //获取礼物的时间
    public static string GetGiftCountDown()
    {
        // Uses the same default string as GetUpdateTime and GetVideoCountDown, so on a fresh
        // install all three read as equal.
        return PlayerPrefs.GetString("GiftCountDown", "1514736000");
    }


    //设置礼物的时间
    public static void SetGiftCountDown(string str)
    {
        PlayerPrefs.SetString("GiftCountDown", str);
    }

    //获取视频的时间
    public static string GetVideoCountDown()
    {
        return PlayerPrefs.GetString("VideoCountDown", "1514736000");
    }

    //设置视频的时间
    public static void SetVideoCountDown(string str)
    {
        // Stores the string exactly as given. Nothing checks that it holds a number.
        PlayerPrefs.SetString("VideoCountDown", str);
    }
    #endregion

    #region  --------------签到相关------------
    //获取签到进度
    public static int GetSignIn()
    {
        // A plain counter that defaults to 0. This class puts no bounds on it.
        return PlayerPrefs.GetInt("SignIn", 0);
    }

    //设置签到的进度
    public static void SetSignIn(int num)
    {
        PlayerPrefs.SetInt("SignIn", num);
    }

    //是否可以领签到
    public static bool GetSignIsTime()
    {
        // Any nonzero stored value reads as available.
        if (PlayerPrefs.GetInt("SignIsTime", 0) == 0)
        {
            return false;
        }
        return true;
    }

    //设置签到是否可领取
    public static void SetSignIsTime(int num)
    {
        PlayerPrefs.SetInt("SignIsTime", num);
    }

    //是否已经分享过一次
    public static bool GetFirstShare()
    {
        // True means no share has been recorded, which holds while the key is missing or 0.
        if (PlayerPrefs.GetInt("FirstShare", 0) == 0)
        {
            return true;
        }
        return false;
    }

    //设置分享过
    public static void SetFirstShare(int num)
    {
        PlayerPrefs.SetInt("FirstShare", num);
    }

    //是否点击过分享
    public static bool GetIsClickShare()
    {
        // Any nonzero value reads as clicked. A missing key reads as not clicked.
        if (PlayerPrefs.GetInt("IsClickShare", 0) == 0)
        {
            return false;
        }
        return true;
    }

    //设置是否点击分享按钮
    public static void SetIsClickShare(int num)
    {
        PlayerPrefs.SetInt("IsClickShare", num);
    }
    #endregion

    #region  ------------------是否已购买过该物品------------------
    //返回指定物品为true则表示未购买
    public static bool GetFirstPay(int id)
    {
        // The key is "FirstPay" plus the id, so id 2 reads "FirstPay2". Calling SetFirstPay with 0
        // makes the item read as unbought again.
        if (PlayerPrefs.GetInt("FirstPay"+ id, 0) == 0)
        {
            return true;
        }
        return false;
    }
    
    //设置玩家购买的物品
    public static void SetFirstPay(int id,int num)
    {
        PlayerPrefs.SetInt("FirstPay" + id, num);
    }
    #endregion

    /*--------------移动端接口---------------*/

    #region  ------------------保存基本信息------------------
    public static int GetGiftTime()
    {
        // The key name differs from the method name. These ints are separate from the string
        // countdowns GiftCountDown and VideoCountDown.
        return PlayerPrefs.GetInt("E_OnlineGift", 0);
    }
    public static void SetGiftTime(int num)
    {
        PlayerPrefs.SetInt("E_OnlineGift", num);
    }

    public static int GetVideoTime()
    {
        return PlayerPrefs.GetInt("VideoTime", 0);
    }

    public static void SetVideoTime(int num)
    {
        PlayerPrefs.SetInt("VideoTime", num);
    }
    #endregion

    #region  ------------------IOS评论相关------------------

    //是否打开过商店评论界面
    public static bool GetIsComment()
    {
        // Any nonzero value reads as opened. A missing key reads as not opened.
        if (PlayerPrefs.GetInt("IsComment", 0) == 0)
        {
            return false;
        }
        return true;
    }

    public static void SetIsComment(int num)
    {
        PlayerPrefs.SetInt("IsComment", num);
    }
    #endregion

    #region  ------------安卓接口相关------------
    //开启振动
    public static void SetVibrator()
    {
        // The same pattern is repeated in each Android wrapper: look up UnityPlayer's static
        // currentActivity and call a Java method by name on it. The activity must define a method
        // with that exact name and parameter list.
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("SetVibrator");
        }
    }

    //输入兑换码
    public static void DoRedeemCode(string key)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            // Calls the Java method "GetRedeemCode" and passes the code string. No result is read
            // back into C#.
            jo.Call("GetRedeemCode", key);
        }
    }

    //获取app版本
    public static void GetVersionName()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            // The call returns nothing to C#, so this method does not hand back the version name.
            jo.Call("GetVersionName");
        }
    }

    //获取渠道名
    public static void GetChannelName()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("GetChannelName");
        }
    }
    //判断是否可以支付
    public static void IsCanPay()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("IsCanPay");
        }
    }


    //安卓发送项目的支付
    public static void DoPay(int price, string productId, string productName, string productDesc)
    {
        // Logs the product id on every platform before the Android check, so runs on other
        // platforms still show the attempt.
        Debug.Log("------------DoPay   :" + productId);
        if (Application.platform == RuntimePlatform.Android)
        {
            Debug.Log("------------RuntimePlatform.Android");
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            // Arguments are passed in this order as int, string, string, string, and the Java
            // DoPay must take the same types in the same order.
            jo.Call("DoPay", price, productId, productName, productDesc);
        }
    }

    //支付统计
    public static void StatisticsPay(double money, string productId, int number, double coin)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            // Passes money and coin as doubles and number as an int, in this order.
            jo.Call("StatisticsPay", money, productId, number, coin);
        }
    }
    //开启应用商店界面
    public static void IsShowComment()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("IsShowComment");
        }
    }

    //跳转应用商店
    public static void GotoMarket()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("GotoMarket");
        }
    }

    //分享游戏
    public static void Share(string url)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("Share", url);
        }
    }

    //展示广告
    public static void ShowBanner(string sBrameroAdEventStr)
    {
        // Logs on every platform; only Android forwards the ad event string.
        Debug.Log("--------------ShowBanner");
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("ShowBanner", sBrameroAdEventStr);
        }
    }

    //关闭广告
    public static void CloseBanner()
    {
        Debug.Log("--------------CloseBanner");
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("CloseBanner");
        }
    }

    //判断是否展示广告view
    public static void IsShowAdTip()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("IsShowAdTip");
        }
    }

    //是否是视频广告是否有资源
    public static void CheckHasAwardAds(string sBrameroAdEventStr)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            // Forwards to the Java method "HasAwardAds", which is named differently from this
            // wrapper. The answer is not returned here.
            jo.Call("HasAwardAds", sBrameroAdEventStr);
        }
    }

    //展示视频广告
    public static void ShowVideo(string sBrameroAdEventStr)
    {
        Debug.Log("------------ShowVideo  " + sBrameroAdEventStr);
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            // UI_Role.OnClickTryUseRole passes "tryout" here for its trial video.
            jo.Call("ShowVideo", sBrameroAdEventStr);
        }
    }

    //展示插屏广告
    public static void ShowInterstitial(string sBrameroAdEventStr)
    {
        Debug.Log("------------ShowInterstitial   :" + sBrameroAdEventStr);
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            // Passes the event string through unchanged, as ShowVideo and ShowBanner do.
            jo.Call("ShowInterstitial", sBrameroAdEventStr);
        }
    }

    //是否是关于我们界面
    public static void SwitchAboutUs()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("SwitchAboutUs");
        }
    }
    //是否是分享界面
    public static void SwitchShare()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("SwitchShare");
        }
    }

    //获取时间戳
    public static void GetTime()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            // Returns nothing; the timestamp is not read back into C# by this method.
            jo.Call("GetTime");
        }
    }

    //跳转客服QQ
    public static void SkipQQChat()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            // Takes no arguments, so the activity chooses the target on its own side.
            jo.Call("SkipQQChat");
        }
    }
    #endregion
}
