/*
 * Runs a timed free-gift button. A repeating once-per-second invoke lowers RemainSec, whose setter
 * redraws the "mm : ss" label and turns the gift on at zero. The IsGiftAvailable getter rebuilds
 * the remaining time from the timestamp parts kept by Saver and the current clock. Claiming
 * through GetGfit restarts that stored timer, stops the countdown and plays a "+N" coin animation.
 * When the animation ends, the countdown restarts and Reset picks between the button view and the
 * countdown view.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIGift : MonoBehaviour
{
    public Text texGift;

    public Image imgBtnGift;

    public int RemainSec
    {
        get
        {
            return m_remainSec;
        }

        set
        {
            m_remainSec = value;

            string strMin = string.Empty;
            // Integer division gives whole minutes and the remainder gives seconds, each
            // zero-padded below 10, so 605 shows as "10 : 05".
            if((m_remainSec / 60) < 10)
            {
                strMin = "0" + (m_remainSec / 60).ToString();
            }
            else
            {
                strMin = (m_remainSec / 60).ToString();
            }

            string strSec = string.Empty;
            if((m_remainSec % 60) < 10)
            {
                strSec = "0" + (m_remainSec % 60).ToString();
            }
            else
            {
                strSec = (m_remainSec % 60).ToString();
            }

            texGift.text = string.Format("{0} : {1}", strMin, strSec);

            // Going through the property setter, not the field, also runs ShowGift.
            if(m_remainSec <= 0)
            {
                IsGiftAvailable = true;
            }
        }
    }

    public int GiftNeedMin
    {
        get
        {
            return m_giftNeedMin;
        }

        set { m_giftNeedMin = value; }
    }

    /// <summary>
    /// Length of one gift wait in minutes; it is multiplied by 60 wherever it is compared with
    /// RemainSec.
    /// </summary>
    private int m_giftNeedMin = 10;

    public bool IsGiftAvailable
    {
        get
        {
            // Once the flag is set, the clock is not read again until the setter or GetGfit clears
            // it.
            if(m_isGiftAvailable)
            {
                return true;
            }

            int lastTimerDay = Saver.GetTimer("D");
            int lastTimeH = Saver.GetTimer("H");
            int lastTimeM = Saver.GetTimer("M");
            int lastTimeS = Saver.GetTimer("S");

            DateTime rightTime = DateTime.Now;

            int rightTimeD = rightTime.Day;
            int rightTimeH = rightTime.Hour;
            int rightTimeM = rightTime.Minute;
            int rightTimeS = rightTime.Second;

            int dayIndex = rightTimeD - lastTimerDay;
            // A negative day difference means the month rolled over, so the previous month's
            // length is added: stored day 31, today day 2, previous month of 31 days gives 2.
            if (dayIndex < 0) dayIndex += DateTime.DaysInMonth(rightTime.AddMonths(-1).Year, rightTime.AddMonths(-1).Month);
            int hourIndex = (rightTimeH + dayIndex * 24) - lastTimeH;
            int minIndex = (rightTimeM + hourIndex * 60) - lastTimeM;
            // The parts cascade into total elapsed seconds: stored 10:58:30 and now 11:02:10 on
            // the same day give hourIndex 1, minIndex 4 and secIndex 220, so RemainSec is 600 -
            // 220 = 380, shown as "06 : 20".
            int secIndex = (rightTimeS - lastTimeS) + minIndex * 60;

            RemainSec = GiftNeedMin * 60 - secIndex;


            // A result at or above the full period means no time has elapsed, or the stored time
            // lies ahead of now, so the value is clamped and the stored timer is reset.
            if (RemainSec >= GiftNeedMin * 60)
            {
                RemainSec = GiftNeedMin * 60;
                Saver.SetTimer();
            }

            if (m_remainSec <= 0)
            {
                m_isGiftAvailable = true;
                return true;
            }

            return false;
        }

        set
        {
            m_isGiftAvailable = value;
            if (m_isGiftAvailable)
            {
                ShowGift();
            }
        }
    }

    private bool m_isGiftAvailable;
    private int m_remainSec;

    public GameObject present2;

    /// <summary>
    /// Reading IsGiftAvailable here recomputes from the clock. Either the button pops in at half
    /// scale with the countdown hidden, or the countdown text scales in with present2 shown.
    /// </summary>
    private void Reset()
    {
        if (IsGiftAvailable)
        {
            ShowGift();
            imgBtnGift.rectTransform.localScale =  Vector2.zero;
            imgBtnGift.rectTransform.DOScale(new Vector2(0.5f, 0.5f), 0.3f).SetEase(Ease.OutBack);
            imgBtnGift.gameObject.SetActive(true);
            texGift.gameObject.SetActive(false);
            present2.SetActive(false);
        }
        else
        {
            imgBtnGift.gameObject.SetActive(false);
            texGift.rectTransform.localScale = Vector2.zero;
            texGift.rectTransform.DOScale(Vector2.one, 0.3f);
            texGift.gameObject.SetActive(true);
            present2.SetActive(true);
        }
    }

    void ShowGift()
    {
        imgBtnGift.gameObject.SetActive(true);
        present2.SetActive(false);

        // The text shrinks away over 0.3 s, and the button waits the same 0.3 s before popping in,
        // so the two animations run one after the other.
        texGift.rectTransform.DOScale(Vector2.zero, 0.3f).SetEase(Ease.InBack);
        imgBtnGift.rectTransform.localScale = Vector2.zero;
        imgBtnGift.rectTransform.DOScale(new Vector2(0.5f, 0.5f), 0.3f).SetEase(Ease.OutBack).SetDelay(0.3f);
    }

    /// <summary>
    /// The stored timer is reset first so the next availability check measures from this claim. The
    /// countdown is cancelled for the duration of the reward animation. Random.Range on ints
    /// excludes the upper bound, giving 200 to 299 coins.
    /// </summary>
    public void GetGfit()
    {
        Singleton<Sound>.Instance.PlayEffect("button");
        Saver.SetTimer();
        CancelInvoke("GiftCountDown");
        addAmount = UnityEngine.Random.Range(200, 300); 
        Singleton<SDKInteractive>.Instance.UpdateUICionsNum(addAmount);
        IsGiftAvailable = false;
        ShowReward(addAmount);
    }

    private int addAmount;
        

    /// <summary>
    /// The countdown label is reused to show the reward. It scales to 1.5 and rises 100 units over
    /// one second, and its completion callback hands control to hideTextGift.
    /// </summary>
    void ShowReward(int amount)
    {
        Debug.Log("scale:");
        imgBtnGift.gameObject.SetActive(false);

        texGift.rectTransform.localScale = Vector2.zero;
        texGift.rectTransform.DOScale(new Vector3(1.5f, 1.5f, 0), 0.5f).SetEase(Ease.OutBack);
       
        texGift.rectTransform.DOMoveY(texGift.rectTransform.position.y + 100,1.0f).SetEase(Ease.OutQuart).OnComplete(hideTextGift);

        texGift.gameObject.SetActive(true);
        texGift.transform.Find("image_coin").gameObject.SetActive(true);

        texGift.text = "+" + amount;

    }

    void hideTextGift()
    {
        // A zero-duration tween snaps the label back down the 100 units it rose, so later reward
        // animations start from the same height.
        texGift.rectTransform.DOMoveY(texGift.rectTransform.position.y - 100, 0.0f);
        texGift.transform.Find("image_coin").gameObject.SetActive(false);

        InvokeRepeating("GiftCountDown", 0, 1);
        Reset();
    }

    void UnRegisterEvents(string eventName)
    {
    }

    /// <summary>
    /// Reset runs before the first tick, and the zero delay makes that tick fire immediately.
    /// </summary>
    private void Start()
    {
        Reset();
        InvokeRepeating("GiftCountDown", 0, 1);
    }

    private void GiftCountDown()
    {
        // Once the gift is available the value stays frozen at its last count.
        if(m_isGiftAvailable)
        {
            return;
        }
        RemainSec--;
    }
}
