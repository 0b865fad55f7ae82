using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Takes a redeem code from an input field and sends it through Saver. It rejects empty input and
/// the same code submitted twice in a row.
/// </summary>
public class UIRedeemCode : MonoBehaviour
{

    private int[] coinsNum = new int[] { 3000, 6300, 19800, 39100, 1000 };

    public InputField input;

    public GameObject plane;
    bool focus;

    string redeemCode;

    public void OnClickBack(){
		Singleton<Sound>.Instance.PlayEffect("button");
		Hide ();
	}

	public void OnClickOk(){

		if (redeemCode == null || redeemCode == string.Empty) {
			GetResAnimArgs e = new GetResAnimArgs ();
			e.tipsInfo = "输入不能为空";
			Singleton<SDKInteractive>.Instance.ShowTipsAnim (e);
			return;
		}
		// Only the last submitted code is stored, so an earlier code is accepted again once a
		// different one has been sent.
		if (PlayerPrefs.GetString ("TempRedeemCode") == redeemCode) {
			GetResAnimArgs e = new GetResAnimArgs ();
			e.tipsInfo = "请不要重复输入";
			Singleton<SDKInteractive>.Instance.ShowTipsAnim (e);
			return;
		}
		Debug.Log ("redeemCode  :" + redeemCode);
		// The code is stored before it is sent, so a repeat press is rejected even before any
		// reply comes back.
		PlayerPrefs.SetString ("TempRedeemCode",redeemCode);
		Saver.DoRedeemCode (redeemCode);

	}

	void Update(){
		// The text is captured each time the field gains or loses focus, so redeemCode holds what
		// was typed before OK is pressed.
		if (focus != input.isFocused) {
			if(!focus)
			{
                redeemCode = input.text;
            }
		}

		if (focus != input.isFocused) {
			if(focus)
			{
                redeemCode = input.text;
            }
		}
		focus = input.isFocused;
    }

	public void Show(){
		this.gameObject.SetActive (true);
		// The field is cleared on each open, and the panel slides in from x = -1200 over 0.4 s.
		input.text = string.Empty;
		plane.transform.localPosition = new Vector3 (-1200, 0, 0);
		
		plane.transform.DOLocalMove (new Vector3 (0, 0, 0), 0.4f);
	}

	private void Hide()
	{
		StartCoroutine (HideAnim ());
	}
	
	IEnumerator HideAnim()
	{
		plane.transform.DOLocalMove (new Vector3 (1200, 0, 0), 0.2f);
		yield return new WaitForSeconds(0.2f);
		
		this.gameObject.SetActive (false);
		// Closing this panel reopens settings, as the about-us panel does.
		Singleton<SDKInteractive>.Instance.UISetting.Show ();
	}
}
