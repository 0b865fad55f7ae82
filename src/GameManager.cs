/*
 * Holds shared game state that other scripts reach through the static _intance field, which Awake
 * sets. Start begins the background music, and setWaiting shows or hides the waiting button.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using DG.Tweening;

public class GameManager : MonoBehaviour
{

	[HideInInspector]
	public GameControlState gameState;

	[HideInInspector]
	public float movingDistance = 0.0f;
	[HideInInspector]
	public static GameManager _intance;

	[HideInInspector]
	public int mat_Index = 0;

	private int m_postIndex = 0;
	public int PostIndex { get {return m_postIndex;} set {m_postIndex = value;} }

	public Image circle2;

	[HideInInspector]
	public float currentSpeed = 20;

	[HideInInspector]
	public float maxSpeed = 40;

	
	public Button waiting;

	void Awake () {
		_intance = this;
        // Unity's integer Random.Range leaves out its upper bound, so the post index is 1, 2 or 3.
        m_postIndex = UnityEngine.Random.Range(1, 4);
	}
	
	void Start ()
	{
		Singleton<Sound>.Instance.PlayBg("bg_music");
	}

	public void setWaiting(bool show){
		if (show) {
			waiting.gameObject.SetActive (true);
		} else {
			waiting.gameObject.SetActive (false);
		}
	}


}
