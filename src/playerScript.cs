/*
 * Controls the player ball through a run, using the shared GameManager state. Start applies the
 * box skin and plays a drop-and-bounce whose end switches BEFORE_START to PLAYING. FixedUpdate
 * then drives forward speed and score, and trigger contacts collect gold, speed up play at walls
 * or end the run on death-colored pieces. afterDead spawns a death effect and chains
 * ToCompleteInterface, which passes score and gold to the end screen. Continue resumes with the
 * collider off and the ball blinking for two seconds.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class playerScript : MonoBehaviour {

	private Rigidbody _rigidbody;
	private float wide = 2f;
	private bool inWall = true;
    public Material[] materials = new Material[10];


    public changePosition plan1, plan2, plan3, plan4, plan5, plan6;

    public bgColor bgcolor;

	public GameObject collectionEffects; //金币收集 特效
    public GameObject moveEffects;       //左右移动 特效
	
	public GameObject origin;
	public GameObject playDeath;

	private int score;

	private int curGold;

	public Text scoreText;

    private void Awake()
    {
        // Integer Random.Range excludes the maximum, so the starting color index is 0 to 8.
        GameManager._intance.mat_Index = Random.Range(0, 9);
    }
    // Use this for initialization
	void Start () {
        Saver.SetIsGameContinue(0);
        _rigidbody = GetComponent<Rigidbody>();
        PlayerPrefs.SetInt("ROLE_0", 1);
        //盒子选择控制
        if (Saver.GetIsTryUseing())
        {
            // During a trial the skin comes from Constant.ROLE_INDEX instead of the saved
            // ROLE_INDEX. The loop enables only the matching child, so index 3 activates fx/box_4.
            chageMaterial(Constant.ROLE_INDEX);
            for (int i = 0; i < 10; i++)
            {
                if (i == Constant.ROLE_INDEX)
                {
                    transform.Find("fx").Find("box_" + (i + 1)).gameObject.SetActive(true);
                }
            }
        }
        else
        {
            chageMaterial(PlayerPrefs.GetInt("ROLE_INDEX", 0));
            for (int i = 0; i < 10; i++)
            {
                if (i == PlayerPrefs.GetInt("ROLE_INDEX", 0))
                {
                    transform.Find("fx").Find("box_" + (i + 1)).gameObject.SetActive(true);
                }
            }
        }

        //各种特效  出现
        transform.DOMoveY(0.75f, 0.5f).SetEase(Ease.InSine);
        // The three Y tweens chain by delay (0, 0.5, 0.65 seconds) into a drop, hop and landing.
        // The last one calls aniEnd at about 0.75 seconds.
        transform.DOMoveY(1.25f, 0.15f).SetEase(Ease.OutSine).SetDelay(0.5f);
        transform.DOMoveY(0.75f, 0.1f).SetEase(Ease.InSine).OnComplete(aniEnd).SetDelay(0.65f);

    }

	void FixedUpdate(){
		if (GameManager._intance.gameState == GameControlState.PLAYING) {
			
			scoreText.gameObject.SetActive(true);
		
			// Each physics step forces forward speed to currentSpeed, keeps the sideways x
			// velocity and zeroes the vertical one.
			Vector3 playerSpeed = _rigidbody.velocity;
			//velocity是该刚体的当前速度。
			_rigidbody.velocity = new Vector3 (playerSpeed.x, 0, GameManager._intance.currentSpeed);
			// The cast applies to z before 10 is added, so z 42.7 gives a score of 52.
			score = (int)_rigidbody.position.z + 10;
			scoreText.text = score.ToString ();
		} else if (GameManager._intance.gameState == GameControlState.PAUSE) {
			_rigidbody.velocity = new Vector3 (0, 0, 0);
		}
		

		// While IsPlayFade is set, the mesh renderer toggles every AlphaValue (0.2) seconds, which
		// makes the blink used after Continue.
		if(IsPlayFade)
		{
		 	time += Time.deltaTime;
		 	if(time >= AlphaValue)
		 	{
		 		if(state)
		 		{	
		 			transform.GetComponent<MeshRenderer>().enabled = true;

		 			state = false;
		 			time = 0;
		 		}
		 		else
		 		{
		 			transform.GetComponent<MeshRenderer>().enabled = false;

		 			state = true;
		 			time = 0;
		 		}
		 	}
		}
	}

	void OnCollisionEnter(Collision collision){
		if (GameManager._intance.gameState == GameControlState.PLAYING) {
			if (collision.collider.tag == "colorB") {

				GameManager._intance.gameState = GameControlState.END;
				
				_rigidbody.velocity = new Vector3(0,0,0);
				
			}	
		}
			
	}
	
	void OnTriggerEnter (Collider other)
    {
		if (GameManager._intance.gameState == GameControlState.PLAYING)
        {
			//碰到金币
			if (other.tag == "colorGold")
            {
                Singleton<Sound>.Instance.PlayEffect("coin");
                Destroy (other.gameObject);
				
				GameObject go = Instantiate (collectionEffects);
				go.transform.position  = new Vector3 (transform.position.x,transform.position.y,transform.position.z);
				go.transform.parent = origin.transform;
				Destroy (go,5f);				
				
				// curGold counts gold for this run only; the total goes to SDKInteractive
				// separately.
				curGold++;

				Singleton<SDKInteractive>.Instance.UpdateTotalGoldNum(1);
			}
            //碰到墙
			else if (other.tag == "wall" && inWall == true)
            {
				//inWall = false 出墙
				inWall = false;
                // inWall blocks repeat hits while the ball stays inside one wall; OnTriggerExit
                // sets it back.
                Singleton<Sound>.Instance.PlayEffect("boom_firework");
                //改变效果 
                chageColorIndex ();

				//速度逐渐加快，直到 maxSpeed
				if (GameManager._intance.currentSpeed < GameManager._intance.maxSpeed) {
					// Speed rises only while below maxSpeed but can pass it by up to 2. For
					// example, 19 with a max of 20 becomes 21.
					GameManager._intance.currentSpeed += 2f;
				} 
               
                changPostIndex();
                plan1.collisionWallEffect();

                plan1.collisionChangColor();
                plan2.collisionChangColor();
                plan3.collisionChangColor();
                plan4.collisionChangColor();
                plan5.collisionChangColor();
                plan6.collisionChangColor();
                bgcolor.changBgColor();
            }
			//碰到死亡色
            else if (other.tag == "colorB")
            {
				GameManager._intance.gameState = GameControlState.END;
				
				_rigidbody.velocity = new Vector3(0,0,0);

                deathEffectDealWith(other);				
			}
		}
	}

	void OnTriggerExit (Collider other)
    {
		if (other.tag == "wall") {
			inWall = true; //进墙
		}
	}

	void chageMaterial(int index)
	{  
		GetComponent<Renderer>().material = materials [index];
	}
	/// <summary>
	/// 控制小球的移动
	/// </summary>
	/// <param name="directer"></param>
	public void controlPostion(int directer){//直接调用移动速度

		if (GameManager._intance.gameState == GameControlState.PLAYING) {

            GameObject go = Instantiate(moveEffects);
            go.transform.position  = new Vector3 (transform.position.x,transform.position.y,transform.position.z);
            go.transform.parent = origin.transform;
            Destroy(go,1f);

            Singleton<Sound>.Instance.PlayEffect("button_1");

            // Target x is wide times directer (directer -1 gives -2), and z moves ahead by 0.01 ×
            // currentSpeed over 0.01 seconds.
            transform.DOMove(new Vector3(wide * directer, 0.75f, transform.position.z + 0.01f * GameManager._intance.currentSpeed), 0.01f);

		}
	}

	//继续游戏
	public void Continue()
	{
        gameObject.SetActive(true);


        // Continue always uses the saved ROLE_INDEX and turns every other box child off.
        chageMaterial(PlayerPrefs.GetInt("ROLE_INDEX", 0));
        for (int i = 0; i < 10; i++)
        {
            if (i == PlayerPrefs.GetInt("ROLE_INDEX", 0))
            {
                transform.Find("fx").Find("box_" + (i + 1)).gameObject.SetActive(true);
            }
            else
            {
                transform.Find("fx").Find("box_" + (i + 1)).gameObject.SetActive(false);
            }
        }


        // The collider stays off until SetSphereCollider runs two seconds later, so no contacts
        // register right after resuming.
        gameObject.GetComponent<SphereCollider>().enabled = false;
		
        GameManager._intance.gameState = GameControlState.PLAYING;

        IsPlayFade = true;

        // This must follow the switch to PLAYING, because controlPostion ignores calls in other
        // states. It recenters the ball at x 0.
        controlPostion(0);//--没有碰撞前的方向移动

        Invoke("SetSphereCollider", 2);
    }

    private void SetSphereCollider()
    {
        IsPlayFade = false;
        //游戏对象渐变动画结束，取消 渐变对象透明度为 0的状态
        transform.GetComponent<MeshRenderer>().enabled = true;
        //游戏对象渐变动画结束，取消 碰撞器禁用 状态
        gameObject.GetComponent<SphereCollider>().enabled = true;
    }
    /// <summary>
    /// 死亡颜色特效的控制
    /// </summary>
	private void deathEffectDealWith(Collider collision)
	{
		// The first plane whose tag matches the hit object's parent tag gets the death effect. The
		// parent must exist.
		if (collision.transform.parent.tag == plan1.tag) {
			plan1.deadEffect (collision.gameObject);
		} else if (collision.transform.parent.tag == plan2.tag) {
			plan2.deadEffect (collision.gameObject);
        } else if(collision.transform.parent.tag == plan3.tag) {
			plan3.deadEffect (collision.gameObject);
        }
        else if (collision.transform.parent.tag == plan4.tag)
        {
            plan4.deadEffect(collision.gameObject);
        }
        else if (collision.transform.parent.tag == plan5.tag)
        {
            plan5.deadEffect(collision.gameObject);
        }
        else if (collision.transform.parent.tag == plan6.tag)
        {
            plan6.deadEffect(collision.gameObject);
        }

    }

	public void afterDead()
	{
		// ToCompleteInterface runs when this 0.5-second scale tween finishes; the tween is started
		// just before the ball is deactivated.
		transform.DOScaleX(1, 0.5f).OnComplete(ToCompleteInterface);
		gameObject.SetActive(false);
		
		GameObject go1 = Instantiate (playDeath);
		go1.transform.position = new Vector3 (transform.position.x,transform.position.y,transform.position.z);
		go1.transform.parent = origin.transform;
        

        if (Saver.GetIsTryUseing())
        {
            for (int i = 0; i < 10; i++)
            {
                if (i == Constant.ROLE_INDEX)
                {
                    // Death-effect children are named box1 to box10, without the underscore used
                    // under fx.
                    go1.transform.Find("box" + (i + 1)).gameObject.SetActive(true);
                }

            }
        }
        else
        {
            for (int i = 0; i < 10; i++)
            {
                if (i == PlayerPrefs.GetInt("ROLE_INDEX", 0))
                {
                    go1.transform.Find("box" + (i + 1)).gameObject.SetActive(true);
                }

            }
        }
		
		Destroy (go1,0.6f);	
		
	}

    /// <summary>
    /// Blink state for FixedUpdate: state chooses whether the next toggle shows or hides the mesh,
    /// and time accumulates since the last toggle.
    /// </summary>
    bool state;  //渐变的状态

    float time = 0f;   //渐变的时间

    float AlphaValue = 0.2f;   //渐变的间隔时间

    bool IsPlayFade = false;   //是否是 player 对象出现时的渐变效果

    void aniEnd(){
		if (GameManager._intance.gameState == GameControlState.BEFORE_START) {
			GameManager._intance.gameState = GameControlState.PLAYING;		
		}	
	}

	/// <summary>游戏结束，弹出面板</summary>
	private void ToCompleteInterface()
	{
		scoreText.gameObject.SetActive(false);

		Singleton<SDKInteractive>.Instance.ShowEndUI(score, curGold);
	}

    /// <summary>改变地板位置</summary>
	void changPostIndex()
	{
		// Picks 1 to 3 and retries until the value differs from the current PostIndex, so a
		// current 2 yields 1 or 3.
		int index = Random.Range (1,4);
		if (GameManager._intance.PostIndex == index) {
			changPostIndex();
		} else {
			GameManager._intance.PostIndex = index;
		}
	}

	void chageColorIndex()
	{
		// Picks 0 to 8 and recurses until the value differs from mat_Index.
		int index = Random.Range(0, 9);
		if (index != GameManager._intance.mat_Index)
		{
			GameManager._intance.mat_Index = index;
		}
		else
		{
			chageColorIndex();
		}
	}
}
