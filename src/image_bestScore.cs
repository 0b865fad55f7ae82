using UnityEngine;
using DG.Tweening;

public class image_bestScore : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	/// <summary>
	/// Both tweens start together; the second is delayed 0.3s and then overrides the first, so the
	/// X position jumps out to -800 after a short bounce.
	/// </summary>
	public void doAction ()
	{
		transform.GetComponent<RectTransform>().DOLocalMoveX(50, 0.5f).SetEase(Ease.OutSine);
		transform.GetComponent<RectTransform>().DOLocalMoveX(-800f,1).SetDelay(0.3f);
	}
}
