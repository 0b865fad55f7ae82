using UnityEngine;
using UnityEngine.UI;

public class waitScript : MonoBehaviour {

	public Image wait;
	// Use this for initialization
	void Start () {
		  wait.rectTransform.Rotate(new Vector3(0, 0, 50),Space.World) ;
	}

	// Update is called once per frame
	void Update () {

	 
	}

	void FixedUpdate(){

		wait.rectTransform.Rotate(new Vector3(0,0,50)*Time.deltaTime,Space.World) ;
	}

}
