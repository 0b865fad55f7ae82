/*
 * Shows the splash and start screen. After two real-time seconds it starts loading scene 1 in the
 * background with activation held back, then fades the logo and the text. At the end of the fade
 * it reveals the start button and the logo, and OnChangeScene releases the held activation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class UIStart : MonoBehaviour
{
    public Text UninstInfo;
    public Image jalvanexLogo;
    public GameObject rrglogoBg;
    public GameObject startButton;

    public GameObject img_logo;
    public GameObject starBG;

    AsyncOperation asyncLoad;
    private void Start()
    {
        StartCoroutine(Logo());
    }

    float al = 1f;

    IEnumerator  Logo()
    { 
        yield return new WaitForSecondsRealtime(2);
        asyncLoad = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(1);
        asyncLoad.allowSceneActivation = false;

        while (al>0)
        {
            // Alpha drops by 1.2 per second, so the fade takes about 0.83 s.
            al -= Time.deltaTime * 1.2f;

            jalvanexLogo.color = new Color(255, 255, 255, al);
            UninstInfo.GetComponent<Text>().color = new Color(255, 255, 255, al);

            yield return new WaitForEndOfFrame();
        }

        rrglogoBg.gameObject.SetActive(false);
        startButton.SetActive(true);
        img_logo.SetActive(true);
    }

    IEnumerator LoadScene()
    {

        asyncLoad = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(1);
        asyncLoad.allowSceneActivation = false;
        while (!asyncLoad.isDone)
        {
            yield return null;
        }
    }

    public void GoGuide()
    {

        Singleton<Sound>.Instance.PlayEffect("button");
        starBG.SetActive(false);
    }


    public void OnChangeScene()
    {
        Singleton<Sound>.Instance.PlayEffect("button"); 
        // asyncLoad is assigned only after Logo's two-second wait, so this must not run before
        // then.
        asyncLoad.allowSceneActivation = true;
    }

}
