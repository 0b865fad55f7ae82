using UnityEngine;
using System.Collections;
using DG.Tweening;

/// <summary>
/// Runs a star-rating dialog. Show opens it with all five stars lit. OnClickStar sets how many are
/// lit, and OnClickOk sends a five-star rating to the store and thanks any lower rating.
/// </summary>
public class UIGoodComment : MonoBehaviour {

	public GameObject[] tog_types;

	public GameObject[] img_light;

	public GameObject plane;

	public GameObject box;

	private int selectNum;
	
	void Start()
	{
	}




	public void OnClickOk()
	{
		Singleton<Sound>.Instance.PlayEffect("button");

		// A rating below 5 is not sent to the store: it shows a thank-you tip and saves the rated
		// flag.
		if (selectNum == 5) 
		{//选择5分前去评分
			Hide();
			Saver.GotoMarket();

		} else {
			GetResAnimArgs e = new GetResAnimArgs ();
			e.tipsInfo = "感谢您的反馈，我们会更加努力做得更好";
			Singleton<SDKInteractive>.Instance.ShowTipsAnim (e);
			//设置已经评分
            Saver.SetIsComment(3);
			Hide();
		}
	}

	public void OnClickClose()
	{
		Singleton<Sound>.Instance.PlayEffect("button");
		Hide();
	}

	public void OnClickStar(int num)
	{
		selectNum = num;

		// This loop runs over the tog_types length but indexes img_light, so img_light needs at
		// least as many entries. num must not be larger than that length.
		for (int i = 0; i < tog_types.Length; i++)
		{
			img_light[i].SetActive(false);
		}

		for (int i = 0; i < num; i++)
		{
			img_light[i].SetActive(true);
		}

	}


	public void Show()
	{
		this.gameObject.SetActive (true);
		// The dialog opens at a rating of 5 with every star lit, so pressing OK at once goes to
		// the store.
		selectNum = 5;
		plane.transform.DOScale (Vector2.zero, 0.4f).From ().SetEase (Ease.OutBack);

		for (int i = 0; i < tog_types.Length; i++)
		{
			img_light[i].SetActive(true);
		}


		for (int i = 0; i < box.transform.childCount; i++) 
		{
			// The children pop in one by one, each 0.2 s after the one before it.
			box.transform.GetChild (i).DOScale (new Vector2 (0, 0), 0.4f).From().SetDelay(0.2f * i).SetEase (Ease.OutBack);
		}
	}

	public void Hide()
	{
		StartCoroutine (HideAnim ());
	}
	
	IEnumerator HideAnim(bool IsGoTo = false,int viewType = 0)
	{
		plane.transform.DOScale (Vector2.zero,0.2f);
		yield return new WaitForSeconds(0.2f);
		// The scale is reset after the shrink so the next Show can play its From tween back to
		// full size.
		plane.transform.localScale = Vector3.one;
		this.gameObject.SetActive (false);
	}
}
