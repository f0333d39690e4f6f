// The host's part: the scenes that the scripts load (Init, Start, NewMain, Finish) and the knife prefabs,
// built in code from the game's own components, with just the objects, fields and button bindings that the
// scripts look up. Art is a blank placeholder.
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Only records builders by name, so each scene or prefab is built when it is loaded; useHP is
    /// captured for Init's GameManager.
    /// </summary>
    public static void Register(bool useHP = false)
    {
        EngineHost.RegisterScene("Init", () => BuildInit(useHP));
        EngineHost.RegisterScene("Start", BuildStart);
        EngineHost.RegisterScene("NewMain", BuildNewMain);
        EngineHost.RegisterScene("Finish", BuildFinish);
        for (int i = 0; i < DataManagerKnife.getCount(); i++)
        {
            // A for variable is shared by all iterations, so without this copy every builder would
            // see the final count, such as Knife3 for three knives.
            int n = i;
            EngineHost.RegisterPrefab("KnifePrefabs/Knife" + n, () => Knife(n));
            EngineHost.RegisterPrefab("KnifeUIPrefabs/Knife" + n, () => KnifeUI(n));
        }
        UIPrefabs.RegisterAll();
    }

    /// <summary>
    /// Returns count blank sprites named from sprite0 upward; Sprites(5) gives sprite0 to sprite4.
    /// </summary>
    internal static Sprite[] Sprites(int count)
    {
        var sprites = new Sprite[count];
        for (int i = 0; i < count; i++) sprites[i] = new Sprite { name = "sprite" + i };
        return sprites;
    }

    static GameObject Knife(int n)
    {
        var knife = Build.Obj("Knife" + n, null, typeof(SpriteRenderer), typeof(Rigidbody2D));
        // MoveUp starts disabled, because enabling it is what fires the knife: its OnEnable
        // detaches the knife from the pile and marks it as the last thrown.
        knife.AddComponent<MoveUp>().enabled = false;
        return knife;
    }

    static GameObject KnifeUI(int n)
    {
        var item = Build.UI("Knife" + n, null, typeof(Image));
        Build.Img(item.transform, "Back");
        ((RectTransform)Build.Img(item.transform, "Blade").transform).sizeDelta = new Vector2(40, 160);
        return item;
    }

    static Transform Canvas()
    {
        // Each scene builds its own camera tagged MainCamera before the canvas that all its UI
        // goes under.
        Build.Obj("Main Camera", null, typeof(Camera)).tag = "MainCamera";
        return Build.UI("Canvas", null).transform;
    }

    /// <summary>
    /// The first scene: the SDK start (InitScene), the charge points and the promotion manager, and the game-wide
    /// GameManager with the AudioManager, kept across scenes (DontDestroyObj): its wake credits offline energy
    /// once a launch, and the Start, NewMain and Finish scenes all read it.
    /// </summary>
    static void BuildInit(bool useHP)
    {
        var manager = Build.Obj("GameManager", null, typeof(GameManager), typeof(DontDestroyObj), typeof(AudioSource), typeof(AudioManager));
        // This comes from the --useHP switch that Player passes to Register.
        manager.GetComponent<GameManager>().useHP = useHP;
        var audio = manager.GetComponent<AudioManager>();
        audio.hitClip = new AudioClip { name = "hit" };
        audio.winClip = new AudioClip { name = "win" };
        audio.loseClip = new AudioClip { name = "lose" };
        audio.buildClip = new AudioClip { name = "build" };

        var pay = Build.Obj("U3DPayConfig", null).AddComponent<U3DPayConfig>();
        pay.GPPayItems = PayItems();
        Build.Obj("PromotionManager", null).AddComponent<PromotionManager>().Is_ShowPromotion = true;
        Build.Obj("InitScene", null, typeof(InitScene));
    }

    /// <summary>The charge points: the shop entries priced in money.</summary>
    static List<PayItem> PayItems()
    {
        var items = new List<PayItem>();
        // gpName is the shop row's name, which Payment uses as the key pairing a purchase with its
        // result. gpPrice is what AddPay adds to the totals.
        foreach (var row in DataManagerShop.ShopList)
            if (row.costType == USDKUtils.UPay.COST_MONEY)
                items.Add(new PayItem { chargeId = row.id, gpName = row.name, gpPrice = row.price });
        return items;
    }

    static void BuildStart()
    {
        var canvas = Canvas();
        Log(true);
        Info(canvas);
        Bottom(canvas);
        // The level panel is built hidden, and only PlayBtn opens it.
        var level = ChooseLevel(canvas, false);
        Build.Btn(canvas, "PlayBtn", "开始游戏", () => level.SetActive(true));
        var promotion = Build.UI("PromotionBtn", canvas).AddComponent<PromotionBtn>();
        promotion.pos = PromotionPos.关卡选择按钮;

        var sound = Build.UI("SoundToggle", canvas, typeof(Toggle));
        var toggle = sound.AddComponent<ToogleSwitch>();
        toggle.isOnImg = Build.Img(sound.transform, "SoundOn").gameObject;
        toggle.isOffImg = Build.Img(sound.transform, "SoundOff").gameObject;
        // The toggle's new value is dropped; only OnValueChange is called, once the on and off
        // images are in place.
        sound.GetComponent<Toggle>().onValueChanged.AddListener(on => toggle.OnValueChange());

        Build.Btn(canvas, "CommentDialogBtn", "去评论", () => UIManager.Instance.ShowPanel(CommentUI.c_name, 0));
        Build.Btn(canvas, "ExitDialogBtn", "退出", () => UIManager.Instance.ShowPanel(ExitUI.c_name, 0));
    }

    static CenterRotate Log(bool isStartScene)
    {
        var log = Build.Obj("Log", null, typeof(SpriteRenderer));
        log.tag = "center";
        var center = log.AddComponent<CenterRotate>();
        center.isStartScene = isStartScene;
        // MoveUp.Hit parents each stuck knife to centerTransform, so knives parented to the log
        // itself turn with it.
        center.centerTransform = log.transform;
        center.BGsprites = Sprites(5);
        center.shakeTween = log.AddComponent<DOTweenAnimation>();
        // Uses the path that Register gives knife 0, so Register must have run before this scene
        // loads.
        center.ballPrefab = Resources.Load("KnifePrefabs/Knife0") as GameObject;
        return center;
    }

    /// <summary>Diamonds, energy and the shop button.</summary>
    static void Info(Transform canvas)
    {
        // The same block serves the Start, NewMain and Finish scenes.
        var info = Build.UI("GameInfo", canvas);
        var gameInfo = info.AddComponent<GameInfo>();
        gameInfo.heartText = Build.Label(info.transform, "Energy");
        gameInfo.diamText = Build.Label(info.transform, "Diamonds");
        gameInfo.timeText = Build.Label(info.transform, "EnergyTime");
        Build.Btn(info.transform, "ShopBtn", gameInfo.OnClick);
    }

    /// <summary>The like, share and rank buttons.</summary>
    static void Bottom(Transform canvas)
    {
        var bottom = Build.UI("BottomBtn", canvas).AddComponent<BottomBtn>();
        Build.Btn(bottom.transform, "LikeBtn", bottom.OnClickLikeBtn);
        Build.Btn(bottom.transform, "ShareBtn", bottom.OnClickFaceBook);
        Build.Btn(bottom.transform, "RankBtn", bottom.OnClickRankBtn);
    }

    static GameObject ChooseLevel(Transform canvas, bool open)
    {
        var go = Build.UI("ChooseLevelPanel", canvas);
        go.SetActive(open);
        var panel = go.AddComponent<ChooseLevelPanel>();
        panel.levelText = Build.Label(go.transform, "Level");
        panel.slider = Build.Add<Slider>("LevelSlider", go.transform);
        // Levels count from 1 in whole steps; no maximum is set here.
        panel.slider.minValue = 1;
        panel.slider.wholeNumbers = true;
        // Each change calls OnSliderValueChanged without passing the new value.
        panel.slider.onValueChanged.AddListener(v => panel.OnSliderValueChanged());
        panel.tipImg = Tip(go.transform, "JumpTip", "跳关成功");
        panel.failImg = Tip(go.transform, "JumpFail", "广告播放失败");
        Build.Btn(go.transform, "ConfirmBtn", "开始游戏", panel.OnClickConfirmBtn);
        Build.Btn(go.transform, "CancelBtn", "取消", panel.OnClickCancelBtn);
        Build.Btn(go.transform, "JumpBtn", "跳关", panel.OnClickJumpBtn);
        Build.Btn(go.transform, "BeforeBtn", panel.OnClickBeforeBtn);
        Build.Btn(go.transform, "AfterBtn", panel.OnClickAfterBtn);
        return go;
    }

    static GameObject Tip(Transform parent, string name, string key)
    {
        var go = Build.UI(name, parent, typeof(Image));
        // Tips start hidden; TipImgJump gets the image and the language text it shows.
        go.SetActive(false);
        var jump = go.AddComponent<TipImgJump>();
        jump.image = go.GetComponent<Image>();
        jump.text = Build.Lang(go.transform, "Text", key);
        return go;
    }

    static void BuildNewMain()
    {
        var canvas = Canvas();
        Build.Obj("Background", null, typeof(SpriteRenderer)).AddComponent<BGsetter>().sprites = Sprites(5);
        var log = Log(false);
        Build.UI("LevelNum", canvas, typeof(Text), typeof(CenterText));

        var pile = Build.Obj("BallPos", null);
        // The pile sits at y -4.5, below MoveUp's hitPoint y of -1.569, so a fired knife flies up
        // until it reaches that height.
        pile.transform.position = new Vector3(0, -4.5f, 0);
        pile.transform.localScale = Vector3.one * 0.2475f;
        var ballPos = pile.AddComponent<BallPos>();
        ballPos.center = log.transform;
        ballPos.numText = Build.Label(canvas, "RemainText");
        var hint = Build.UI("TapTip", canvas, typeof(Image));
        hint.SetActive(false);
        ballPos.tipImg = hint.AddComponent<tipImg>();
        ballPos.tipImg.image = hint.GetComponent<Image>();
        ballPos.tipImg.text = Build.Lang(hint.transform, "Text", "点击屏幕飞刀");

        Info(canvas);
        ChooseKnife(canvas, ballPos);
        // The shared tip prefab is moved under this canvas with its local layout kept.
        UIPrefabs.Tip().transform.SetParent(canvas, false);
    }

    static void ChooseKnife(Transform canvas, BallPos ballPos)
    {
        var go = Build.UI("ChooseKnifePanel", canvas);
        var panel = go.AddComponent<ChooseKnifePanel>();
        panel.ballPos = ballPos;
        var t = go.transform;
        var particle = Build.UI("UpgradeParticle", t);
        particle.SetActive(false);
        panel.upgradeParticle = particle;

        // The view and the panel point at each other and share the one upgrade particle object.
        var view = Build.UI("ScrollView", t).AddComponent<EnhanceScrollView>();
        view.chooseKnifePanel = panel;
        view.listEnhanceItems = new List<EnhanceItem>();
        // Position runs linearly from -0.5 to 0.5 across 0..1, so 0.75 reads 0.25. Scale is 0.3 at
        // both ends and 1 in the middle.
        view.positionCurve = AnimationCurve.Linear(0, -0.5f, 1, 0.5f);
        view.scaleCurve = new AnimationCurve(new Keyframe(0, 0.3f), new Keyframe(0.5f, 1), new Keyframe(1, 0.3f));
        view.cellWidth = 150;
        // Looping wrap lets an item's offset plus the shared value run past 1 or below 0 and read
        // the curves again from the start, so 1.25 reads as 0.25.
        foreach (var c in new[] { view.positionCurve, view.scaleCurve, view.depthCurve }) c.preWrapMode = c.postWrapMode = WrapMode.Loop;
        view.upgradeParticle = particle;
        view.originColor = new Color32(255, 255, 255, 255);
        view.afterColor = new Color32(255, 215, 0, 255);
        view.largeTime = view.smallTime = view.thinTime = 0.3f;
        view.yOffset = 100;
        // Under an inactive parent, these two templates never show themselves.
        var templates = Build.UI("Templates", t);
        templates.SetActive(false);
        view.upgradeBG = Build.UI("UpgradeBG", templates.transform, typeof(Image));
        view.entityLine = Build.UI("EntityLine", templates.transform, typeof(Image));
        panel.enhanceScrollView = view;

        Build.Btn(t, "LeftBtn", view.OnBtnLeftClick);
        Build.Btn(t, "RightBtn", view.OnBtnRightClick);
        panel.levelText = Build.Label(t, "KnifeLevel");
        panel.chooseBtn = Build.Btn(t, "ChooseBtn", "选择", panel.OnClickChooseKnifeBtn).gameObject;

        // Unlock uses the same handler as ChooseBtn.
        var unlock = Build.Btn(t, "UnlockBtn", panel.OnClickChooseKnifeBtn);
        panel.unlockBtn = unlock.gameObject;
        panel.unlockText = Build.Label(unlock.transform, "Text");
        panel.unlockTip = Build.Label(unlock.transform, "Tip");
        panel.priceObj = Build.UI("Price", unlock.transform);
        panel.priceText = Build.Label(panel.priceObj.transform, "Text");

        var upgrade = Build.Btn(t, "UpgradeBtn", "升级", panel.OnClickUpgradeBtn);
        panel.upgradeBtn = upgrade.gameObject;
        panel.upgradeCost = Build.Label(upgrade.transform, "Cost");
        // It has no click handler, because Build.Btn skips the listener when given null.
        panel.levelMaxBtn = Build.Btn(t, "LevelMaxBtn", "满级", null).gameObject;
    }

    static void BuildFinish()
    {
        var canvas = Canvas();
        Build.UI("LevelText", canvas, typeof(Text), typeof(LevelText));
        Info(canvas);
        Bottom(canvas);
        // Unlike in the Start scene, the level panel here is open at once.
        ChooseLevel(canvas, true);
    }
}
