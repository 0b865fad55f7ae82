using UnityEngine;

public class UIRestar : MonoBehaviour
{

    // Use this for initialization
    void Awake()
    {
        transform.position = new Vector3(Screen.width / 2, Screen.height * 0.29f, 0);
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
