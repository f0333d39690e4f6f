/*
 * The shop panel (UIPrefabs/ShopPanel): on start it copies the row template once per shop entry
 * of DataManagerShop, showing its name and price, with a buy button named Buy<id>. Buying goes
 * through the pay flow and shows a tip with the result. The close button destroys the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopPanel : MonoBehaviour
{
    public const string c_name = "ShopPanel";

    public static ShopPanel Instance { get; private set; }

    // Rows are copied from this inactive child, which holds the texts Name and Price and a Button.
    public GameObject itemTemplate;
    public Transform content;

    private void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        foreach (UDataShop data in DataManagerShop.ShopList)
        {
            UDataShop item = data;
            GameObject row = Instantiate(itemTemplate, content);
            row.name = "ShopItem" + item.id;
            row.SetActive(true);
            row.transform.Find("Name").GetComponent<Text>().text = LanguageManager.GetString(item.name);
            // costType 0 is a price in US dollars, 1 in diamonds.
            row.transform.Find("Price").GetComponent<Text>().text = item.costType == USDKUtils.UPay.COST_MONEY
                ? "$" + item.price : item.price + " " + LanguageManager.GetString("钻石");
            Button buy = row.GetComponentInChildren<Button>();
            buy.name = "Buy" + item.id;
            buy.onClick.AddListener(() => OnClickBuy(item));
        }
    }

    public void OnClickBuy(UDataShop item)
    {
        DataManager.dealPay(item, UDealPayReason.KNIFE, (ok) =>
        {
            TipTool.ShowTip(LanguageManager.GetString(ok ? "购买成功" : "购买失败"));
        }, (int)PageID.商店, 1);
    }

    public void OnClickClose()
    {
        UIManager.Instance.HidePanel(c_name);
    }
}
