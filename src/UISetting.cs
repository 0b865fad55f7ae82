using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Settings panel that scales in and loads the sound icon state. It opens the redeem-code or
/// about-us panel only after its own close animation ends.
/// </summary>
public class UISetting : MonoBehaviour
{
	public GameObject aboutUsBtn;

	public GameObject plane;

	public GameObject but_sound;

	public GameObject but_share;

	public UIRedeemCode UIRedeemCode;

	public UIAboutUs UIAboutUs;
	public void OnClickBack ()
	{
		Singleton<Sound>.Instance.PlayEffect("button");
		Hide ();
	}
	
	public void OnClickSound ()
	{
		Singleton<Sound>.Instance.PlayEffect("button");
		if (PlayerPrefs.GetInt ("EFFECT_ISOPEN", 1) == 1) {
			Singleton<Sound>.Instance.SetEffect(0);
			but_sound.GetComponent<Image> ().overrideSprite = Resources.Load ("tex/closeSound1", typeof(Sprite)) as Sprite;
		} else {
			Singleton<Sound>.Instance.SetEffect(1);
			but_sound.GetComponent<Image> ().overrideSprite = Resources.Load ("tex/sound1", typeof(Sprite)) as Sprite;
		}
	}
	
	public void OnClickShare ()
	{
        Debug.Log("-----share");
		Saver.Share ("小动物大逃亡");
		// The share button pops from 1.2× scale back to normal, after a 0.1 s delay.
		but_share.transform.DOScale (new Vector3 (1.2f, 1.2f, 0), 0.3f).From ().SetEase (Ease.OutBack).SetDelay (0.1f);

	}

	public void OnClickRedeemCode ()
	{
		// viewType 1 opens redeem code and 2 opens about us, once the hide animation has finished.
		StartCoroutine (HideAnim (true,1));
	}
	
	public void OnClickAboutUs ()
	{
		StartCoroutine (HideAnim (true,2));
	}

	void Loading ()
	{
		// On Android the about-us button starts hidden until the platform calls OpenAboutUs, which
		// SDKInteractive forwards here.
		if (Application.platform == RuntimePlatform.Android) {
			aboutUsBtn.SetActive (false);
			Saver.SwitchAboutUs ();
		}
		if (PlayerPrefs.GetInt ("EFFECT_ISOPEN", 1) == 1) {
			but_sound.GetComponent<Image> ().overrideSprite = Resources.Load ("tex/sound1", typeof(Sprite)) as Sprite;
			// A zero-length scale tween snaps the button back to full size.
			but_sound.transform.DOScale (1f, 0);
		} else {
			but_sound.GetComponent<Image> ().overrideSprite = Resources.Load ("tex/closeSound1", typeof(Sprite)) as Sprite;
			but_sound.transform.DOScale (1f, 0);
			
		}
	}

	public void Show ()
	{
		this.gameObject.SetActive (true);
		plane.transform.DOScale (Vector2.zero, 0.4f).From ().SetEase (Ease.OutBack).SetDelay (0.1f);
		Loading ();
	}
	
	private void Hide ()
	{
		StartCoroutine (HideAnim (false, 0));
	}

	IEnumerator HideAnim (bool IsGoTo = false, int viewType = 0)
	{
		plane.transform.DOScale (Vector2.zero, 0.2f);
		yield return new WaitForSeconds (0.2f);
		// The scale is reset after the shrink so the next Show's From tween ends at full size.
		plane.transform.localScale = Vector3.one;
		this.gameObject.SetActive (false);
		// The panel deactivates first, so the next panel appears alone. Any other viewType just
		// closes.
		if (IsGoTo) {
			switch (viewType) {
			case 1:
				Singleton<Sound>.Instance.PlayEffect ("button");
				UIRedeemCode.Show ();
				break;
			case 2:
				Singleton<Sound>.Instance.PlayEffect ("button");
				UIAboutUs.Show ();
				break;
			default:
				break;
			}
		}
	}

	public void OpenAboutUs()
	{
		Debug.Log ("------------ES_OpenAboutUs  :");
		aboutUsBtn.SetActive (true);
	}

}
