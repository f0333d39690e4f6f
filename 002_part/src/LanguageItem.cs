/*
 * Writes the localised string for key into a Text, either the one set in the inspector or the
 * first found in children. It does this at Start and again on UpdateText.
 */
using UnityEngine;
using UnityEngine.UI;

public class LanguageItem : MonoBehaviour
{
    [Header("键值")]
    public string key;

    [Header("若不挂载默认当前对象")]
    public Text component;

	void Start () {
        SetValue();
	}

    //刷新组件中的文字显示
    public void UpdateText()
    {
        SetValue();
    }

    private void SetValue()
    {
        if (component == null)
        {
            component = GetComponentInChildren<Text>();
        }
        // An empty key or a missing Text leaves the label unchanged.
        if (component != null && key.Length > 0)
        {
            component.text = LanguageManager.GetString(key);
        }
    }
}
