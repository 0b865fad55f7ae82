/*
 * Keeps a game clock in seconds, which RegisterTime advances by one each second, and at each
 * stored reset time it clears the daily counters. It survives scene loads, and on Android it
 * treats two Escape presses within 3 seconds as a request to exit.
 */
using UnityEngine;
using System.Collections;

public class Timer : Singleton<Timer> {

	private long m_GameTime;
	public long GameTime { get {return m_GameTime;} set{m_GameTime = value;} }

    /// <summary>
    /// The next daily reset as game time in seconds, loaded from Saver in Awake and pushed one or
    /// more days ahead after each reset.
    /// </summary>
    private long updateTime;

    private float escapePressCount;
    private bool fading;
    float time = 0;
    protected override void Awake() {
        base.Awake();
		// Offline, or on platforms other than Android, the clock starts from local time. On
		// Android with a network, Saver.GetTime is called, and the clock starts at 0 until
		// GameTime or TimeBack sets it.
		if (Application.internetReachability == NetworkReachability.NotReachable) 
		{
			Debug.Log ("没有网络  :");
			m_GameTime = Saver.GetNowTime ();
		}
		else
		{
			Debug.Log("有网络  :");
			if (Application.platform == RuntimePlatform.Android) 
			{
				Saver.GetTime ();
			}else{
				m_GameTime = Saver.GetNowTime ();
			}
		}
        updateTime = long.Parse(Saver.GetUpdateTime());

		StartCoroutine (RegisterTime ());
		
	}

    void Start()
    {
        // Keeps this timer alive across scene loads, so the clock and the Escape state carry over.
        DontDestroyOnLoad(this.gameObject);

    }

    void Update () {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                // The first press opens a 3-second window. A second press inside it calls ExitSDK
                // on the current Android activity.
                if (escapePressCount == 0)
                {
                    escapePressCount++;
                    fading = true;
                }
                else
                {
                    escapePressCount = 0;
                    time = 0;
                    fading = false;
                    AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                    AndroidJavaObject obj = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
                    obj.Call("ExitSDK");
                }

            }

            // When the window reaches 3 s with no second press, the count clears and the next
            // press opens a new window.
            if (fading)
            {
                time += Time.deltaTime;
                if (time >= 3)
                {
                    escapePressCount = 0;
                    time = 0;
                    fading = false;
                }
            }
        
        }

    }
    IEnumerator RegisterTime()
    {
        while (true)
        {
            m_GameTime += 1;
            // This check runs once per tick. When it passes, the sign-in streak wraps after 7
            // days, the gift and video counters and the first-share flag reset, and the next gift
            // is set 60 s ahead.
            if (m_GameTime >= updateTime)
            {
                long overdue = m_GameTime - updateTime;
                long missedDays = overdue / (24 * 60 * 60);
                if (Saver.GetSignIn() >= 7)
                {
                    //重新签到
                    Saver.SetSignIn(0);
                }
                Saver.SetSignIsTime(3);

                PlayerPrefs.SetInt("GetGiftNum", 0);
                PlayerPrefs.SetInt("GetVideoNum", 0);

                Saver.SetFirstShare(0);
                Saver.SetGiftTime((int)m_GameTime + 60);
                // Example: 2 days and 5 hours late gives missedDays 2, moving the reset 3 days
                // ahead so it lands in the future.
                updateTime = updateTime + 24 * 60 * 60 * (missedDays + 1);
                // The reset time is saved so the schedule lasts across restarts.
                Saver.SetUpdateTime(updateTime.ToString());
            }

            yield return new WaitForSeconds(1);
        }
    }
    public void TimeBack(string time)
	{
		Debug.Log ("-----TimeBack  :" + time);
		this.GameTime = long.Parse (time);
	}

}
