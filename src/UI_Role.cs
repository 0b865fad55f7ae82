/*
 * Builds a horizontal carousel of ten role slots that the player can drag, and tracks the slot
 * nearest the centre marker as Constant.ROLE_INDEX. Every frame, Update picks the index while
 * dragging, eases the content toward that slot when released, scales the selected slot up, and
 * shows or hides the price and trial buttons depending on whether "ROLE_" plus the index is set. A
 * selection that is owned is saved to "ROLE_INDEX". Unlocking spends unlockCoin through
 * SDKInteractive, runs a shake tween, and then shows the role in full colour.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class UI_Role : MonoBehaviour
{
    public GameObject m_role;
    public RectTransform contant;

    private bool isStop = true;


    public Image[] image;
    public RectTransform center;

    private float[] distanceArr;
    private bool dragging;
    private int btnDistance = 200;

    private int gap = 200;

    [Header("Role Image")]
    public Sprite[] spr_roles = new Sprite[10];

     private GameObject[] role_image = new GameObject[10];

    public GameObject purchase_prise;

    private int unlockCoin = 5000;

    public GameObject btn_useTry;

    private void Start()
    {
        // Replaces the inspector's image array with ten new slots, so spr_roles needs at least ten
        // sprites.
        int count = 10;
        image = new Image[count];
        distanceArr = new float[image.Length];

        Constant.ROLE_INDEX = PlayerPrefs.GetInt("ROLE_INDEX", 0);

        for (int i = 0; i < count; i++)
        {
            role_image[i] = Instantiate(m_role, Vector3.zero, Quaternion.identity);
            role_image[i].transform.SetParent(contant);
            image[i] = role_image[i].GetComponent<Image>();
            role_image[i].transform.localScale = new Vector3(1, 1, 1);
            // Slots sit gap apart, centred on x 0: with a gap of 200, slot 0 is at -900 and slot 9
            // at 900.
            role_image[i].GetComponent<RectTransform>().anchoredPosition = new Vector2((i - 4.5f) * gap, 0);

            //已购买则显示角色，未购买但试用过则显示灰色
            if (PlayerPrefs.GetInt("ROLE_" + i, 0) != 0)
            {
                role_image[i].GetComponent<Image>().sprite = spr_roles[i];
            }
            else
            {
                if (Saver.GetIsTryUseOn(i))
                {
                    role_image[i].GetComponent<Image>().sprite = spr_roles[i];
                    role_image[i].GetComponent<Image>().color = Color.gray;
                }
            }

            Button btn = role_image[i].GetComponent<Button>();
            // Names the button's object after its index, which OnClick uses to build the "ROLE_"
            // key.
            btn.name = string.Empty + i;
            //动态添加按钮点击事件
            btn.onClick.AddListener(() => { OnClick(btn.gameObject); });

        }
        // Measures spacing from the first two slots so that it follows gap; with a gap of 200 it
        // comes out as 200.
        btnDistance = (int)Mathf.Abs(image[1].GetComponent<RectTransform>().anchoredPosition.x - image[0].GetComponent<RectTransform>().anchoredPosition.x);
    }

    public void OnClick(GameObject sender)
    {
        if (PlayerPrefs.GetInt("ROLE_" + sender.name, 0) == 0)
        {
            if (PlayerPrefs.GetInt("TotalGoldNum", 0) < unlockCoin)
            {
                Singleton<SDKInteractive>.Instance.ShowShop();
            }
        }
    }

    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            dragging = true;
            // Clearing isStop lets LerpToBtn refresh the buttons once the snap finishes.
            this.isStop = false;
        }

        if (Input.GetMouseButtonUp(0))
        {
            dragging = false;
        }

        //滑动
        LerpToBtnScale();
        if (!dragging)
        {
            // Target content x brings the item to the centre: the row's 4.5-item offset minus index
            // times spacing, e.g. index 3 gives 300.
            LerpToBtn((int)(4.5f * btnDistance) - Constant.ROLE_INDEX * btnDistance);
        }
        else
        {
            for (int i = 0; i < image.Length; i++)
            {
                // Measures the world-space x distance from the centre marker to each slot.
                distanceArr[i] = Mathf.Abs(center.transform.position.x - image[i].transform.position.x);
            }

            float minDistance = Mathf.Min(distanceArr);

            for (int i = 0; i < image.Length; i++)
            {
                // On a tie the later slot wins, because the loop keeps overwriting the index.
                if (minDistance == distanceArr[i])
                {
                    Constant.ROLE_INDEX = i;
                }
            }

        }

        // Runs every frame. A selection that is owned is saved and both buttons are hidden.
        // Otherwise the price shows, and the trial button appears when SDKInteractive reports a
        // trial video.
        if (PlayerPrefs.GetInt("ROLE_" + Constant.ROLE_INDEX, 0) != 0)
        {
            PlayerPrefs.SetInt("ROLE_INDEX", Constant.ROLE_INDEX);
            purchase_prise.SetActive(false);
            btn_useTry.SetActive(false);

        }
        else
        {
            purchase_prise.SetActive(true);
            //是否拥有试用
            if (Singleton<SDKInteractive>.Instance.HasTryOutVideo)
            {
                btn_useTry.SetActive(true);
            }
        }
    }
    private void LerpToBtnScale()
    {
        for (int i = 0; i < image.Length; i++)
        {
            Vector3 newScale = new Vector3(1f, 1f);
            if (i == Constant.ROLE_INDEX)
            {
                newScale = new Vector3(1.5f, 1.5f);
            }
            Image img = image[i];
            // Lerping by deltaTime*10 at 60 fps closes about a sixth of the gap per frame, so a
            // scale of 1 heading toward 1.5 becomes about 1.08.
            float xScale = Mathf.Lerp(img.transform.localScale.x, newScale.x, Time.deltaTime * 10);
            float yScale = Mathf.Lerp(img.transform.localScale.y, newScale.y, Time.deltaTime * 10);

            Vector2 newVec2 = new Vector2(xScale, yScale);
            img.transform.localScale = newVec2;
        }
    }

    private void LerpToBtn(int positionX)
    {
        // At 60 fps deltaTime*12 is 0.2, so each frame covers a fifth of the remaining distance; a
        // position 100 units away becomes 80 units away.
        float newX = Mathf.Lerp(contant.anchoredPosition.x, positionX, Time.deltaTime * 12);
        Vector2 newPosition = new Vector2(newX, contant.anchoredPosition.y);
        if (!isStop)
        {
            // Within 5 units the snap counts as finished, and isStop keeps this block to once per
            // drag.
            if (Mathf.Abs(contant.anchoredPosition.x - positionX) < 5)
            {
                isStop = true;
                if (PlayerPrefs.GetInt("ROLE_" + Constant.ROLE_INDEX, 0) != 0)
                {
                    PlayerPrefs.SetInt("ROLE_INDEX", Constant.ROLE_INDEX);
                    purchase_prise.SetActive(false);
                    btn_useTry.SetActive(false);
                }
                else
                {
                    purchase_prise.SetActive(true);
                    //是否拥有试用
                    if (Singleton<SDKInteractive>.Instance.HasTryOutVideo)
                    {
                        btn_useTry.SetActive(true);
                    }
                }
            }
        }
        contant.anchoredPosition = newPosition;
    }

    public void unlockRole()
    {
        // Does nothing if the selected role is already owned.
        if (PlayerPrefs.GetInt("ROLE_" + Constant.ROLE_INDEX, 0) == 0)
        {
            if (PlayerPrefs.GetInt("TotalGoldNum", 0) >= unlockCoin)
            {
                Sound.Instance.PlayEffect("role_Unlock");
                Singleton<SDKInteractive>.Instance.UpdateTotalGoldNum(-unlockCoin);
                PlayerPrefs.SetInt("ROLE_" + Constant.ROLE_INDEX, 1);
                PlayerPrefs.SetInt("ROLE_INDEX", Constant.ROLE_INDEX);
                // Spends the coins and saves ownership and selection before the tween starts, so
                // unlockRole2 only changes how the slot looks.
                role_image[Constant.ROLE_INDEX].transform.DOShakeRotation(0.6f, 80f, 80, 90).OnComplete(this.unlockRole2);
            }
            else
            {
                if (PlayerPrefs.GetInt("TotalGoldNum", 0) < unlockCoin)
                {
                    // Finds the shop by looking up the object named "SDKInteractive", so an object
                    // with that name must exist in the scene.
                    GameObject.Find("SDKInteractive").GetComponent<SDKInteractive>().ShowShop();
                }
            }


        }
    }

    private void unlockRole2()
    {
        role_image[Constant.ROLE_INDEX].GetComponent<Image>().sprite = spr_roles[Constant.ROLE_INDEX];
        role_image[Constant.ROLE_INDEX].GetComponent<Image>().color = Color.white;
    }

    /// <summary>
    /// 试用视频广告
    /// </summary>
    public void OnClickTryUseRole()
    {
        Sound.Instance.PlayEffect("button");
        // Only asks for the video; this method marks nothing as tried.
        Saver.ShowVideo("tryout");
    }
}
