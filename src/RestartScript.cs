/*
 * Runs the end-of-run panel: Start plays a one-time staggered slide and fade-in, and Show
 * reactivates the panel and, on Android only, hides the optional buttons and asks Saver about ads,
 * sharing and rating. HasFreeVideo, HasReliveVideo, OpenShare and ShowComment then bring those
 * buttons back. The free-video button shares a countdown between RemainSec, IsVideoAvailable and a
 * once-per-second VideoCountDown invoke. That countdown is the stored end time minus Timer's
 * GameTime, and reaching zero re-enables the button. OnApplicationPause turns a pending share into
 * a tip message.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class RestartScript : MonoBehaviour
{
    public Text textBestScore;
    public Text textScore;
    public Text textCurGold;
    public Image restartGame;   //死亡清零界面

    public Text score;
    public Text bestscore;
    public Image gold;
    public Image curGold;
    public Image circle1;
    public Image circle2;
    public Image present;
    public Image present2;
    public Image movie;
    public Image ReStart;
    public Image Continue;
    public Image cir;
    public Text text_GiftCountdown;
    public Text txt_VideoCountdown;//seconds

    public Image imgBtnShare;
    public Image imgBtnRate;
    /// <summary>
    /// Game time at which the free video unlocks again, parsed from or written to Saver as a
    /// string.
    /// </summary>
    long videoCountDown; //秒

    int videoAward = 100;//免费领取的金额
    int shareAward = 200;//分享奖励

    #region 下次领取的中计时器

    public void OnClickVideo()
    {
        Singleton<Sound>.Instance.PlayEffect("button");
        Saver.ShowVideo("free");//显示视频
    }
    #endregion

    #region 分享
    public void OnClickShare()
    {
        Debug.Log("-----share");

        Saver.SetIsClickShare(3);

        Saver.Share("奔跑的音乐盒");

    }
    #endregion

    #region 复活视频广告

    public void OnClickReliveVideo()
    {
        Singleton<Sound>.Instance.PlayEffect("button");
        Saver.ShowVideo("relive");

    }

    #endregion

    long m_remainSec = 0;
    /// <summary>
    /// Setting this also refreshes the countdown text. Any value at or below zero flips
    /// IsVideoAvailable to true, which re-enables the button and cancels the repeating
    /// VideoCountDown invoke.
    /// </summary>
    public long RemainSec
    {
        get 
        {
            return m_remainSec; 
        }
        set 
        { 
            m_remainSec = value; 
            txt_VideoCountdown.text = Saver.TimeCycle(m_remainSec);    //转换时间格式

            if (m_remainSec <= 0)
            {
                IsVideoAvailable = true;
            }

        }
    }

    bool m_isVideoAvailable = false;
    /// <summary>
    /// While unavailable, reading this recomputes RemainSec from videoCountDown minus GameTime, so
    /// the getter itself can unlock the button. For example, end time 1180 at GameTime 1200 gives
    /// -20 and returns true.
    /// </summary>
    public bool IsVideoAvailable
    {
        get { 
            if (m_isVideoAvailable)
            {
                return true; 
            }
            RemainSec = videoCountDown - Singleton<Timer>.Instance.GameTime;
            if (m_remainSec <= 0)
            {
                m_isVideoAvailable = true;
                return true;
            }
            return false;

        }
        set 
        { 
            m_isVideoAvailable = value;
            if (m_isVideoAvailable)
            {
                CanClickVideo();
                //viedo动画触发
            }
        }
    }


    void Start()
    {

        Singleton<SDKInteractive>.Instance.UpdateTotalGoldNum(0);

        // From() tweens each element from the given value back to its current one, so items slide
        // in from x -650 (or -1200) and fade up from alpha 0, staggered by 0.2 to 0.9 second
        // delays. Start runs once per component, so later Show calls do not replay this.
        restartGame.DOFade(0, 0.6f).From();

        bestscore.transform.DOLocalMoveX(-650, 0.5f).From().SetDelay(0.2f);  //SetDelay  :开启延时

        transform.DOMoveX(transform.position.x, 0).SetDelay(0.2f);


        score.transform.DOLocalMoveX(-650, 0.5f).From().SetDelay(0.4f);

        curGold.transform.DOLocalMoveX(-650, 0.5f).From().SetDelay(0.6f);

        gold.transform.DOLocalMoveX(-1200, 0.5f).From();

        circle1.DOFade(0, 1).From().SetDelay(0.7f);

        cir.DOFade(0, 1).From().SetDelay(0.7f);

        text_GiftCountdown.DOFade(0, 1).From().SetDelay(0.7f);

        present.DOFade(0, 1).From().SetDelay(0.7f);
        present2.DOFade(0, 1).From().SetDelay(0.7f);

        circle2.DOFade(0, 1).From().SetDelay(0.9f);
        movie.DOFade(0, 1).From().SetDelay(0.9f);

        ReStart.DOFade(0, 1).From().SetDelay(0.9f);
    }


    #region SDK End
    void LoadingSDKInfo()
    {

        // On other platforms the optional buttons keep their scene state and no ad, share or
        // rating requests are made.
        if (Application.platform != RuntimePlatform.Android)
            return;

        Saver.ShowBanner("main"); //显示banner

        imgBtnRate.gameObject.SetActive(false);
        circle2.gameObject.SetActive(false);
        Continue.gameObject.SetActive(false);
        imgBtnShare.gameObject.SetActive(false);

        //--------视频播放完刷新
        Saver.CheckHasAwardAds("free");
        Saver.CheckHasAwardAds("tryout");//试用的视频请求
        if (Saver.GetIsGameContinue())
        {
            Saver.CheckHasAwardAds("relive");  //复活的视频请求
        }
        Saver.SwitchShare();  //分享开关

        if (!Saver.GetIsComment())
        {
            //显示Comment
            Saver.IsShowComment();
        }
    }

    public void Show()
    {

        gameObject.SetActive(true);
        LoadingSDKInfo();

    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>本次成绩和历史最佳成绩对比</summary>
    public void UpdateScore(int score, int gold)
    {
        // The best score is kept in PlayerPrefs under BestScore, defaulting to 0. With best 100, a
        // score of 120 is stored and shown, while 80 leaves 100.
        int top = PlayerPrefs.GetInt("BestScore", 0);

        if (score > top)
        {
            top = score;
            PlayerPrefs.SetInt("BestScore", top);
        }

        textBestScore.text = top.ToString();
        textScore.text = score.ToString();
        textCurGold.text = gold.ToString();
    }
    #endregion

    #region  64-135小板凳
    /// <summary>视频计时</summary>
    private void VideoCountDown()
    {
        if (m_isVideoAvailable)
            return;

        // Each one-second tick lowers RemainSec through its setter, which redraws the text and
        // unlocks at zero.
        RemainSec--;
    }

    /// <summary>可以领取视频奖励</summary>
    private void CanClickVideo()
    {
        circle2.gameObject.SetActive(true);
        circle2.GetComponent<Button>().enabled = true;
        circle2.GetComponent<Animator>().speed = 1;
        txt_VideoCountdown.text = string.Empty;
        CancelInvoke("VideoCountDown");
    }

    public void HasFreeVideo()
    {
        circle2.gameObject.SetActive(true);
        // long.Parse throws if Saver returns a non-numeric string.
        videoCountDown = long.Parse(Saver.GetVideoCountDown());
        // Only an end time strictly before GameTime unlocks at once. An equal value takes the else
        // branch, where assigning RemainSec 0 unlocks it, and the tick started afterwards then
        // returns on every call.
        if (videoCountDown < Singleton<Timer>.Instance.GameTime)
        {
            m_isVideoAvailable = true;
            CanClickVideo();
        }
        else
        {
            circle2.GetComponent<Button>().enabled = false;
            circle2.GetComponent<Animator>().speed = 0;
            RemainSec = videoCountDown - Singleton<Timer>.Instance.GameTime;
            InvokeRepeating("VideoCountDown", 0, 1);
        }
    }

    public void HasReliveVideo()
    {
        Continue.gameObject.SetActive(true);
        Continue.DOFade(0, 1).From().SetDelay(0.9f);
    }

    /// <summary>免费视频</summary>
    public void FreeVideoBack()
    {
        Singleton<SDKInteractive>.Instance.UpdateCoins_Anim(videoAward);

        // Locks the button for 180 seconds: at GameTime 1000 the end time becomes 1180, is saved,
        // and RemainSec starts at 180.
        videoCountDown = Singleton<Timer>.Instance.GameTime + 180;
        Saver.SetVideoCountDown(videoCountDown.ToString());
        RemainSec = videoCountDown - Singleton<Timer>.Instance.GameTime;
        circle2.GetComponent<Button>().enabled = false;
        circle2.GetComponent<Animator>().speed = 0;

        // The flag is cleared directly instead of through IsVideoAvailable, so CanClickVideo is
        // not triggered.
        m_isVideoAvailable = false;
        InvokeRepeating("VideoCountDown", 0, 1);
    }

    /// <summary>是否打开链接 地址</summary>
    public void ShowComment()
    {
        imgBtnRate.gameObject.SetActive(true);
    }
    public void CommentBack()
    {
        //跳到评分
        imgBtnRate.gameObject.SetActive(false);
        // Once the comment is recorded as done, LoadingSDKInfo skips IsShowComment on later shows.
        Saver.SetIsComment(1);
    }
    #endregion

    #region 分享奖励
    public void OpenShare()
    {
        imgBtnShare.gameObject.SetActive(true);
    }
    long exitAppTime;//离开app的时间
    long enterAppTime;//进入app的时间
    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            //app进入后台
            exitAppTime = Saver.GetNowTime();
        }
        else
        {
            //app进入前台
            enterAppTime = Saver.GetNowTime();

            // OnClickShare sets this flag, and it is cleared below whether or not a tip was shown,
            // so each share click is judged on one resume only.
            if (Saver.GetIsClickShare())
            {
                if (IsBackstage)
                {
                    // The first share of the day shows a tip carrying shareAward (200) and marks
                    // the first share as used. Later shares get only a thanks tip.
                    if (Saver.GetFirstShare())
                    {
                        Saver.SetFirstShare(1);

                        GetResAnimArgs getResAnimArgs = new GetResAnimArgs();
                        getResAnimArgs.resCount = shareAward.ToString();
                        getResAnimArgs.tipsInfo = "每日首次分享获得奖励";
                        Singleton<SDKInteractive>.Instance.ShowTipsAnim(getResAnimArgs);
                    }
                    else
                    {
                        GetResAnimArgs getResAnimArgs = new GetResAnimArgs();
                        getResAnimArgs.tipsInfo = "感谢您的分享";
                        Singleton<SDKInteractive>.Instance.ShowTipsAnim(getResAnimArgs);
                    }

                }

                Saver.SetIsClickShare(0);
            }


            if (Application.platform == RuntimePlatform.Android)
            {
                Saver.GetTime();
            }

        }
    }

    /// <summary>是否切换到其他界面</summary>
    public bool IsBackstage
    {
        get
        {
            // Counts as having left the app when the resume time is at least 2 GetNowTime units
            // after the pause. Paused at 100 and resumed at 101 gives false.
            if (enterAppTime - exitAppTime >= 2)
            {
                return true;
            }
            return false;
        }
    }

    #endregion
}
