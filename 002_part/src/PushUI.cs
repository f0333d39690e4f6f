/*
 * Offers one random knife that the player does not own and whose UnlockType is 2, and shows its
 * sprite and diamond price. Buying goes through the pay flow and reloads the main scene on
 * success. Declining after a lost round shows the fail panel; declining the offer made over the knife
 * chooser goes back to it. Either way this panel closes.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class PushUI : MonoBehaviour {
    public const string c_name = "PushUI";
    public Image knifeImg;
    public Sprite[] knifeSprites;
    public Text priceText;

    private int knifeIndex;
    private UDataKnifeConfig[] knifesData;
    private void Start() {
        knifesData = DataManagerKnife.Knifes;
        knifeIndex = RandomKnifeIndex();
        // knifeSprites must follow the same order as the knife configs, since one index selects
        // both.
        knifeImg.sprite = knifeSprites[knifeIndex];
        priceText.text = "(" + knifesData[knifeIndex].price + " " + LanguageManager.GetString("钻石") + ")";
    }
    int RandomKnifeIndex() {
        int rnd = Random.Range(0, DataManagerKnife.Knifes.Length);
        // Rerolls by recursion until the pick is unowned and has UnlockType 2.
        if (DataManager.isGet(knifesData[rnd].id) || knifesData[rnd].UnlockType != (int)UnlockType.购买) {
            return RandomKnifeIndex();
        }
        return rnd;
    }


    // 购买菜刀成功
    void OnBuySuccess() {
        UPlayerUtils.Save("startCenterIndex", knifeIndex);
        SceneManager.LoadScene("NewMain");
    }

    // 确认购买
    public void OnClickBuy() {
        var knifeconfig = knifesData[knifeIndex];
        DataManager.dealPay(knifeconfig, UDealPayReason.KNIFE, b=> {
            if (b) {
                OnBuySuccess();
            } else {
                UIManager.Instance.ShowPanel("ConfirmUITemp");
            }
        });
    }
    // 拒绝
    public void OnClickNO() {
        if (!ChooseKnifePanel.Instance.gameObject.activeSelf)
            UIManager.Instance.ShowPanel("FailUI");
        UIManager.Instance.HidePanel(c_name);
    }

}
