/*
 * Level-select dialog. A slider ranges up to the highest unlocked level and the label follows it;
 * confirming saves the chosen level and loads NewMain. Watching a rewarded ad calls
 * SetMaxLevel(0), re-reads the maximum and moves the slider to it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChooseLevelPanel : MonoBehaviour {
    
    
    public Text levelText;
    public Slider slider;
    public GameObject tipImg;

    public GameObject failImg;

    // Use this for initialization
    void Start () {
        levelText.text = DataManager.GetGameLevel().ToString();

        slider.maxValue = DataManager.GetMaxLevel();
        slider.value = DataManager.GetGameLevel();
	}

    public void OnClickConfirmBtn()
    {
        // The float slider value is truncated to an int level.
        DataManager.SetCurrentLevel((int)slider.value);
        Application.LoadLevel("NewMain");
    }

    public void OnClickCancelBtn()
    {
        gameObject.SetActive(false);
    }

    public void OnClickJumpBtn()
    {
        JALDELIX.ShowAdAndVideo((int)ADpos.选关界面, (bool ok, PushType type, AdPlayResultCode code, int rate) =>
        {
            if (code == AdPlayResultCode.成功)
            {
                tipImg.SetActive(true);
                DataManager.SetMaxLevel(0);
                slider.maxValue = DataManager.GetMaxLevel();
                slider.value = slider.maxValue;
            }
            else
            { 
                failImg.SetActive(true);
                Debug.Log("失败原因： " + code.ToString());
            }
        });
    }

    public void OnClickBeforeBtn()
    {
        // Slider clamps its value to its min and max, so stepping past either end has no effect.
        slider.value -= 1;
        print("向前按钮");
    }

    public void OnClickAfterBtn()
    {
        slider.value += 1;
        print("向后按钮");
    }

    public void OnSliderValueChanged()
    {
        levelText.text = slider.value.ToString();
    }
}
