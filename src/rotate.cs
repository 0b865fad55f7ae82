using UnityEngine;

/// <summary>
/// Empty MonoBehaviour; it does not rotate anything.
/// </summary>
public class rotate : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
