/*
 * Holds game-wide settings and flags as a scene singleton, picks the UI language and refills
 * energy. On wake it credits energy earned offline and loads the last refill time. Each frame,
 * while energy is below maximum and the module is on, it adds one point per elapsed interval and
 * saves the new time. It also grants the first knife on first launch and rotates a background
 * index every five levels.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Globalization;

public class GameManager :MonoBehaviour {
    //体力上限
    public int maxEnergy = 20;
    //每5分钟增加1点体力
    public int energyIntervalMinu = 5;

    private static GameManager instance;
    public string scriptDefineSymbol = "ios";
    public bool showLog = true;
    // 等级缩放比例
    public float levelReduce = 0.9f;
    // 测试模式
    public bool testMode;
    public Vector3 UIfitBannerPos = new Vector3(0, 720, 0);
    [Header("启用体力模块")]
    public bool useHP = false;
    public bool startGame = false;
    public bool isWin = false;
    public bool canLoadNextLevel = false;
    [HideInInspector]
    public bool isMute = false;
    //失败5关推
    public int failPushTime = 5;
    //是否在游戏中
    public bool isGame = false;

    public bool canFire = false;
    //看完视频给的钻石
    public int videoReward = 10;
    [HideInInspector]
    public DateTime lastTime;
    [HideInInspector]
    public TimeSpan timeSpan;
    [HideInInspector]
    public string timeLeft;
    [HideInInspector]
    public bool energyNotFull;

    private string time;

    public bool isIOS { get {
            // The default symbol is "ios", so this is true on every platform unless the symbol is
            // changed.
            return scriptDefineSymbol == "ios" || Application.platform == RuntimePlatform.IPhonePlayer ; }
    }
    public static GameManager Instance {
        get { return instance; }
    }

    private void Awake() {
        // Assigned before the energy calls below, which read settings through Instance.
        instance = this;
        Application.targetFrameRate = 60;
        //使用系统语言
        if (Application.systemLanguage == SystemLanguage.Chinese) {
            LanguageManager.SetLanguage(SystemLanguage.Chinese);
        } else {
            LanguageManager.SetLanguage(SystemLanguage.English);
        }
        // Simplified Chinese overrides the earlier choice; any other language falls to English.
        if (Application.systemLanguage == SystemLanguage.ChineseSimplified) {
            LanguageManager.SetLanguage(SystemLanguage.ChineseSimplified);
        }
        DataManager.EnergyCountDown();
        InitTime();
        UnityEngine.Debug.logger.logEnabled = showLog;
    }

    void Start() {
        if (UPlayerUtils.GetInt("firstTimeEnter", 0) == 0)
        {
            UPlayerUtils.Save("firstTimeEnter", 1);
            // The first-launch flag is saved first, so the first configured knife is granted only
            // once.
            DataManager.addCount(DataManagerKnife.getIDStart(), 1);
        }
    }

    public int RandomBG() {
        int id = UPlayerUtils.GetInt("oldLevel", 1);
        int level = DataManager.GetGameLevel();
        // A new background is picked once the level is 5 or more past the last change: from level
        // 1, reaching level 6 rerolls among 0 to 4 and never repeats the previous index.
        if (level - id >= 5) {
            UPlayerUtils.Save("oldLevel", level);
            int rnd = UnityEngine.Random.Range(0, 5);
            while (rnd == UPlayerUtils.GetInt("rndIndex", 0)) {
                rnd = UnityEngine.Random.Range(0, 5);
            }
            UPlayerUtils.Save("rndIndex", rnd);
        }
        return UPlayerUtils.GetInt("rndIndex", 0);
    }

    private void Update() {
        if (energyNotFull && useHP) {
            EnergyRefresh();
        }
    }

    void EnergyRefresh() {
        // If no refill time was ever loaded, lastTime is DateTime's minimum, so the first check
        // adds a point at once.
        timeSpan = DateTime.Now - lastTime;
        timeLeft = timeSpan.ToString();
        // 时间间格到了,增加体力,修改上次体力增加时间为当前时间
        if (timeSpan.TotalMinutes >= energyIntervalMinu) {
            print(timeSpan.TotalMinutes);
            DataManager.EnergyCount++;
            // Saving the refill time lets EnergyCountDown credit elapsed intervals on the next
            // launch.
            UPlayerUtils.Save("timeCountDown", DateTime.Now.ToString(CultureInfo.InvariantCulture));
            // Restarting from now drops leftover time, so 7 minutes at a 5-minute interval adds
            // one point and discards 2 minutes.
            lastTime = DateTime.Now;
        }
    }

    void InitTime() {
        time = UPlayerUtils.GetString("timeCountDown", String.Empty);
        if (!String.IsNullOrEmpty(time)) {
            lastTime = DateTime.Parse(time, CultureInfo.InvariantCulture);
        }
    }

    public void BindingPayLoading() {
        if (!instance.isIOS)
        {
            return;
        }
        GameObject p = Resources.Load("UIPrefabs/PayLoading") as GameObject;
        // The loading panel is parented beside ShopPanel, so ShopPanel.Instance must exist.
        GameObject g = Instantiate(p, ShopPanel.Instance.transform.parent);
        IOSPaymentManager.instance.payLoadingUI = g;
    }

    private void OnApplicationFocus(bool hasFocus) {
        JALDELIX.ShowAdAndVideo((int)ADpos.home键, (ok, type, code, rate) => {
            if (code == AdPlayResultCode.跳过) {
                return;
            }
        });
    }
}

public class LevelDataManager
{

    private static LevelDataManager instance;
    private List<Level> levels = new List<Level>();

    public static LevelDataManager Instance
    {
        get {
            if (instance == null) {
                instance = new LevelDataManager();
            }
            return instance;
        }
    }

    public List<Level> GetLevels()
    {
        // Rereads the level XML into the same list on every call.
        UnityGameAssist.FileUtils.ReadXml("level", ref levels);
        return levels;
    }
}
