using UnityEngine;

/// <summary>
/// Camera background: one colour for each material index, like the floor's material arrays.
/// </summary>
public class bgColor : MonoBehaviour {

	public Color[] colors = new Color[10];

	public void changBgColor(){
		GetComponent<Camera>().backgroundColor = colors[GameManager._intance.mat_Index];
	}
}
