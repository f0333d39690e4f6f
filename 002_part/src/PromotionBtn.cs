/*
 * Three seconds after Awake, the button reads PromotionManager.instance, re-runs its Initialize,
 * and asks it for a promotion entry. If there is no entry, or showing is switched off, it moves
 * each configured UI item to its nonePos and deactivates itself. Otherwise it hooks its click up
 * to PromotionManager.OpenUrl with its own pos and that entry, and reports the shown entry's id
 * through JALDELIX.SendGamePromotionLog.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


[RequireComponent(typeof(Button))]
[RequireComponent(typeof(Image))]
public class PromotionBtn : MonoBehaviour
{

    // 显示位置
    public PromotionPos pos;
    // 内推类型
    public PromotionType btnType;
    // 是否有内推详情
    public bool hasDetail;

    // 自身ui调整
    public PromotionUIItem[] uiItems;

    private PromotionManager mgr;
    private PromotionDataVO data;


    void Awake()
    {
        StartCoroutine(InitBtn());
    }

    IEnumerator InitBtn()
    {
        // The wait gives PromotionManager time to get past Awake and Start before instance is
        // read.
        yield return new WaitForSeconds(3f);
        mgr = PromotionManager.instance;

        print("mgr: " + mgr);
        // A repeat call loads nothing new, because LoadData returns early once its isLoadData flag
        // is set.
        mgr.Initialize();


        // btnType and hasDetail are passed on here, but GetPromontion picks among all loaded
        // entries whatever their values.
        data = mgr.GetPromontion(btnType, hasDetail);
        print(" btn data: " + data);

        Debug.Log("内推按钮 pos:" + pos + " type:" + btnType + " hasDetail:" + hasDetail + " data:" + data);
        // 设置按钮数据
        if (data == null || !PromotionManager.instance.CheckIsPromotion())
        {
            Debug.LogError("promotion data null");
            
            if (uiItems != null && uiItems.Length > 0)
            {
                for (int i = 0; i < uiItems.Length; i++)
                {
                    // With no promotion to show, the neighbouring UI elements are moved to their
                    // nonePos so they no longer make room for this button.
                    uiItems[i].rectTrans.localPosition = uiItems[i].nonePos;
                }
            }

            gameObject.SetActive(false);
        }
        else
        {
            Debug.LogError("promotion data get");

            Button btn = GetComponent<Button>();
            btn.onClick.AddListener(OnBtnClick);

            // 统计
            JALDELIX.SendGamePromotionLog((int)pos, data.id);
         }
    }


    // 点击事件
    public void OnBtnClick()
    {
        // mgr is assigned only after the three-second wait, so a call made before then takes the
        // else branch.
        if (mgr)
        {
            mgr.OpenUrl(pos, data);
        }
        else
        {
            Debug.LogError("promotion内推mgr为空");
        }
    }
}
