/*
 * Fail screen. On opening it may show an ad, and it prices a revive in diamonds. Reviving removes
 * the last knife from BallPos and CenterRotate, resets GameManager's play flags and closes the
 * panel so the level continues. Closing or retrying costs one energy and records when energy
 * recovery starts.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using GameUtils;
using UnityEngine.UI;

public class FailUI : MonoBehaviour
{
    public GameObject RetryBtn;
    public GameObject BuyEnergyBtn;

    public GameObject tipObj;

    public Text reviveText;

    public int minReviveCost = 4;
    public int maxReviveCost = 10;

    /// <summary>
    /// 已经复活的次数
    /// </summary>
    public static int reviveTime;

    public const string c_name = "FailUI";

    void Start()
    {
        ShowAD();
        reviveText.text = "(" + ReviveCost() + " " + LanguageManager.GetString("钻石") + ")";
    }

    /// <summary>
    /// Static, so it counts fail screens across scenes; past level 10 an ad shows on every second
    /// one.
    /// </summary>
    static int times = 0;

    private void ShowAD()
    {
        times++;
        var curLevel = DataManager.GetGameLevel();
        if (curLevel <= 10)
        {
            // Levels 1 to 10 each use ad position curLevel + 4.
            JALDELIX.ShowAdAndVideo(curLevel + 4);
        }
        else
        {
            if (times >= 2)
            {
                times = 0;
                print("播放插屏广告");
                JALDELIX.ShowAdAndVideo((int)ADpos.第10关以后的失败界面, (ok, type, code, rate) => {
                });
            }
        }
    }

    public void OnClickRevive()
    {
        if (DataManager.GetDiamCount() < ReviveCost())
        {
            UIManager.Instance.ShowPanel("ConfirmUITemp", 0);
        }
        else
        {
            Revive();
        }
    }

    void callback_dealPay(UPayResult reason, int itemID, int itemCount)
    {
        if (reason.code == UPayResultCode.buyOk)
        {
            Revive();
            Debug.LogError("复活成功");
        }
        else {
            Debug.LogError("计费失败代码:" + reason.code + " 信息:" + reason.message + " id:" + itemID + " param:" + itemCount);
        }
    }

    public void OnClickClose()
    {
        RecordTime();
        DataManager.EnergyCount--;
        SceneManager.LoadScene("Finish");
    }

    public void OnClickRetry()
    {
        RecordTime();
        DataManager.EnergyCount--;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void OnClickAddEnergy()
    {
        UDataShop data = DataManagerShop.getDataByID((int)CustomItemId.补满体力);// 购买体力按钮在shopData的id为5004的数据里面
        // Diamonds are checked against 20 before paying; below that the shop opens instead.
        if (DataManager.GetDiamCount() < 20)
        {
            UIManager.Instance.ShowPanel("ShopPanel", 0);
            TipTool.ShowTip(LanguageManager.GetString("钻石不足"));
            return;
        }
        DataManager.dealPay(data, UDealPayReason.dealByBuy, (ok) => {
            if (ok)
            {
                TipTool.ShowTip(LanguageManager.GetString("购买成功"));
                SceneManager.LoadScene(SceneManager.GetActiveScene().name);
            }
        }, -1, 1);

    }

    void RecordTime()
    {
        // Records only while canRecordTime is 0, so a running refill timer is not restarted. The
        // invariant culture keeps the stored string parseable whatever the device locale.
        if (UPlayerUtils.GetInt("canRecordTime", 0) == 0)
        {
            UPlayerUtils.Save("canRecordTime", 1);
            GameManager.Instance.lastTime = System.DateTime.Now;
            UPlayerUtils.Save("timeCountDown", System.DateTime.Now.ToString(CultureInfo.InvariantCulture));
        }
    }

    void Revive()
    {
        int count = UPlayerUtils.GetInt("continuesFailTime", 0);
        --count;
        // The fail streak drops by one and never goes below 0.
        UPlayerUtils.Save("continuesFailTime", count > 0 ? count : 0);
        BallPos.Instance.RestoreKnife();
        CenterRotate.Instance.RestoreKnife();

        GameManager.Instance.canLoadNextLevel = false;
        GameManager.Instance.isWin = true;
        GameManager.Instance.canFire = true;
        CenterRotate.canRotate = true;
        MoveUp.canRotate = false;

        // Charged before reviveTime grows, so the player pays the price the label showed.
        DataManager.AddDiamCount(-ReviveCost());
        reviveTime++;

        UIManager.Instance.HidePanel(c_name, true);
        if(gameObject) Destroy(gameObject);
    }

    private int ReviveCost()
    {
        // The cost starts at minReviveCost and rises by one per revive, capped at maxReviveCost.
        // With the defaults it runs 4, 5 and so on, reaching 10 on the seventh revive.
        return Mathf.Clamp(reviveTime + minReviveCost, minReviveCost, maxReviveCost);
    }
}
