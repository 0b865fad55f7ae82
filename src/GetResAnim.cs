/*
 * Runs one floating tip popup. Init fills it from a GetResAnimArgs, and Update then moves it
 * upward every frame until its owner destroys it.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetResAnim : MonoBehaviour {

	[SerializeField]
	private GameObject resItem;
	[SerializeField]
	private Image img_resIcon;
	[SerializeField]
	private Text txt_renCount;
	[SerializeField]
	private Text txt_tipsInfo;
	
	public void Init(GetResAnimArgs e)
	{
		this.gameObject.SetActive (true);

		// A null resCount hides the coin row, and a null tipsInfo leaves the tip text empty, so
		// callers set only the fields they need.
		if (e.resCount != null)
		{
			resItem.gameObject.SetActive (true);
			txt_renCount.text = e.resCount;
		}
		else
		{
			resItem.gameObject.SetActive (false);
		}

		if (e.tipsInfo != null)
		{
			txt_tipsInfo.gameObject.SetActive (true);
			txt_tipsInfo.text = e.tipsInfo;
		}
		else
		{
			txt_tipsInfo.text = string.Empty;
		}

	}

	void Update () {
	
		// 30 × 4 gives 120 units per second upward, scaled by deltaTime so the speed does not
		// depend on frame rate.
		transform.Translate (new Vector2 (0,30) * Time.deltaTime * 4);
	}

}

public class GetResAnimArgs
{
	public Sprite img_resIcon;

	public string resCount;

	public string tipsInfo;
}
