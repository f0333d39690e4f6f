/*
 * Keeps the promotion entries used by PromotionBtn. PromotionDataVO holds one entry's text, link,
 * image URLs, downloaded textures and click callback. The PromotionManager singleton survives
 * scene loads and fills its entry array once: in the editor from the testData JSON string, trimmed
 * to two random entries, and on device from the list passed to LoadDataCallback by
 * JALDELIX.GetGamePromotionData. GetPromontion then returns a random entry, OpenUrl sends a click
 * to that entry's clickEvent, and Is_ShowPromotion decides through CheckIsPromotion whether
 * buttons show at all.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PromotionDataVO
{
    /// <summary>
    /// 内推数据的id
    /// </summary>
    public int id;
    /// <summary>
    /// 游戏名称
    /// </summary>
    public string title;
    /// <summary>
    /// 游戏描述
    /// </summary>
    public string description;
    /// <summary>
    /// 游戏下载地址
    /// Android：一个URL地址，以http或https开头，服务器不会为其离线下载，游戏客户端会将其作为webView的URL地址来加载
    /// IOS/Jail：游戏的appid
    /// </summary>
    public string download_link;
    /// <summary>
    /// 游戏图标
    /// </summary>
    public string icon;
    /// <summary>
    /// 游戏大图
    /// </summary>
    public string img;
    /// <summary>
    /// 游戏banner
    /// </summary>
    public string banner;

    /// <summary>
    /// These stay null until DownImg gets a download that passes its checks for the matching URL.
    /// </summary>
    public Texture2D iconTexture;
    public Texture2D imgTexture;
    public Texture2D bannerTexture;

    /// <summary>
    /// DownImg sets this once all three image URLs of the entry have been tried, whether or not any
    /// download succeeded.
    /// </summary>
    public bool isDone = false;

    /// <summary>
    /// Filled only from the device list; entries parsed from testData leave it null, and OpenUrl
    /// does not invoke it in the editor.
    /// </summary>
    public System.Action<int> clickEvent; 


    public override string ToString()
    {
        return "link:" + download_link + " id:" + id;
    }

}


public class PromotionManager : MonoBehaviour
{

    /// <summary>
    /// Assigned in Awake, so the most recently awakened manager is the one every button reads.
    /// </summary>
    public static PromotionManager instance;

    /// <summary>
    /// Becomes true only after a non-empty list has been turned into entries; a failed load leaves
    /// it false.
    /// </summary>
    [HideInInspector]
    public bool alreadyLoadData = false;

    /// <summary>
    /// Stays null until a load succeeds, and GetPromontion returns null while it is null or empty.
    /// </summary>
    private PromotionDataVO[] data;

    private bool isLoadData = false;

    /// <summary>
    /// Each image URL gets at most this many download attempts in DownImg.
    /// </summary>
    private const int ERROR_COUNT = 3;

    /// <summary>
    /// 控制该内推组件显示隐藏
    /// </summary>
    public bool Is_ShowPromotion = false;


    /// <summary>
    /// Parsed only in the editor, by LoadTestData.
    /// </summary>
    public string testData = "[{\"id\":\"12\",\"title\":\" PUSH COC\",\"description\":\"PUSH11111\",\"download_link\":\"com.example.strategygame\",\"icon\":\"http://images.promo.example/images/gmg_lt_ad/59672a237c17b.jpg\",\"screen\":1,\"url_scheme\":\"com.example.adventure4\",\"img\":\"http://images.promo.example/images/gmg_lt_ad/59a52aed4a89a.jpg\",\"banner\":\"http://img01.avatars.example:888/touxiang/2014/06/12/15/20140612151819125912.jpg\"}]";


    void Awake()
    {
        instance = this;
        // Keeps the manager and its loaded entries across scene loads.
        DontDestroyOnLoad(this);
    }

    void Start()
    {
        Initialize();
    }

    public void Initialize()
    {
        LoadData();

        // The returned flag is ignored here; buttons query CheckIsPromotion themselves.
        CheckIsPromotion();
    }

    /// <summary>
    /// 内购开启，启动页显示相关内推
    /// </summary>
    /// <returns><c>true</c>, 在启动页显示相关内推, <c>false</c> 不显示.</returns>
    public bool CheckIsPromotion()
    {
        return Is_ShowPromotion;
    }

    /// <summary>
    /// 首次加载数据
    /// </summary>
    public void LoadData()
    {

        // The flag is set before any loading starts, so only the first call ever loads, even if
        // that load comes back empty.
        if (isLoadData)
        {
            return;
        }
        isLoadData = true;

        if (Application.isEditor)
        {
            LoadTestData(testData);
            return;
        }

        JALDELIX.GetGamePromotionData(false, 0, LoadDataCallback);
    }



    /// <summary>
    /// A null or empty list leaves data and alreadyLoadData as they were.
    /// </summary>
    private void LoadDataCallback(List<GameShowData> _list)
    {
        if (_list != null && _list.Count > 0)
        {
            Debug.LogError("promotion info");
            int len = _list.Count;

            // 使用内推
            this.data = new PromotionDataVO[len];
            for (int i = 0; i < len; i++)
            {
                PromotionDataVO vo = new PromotionDataVO();
                vo.id = _list[i].id;
                vo.title = _list[i].title;
                vo.description = _list[i].description;
                // The SDK's downloadUrl field becomes download_link, and clickEvt becomes
                // clickEvent.
                vo.download_link = _list[i].downloadUrl;
                vo.icon = _list[i].icon;
                vo.img = _list[i].img;
                vo.banner = _list[i].banner;
                vo.clickEvent = _list[i].clickEvt;


                this.data[i] = vo;
            }

            alreadyLoadData = true;
            print("promotion LoadDataCallback data: " + data);
        }
        else
        {
            // 内推数据为空
            Debug.LogError("promotion wrong");

        }
    }

    /// <summary>
    /// 测试用的
    /// </summary>
    /// <param name="dataStr"></param>
    private void LoadTestData(string dataStr)
    {
        if (string.IsNullOrEmpty(dataStr))
        {
            Debug.LogError("promotion内推数据为空");
            return;
        }

        // The explicit cast expects the JSON top level to be an array; any other non-null result
        // makes the cast throw.
        List<object> list = (List<object>)__Json.Deserialize(dataStr);

        if (list == null || list.Count == 0)
        {
            Debug.LogError("promotion内推数据为空");
            return;
        }

        // Random 两个
        while (list.Count > 2)
        {
            list.RemoveAt(Random.Range(0, list.Count));
        }

        // 显示的结果集
        data = new PromotionDataVO[list.Count];

        for (int i = 0; i < list.Count; i++)
        {
            Dictionary<string, object> dict = (Dictionary<string, object>)list[i];

            PromotionDataVO vo = new PromotionDataVO();
            // The id passes through ToString before int.Parse, so both a JSON string such as "12"
            // and a number work. A missing key throws KeyNotFoundException.
            vo.id = int.Parse(dict["id"].ToString());
            vo.title = dict["title"].ToString();
            vo.description = dict["description"].ToString();
            vo.download_link = dict["download_link"].ToString();
            vo.icon = dict["icon"].ToString();
            vo.img = dict["img"].ToString();
            vo.banner = dict["banner"].ToString();


            data[i] = vo;
        }

        print("data: " + data);

        alreadyLoadData = true;

    }


    /// <summary>
    /// 打开链接
    /// 如果是iOS的话注意转换
    /// </summary>
    /// <param name="pos"></param>
    /// <param name="vo"></param>
    public void OpenUrl(PromotionPos pos, PromotionDataVO vo)
    {
        if (vo == null)
        {
            return;
        }

        // 内推发送
        if (Application.isEditor)
        {
            TipTool.ShowTip("测试内推打开: ");
        }
        else
        {
            // The position enum is passed as its int value; the entry must carry a non-null
            // clickEvent here.
            vo.clickEvent((int)pos);
        }
    }



    /// <summary>
    /// 开启协程，下载每条内推数据的图片
    /// P.S. ：主要适用于——中间组件
    /// </summary>
    /// <returns></returns>
    IEnumerator DownImg()
    {
        for (int i = 0; i < data.Length; i++)
        {
            PromotionDataVO vo = data[i];
            int count = ERROR_COUNT;
            // The post-decrement allows exactly three tries: count is tested at 3, 2 and 1, and
            // the test at 0 fails. A null or empty URL skips its loop entirely.
            while (vo.icon != null && vo.icon != string.Empty && count-- > 0)
            {
                WWW iconWWW = new WWW(vo.icon);
                yield return iconWWW;
                // Requiring a width above 32 pixels also rejects very small textures, not only
                // failed requests.
                if (string.IsNullOrEmpty(iconWWW.error) && iconWWW.texture != null && iconWWW.texture.width > 32)
                {
                    vo.iconTexture = iconWWW.texture;
                    break;
                }
                else
                {
                    iconWWW.Dispose();
                    iconWWW = null;
                }
            }

            count = ERROR_COUNT;
            while (vo.banner != null && vo.banner != string.Empty && count-- > 0)
            {
                WWW bannerWWW = new WWW(vo.banner);
                yield return bannerWWW;
                if (string.IsNullOrEmpty(bannerWWW.error) && bannerWWW.texture != null && bannerWWW.texture.width > 32)
                {
                    vo.bannerTexture = bannerWWW.texture;
                    break;
                }
                else
                {
                    bannerWWW.Dispose();
                    bannerWWW = null;
                }
            }

            count = ERROR_COUNT;
            while (vo.img != null && vo.img != string.Empty && count-- > 0)
            {
                WWW imgWWW = new WWW(vo.img);
                yield return imgWWW;
                if (string.IsNullOrEmpty(imgWWW.error) && imgWWW.texture != null && imgWWW.texture.width > 32)
                {
                    vo.imgTexture = imgWWW.texture;
                    break;
                }
                else
                {
                    imgWWW.Dispose();
                    imgWWW = null;
                }
            }

            vo.isDone = true;

            // 续下一个
        }

    }



    /// <summary>
    /// 内推数量池
    /// </summary>
    private List<int> randomList = new List<int>();

    /// <summary>
    /// 获取内推
    /// </summary>
    /// <param name="type"></param>
    public PromotionDataVO GetPromontion(PromotionType type, bool hasDetail)
    {
        // An empty or missing entry array yields null, which makes PromotionBtn hide itself.
        if (data == null || data.Length == 0)
        {
            return null;
        }

        // The pool is rebuilt as 0 … Length−1 on every call, so all entries are equally likely.
        // With 2 entries it is [0, 1], and Random.Range(0, 2) returns 0 or 1 because the int
        // overload excludes its upper bound.
        randomList.Clear();
        for (int i = 0; i < data.Length; i++)
        {
            randomList.Add(i);
        }


        // 随机取出一个
        if (randomList.Count > 0)
        {
            int index = 0;
            if (randomList.Count == 1)
            {
                index = randomList[0];
            }
            else
            {
                index = randomList[Random.Range(0, randomList.Count)];
            }

            return data[index];
        }


        return null;
    }


    /// <summary>
    /// Can be run from the component's context menu in the Inspector; it logs each entry's three
    /// textures next to their URLs.
    /// </summary>
    [ContextMenu("输出Data")]
    public void LogTestData()
    {
        if (data == null || data.Length == 0)
        {
            Debug.Log("数据为空");
            return;
        }

        for (int i = 0; i < data.Length; i++)
        {
            PromotionDataVO vo = data[i];

            Debug.Log(i + " Icon：[" + vo.iconTexture + "] -- [" + vo.icon + "]");
            Debug.Log(i + " Banner：[" + vo.bannerTexture + "] -- [" + vo.banner + "]");
            Debug.Log(i + " Img：[" + vo.imgTexture + "] -- [" + vo.img + "]");
        }
    }

}
