// The host's part: builds scene 0 (start screen) and scene 1 (the game) from the scripts in code, as
// the Unity editor's scenes would hold them. A button that the scene binds to a method is named
// after it, Class.Method.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds the two scenes in code: Register installs one builder per build index, and loading that
/// index runs the builder, which creates the objects, adds the scripts and fills their public
/// fields with the objects they use. Small helpers make named objects under a parent, UI ones with
/// a RectTransform first, and Set reaches fields by reflection. Templates hang under the inactive
/// Prefabs object and most panels start inactive, so Host's lookups, which see only objects active
/// in the hierarchy, can't find them until something activates them.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // The index is the build index: Host's LoadScene(0) runs StartScene, and a LoadScene(1)
        // would run GameScene.
        SceneManager.builders[0] = StartScene;
        SceneManager.builders[1] = GameScene;
    }

    /// <summary>
    /// RectTransform always comes first, then the given types, so UI(n, p, true, typeof(Text)) gets
    /// a RectTransform and a Text.
    /// </summary>
    static GameObject UI(string name, GameObject parent, bool active = true, params Type[] types)
    {
        Type[] all = new Type[types.Length + 1];
        all[0] = typeof(RectTransform);
        types.CopyTo(all, 1);
        GameObject go = new GameObject(name, all);
        // Passing false keeps the local position, rotation and scale instead of the world ones.
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.SetActive(active);
        return go;
    }

    static Text Label(string name, GameObject parent, string text = "", bool active = true)
    {
        Text t = UI(name, parent, active, typeof(Text)).GetComponent<Text>();
        t.text = text;
        return t;
    }

    static Image Img(string name, GameObject parent, bool active = true)
    {
        return UI(name, parent, active, typeof(Image)).GetComponent<Image>();
    }

    /// <summary>An image with a button on it; a given method is bound and names the button.</summary>
    static Image Btn(string name, GameObject parent, Action onClick = null, bool active = true)
    {
        Image img = UI(name, parent, active, typeof(Image), typeof(Button)).GetComponent<Image>();
        // Without a method the button has no listener, as with buy1 to buy4 and btn_get, so a
        // click on it through Host only runs a frame.
        if (onClick != null) img.GetComponent<Button>().onClick.AddListener(onClick);
        return img;
    }

    static GameObject Obj(string name, GameObject parent, float x, float y, float z, params Type[] types)
    {
        GameObject go = new GameObject(name, types);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        // The position is local to the parent set just above, or the world position when there is
        // no parent.
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    static void Set(object target, string field, object value)
    {
        // Private fields are reached too; a misspelt name makes GetField return null, and SetValue
        // then throws.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
    }

    /// <summary>
    /// Red rises and green falls as i goes from 0 to 9, and light scales all three channels: Hue(0,
    /// 1) is (0, 1, 0.6) and Hue(9, 0.4) is (0.36, 0.04, 0.24).
    /// </summary>
    static Color Hue(int i, float light) { return new Color(light * i / 10f, light * (1 - i / 10f), light * 0.6f); }

    static void StartScene()
    {
        new GameObject("Timer", typeof(Timer));
        new GameObject("Sound", typeof(Sound));
        GameObject canvas = UI("Canvas", null);
        UIStart start = canvas.AddComponent<UIStart>();
        start.starBG = UI("starBG", canvas);
        start.rrglogoBg = UI("rrglogoBg", canvas);
        start.jalvanexLogo = Img("jalvanexLogo", start.rrglogoBg);
        start.UninstInfo = Label("UninstInfo", start.rrglogoBg, "A ball-runner game");
        // The logo and start button begin inactive, so 'click UIStart.OnChangeScene' reports no
        // active button until the button is activated.
        start.img_logo = Label("img_logo", canvas, "Ball Runner", false).gameObject;
        start.startButton = Btn("UIStart.OnChangeScene", canvas, start.OnChangeScene, false).gameObject;
        Btn("UIStart.GoGuide", canvas, start.GoGuide);
    }

    static void GameScene()
    {
        new GameObject("GameManager", typeof(GameManager));
        new GameObject("Sound", typeof(Sound));
        GameObject prefabs = new GameObject("Prefabs");
        // Prefabs stays inactive, so every template under it is inactive in the hierarchy and
        // never shows up in Host's Find, Show or RowsAhead.
        prefabs.SetActive(false);

        // Each array has ten entries, one per index 0 to 9, matching bgColor, which picks
        // colors[mat_Index].
        Material[] matA = new Material[10], matB = new Material[10], roles = new Material[10];
        Color[] background = new Color[10];
        for (int i = 0; i < 10; i++)
        {
            matA[i] = new Material { name = "A" + i, color = Hue(i, 1) };
            // B runs the hue backwards and darker: at i 0, A0 is (0, 1, 0.6), B0 is Hue(9, 0.4) =
            // (0.36, 0.04, 0.24) and the background is Hue(0, 0.2) = (0, 0.2, 0.12).
            matB[i] = new Material { name = "B" + i, color = Hue(9 - i, 0.4f) };
            roles[i] = new Material { name = "role" + i, color = Hue(i, 0.8f) };
            background[i] = Hue(i, 0.2f);
        }

        // The tags colorA and colorB are what RowsAhead reads, and the ball starts on colorA, so
        // floorBlock_1 tiles print as A at first.
        GameObject tileA = Tile(prefabs, "floorBlock_1", "colorA"), tileB = Tile(prefabs, "floorBlock_2", "colorB");
        GameObject coin = Obj("coin", prefabs, 0, 0, 0, typeof(SphereCollider));
        coin.tag = "colorGold";
        // As a trigger the coin is passed through rather than collided with.
        coin.GetComponent<Collider>().isTrigger = true;
        // The wall is named wall so RowsAhead marks it W; RowsAhead doesn't check the tag.
        GameObject wall = Obj("wall", prefabs, 0, 0, 0, typeof(BoxCollider));
        wall.tag = "wall";
        // 2 wide like a tile, and lanes are 2 apart in x, so a wall fills one lane.
        wall.GetComponent<BoxCollider>().size = new Vector3(2, 2.5f, 0.5f);
        GameObject[] posts = new GameObject[3];
        for (int k = 0; k < 3; k++) { posts[k] = Obj("post" + (k + 1), prefabs, 0, 0, 0); posts[k].tag = "post"; }
        GameObject death = Obj("playDeath", prefabs, 0, 0, 0);
        for (int i = 1; i <= 10; i++) Obj("box" + i, death, 0, 0, 0).SetActive(false);

        GameObject cam = Obj("Main Camera", null, 0, 6, -10, typeof(Camera), typeof(followPlayer), typeof(bgColor));
        cam.GetComponent<bgColor>().colors = background;
        // The ball starts 4 above the floor, with the tag that matches floorBlock_1.
        GameObject ball = Obj("Ball", null, 0, 4, 0, typeof(Rigidbody), typeof(SphereCollider), typeof(MeshRenderer));
        ball.tag = "colorA";
        GameObject fx = Obj("fx", ball, 0, 0, 0);
        // These children are box_1 to box_10 with an underscore, unlike playDeath's box1 to box10.
        for (int i = 1; i <= 10; i++) Obj("box_" + i, fx, 0, 0, 0).SetActive(false);
        cam.GetComponent<followPlayer>().playerTransform = ball.transform;
        playerScript player = ball.AddComponent<playerScript>();
        player.materials = roles;
        player.bgcolor = cam.GetComponent<bgColor>();
        player.collectionEffects = Obj("collectionEffects", prefabs, 0, 0, 0);
        player.moveEffects = Obj("moveEffects", prefabs, 0, 0, 0);
        player.origin = Obj("origin", null, 0, 0, 0);
        player.playDeath = death;

        // Six slabs at z 0, 20, 40, 60, 80 and 100, tagged plane1 to plane6; all of them exist
        // before the linking loop below, which refers across them.
        changePosition[] plans = new changePosition[6];
        for (int k = 0; k < 6; k++)
        {
            GameObject slab = Obj("plane" + (k + 1), null, 0, 0, 20 * k);
            slab.tag = "plane" + (k + 1);
            plans[k] = slab.AddComponent<changePosition>();
        }
        for (int k = 0; k < 6; k++)
        {
            changePosition p = plans[k];
            p.playerTransform = ball.transform;
            p.player = player;
            // The slab before this one in the ring: slab 0 gets slab 5, slab 1 gets slab 0.
            p.plane2 = plans[(k + 5) % 6];
            p.plane2Transform = p.plane2.transform;
            // The templates and material arrays are shared by all six slabs.
            p.cubes = coin;
            p.floorBlock_1 = tileA;
            p.floorBlock_2 = tileB;
            p.obj_wall = wall;
            // Each slab gets its own dead material rather than a shared one.
            p.material_dead = new Material { name = "dead", color = new Color(1, 0, 0) };
            p.cube_post = posts[0];
            p.cube_post2 = posts[1];
            p.cube_post3 = posts[2];
            p._camera = cam;
            p.material_A = matA;
            p.material_B = matB;
            // Each slab also gets its own wall particle object, under Prefabs and so inactive.
            p.partic_collisionWall = Obj("partic_collisionWall", prefabs, 0, 0, 0);
        }
        // plan1 to plan6 take the slabs in z order.
        player.plan1 = plans[0]; player.plan2 = plans[1]; player.plan3 = plans[2];
        player.plan4 = plans[3]; player.plan5 = plans[4]; player.plan6 = plans[5];
        new GameObject("figerEvent", typeof(figerEvent)).GetComponent<figerEvent>().playerTranform = player;

        GameObject canvas = UI("Canvas", null);
        SDKInteractive sdk = UI("SDKInteractive", canvas, true, typeof(SDKInteractive)).GetComponent<SDKInteractive>();
        sdk.player = ball;
        // The score label starts inactive, holding 0.
        player.scoreText = Label("scoreText", canvas, "0", false);
        sdk.txt_totalCoin = Label("txt_totalCoin", canvas);
        Btn("SDKInteractive.ShowPauseUI", canvas, sdk.ShowPauseUI);
        sdk.gird_movingCoin = UI("gird_movingCoin", canvas).transform;
        sdk.gird_movingCoinTarget = UI("gird_movingCoinTarget", canvas).transform;
        sdk.ojb_coin = Img("flyingCoin", prefabs).gameObject;

        // tips is active itself but inactive in the hierarchy under Prefabs.
        GameObject tips = UI("tips", prefabs, true, typeof(GetResAnim));
        GameObject resItem = UI("resItem", tips);
        // Set writes these GetResAnim fields by name, whether they are public or not.
        Set(tips.GetComponent<GetResAnim>(), "resItem", resItem);
        Set(tips.GetComponent<GetResAnim>(), "img_resIcon", Img("img_resIcon", resItem));
        Set(tips.GetComponent<GetResAnim>(), "txt_renCount", Label("txt_renCount", resItem));
        Set(tips.GetComponent<GetResAnim>(), "txt_tipsInfo", Label("txt_tipsInfo", tips));
        sdk.tipsAnimPre = tips;

        // The pause panel starts inactive, so its two buttons can be clicked only while it is
        // active.
        GameObject pause = UI("pause", canvas, false, typeof(UIPause));
        sdk.pauseUI = pause;
        pause.GetComponent<UIPause>().but_sound = Btn("UIPause.ControlSound", pause, pause.GetComponent<UIPause>().ControlSound).gameObject;
        Btn("SDKInteractive.HidePauseUI", pause, sdk.HidePauseUI);

        // Each panel builder returns the script that SDKInteractive keeps.
        sdk.RestartScript = ResultPanel(canvas, sdk, prefabs);
        sdk.UIShop = ShopPanel(canvas, sdk);
        sdk.UISign = SignPanel(canvas, sdk);
        sdk.UIGoodComment = CommentPanel(canvas);
        sdk.UISetting = SettingPanel(canvas, sdk);
    }

    static GameObject Tile(GameObject prefabs, string name, string tag)
    {
        GameObject tile = Obj(name, prefabs, 0, 0, 0, typeof(MeshFilter), typeof(MeshRenderer), typeof(BoxCollider));
        tile.tag = tag;
        tile.GetComponent<MeshFilter>().mesh = new Mesh { name = name };
        tile.GetComponent<BoxCollider>().size = new Vector3(2, 1, 4);
        tile.GetComponent<Collider>().isTrigger = true;
        return tile;
    }

    static RestartScript ResultPanel(GameObject canvas, SDKInteractive sdk, GameObject prefabs)
    {
        // One inactive object carries the result image and three scripts, whose fields are set
        // below.
        GameObject result = UI("result", canvas, false, typeof(Image), typeof(RestartScript), typeof(UIGift), typeof(UI_Role));
        RestartScript rs = result.GetComponent<RestartScript>();
        rs.restartGame = result.GetComponent<Image>();
        rs.score = Label("score", result, "SCORE");
        rs.textScore = Label("textScore", result);
        rs.bestscore = Label("bestscore", result, "BEST");
        rs.textBestScore = Label("textBestScore", result);
        rs.gold = Img("gold", result);
        rs.curGold = Img("curGold", result);
        rs.textCurGold = Label("textCurGold", rs.curGold.gameObject);
        rs.circle1 = Img("circle1", result);
        rs.circle2 = Btn("RestartScript.OnClickVideo", result, rs.OnClickVideo);
        // circle2 gets an Animator alongside its Image and Button.
        rs.circle2.gameObject.AddComponent<Animator>();
        rs.txt_VideoCountdown = Label("txt_VideoCountdown", result);
        rs.cir = Img("cir", result);
        rs.present = Img("present", result);
        rs.present2 = Img("present2", result);
        rs.movie = Img("movie", result);
        // Restart is bound to SDKInteractive.OnChangeScene, not to a RestartScript method, and is
        // named after it.
        rs.ReStart = Btn("SDKInteractive.OnChangeScene", result, sdk.OnChangeScene);
        rs.Continue = Btn("RestartScript.OnClickReliveVideo", result, rs.OnClickReliveVideo);
        rs.imgBtnShare = Btn("RestartScript.OnClickShare", result, rs.OnClickShare);
        rs.imgBtnRate = Btn("SDKInteractive.OnClickGoodComment", result, sdk.OnClickGoodComment);
        Btn("SDKInteractive.ShowShop", result, sdk.ShowShop);
        Btn("SDKInteractive.OnClickSignIn", result, sdk.OnClickSignIn);
        Btn("SDKInteractive.OnClickSetting", result, sdk.OnClickSetting);

        UIGift gift = result.GetComponent<UIGift>();
        // One label is both the gift's texGift and RestartScript's text_GiftCountdown, so both
        // scripts write the same text.
        gift.texGift = rs.text_GiftCountdown = Label("text_GiftCountdown", result);
        // image_coin sits inside the countdown label and starts inactive.
        Img("image_coin", gift.texGift.gameObject, false);
        gift.imgBtnGift = Btn("UIGift.GetGfit", result, gift.GetGfit);
        gift.present2 = rs.present2.gameObject;

        UI_Role role = result.GetComponent<UI_Role>();
        role.m_role = UI("role", prefabs, true, typeof(Image), typeof(Button));
        role.contant = (RectTransform)UI("contant", result).transform;
        role.center = (RectTransform)UI("center", result).transform;
        // spr_roles isn't created here; it must already hold at least ten slots, or this loop
        // throws.
        for (int i = 0; i < 10; i++) role.spr_roles[i] = new Sprite { name = "role" + i };
        role.purchase_prise = Btn("UI_Role.unlockRole", result, role.unlockRole).gameObject;
        Label("price", role.purchase_prise, "5000");
        // The try-use button starts inactive.
        role.btn_useTry = Btn("UI_Role.OnClickTryUseRole", result, role.OnClickTryUseRole, false).gameObject;
        return rs;
    }

    static UIShop ShopPanel(GameObject canvas, SDKInteractive sdk)
    {
        GameObject panel = UI("shop", canvas, false, typeof(UIShop));
        UIShop shop = panel.GetComponent<UIShop>();
        // The shop's totalCoin and SDKInteractive's txt_shopCoin are one label.
        shop.totalCoin = sdk.txt_shopCoin = Label("txt_shopCoin", panel);
        GameObject box = UI("box", panel);
        shop.box = box.transform;
        // The two arrays pair by index: buy1 reads '3000 coins for 6' and buy4 '39100 coins for
        // 68'.
        int[] coins = { 3000, 6300, 19800, 39100 }, prices = { 6, 12, 36, 68 };
        shop.buyItems = new Button[4];
        for (int i = 0; i < 4; i++)
        {
            // No listener is bound here, and the names buy1 to buy4 don't follow the Class.Method
            // form.
            shop.buyItems[i] = Btn("buy" + (i + 1), box).GetComponent<Button>();
            Label("pack" + (i + 1), shop.buyItems[i].gameObject, coins[i] + " coins for " + prices[i]);
        }
        shop.imgBtnBack = Btn("UIShop.OnClickHide", panel, shop.OnClickHide);
        shop.switchPay = UI("switchPay", panel);
        shop.txt_AdTip = Label("txt_AdTip", shop.switchPay);
        shop.firstTips = UI("firstTips", panel);
        shop.txt_firstTips = Label("txt_firstTips", shop.firstTips);
        return shop;
    }

    static UISign SignPanel(GameObject canvas, SDKInteractive sdk)
    {
        GameObject panel = UI("sign", canvas, false, typeof(UISign));
        UISign sign = panel.GetComponent<UISign>();
        // The coin label sits in the sign panel, but only SDKInteractive holds it.
        sdk.txt_signCoin = Label("txt_signCoin", panel);
        sign.box = UI("box", panel);
        sign.img_SignsOk = new GameObject[7];
        sign.img_days = new Image[7];
        // Seven days: labels read like 'day 3: 300', and each day's 'claimed' label starts
        // inactive.
        int[] rewards = { 100, 100, 300, 200, 200, 200, 500 };
        for (int i = 0; i < 7; i++)
        {
            sign.img_days[i] = Img("day" + (i + 1), sign.box);
            Label("reward" + (i + 1), sign.img_days[i].gameObject, "day " + (i + 1) + ": " + rewards[i]);
            sign.img_SignsOk[i] = Label("signOk" + (i + 1), sign.img_days[i].gameObject, "claimed", false).gameObject;
        }
        // btn_get has no listener bound here and a plain name.
        sign.btn_get = Btn("btn_get", panel).GetComponent<Button>();
        sign.txt_timer = Label("txt_timer", panel);
        Btn("UISign.OnClickHide", panel, sign.OnClickHide);
        // The video mask starts inactive, so the DoubleGetSign and CloseVideoPlane buttons inside
        // it can't be clicked until it is activated.
        sign.showVideoPlaneMask = UI("showVideoPlaneMask", panel, false);
        sign.img_videoPlane = UI("img_videoPlane", sign.showVideoPlaneMask);
        Btn("UISign.DoubleGetSign", sign.img_videoPlane, sign.DoubleGetSign);
        Btn("UISign.CloseVideoPlane", sign.img_videoPlane, sign.CloseVideoPlane);
        return sign;
    }

    static UIGoodComment CommentPanel(GameObject canvas)
    {
        GameObject panel = UI("goodComment", canvas, false, typeof(UIGoodComment));
        UIGoodComment comment = panel.GetComponent<UIGoodComment>();
        comment.plane = UI("plane", panel);
        comment.box = UI("box", comment.plane);
        comment.tog_types = new GameObject[5];
        comment.img_light = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            // stars is a fresh copy each pass, so each lambda keeps its own value 1 to 5;
            // capturing i would give every button 5, the value i has after the loop.
            int stars = i + 1;
            comment.tog_types[i] = Btn("UIGoodComment.OnClickStar" + stars, comment.box, () => comment.OnClickStar(stars)).gameObject;
            comment.img_light[i] = Label("light" + stars, comment.tog_types[i], "*").gameObject;
        }
        Btn("UIGoodComment.OnClickOk", comment.plane, comment.OnClickOk);
        Btn("UIGoodComment.OnClickClose", comment.plane, comment.OnClickClose);
        return comment;
    }

    static UISetting SettingPanel(GameObject canvas, SDKInteractive sdk)
    {
        GameObject panel = UI("setting", canvas, false, typeof(UISetting));
        UISetting setting = panel.GetComponent<UISetting>();
        setting.plane = UI("plane", panel);
        setting.but_sound = Btn("UISetting.OnClickSound", setting.plane, setting.OnClickSound).gameObject;
        setting.but_share = Btn("UISetting.OnClickShare", setting.plane, setting.OnClickShare).gameObject;
        Btn("UISetting.OnClickRedeemCode", setting.plane, setting.OnClickRedeemCode);
        setting.aboutUsBtn = Btn("UISetting.OnClickAboutUs", setting.plane, setting.OnClickAboutUs).gameObject;
        Btn("UISetting.OnClickBack", setting.plane, setting.OnClickBack);

        GameObject redeemPanel = UI("redeem", canvas, false, typeof(UIRedeemCode));
        // The redeem and about panels are siblings of setting on the canvas, not its children, and
        // both start inactive.
        UIRedeemCode redeem = setting.UIRedeemCode = redeemPanel.GetComponent<UIRedeemCode>();
        redeem.plane = UI("plane", redeemPanel);
        // This is the field that Host's 'type redeemInput CODE' fills.
        redeem.input = UI("redeemInput", redeem.plane, true, typeof(InputField)).GetComponent<InputField>();
        Btn("UIRedeemCode.OnClickOk", redeem.plane, redeem.OnClickOk);
        Btn("UIRedeemCode.OnClickBack", redeem.plane, redeem.OnClickBack);

        GameObject aboutPanel = UI("about", canvas, false, typeof(UIAboutUs));
        UIAboutUs about = setting.UIAboutUs = aboutPanel.GetComponent<UIAboutUs>();
        about.plane = UI("plane", aboutPanel);
        // One label serves as the version text of both the about panel and SDKInteractive.
        about.txt_versionName = sdk.txt_versionName = Label("txt_versionName", about.plane);
        Btn("UIAboutUs.OnClickQQChat", about.plane, about.OnClickQQChat);
        Btn("UIAboutUs.OnClickBack", about.plane, about.OnClickBack);
        return setting;
    }
}
