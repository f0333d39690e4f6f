/*
 * Knife selection panel for the knife passed to SetBtn. An owned knife gets a choose button; an
 * unowned one gets an unlock button whose mode depends on its UnlockType. The panel also shows a
 * level label and either an upgrade or a max-level button. m_btnType is set while the buttons are
 * built and decides what OnClickChooseKnifeBtn does. Choosing a knife stores its id in
 * DataManager.curKnifeID, and EnterGame then arms firing and hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using GameUtils;
using UnityEngine.SceneManagement;

public class ChooseKnifePanel : MonoBehaviour {


    public static ChooseKnifePanel Instance { get; private set; }

    public BallPos ballPos;

    // unlock状态
    public GameObject unlockBtn;
    // choose状态
    public GameObject chooseBtn;
    // upgrade状态
    public GameObject upgradeBtn;
    // levelmax
    public GameObject levelMaxBtn;

    public GameObject upgradeParticle;

    public Text levelText;

    public Text upgradeCost;
    public Text priceText;
    public GameObject priceObj;

    public Text unlockTip;

    public Text unlockText;

    public EnhanceScrollView enhanceScrollView;

    private UDataKnifeConfig m_knife;

    private int m_btnType;//0->由choose按钮onClick  1->unlock父亲好友得钻石  2->unlock评论得钻石  3->unlock花钻石解锁

    private void Awake()
    {
        Instance = this;

    }

    void Start()
    {
        // After five or more wins in a row, while some knives are still unbought, PushUI opens
        // once and the streak counter resets.
        if (UPlayerUtils.GetInt("continuesWinTime",0)>=5 && !DataManagerKnife.isAllBuy())
        {
            UIManager.Instance.ShowPanel("PushUI", 0);
            UPlayerUtils.Save("continuesWinTime", 0);
        }
    }

    void EnterGame()
    {
        // With no energy left, the NoHpUI panel replaces this one and the game does not start.
        if (DataManager.EnergyCount<=0)
        {
            UIManager.Instance.ShowPanel("NoHpUI", 0);
            gameObject.SetActive(false);
            return;
        }
        GameManager.Instance.canFire = true;
        ballPos.InitBall();
        gameObject.SetActive(false);
    }

    public void SetBtn(UDataKnifeConfig knife)
    {
        // Stored first because SetUnlockBtn and RefreshLvBtn both read m_knife.
        m_knife = knife;
        if (DataManager.isGet(knife))
        {
            SetChooseBtn();
        }
        else
        {
            SetUnlockBtn();
        }
        // Runs after either branch. SetChooseBtn leaves the upgrade buttons untouched, so this
        // call is what shows or hides them for owned knives.
        RefreshLvBtn();
    }

    private void SetChooseBtn()
    {
        m_btnType = 0;
        chooseBtn.SetActive(true);
        unlockBtn.SetActive(false);
    }

    private void SetUnlockBtn()
    {
        // The level and upgrade buttons are hidden because an unowned knife has no level to show.
        chooseBtn.SetActive(false);
        upgradeBtn.SetActive(false);
        levelMaxBtn.SetActive(false);

        unlockBtn.SetActive(true);

        // An UnlockType that matches none of these cases leaves m_btnType and the tip text from
        // the previous knife unchanged.
        switch (m_knife.UnlockType)
        {
            case (int)UnlockType.分享:
                priceObj.SetActive(false);
                unlockTip.text = LanguageManager.GetString("分享游戏");
                m_btnType = 1;
                break;
            case (int)UnlockType.评论:
                priceObj.SetActive(false);
                unlockTip.text = LanguageManager.GetString("评论游戏");
                m_btnType = 2;
                break;
            case (int)UnlockType.购买:
                priceObj.SetActive(true);
                unlockTip.text = string.Empty;
                priceText.text = m_knife.price.ToString();
                m_btnType = 3;
                break;
        }
        unlockText.text = LanguageManager.GetString("解锁");
    }

    private void RefreshLvBtn()
    {
        // Unowned knives show no level and neither button.
        if (!DataManager.isGet(m_knife))
        {
            levelMaxBtn.SetActive(false);
            upgradeBtn.SetActive(false);
            levelText.text = string.Empty;
            return;
        }
        int lv = DataManager.getLevel(m_knife);
        levelText.text = "Lv." + lv;
        // At or above knifeMaxLevel only the max button is shown.
        if (lv >= DataManagerKnife.knifeMaxLevel)
        {
            levelMaxBtn.SetActive(true);
            upgradeBtn.SetActive(false);
        }
        else
        {
            levelMaxBtn.SetActive(false);
            upgradeBtn.SetActive(true);
            // The shown cost is ten times the current level, e.g. Lv.3 shows 30.
            upgradeCost.text = (lv * 10).ToString();
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadScene("Start");
        }
    }

    public void OnClickUpgradeBtn()
    {
        print(m_knife.id);
        DataManager.dealPay(m_knife, UDealPayReason.dealByLevel, (b)=> {
            if (b)
            {
                upgradeParticle.SetActive(true);
                // UpgradeAnim is started by name, so the coroutine on EnhanceScrollView must keep
                // that exact name.
                enhanceScrollView.StartCoroutine("UpgradeAnim");
                AudioManager.Instance.PlayBuildClip();
            }
            else
            {
                // A failed payment opens the diamond-shortage dialog.
                UIManager.Instance.ShowPanel("ConfirmUITemp", 0);
            }
            print("升级后"+ DataManager.getLevel(m_knife));
            // Runs on both success and failure, so the label and cost always reflect the level
            // after the attempt.
            RefreshLvBtn();
        },-1,1);
    }

    public void OnClickKnifeImg()
    {
        // Tapping an unowned knife's image does nothing.
        if (!DataManager.isGet(m_knife))
        {
            return;
        }
        print("点击飞刀进入游戏");
        DataManager.curKnifeID = m_knife.id;
        EnterGame();
    }

    public void OnClickChooseKnifeBtn()
    {
        var chooseConfirm = true;
        switch (m_btnType)
        {
            case 0: DataManager.curKnifeID = m_knife.id;
                EnterGame();
                break;
            case 3: DataManager.dealPay(m_knife, UDealPayReason.dealByBuy,(b)=> {
                if (b)
                {
                    TipTool.ShowTip(LanguageManager.GetString("购买成功"));

                    DataManager.curKnifeID = m_knife.id;
                }
                else
                {
                    UIManager.Instance.ShowPanel("ConfirmUITemp", 0);
                }
                chooseConfirm = b;
            },-1,1); 
                // Rebuilds the buttons from the ownership that DataManager reports at this point.
                SetBtn(m_knife);
                break;
            case 2:
                if (Application.internetReachability == NetworkReachability.NotReachable)
                {
                    TipTool.ShowTip(LanguageManager.GetString("请检查网络连接"));
                    return;
                }

                // This path waits for no confirmation. It opens the store page, then immediately
                // adds one to the knife's count, selects the knife and rebuilds the buttons.
                OnClickLikeBtn();
                DataManager.addCount(m_knife,1);
                DataManager.curKnifeID = m_knife.id;
                SetBtn(m_knife);
                break;
            case 1:
                if (Application.internetReachability == NetworkReachability.NotReachable)
                {
                    TipTool.ShowTip(LanguageManager.GetString("请检查网络连接"));
                    return;
                }

                // Unlike the review path, the count, the selection and the button refresh happen
                // only in the share-success callback.
                OnClickFaceBook(() =>
                {
                    DataManager.addCount(m_knife, 1);
                    DataManager.curKnifeID = m_knife.id;
                    SetBtn(m_knife);
                }); 
                break;
        }
    }


    void OnClickLikeBtn()
    {
        JALDELIX.jumpToGP();
    }

    void OnClickFaceBook(System.Action action)
    {
        JALDELIX.ShareFacebook((b) =>
        {
            if (b)
            {
                TipTool.ShowTip(LanguageManager.GetString("分享成功！"));
                // A failed share shows nothing and skips the action.
                action();
            }
        }, string.Empty);
    }
}
