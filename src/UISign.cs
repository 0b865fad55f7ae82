/*
 * Runs the daily sign-in panel. Show pops the slots in, then LoadingSign reads the signed-day
 * count and next unlock time from Saver, marks past slots as claimed and enables the claim button
 * for today's slot only when Saver says signing is due. A claim goes through GetSignOk with count
 * 1. After HasVideo the button opens the video prompt instead, and VideoBack claims with count 2.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;
using DG.Tweening;

public class UISign : MonoBehaviour 
{
    public GameObject box;
    public GameObject[] img_SignsOk;
    public Image[] img_days;
    public Button btn_get;
    public GameObject showVideoPlaneMask;
    public GameObject img_videoPlane;
    public Text txt_timer;

    long updateTime;
    int m_day;
    public void DoubleGetSign()	
	{
		Singleton<Sound>.Instance.PlayEffect("button");
		showVideoPlaneMask.SetActive(false);
        Saver.ShowVideo("signin");//显示视频

    }
    public void OnClickHide()
    {
        Singleton<Sound>.Instance.PlayEffect("button");
        Hide();
    }
    void ShowVideoPlane()
    {
        Singleton<Sound>.Instance.PlayEffect("button");
        showVideoPlaneMask.SetActive(true);
        img_videoPlane.transform.localScale = Vector3.one;
        // Scale is reset to one first because CloseVideoPlane leaves it at zero, and From()
        // animates from zero up to the current scale.
        img_videoPlane.transform.DOScale(Vector2.zero, 0.4f).From().SetEase(Ease.OutBack);
    }
    public void CloseVideoPlane()
    {
        Singleton<Sound>.Instance.PlayEffect("button");
        showVideoPlaneMask.SetActive(false);
        img_videoPlane.transform.DOScale(Vector2.zero, 0.2f);
    }

    void LoadingSign() {

        updateTime = long.Parse(Saver.GetUpdateTime());
        btn_get.GetComponent<Image>().color = Color.gray;
        btn_get.onClick.RemoveAllListeners();
        // The default action claims the normal reward; HasVideo can replace it later.
        btn_get.onClick.AddListener(delegate()
        {
            GetSignOk(1);
        });
        btn_get.enabled = false;
        m_day = Saver.GetSignIn();
		for (int i = 0; i < img_SignsOk.Length; i++) {
			// Slots at or after m_day are unclaimed. For example, m_day 2 marks slots 0 and 1 as
			// claimed and makes slot 2 today's.
			if (m_day <= i) {
                img_SignsOk[i].SetActive(false);
                img_days[i].overrideSprite = Resources.Load("tex/sign2", typeof(Sprite)) as Sprite;

                if (m_day == i)
                {
                    if (Saver.GetSignIsTime())
                    {
                        btn_get.GetComponent<Image>().color = Color.white;
                        btn_get.enabled = true;
                        Saver.CheckHasAwardAds("signin");
                    }

                }
            }
            else {
                img_SignsOk[i].SetActive(true);
                img_days[i].overrideSprite = Resources.Load("tex/sign1", typeof(Sprite)) as Sprite;
            }
		}
				
	}
	
	
	public void GetSignOk(int count)
    {
		// The reward depends on day number m_day + 1: days 1-2 give 100, day 3 gives 300, days 4-6
		// give 200 and day 7 gives 500, any other day gives 0, and each is multiplied by count.
		// For example, m_day 2 with count 2 pays 600.
		int i = m_day + 1;
		int size = 0;
		switch (i) {
		case 1:
		case 2:
			size = 100 * count;	
			break;
		case 3:
			size = 300 * count;	
			break;
		case 4:
		case 5:
        case 6:
			size = 200 * count;	
			break;
		case 7:
			size =  500 * count;
			break;
		}
		Singleton<SDKInteractive>.Instance.UpdateCoins_Anim(size);
        // m_day must be a valid index into both slot arrays here.
        img_SignsOk[m_day].SetActive(true);

        img_days[m_day].overrideSprite = Resources.Load("tex/sign1", typeof(Sprite)) as Sprite;

        btn_get.GetComponent<Image>().color = Color.gray;
        btn_get.enabled = false;

        m_day ++;
		Saver.SetSignIn(m_day);
		// Marks signing as no longer due, so LoadingSign stops enabling the button.
		Saver.SetSignIsTime(0);
		
	}

	public void Show()
    {		
        // Scales are reset to one because Hide shrinks them to zero, and the From() tweens below
        // grow from zero to the current scale.
        for (int i = 0; i < box.transform.childCount; i++) {
			box.transform.GetChild(i).localScale = new Vector2(1,1);
		}
		btn_get.transform.localScale = new Vector2(1,1);

        gameObject.SetActive(true);

		for (int i = 0; i < box.transform.childCount; i++) {
			box.transform.GetChild(i).DOScale(new Vector2(0,0),0.4f).From().SetEase(Ease.OutBack).SetDelay(0.05f*i);
		}
		btn_get.transform.DOScale(new Vector2(0,0),0.4f).From().SetEase(Ease.OutBack).SetDelay(0.5f);


		LoadingSign();		
	}


	void Hide()
    {
		// Deactivation waits for the sum of the per-child delays. With 7 children that is 0 + 0.02
		// + ... + 0.12 = 0.42 seconds.
		float time = 0;
		for (int i = 0; i < box.transform.childCount; i++) {
			float t = 0.02f*i;
			time+=t;
			box.transform.GetChild(i).DOScale(new Vector2(0,0),0.3f).SetEase(Ease.InBack).SetDelay(t);
		}
		btn_get.transform.DOScale(new Vector2(0,0),0.3f).SetEase(Ease.InBack).SetDelay(0.3f);
		
		StartCoroutine (IEEndHide(time));
	}
	
	IEnumerator IEEndHide(float dur)
    {
        yield return new WaitForSeconds(dur);
		gameObject.SetActive(false);
	}

    void Update()
    {

        // Checked every frame, so the button turns on as soon as Saver reports that signing is
        // due, even while the panel is open.
        if (Saver.GetSignIsTime())
        {
            txt_timer.text = "当前可以领取";
            btn_get.GetComponent<Image>().color = Color.white;
            btn_get.enabled = true;
        }
        else
        {
            //计算时间
            string t = Saver.TimeCycle(updateTime - Singleton<Timer>.Instance.GameTime);

            // The remaining time is the saved unlock time minus GameTime, recomputed every frame.
            txt_timer.text = "下一次领取：" + t;
        }
    }

    #region SDK
    public void HasVideo()
    {
        btn_get.onClick.RemoveAllListeners();
        btn_get.onClick.AddListener(delegate() 
        {
            ShowVideoPlane();
        });
       
    }

    public void VideoBack()
    {
        GetSignOk(2);
    }


    #endregion
}
