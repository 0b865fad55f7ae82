/*
 * Slides the about-us panel in from the left and, when back is pressed, out to the right before it
 * reopens settings. VersionName and ChannelName set its version label.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;

public class UIAboutUs : MonoBehaviour {

	public GameObject
	plane;

	public Text txt_versionName;

	private string str;
	
	
	public void OnClickBack(){
		Singleton<Sound>.Instance.PlayEffect("button");
		Hide ();
	}

	public void OnClickQQChat(){
		Saver.SkipQQChat();
	}

	public void Show(){
		this.gameObject.SetActive (true);
		
		// The return value is not used here; the label changes only through VersionName and
		// ChannelName.
		Saver.GetVersionName ();
		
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
		// The wait matches the 0.2 s slide, so the panel deactivates only once it is off screen.
		yield return new WaitForSeconds(0.2f);

		this.gameObject.SetActive (false);
		Singleton<SDKInteractive>.Instance.UISetting.Show ();
	}




	public void VersionName(string version)
	{
		str = version;
		
		txt_versionName.text = "版本号：" + str;
	}
	
	public void ChannelName(string channel)
	{
		// This uses str from VersionName, so VersionName must be called first for the version to
		// appear.
		txt_versionName.text = "版本号：" + str + "(" + channel + ")";
		
	}
}
