using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Empty MonoBehaviour; it has no state or behaviour.
/// </summary>
public class ReStartGame : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
