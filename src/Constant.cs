/*
 * Keeps the game's shared state in static fields and moves score, coins and the chosen character
 * to and from PlayerPrefs. It also runs a timed free-coin gift: CheckIsGiftAvailable compares the
 * clock with a stamp saved by SetTimer, and GetGift pays out and restarts the wait. Init loads the
 * coins, gift state and role.
 */
using UnityEngine;
using System;

public class Constant	{

	public static int SCORE = 0;
	public static int HISCORE= 0;
	public static int COIN = 0;
	public static int ROLE_INDEX = 0;
	public static bool IS_PAUSE = false;
	public static int BONUS_COUNT = 1;
	public static int LEVEL = 1;
	public static bool IS_First = true;
	public static int MinNeed = 1;
	public static int MaxGift = 500;
	public static int MinGift = 300;
	public const long initialTime = 1514736000;

	public const string FixedUndateTime="FixedUndateTime";
	public const string E_OnlineGift="E_OnlineGift";
	public static bool IS_GIFT_AVAILABLE = false;
	public static int GIFT_TIME_SEC_REMAIN = 0;

	private static DateTime time;

	
	// define view name
	public const string PAGE_HOME = "home";
	public const string PAGE_MAIN = "main";
	public const string PAGE_PAUSE = "pause";
	public const string PAGE_EXIT = "exit";
	public const string PAGE_SUCCESS = "success";
	public const string PAGE_FAIL = "failed";
	public const string PAGE_GIFT = "gift";
	public const string PAGE_SIGNIN = "signin";
	public const string PAGE_RESTART = "restart";
	public const string PAGE_FREE = "free";
	public const string PAGE_NOACTION = "noaction";
	public const string PAGE_END = "end"; 
	public const string PAGE_TRYOUT = "tryout";
	public const string PAGE_RELIVE = "relive";
	
	
	public static void Init()
	{
		// PlayerPrefs.GetInt returns 0 for a missing key, so a first run starts with no coins and
		// role 0.
		COIN = GetCoin ();	
		CheckIsGiftAvailable ();
		GetRole ();
	}
	
	public static int GetHiScore()
	{
		HISCORE = PlayerPrefs.GetInt("HISCORE");
		return HISCORE;
	}
	public static void CheckHiScore(){
	}
	public static void SetHiScore()
	{
		PlayerPrefs.SetInt("HISCORE", SCORE);
	}
	public static void SetCoin()
	{
		PlayerPrefs.SetInt("COIN", COIN);
	}
	public static int GetCoin()
	{
		return PlayerPrefs.GetInt("COIN");
	}
	public static void GetRole()
	{
		ROLE_INDEX =  PlayerPrefs.GetInt ("ROLE_INDEX");
	}
	public static void SaveRole()
	{
		PlayerPrefs.SetInt ("ROLE_INDEX", ROLE_INDEX);	
	}
	public static void GetTime()
	{
	}
	
	/// <summary>
	/// Saves only the day of the month, hour, minute and second, so the stamp carries no month or
	/// year.
	/// </summary>
	public static void SetTimer()
	{
		PlayerPrefs.SetInt ("Timer_D", System.DateTime.Now.Day);	
		PlayerPrefs.SetInt ("Timer_H", System.DateTime.Now.Hour);	
		PlayerPrefs.SetInt ("Timer_M", System.DateTime.Now.Minute);	
		PlayerPrefs.SetInt ("Timer_S", System.DateTime.Now.Second);	
	}

	/// <summary>
	/// Returns true at once if the gift is already flagged. Otherwise a different day of the month
	/// or a different hour makes it available. Within the same hour, the wait is MinNeed minutes.
	/// Example: MinNeed 1, stamp 10:05:30, now 10:06:10: 1 minute and -20 seconds give 40 seconds
	/// elapsed, so 20 remain. On a first run the stored day is 0, which no date has, so the gift is
	/// ready at once.
	/// </summary>
	public static bool CheckIsGiftAvailable()
	{
		if (IS_GIFT_AVAILABLE) {
			return true;
		}
		int sys_D, sys_H, sys_M, sys_S;
		
		sys_D = PlayerPrefs.GetInt ("Timer_D");	
		sys_H = PlayerPrefs.GetInt ("Timer_H");	
		sys_M = PlayerPrefs.GetInt ("Timer_M");	
		sys_S = PlayerPrefs.GetInt ("Timer_S");	

		DateTime cur = System.DateTime.Now;
		int curDay = cur.Day;
		int curHour = cur.Hour;
		int curMinute = cur.Minute;
		int curSecond = cur.Second;

		// Stays at the full wait when the day or hour check returns early.
		GIFT_TIME_SEC_REMAIN = MinNeed * 60;
		
		//check days
		if (curDay != sys_D) {
			IS_GIFT_AVAILABLE = true;
			SetTimer();
			return true;
		}
		
		//check hour
		if (curHour != sys_H) {
			IS_GIFT_AVAILABLE = true;
			SetTimer();
			return true;
		}
		
		int _minute = curMinute - sys_M;
		int _second = (curSecond - sys_S) + _minute * 60;
		
		
		Debug.Log ("CurSec:"+curSecond + "    LastSec:" + sys_S);
		
		
		int remainSec = MinNeed * 60 - _second;
		
		Debug.Log ("Gift Remained Sec:" + remainSec);

		GIFT_TIME_SEC_REMAIN = remainSec;
		
		if (remainSec <= 0) {
			IS_GIFT_AVAILABLE = true;
			SetTimer();
			return true;
		}
		return false;
		
		
	}
	public static void GetCurrentTime()
	{
	}


	public static int GetGift()
	{
		// The int Random.Range excludes its maximum, so with the default bounds a gift is 300 to
		// 499 coins.
		int nCoin = UnityEngine.Random.Range(MinGift,MaxGift);
		COIN += nCoin;
		SetCoin ();
		Debug.Log ("Gift is now Unavailable");
		IS_GIFT_AVAILABLE = false;
		SetTimer ();
		return nCoin;
	}

}
