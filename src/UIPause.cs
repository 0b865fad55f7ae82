using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pause panel that freezes game time while it shows and switches sound effects on and off.
/// </summary>
public class UIPause : MonoBehaviour
{
		public GameObject but_sound;

		public void ControlSound ()
		{
		Singleton<Sound>.Instance.PlayEffect ("button");
				// EFFECT_ISOPEN defaults to 1, so effects count as on until they are first turned
				// off. The icon swaps to match the new state.
				if (PlayerPrefs.GetInt ("EFFECT_ISOPEN", 1) == 1) {
                Singleton<Sound>.Instance.SetEffect (0);
						but_sound.GetComponent<Image> ().overrideSprite = Resources.Load ("tex/closeSound1", typeof(Sprite)) as Sprite;
				} else {
                Singleton<Sound>.Instance.SetEffect (1);
						but_sound.GetComponent<Image> ().overrideSprite = Resources.Load ("tex/sound1", typeof(Sprite)) as Sprite;
				}
		}

		void Start ()
		{
				// The starting icon follows the saved setting.
				if (PlayerPrefs.GetInt ("EFFECT_ISOPEN", 1) == 1) {
						but_sound.GetComponent<Image> ().overrideSprite = Resources.Load ("tex/sound1", typeof(Sprite)) as Sprite;
				} else {
						but_sound.GetComponent<Image> ().overrideSprite = Resources.Load ("tex/closeSound1", typeof(Sprite)) as Sprite;
				}
		}
	
		public void Show ()
		{
				// With timeScale at 0, deltaTime-driven movement stops and WaitForSeconds does not
				// finish, so Hide must restore it to 1.
				Time.timeScale = 0;
				this.gameObject.SetActive (true);
		}

		public void Hide ()
		{
				this.gameObject.SetActive (false);
				Time.timeScale = 1;
		}
}
