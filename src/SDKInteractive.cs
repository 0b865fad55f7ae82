/*
 * Receives platform callbacks as string messages (payments, redeem codes, reward videos, time and
 * version) and sends each to the UI panel that handles it. It also owns the player's coin count,
 * which three Text fields show. Coin gains go through OnEndMoveToGem, which saves the new total at
 * once and then counts the shown number up in steps. Every frame it checks for idle time, and
 * after 30 seconds without input it shows an interstitial.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Linq;
using DG.Tweening;

public class SDKInteractive : Singleton<SDKInteractive>
{
    /// <summary>
    /// Reward amounts for redeem ids: GetRedeemCode maps id n to element n-1, so id 2 grants 6300.
    /// </summary>
    private int[] coinsNum = new int[] { 3000,6300,19800,39100 ,1000};

    private float delay = 0.1f;

	public GameObject pauseUI;
	
	public RestartScript RestartScript;	
	
	public UIShop UIShop;
	
	public UISign UISign;

	public UIGoodComment UIGoodComment;

	public UISetting UISetting;

	public GameObject player;

	public GameObject tipsAnimPre;

	public Text txt_totalCoin;
	
	public Text txt_shopCoin;
	
	public Text txt_signCoin;

	public Text txt_versionName;

	public Transform gird_movingCoinTarget;

	public GameObject ojb_coin;

	public Transform gird_movingCoin;

	private float touchTime = 0;

	private string str;
	
	private int coins;

	/// <summary>
	/// This is static, so the count of finished games carries over when scenes reload. ShowEndUI
	/// increments it, and ShowComment and HasVideo check it.
	/// </summary>
	private static int playGameNum = 0;

    int screenshotIndex = 0;

	private bool m_HasTryOutVideo;

	public bool HasTryOutVideo { get {return m_HasTryOutVideo;} }

    void Start()
	{
		// The shown count starts from the saved total. Later gains add to both, so they stay
		// equal.
		coins = Saver.GetCoin ();
		txt_totalCoin.text = coins.ToString ();
	}
		
	public void BuyDiams(string TempPayKey)
	{
		Debug.Log("----------------------------BuyDiams back    :" + TempPayKey);
		this.UIShop.BuyCoinsCallback (TempPayKey);
	}


	public void PayError(string str)
	{
		Debug.Log ("----------------------------PayError   :" + str);
		GetResAnimArgs gra = new GetResAnimArgs ();
		gra.tipsInfo = str;
		ShowTipsAnim (gra);
	}
		
	public void GetRedeemCode(string resId)
	{
        Debug.Log("----------------------------GetResId   :" + resId);
        // Example: resId "1" parses to 1, selects 3000 coins, and plays the coin burst before
        // crediting them.
        int t =int.Parse (resId);
        int addCoinNum = coinsNum[t - 1];
        UpdateCoins_Anim(addCoinNum);
    }
	

	public void GetRedeemCodeErr(string str)
	{
		Debug.Log("----------------------------GetResIdErr  :" + str);
		GetResAnimArgs gra = new GetResAnimArgs ();
		gra.tipsInfo = str;
		ShowTipsAnim (gra);
	}
	
		
		
	public void OpenQuit()
	{
		Debug.Log ("---------- OpenQuit");
		Application.Quit ();
	}

	
	public void ShowAdTip()
	{
		Debug.Log ("-----------ShowAdTip");
		this.UIShop.ShowAdTip ();
	}
		
	public void ShowComment()
	{
		Debug.Log ("-----------Show good Comment");
		RestartScript.ShowComment ();

		// The comment dialog pops up only when exactly three games have finished and Saver still
		// allows the popup. SetIsPopupComment runs first, so that check can be turned off before
		// the dialog shows.
		if (playGameNum == 3 && Saver.GetIsPopupComment()) 
		{
			Saver.SetIsPopupComment();
			UIGoodComment.Show();
		}

	}
		
	public void CommentBack()
	{
		Debug.Log ("-----------Comment Back ,good Comment Award  :");
		GetResAnimArgs _getResAnimArgs = new GetResAnimArgs ();
		// With a resCount, ShowTipsAnim also credits the 500 coins through OnEndMoveToGem.
		_getResAnimArgs.resCount = 500 .ToString ();
		_getResAnimArgs.tipsInfo = "好评成功获得奖励";
		ShowTipsAnim (_getResAnimArgs);
		RestartScript.CommentBack ();

	}


	public void PayClose()
	{
		Debug.Log ("-------------Can not Pay");
		this.UIShop.PayClose ();
	}
	


	public void OpenAboutUs()
	{
		Debug.Log ("-------------Open About Us");
		UISetting.OpenAboutUs ();
	}

	public void OpenShare()
	{
		Debug.Log ("-------------ES_Open  Share");
		RestartScript.OpenShare ();
	}
	
		
	public void HasVideo(string sAresAdEventStr)
	{
		switch (sAresAdEventStr)
		{
		case "signin":
			UISign.HasVideo();
			break;
			
		case "free":
			RestartScript.HasFreeVideo ();
			// The "free" video notice doubles as the trigger to open sign-in after the first
			// finished game, if Saver reports a sign-in is due.
			if (playGameNum == 1 && Saver.GetSignIsTime())
			{
				UISign.Show();
			}
			break;
		
		case "tryout":
			m_HasTryOutVideo = true;
			break;
		
		case "relive":
			RestartScript.HasReliveVideo ();
			break;
		default:
			break;
		}
			
		Debug.Log("----------------------------Has Video" + sAresAdEventStr);
	}
	
	public void NoAwardAds(string sAresAdEventStr)
	{
		Debug.Log("----------------------------No AwardAds" + sAresAdEventStr);
	}
	
	public void VideoBack(string sAresAdEventStr)
	{
		switch (sAresAdEventStr)
		{
		case "signin":
			UISign.VideoBack();
			break;
			
		case "free":
			RestartScript.FreeVideoBack ();
			break;
			
		case "tryout":
			// A tryout video reward marks the current role as on trial, then reloads scene 1 so
			// the trial applies. OnChangeScene clears the same flag before it loads that scene.
			Saver.SetIsTryUseOn(Constant.ROLE_INDEX);
			Saver.SetIsTryUseing (1);
			
			SceneManager.LoadScene (1, LoadSceneMode.Single);
			break;
			
		case "relive":
			Continue ();
			break;
		default:
			break;
		}
		
		Debug.Log("----------------------------Video  Back   :" + sAresAdEventStr);
	}

	public void TimeBack(string time)
	{
		Debug.Log ("-----TimeBack  :" + time);
		Singleton<Timer>.Instance.GameTime = long.Parse(time);
	}

	public void VersionName(string version)
	{
		str = version;
		Debug.Log ("-----VersionName  :" + version);
		// ChannelName builds on str, so VersionName should arrive first. Otherwise str is still
		// null and the version part shows as nothing.
		txt_versionName.text = "版本号：" + str;
	}

	public void ChannelName(string channel)
	{
		Debug.Log ("-----ChannelName  :" + channel);
		txt_versionName.text = "版本号：" + str + "(" + channel + ")";

	}


	
	public void OnChangeScene()
	{
		Singleton<Sound>.Instance.PlayEffect("button");
		Saver.SetIsTryUseing(0);
		SceneManager.LoadScene (1, LoadSceneMode.Single);
	}
	
	/// <summary>
	/// Saves the continue flag, closes the end panel and resumes the player. The relive video
	/// reward reaches this through VideoBack.
	/// </summary>
	public void Continue()
	{
		Saver.SetIsGameContinue(1);
		RestartScript.Hide();
		player.GetComponent<playerScript> ().Continue ();
	}
	

	public void ShowResurgencePlane()
	{

	}



	public void ShowPauseUI()
	{
		Singleton<Sound>.Instance.PlayEffect("button");
		// Pausing acts only while playing, so a second press, or a press on another screen, does
		// nothing. Resuming sets PLAYING whatever the state was.
		if (GameManager._intance.gameState == GameControlState.PLAYING) {
			GameManager._intance.gameState = GameControlState.PAUSE;
			pauseUI.SetActive (true);
			Saver.ShowInterstitial("pause");
		}
	}

	public void HidePauseUI()
	{
		Singleton<Sound>.Instance.PlayEffect("button");
		pauseUI.SetActive (false);
		GameManager._intance.gameState = GameControlState.PLAYING;
	}

	public void ShowShop()
	{
		Singleton<Sound>.Instance.PlayEffect("button");
		RestartScript.Hide();
		UIShop.Show();
	}

	public void OnClickSignIn()
	{
		Singleton<Sound>.Instance.PlayEffect("button");
		UISign.Show();
	}

	public void OnClickGoodComment()
	{
		Singleton<Sound>.Instance.PlayEffect("button");
		UIGoodComment.Show();
	}

	public void OnClickSetting()
	{
		Singleton<Sound>.Instance.PlayEffect("button");
		UISetting.Show();
	}

    /// <summary>
    /// Unlike OnEndMoveToGem, this updates the saved and shown totals at once, with no count-up
    /// animation.
    /// </summary>
    public void UpdateTotalGoldNum(int addCoins)
    {
        coins += addCoins;
        Saver.SetCoin(Saver.GetCoin() + addCoins);
        txt_totalCoin.text = coins.ToString();
        txt_shopCoin.text = coins.ToString();
        txt_signCoin.text = coins.ToString();
    }


    public void UpdateUICionsNum(int addCoins)
	{
		StartCoroutine (OnEndMoveToGem (addCoins));
	}
	//抛金币动画
	public void UpdateCoins_Anim(int cionsNum)
	{
		// Spawns 10 coins, each started 0.1 s after the previous one. Each grows from zero while
		// flying to a random offset within ±120 for 0.6 s. At 1.1 s plus its stagger it flies to
		// the target, and it is destroyed at 1.6 s plus its stagger, so the last coin goes at 2.5
		// s.
		for (int i = 0; i < 10; i++) 
		{
			GameObject gird_movingGem_clone = Instantiate (ojb_coin);
			gird_movingGem_clone.transform.SetParent (gird_movingCoin);
			gird_movingGem_clone.transform.localPosition = Vector3.zero;
			gird_movingGem_clone.transform.localScale = Vector3.one;

			// The z range is 0 to 0, so the coins stay on the UI plane.
			Vector3 targetPos = new Vector3(Random.Range(-120,120),Random.Range(-120,120),Random.Range(0,0));
			gird_movingGem_clone.transform.rotation = Quaternion.Euler (0, 0, 0);
			gird_movingGem_clone.transform.DOLocalMove (targetPos, 0.6f).SetDelay (delay * i);
			gird_movingGem_clone.transform.DOScale (Vector3.zero, 0.6f).From().SetDelay (delay * i);
			gird_movingGem_clone.transform.DOLocalMove (gird_movingCoinTarget.localPosition, 0.6f).SetDelay(1.1f + i * delay);

			Destroy (gird_movingGem_clone, 1.6f + i * delay);

		}

		// The coins are credited through the count-up, which begins 1.5 s in, while the coins are
		// still flying to the target.
		StartCoroutine (OnEndMoveToGem (cionsNum));
	}

	IEnumerator OnEndMoveToGem(int value)
	{
		// The saved total changes before the wait, so the coins are kept even if this object is
		// destroyed before the count-up ends.
		Saver.SetCoin (Saver.GetCoin () + value);

		yield return new WaitForSeconds (1.5f);

		// The shown count rises in small steps, each with a sound. Up to 5 coins go one at a time,
		// and 5 to 1 s apart.
		if (value <= 5) {
			for (int i = 0; i < value; i++) 
			{
				coins +=1;
				txt_totalCoin.text = coins.ToString ();
				txt_shopCoin.text = coins.ToString ();
				txt_signCoin.text = coins.ToString ();
				Singleton<Sound>.Instance.PlayEffect ("collect_coin");
				yield return new WaitForSeconds (0.1f);
			}
		} else {
			// Multiples of 5 use five equal steps. Example: 500 gives five steps of 100.
			if(value % 5 == 0)
			{
				int addby = value / 5;
				for (int i = 0; i < 5; i++) 
				{
					coins +=addby;
					txt_totalCoin.text = coins.ToString ();
					txt_shopCoin.text = coins.ToString ();
					txt_signCoin.text = coins.ToString ();
					Singleton<Sound>.Instance.PlayEffect ("collect_coin");
					yield return new WaitForSeconds (0.1f);

				}
			}else{
				// Other amounts use four equal steps and then the remainder without sound.
				// Example: 7 gives remainder 3 and four steps of 1, then +3, for 7 in total.
				int addValue1 = value % 4;
				int addValue2 = (value - addValue1) / 4;
				for (int i = 0; i < 4; i++) 
				{
					coins +=addValue2;
					txt_totalCoin.text = coins.ToString ();
					txt_shopCoin.text = coins.ToString ();
					txt_signCoin.text = coins.ToString ();
					Singleton<Sound>.Instance.PlayEffect ("collect_coin");
					yield return new WaitForSeconds (0.1f);
				}
				coins +=addValue1;
				txt_totalCoin.text = coins.ToString ();
				txt_shopCoin.text = coins.ToString ();
				txt_signCoin.text = coins.ToString ();
			}
		}

	}

	public void ShowTipsAnim(GetResAnimArgs gra)
	{
		GameObject clone = Instantiate (tipsAnimPre);
		clone.GetComponent<GetResAnim> ().Init (gra);
		clone.transform.SetParent (this.transform);
		clone.transform.localPosition = new Vector3 (0, 200, 0);
		clone.transform.localScale = Vector3.one;
        Destroy(clone, 2);
        // The popup is destroyed after 2 s. Only popups with a coin amount credit coins, and
        // resCount must parse as an integer.
        if (gra.resCount != null) 
		{
			StartCoroutine (OnEndMoveToGem (int.Parse(gra.resCount)));
		} 
	}

	public void ShowEndUI(int score, int gold)
	{
		playGameNum ++;
        RestartScript.Show();
        RestartScript.UpdateScore(score, gold);

        // Interstitials show on every second finished game: the 2nd, 4th and so on.
        if(playGameNum % 2 == 0)
        {
            Saver.ShowInterstitial("end");
        }
	}

    void Update()
    {
        CheckTouchIntervalTime();
        if (Input.GetKeyDown(KeyCode.A))
        {
            // Each press of A saves a screenshot at 10× resolution under an index that keeps
            // rising, so earlier files are not overwritten.
            string savePath = "sreen" + screenshotIndex + ".png";
            ScreenCapture.CaptureScreenshot(savePath, 10);
            screenshotIndex++;
        }
    }

    void CheckTouchIntervalTime()
    {
        // Idle time builds up only while there is no touch and no key held. Any input resets it,
        // and the timer also resets after each idle interstitial.
        if (Input.touchCount <= 0 && !Input.anyKey)
        {
            touchTime += Time.deltaTime;
            if (touchTime >= 30)
            {
                Saver.ShowInterstitial("noaction");
                touchTime = 0;
            }
        }else
        {
            touchTime = 0;
        }

       
    }


}
