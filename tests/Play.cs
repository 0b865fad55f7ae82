using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The example started from empty preferences with its output captured, as a player would start it;
/// a test may swap the Android activity's answers, which are put back for the next test.
/// </summary>
public class Play : IDisposable
{
    static readonly Dictionary<string, Action<object[]>> answers = new Dictionary<string, Action<object[]>>(AndroidJavaObject.answers);
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;

    public Play()
    {
        foreach (var a in answers) AndroidJavaObject.answers[a.Key] = a.Value;
        Application.platform = RuntimePlatform.Android;
        typeof(SDKInteractive).GetField("playGameNum", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, 0);
        Constant.IS_GIFT_AVAILABLE = false;
        Console.SetOut(output);
        Host.Start(null);
    }

    public void Dispose() { Console.SetOut(console); }

    /// <summary>Starts the example again on a preferences file holding these lines (type, key, value).</summary>
    public string Restart(params string[] prefs)
    {
        string file = Path.GetTempFileName();
        File.WriteAllLines(file, prefs.Select(p => p.Replace(' ', '\t')));
        Host.Start(file);
        return file;
    }

    /// <summary>Runs the commands and returns what they printed.</summary>
    public string Do(params string[] commands)
    {
        return Capture(() => { foreach (string c in commands) Host.Execute(c); });
    }

    /// <summary>What the action prints.</summary>
    public string Capture(Action action)
    {
        int from = output.GetStringBuilder().Length;
        action();
        return output.ToString().Substring(from);
    }

    /// <summary>From the start screen into a run whose ball has landed.</summary>
    public void ToGame() { Do("wait 3", "click UIStart.OnChangeScene", "wait 1"); }

    public static GameObject Object(string name) { return PlayerLoop.AllObjects().First(g => g.name == name); }
    public static playerScript Ball { get { return Object("Ball").GetComponent<playerScript>(); } }
    public static GameControlState State { get { return GameManager._intance.gameState; } }
    public static string Text(string name) { Text t = Host.Find<Text>(name); return t == null ? null : t.text; }
    public static string Tip { get { return PlayerLoop.AllObjects().Last(g => g.name == "txt_tipsInfo" && g.activeInHierarchy).GetComponent<Text>().text; } }
    public static bool Shown(string button) { Button b = Host.Find<Button>(button); return b != null && b.enabled; }
    public static int Coins { get { return PlayerPrefs.GetInt("TotalGoldNum"); } }

    /// <summary>
    /// Steers by taps, a frame at a time, while the ball runs: away from deadly tiles (to coins
    /// where it can) or into them, until the ball passes z or the run ends.
    /// </summary>
    public void Steer(bool survive, float z = 100000)
    {
        for (int frame = 0; frame < 10000 && State == GameControlState.PLAYING && Ball.transform.position.z < z; frame++)
        {
            Vector3 p = Ball.transform.position;
            int lane = (int)Math.Round(p.x / 2) + 1;
            var rows = Host.RowsAhead(Ball).Where(r => r.Value.Any(c => c == 'A' || c == 'B' || c == '$')).ToList();
            if (rows.Count < 2 || p.z + 0.6f > rows[0].Key + 2 || p.z - 0.6f < rows[0].Key - 2) { PlayerLoop.RunFrame(0.02f); continue; }
            char[] here = rows[0].Value, next = rows[1].Value;
            int target = lane;
            if (!survive) target = Array.FindIndex(here.Concat(next).ToArray(), c => c == 'B') % 3;
            else if (next[lane] != '$')
            {
                var safe = Enumerable.Range(0, 3).Where(l => here[l] != 'B' && next[l] != 'B').OrderBy(l => (next[l] == '$' ? 0 : 4) + Math.Abs(l - lane));
                if (safe.Any()) target = safe.First();
            }
            if (target >= 0 && target != lane) Do("tap " + (180 + 360 * target) + " 100");
            else PlayerLoop.RunFrame(0.02f);
        }
    }

    /// <summary>Runs into a deadly tile and waits for the result screen.</summary>
    public void Die()
    {
        Steer(false);
        Do("wait 3");
    }
}
