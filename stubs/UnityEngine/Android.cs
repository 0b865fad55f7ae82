// Stand-in for the game's Android activity (not its code), reached through AndroidJavaClass and
// AndroidJavaObject: it prints each call and answers, at the start of the next frame, by sending a
// message to every active script that has that method (as UnitySendMessage would). The answers
// stand in a table that a test can replace; billing here is always unpaid and every redeem code is
// refused, since there is no store or redeem server behind it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        internal static readonly List<(string method, object[] args)> pending = new List<(string, object[])>();

        /// <summary>The activity's answers by the name of the call; each gets the call's arguments.</summary>
        public static readonly Dictionary<string, Action<object[]>> answers = new Dictionary<string, Action<object[]>>
        {
            ["HasAwardAds"] = a => Answer("HasVideo", a[0]),
            ["ShowVideo"] = a => Answer("VideoBack", a[0]),
            ["DoPay"] = a => Answer("PayError", "payment failed: not paid"),
            ["IsCanPay"] = a => Answer("PayClose"),
            ["IsShowAdTip"] = a => Answer("ShowAdTip"),
            ["IsShowComment"] = a => Answer("ShowComment"),
            ["GotoMarket"] = a => Answer("CommentBack"),
            ["SwitchShare"] = a => Answer("OpenShare"),
            ["SwitchAboutUs"] = a => Answer("OpenAboutUs"),
            ["GetVersionName"] = a => Answer("VersionName", "1.0"),
            ["GetTime"] = a => Answer("TimeBack", DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString()),
            ["GetRedeemCode"] = a => Answer("GetRedeemCodeErr", "redeem code refused"),
            ["ExitSDK"] = a => Answer("OpenQuit"),
        };

        public static void Answer(string method, params object[] args) { pending.Add((method, args)); }

        internal static void Deliver()
        {
            var now = pending.ToArray();
            pending.Clear();
            foreach (var p in now) PlayerLoop.Broadcast(p.method, p.args);
        }

        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject, new() { return new T(); }

        public void Call(string methodName, params object[] args)
        {
            Console.WriteLine("android: " + methodName + "(" + string.Join(", ", args) + ")");
            if (answers.TryGetValue(methodName, out Action<object[]> answer)) answer(args);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass() { }
        public AndroidJavaClass(string className) { }
    }
}
