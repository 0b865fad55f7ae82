/*
 * Runs the coin shop panel for four packs, numbered 1 to 4, which index the parallel coinsNum and
 * coinsPrice arrays. Reset wires each buy button to OnClickBuy with its pack number. OnClickBuy
 * builds the product id, name and description and passes them to Saver.DoPay. The payment result
 * comes back through BuyCoinsCallback as the pack key in string form, which grants the coins and
 * records the sale. Show and Hide animate the children of box; Hide's coroutine then deactivates
 * the panel and shows the restart screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms.GameCenter;
using DG.Tweening;
using UnityEngine.UI;

public class UIShop : MonoBehaviour
{

    public Text totalCoin;
    public Transform box;
    public Image imgBtnBack;

    public GameObject switchPay;
    public Text txt_AdTip;
    /// <summary>
    /// Pack n uses entry n-1 of both arrays. Because button j maps to pack j+1, buyItems must not
    /// hold more than four buttons.
    /// </summary>
    private int[] coinsNum = new int[4] { 3000, 6300, 19800, 39100 };
    private int[] coinsPrice = new int[4] { 6, 12, 36, 68 };


    private int buyDiamsNum;
    private int buyDiamsPrice;

    private string productId = string.Empty;//购买的商品id
    private string productName = string.Empty;//商品名
    private string productDesc = string.Empty;//商品描述

    public Button[] buyItems;
    public GameObject firstTips;
    public Text  txt_firstTips;

    public void OnClickBuy(int num)
    {
        Singleton<Sound>.Instance.PlayEffect("button"); 
        // A pack number of 0 or above 4 throws IndexOutOfRangeException.
        buyDiamsNum = coinsNum[num - 1];
        buyDiamsPrice = coinsPrice[num - 1];

        productId = num.ToString();//购买的商品id
        productName = buyDiamsNum + "宝石";//商品名
        productDesc = "购买" + buyDiamsNum + "宝石";//商品描述

        // Only pack 1 has a first-purchase bonus, so only its description changes to mention the
        // doubled amount.
        if (num == 1)
        {
            if (Saver.GetFirstPay(num))
            {
                productDesc = "购买" + buyDiamsNum + "宝石赠送" + buyDiamsNum + "宝石";
            }
        }
        Saver.DoPay(buyDiamsPrice, productId, productName, productDesc); 

    }

    public void OnClickHide()
    {
        Singleton<Sound>.Instance.PlayEffect("button");
        Hide();
    }

    void Reset()
    {
        UpdateCoin();
      
        // On Android the pay notice is hidden before Saver runs its ad-tip and can-pay checks.
        if (Application.platform == RuntimePlatform.Android)
        {
            switchPay.SetActive(false);
            Saver.IsShowAdTip();
            Saver.IsCanPay(); 
        }

        for (int j = 0; j < buyItems.Length; j++)
        {
            // The loop variable is copied so that each lambda captures its own pack number;
            // capturing j would hand every button the value j has after the loop.
            int num = j + 1;

            // Reset runs on every Show, so old listeners are removed first to keep one purchase
            // per click.
            buyItems[j].onClick.RemoveAllListeners();
            buyItems[j].onClick.AddListener(() => OnClickBuy(num));

            if (j == 0)
            {
                if (Saver.GetFirstPay(num))
                {
                    firstTips.SetActive(true);
                    // Stopping any earlier tween and restoring the scale keeps repeated Show calls
                    // from stacking endless yoyo loops; From makes the loop swing between 0.8 and
                    // 1.
                    firstTips.transform.DOKill();
                    firstTips.transform.localScale = Vector3.one;
                    firstTips.transform.DOScale(0.8f, 0.5f).From().SetEase(Ease.Linear).SetLoops(-1,LoopType.Yoyo);
                    txt_firstTips.text = "首冲双倍";

                }
                else
                {
                    firstTips.SetActive(false);
                    txt_firstTips.text = string.Empty; 
                }
            } 
        }
    }
     
    public void Show()
    {
        for(int i= 0; i< box.transform.childCount; i++)
        {
            // Hide leaves the children at zero scale, and DOScale From tweens from zero up to the
            // current scale, so they are put back to one first.
            box.transform.GetChild(i).localScale = Vector2.one;
        }

        imgBtnBack.transform.localScale = Vector2.one; 

        gameObject.SetActive(true);

        for (int i = 0; i < box.childCount; i++)
        {
            // Each child starts 0.1 s after the one before it.
            box.GetChild(i).DOScale(new Vector2(0, 0), 0.4f).From().SetEase(Ease.OutBack).SetDelay(0.1f * i);
        }

        imgBtnBack.rectTransform.DOScale(Vector2.zero, 0.3f).From().SetEase(Ease.OutBack);


        Reset();
    }

    void Hide()
    {
        float waitTime = 0;
      
        for (int i = 0; i < box.childCount; i++)
        {
            float dur = 0.04f * i;
            // Only the delays are summed: four children give 0 + 0.04 + 0.08 + 0.12 = 0.24 s, and
            // the coroutine adds 0.2 s to that.
            waitTime += dur;
            box.GetChild(i).DOScale(new Vector2(0, 0), 0.4f).SetEase(Ease.InBack).SetDelay(dur);
        }

        imgBtnBack.rectTransform.DOScale(Vector2.zero, 0.3f).SetEase(Ease.OutBack);
        StartCoroutine(IEEndHide(waitTime));

    }

    IEnumerator IEEndHide(float dur)
    {
        yield return new WaitForSeconds(dur);
        yield return new WaitForSeconds(0.2f);

        this.gameObject.SetActive(false);

        Singleton<SDKInteractive>.Instance.RestartScript.Show();

    }
    
    public void UpdateCoin()
    { 
        totalCoin.text = Saver.GetCoin().ToString();
    }
     

    /// <summary>
    /// int.Parse throws on a non-numeric key. For pack 1 on a first purchase the amount doubles, so
    /// 3000 becomes 6000, and Saver.SetFirstPay records the purchase and the tip is hidden.
    /// </summary>
    public void BuyCoinsCallback(string _payKey)
    {
        int key = int.Parse(_payKey);
        buyDiamsNum = coinsNum[key - 1];
        buyDiamsPrice = coinsPrice[key - 1];

        if (key == 1)
        {
            if (Saver.GetFirstPay(key))
            {
                buyDiamsNum += buyDiamsNum;
                Saver.SetFirstPay(key, 1);
                firstTips.SetActive(false);
                txt_firstTips.text = string.Empty;
            } 
        }
        Debug.Log("---------------fahuo  :" + buyDiamsNum); 
        Singleton<SDKInteractive>.Instance.UpdateCoins_Anim(buyDiamsNum);

        // Statistics receive the price, not the coin amount.
        Saver.StatisticsPay(buyDiamsPrice, key.ToString(), 1,0);
    }
     
    public void PayClose()
    {
        switchPay.SetActive(true);
        txt_AdTip.text = "计费暂时不可用";
    }

    public void ShowAdTip()
    {
        switchPay.SetActive(true);
        txt_AdTip.text = "累计消费六元永久去除广告"; 
        Debug.Log("-----------ShowAdTip");
    }
}
