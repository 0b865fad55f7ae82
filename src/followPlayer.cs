/*
 * While playing, keeps this object at its starting z distance from the player; x and y stay where
 * they started.
 */
using UnityEngine;

public class followPlayer : MonoBehaviour {

	public Transform playerTransform;
	private Vector3 offset;

	// Use this for initialization
	void Start () {
		offset=transform.position-playerTransform.position;
	}
	
	// Update is called once per frame
	void FixedUpdate ()
	{
		// 酒弗家脚
		if (GameManager._intance.gameState == GameControlState.PLAYING) {
			transform.position = new Vector3 (transform.position.x, transform.position.y, playerTransform.position.z + offset.z);
		}
	}

}
