/*
 * Holds one static key=value table for the current language. It loads on first use from the device
 * language, and is reloaded when SetLanguage is called.
 */
using System.Collections.Generic;
using UnityEngine;

public class LanguageManager
{
    private static TextAsset data = null;

    //文本集合
    private static Dictionary<string, string> lanDic = new Dictionary<string, string>();

    //当前所使用语言代码
    private static string languageCode = string.Empty;

    private const string configPath = "Language/";

    private const string NEWLINESTR = "/n";

    static LanguageManager ()
    {
        Initialize();
    }

    private static void Initialize()
    {
        languageCode = LanguageUtil.SystemLanguageToCode(Application.systemLanguage);
        LoadLocalConfig();
    }

    private static void LoadLocalConfig()
    {
        // The table is cleared first, so a file that fails to load leaves it empty and every
        // lookup returns an empty string.
        lanDic.Clear();
        //读取配置
        data = Resources.Load<TextAsset>(configPath + languageCode);
        if (data == null || data.text == null)
        {
            Debug.LogError("Resources/Language/" + languageCode + "配置文件加载失败！");
            return;
        }

        char[] split = new char[] { '\r', '\n' };
        // Splitting on both \r and \n with empty entries removed handles both line endings and
        // skips blank lines.
        string[] allLines = data.text.Split(split, System.StringSplitOptions.RemoveEmptyEntries);
        for (int k = 0, kn = allLines.Length; k < kn; k++)
        {
            var curLine = allLines[k];
            // Splits only at the first '=', so values may contain '='. Lines with no '=' are
            // skipped, and the literal two characters /n become a newline.
            string[] texts = curLine.Split(new char[] { '=' }, 2);
            if (texts.Length == 2)
            {
                texts[1] = texts[1].Replace(NEWLINESTR, "\n");
                AddString(texts[0].Trim(), texts[1].Trim());
            }
        }
    }
 

    public static void SetLanguage(SystemLanguage lang)
    {
        languageCode = LanguageUtil.SystemLanguageToCode(lang);
        LoadLocalConfig();
    }

    public static void SetLanguage(string langCode)
    {
        languageCode = langCode;
        LoadLocalConfig();
    }

    public static string GetLang()
    {
        return languageCode;
    }

    public static bool HasString(string key)
    {
        if (lanDic.ContainsKey(key))
        {
            return true;
        }

        Debug.LogError("语言包中不包含字段:" + key);
        return false;
    }

    public static void AddString(string key, string value)
    {
        // The first value for a key wins; later duplicates are logged and dropped.
        if (lanDic.ContainsKey(key))
        {
            Debug.LogError("字段重复:" + key);
            return;
        }
        lanDic.Add(key, value);
    }

    public static void RemoveString(string key)
    {
        if (!lanDic.ContainsKey(key))
        {
            Debug.LogError("移除字段失败:" + key);
            return;
        }
        lanDic.Remove(key);
    }

    /// <summary>
    /// A missing key logs an error and returns an empty string.
    /// </summary>
    public static string GetString(string key)
    {
        if (HasString(key))
        {
            return lanDic[key];
        }
        return string.Empty;
    }

    public static Dictionary<string, string> GetAll()
    {
        // Returns the live table, so changes to it change later lookups.
        return lanDic;
    }

    public static int GetCount()
    {
        return lanDic.Count;
    }

    public static string GetText()
    {
        if (data == null)
        {
            return string.Empty;
        }
        return data.text;
    }
}
