// The host's part: starts the game as the phone would and plays it from typed commands, one a line.
// Frames are 1/50 s of game time.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Runs the game from text commands: Start clears the static flags, loads the preferences and
/// builds scene 0 through Scenes, and Main hands each input line to Execute until input ends or the
/// game quits. Execute turns a command into what the scripts would see on a phone, such as a touch,
/// a button's onClick, an input field's text, a drag or a pause broadcast, and then runs one frame
/// so the game reacts. Lookups go through Active, which yields only components on objects active in
/// the hierarchy, so inactive panels and the templates under Prefabs can't be found by click, type,
/// drag or Show. The away flag set by leave makes Wait sleep on the real clock instead of running
/// frames.
/// </summary>
public static class Host
{
    const float FrameTime = 0.02f;
    /// <summary>
    /// True between leave and return; it is static, so Start clears it for a fresh run.
    /// </summary>
    static bool away;

    /// <summary>Loads the preferences (null: empty) and scene 0.</summary>
    public static void Start(string prefsFile)
    {
        PlayerLoop.Reset();
        PlayerPrefs.Load(prefsFile);
        // Both flags are static and outlast a quit, so they are cleared here; otherwise a second
        // Start would end Main's loop at once or leave Wait sleeping.
        Application.isQuitting = false;
        away = false;
        Scenes.Register();
        SceneManager.LoadScene(0);
        PlayerLoop.RunFrame(FrameTime);
    }

    public static void Main(string[] args)
    {
        Start(args.Length > 0 ? args[0] : null);
        string line;
        while (!Application.isQuitting && (line = Console.ReadLine()) != null) Execute(line);
        if (!Application.isQuitting) Application.Quit();
    }

    public static void Execute(string line)
    {
        // At most three words, the third keeping the rest of the line with its spaces, so 'type
        // redeemInput ab cd' sets the text 'ab cd'.
        string[] w = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        Console.WriteLine("> " + line.Trim());
        // Commands that return (wait, show, quit, a failed lookup, an unknown word) run no extra
        // frame; those that break reach the single frame at the end.
        switch (w[0])
        {
            case "wait":
                Wait(float.Parse(w[1], CultureInfo.InvariantCulture));
                return;
            case "show":
                Show();
                return;
            case "quit":
                Application.Quit();
                return;
            case "tap":
                FingerGestures.FingerDown(new Vector2(float.Parse(w[1], CultureInfo.InvariantCulture), float.Parse(w[2], CultureInfo.InvariantCulture)));
                break;
            case "click":
                // The name is everything after 'click ', 6 being that prefix's length, so a name
                // with spaces still works.
                string name = line.Trim().Substring(6);
                Button button = Find<Button>(name);
                if (button == null || !button.enabled) { Console.WriteLine("no active button " + name); return; }
                // One touch is set before onClick runs, as a real tap would leave it for the
                // handler.
                Input.touchCount = 1;
                button.onClick.Invoke();
                break;
            case "type":
                InputField field = Find<InputField>(w[1]);
                if (field == null) { Console.WriteLine("no active input " + w[1]); return; }
                // The field stays focused through one frame before its text changes and is
                // unfocused after, so the closing frame runs with it unfocused.
                field.isFocused = true;
                PlayerLoop.RunFrame(FrameTime);
                field.text = w.Length > 2 ? w[2] : "";
                field.isFocused = false;
                break;
            case "drag":
                RectTransform rect = Find<RectTransform>(w[1]);
                if (rect == null) { Console.WriteLine("no active object " + w[1]); return; }
                float dx = float.Parse(w[2], CultureInfo.InvariantCulture);
                // Press, one frame, then ten frames each moving the object dx/10 along x, then
                // release: dx 100 moves 10 a frame and 100 in all, and the closing frame sees
                // mouseUp.
                Input.mouseButton = Input.mouseDown = true;
                PlayerLoop.RunFrame(FrameTime);
                for (int i = 0; i < 10; i++)
                {
                    rect.anchoredPosition = new Vector2(rect.anchoredPosition.x + dx / 10, rect.anchoredPosition.y);
                    PlayerLoop.RunFrame(FrameTime);
                }
                Input.mouseButton = false;
                Input.mouseUp = true;
                break;
            case "key":
                Input.keyPressed = Enum.Parse<KeyCode>(w[1]);
                break;
            case "leave":
            case "return":
                // leave sends OnApplicationPause(true) and sets away; return sends false and
                // clears it.
                away = w[0] == "leave";
                PlayerLoop.Broadcast("OnApplicationPause", away);
                break;
            default:
                Console.WriteLine("unknown command " + w[0]);
                return;
        }
        PlayerLoop.RunFrame(FrameTime);
    }

    /// <summary>Plays the seconds frame by frame; while the app is away no frame runs and the real clock goes on.</summary>
    static void Wait(float seconds)
    {
        // Away, time passes only on the real clock: 1.5 sleeps 1500 ms and no frame runs.
        if (away) { Thread.Sleep((int)(seconds * 1000)); return; }
        // The frame count is seconds / FrameTime rounded, so 0.5 s gives 25 frames; a quit during
        // the wait stops it early.
        for (int i = 0; i < Math.Round(seconds / FrameTime) && !Application.isQuitting; i++) PlayerLoop.RunFrame(FrameTime);
    }

    /// <summary>The first active object of that name with that component.</summary>
    public static T Find<T>(string name) where T : Component
    {
        // The first match in AllObjects order wins, so of two active objects with one name only
        // the first is ever found.
        foreach (T c in Active<T>()) if (c.name == name) return c;
        return null;
    }

    static IEnumerable<T> Active<T>() where T : Component
    {
        foreach (GameObject go in PlayerLoop.AllObjects())
        {
            T c = go.GetComponent<T>();
            if (c != null && go.activeInHierarchy) yield return c;
        }
    }

    /// <summary>Prints the active texts and buttons, and while the ball runs its state and the rows ahead.</summary>
    public static void Show()
    {
        foreach (Text t in Active<Text>()) if (t.text != "") Console.WriteLine(t.name + ": " + t.text);
        Console.WriteLine("buttons: " + string.Join(" ", Active<Button>().Select(b => b.name + (b.enabled ? "" : "(off)"))));
        playerScript ball = Active<playerScript>().FirstOrDefault();
        if (ball == null) return;
        Vector3 p = ball.transform.position;
        Console.WriteLine("ball: " + GameManager._intance.gameState + " score " + ball.scoreText.text + " lane " + Math.Round(p.x / 2) + " z " + p.z.ToString("0.0") + " speed " + GameManager._intance.currentSpeed + " look " + ball.GetComponent<Renderer>().material.name);
        foreach (var row in RowsAhead(ball).Take(8)) Console.WriteLine("  z " + row.Key.ToString("0.0").PadLeft(6) + ": " + string.Join(" ", row.Value));
    }

    /// <summary>The rows of tiles from the ball's on, by z, each by lane: A own colour, B deadly, $ coin, W wall.</summary>
    public static SortedDictionary<float, char[]> RowsAhead(playerScript ball)
    {
        Vector3 p = ball.transform.position;
        SortedDictionary<float, char[]> rows = new SortedDictionary<float, char[]>();
        foreach (GameObject go in PlayerLoop.AllObjects())
        {
            Vector3 q = go.transform.position;
            // Lane index 0 to 2: x -2 gives 0, x 0 gives 1, x 2 gives 2; Show prints the same
            // lanes as -1, 0, 1.
            int lane = (int)Math.Round(q.x / 2) + 1;
            // A is whatever tag the ball has now, so when the ball is tagged colorB those tiles
            // print A; an object named wall is W whatever its tag.
            char c = go.tag == ball.tag ? 'A' : go.tag == "colorB" ? 'B' : go.tag == "colorGold" ? '$' : go.name == "wall" ? 'W' : ' ';
            // Skipped: unclassified objects, inactive ones, anything outside the three lanes, more
            // than 2 units behind the ball or below y -1, and the ball itself.
            if (c == ' ' || !go.activeInHierarchy || lane < 0 || lane > 2 || q.z < p.z - 2 || q.y < -1 || go == ball.gameObject) continue;
            float z = (float)Math.Round(q.z, 1);
            if (!rows.ContainsKey(z)) rows[z] = "...".ToCharArray();
            // A never overwrites a mark, so a coin on an own-colour tile shows $ whichever comes
            // first; between other marks the last one wins.
            if (c != 'A' || rows[z][lane] == '.') rows[z][lane] = c;
        }
        return rows;
    }
}
