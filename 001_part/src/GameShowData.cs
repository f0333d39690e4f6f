/*
 * Turns one promotion entry into a GameShowData, from either JSON text or an already-deserialized
 * dictionary. Both paths read the same keys. Any exception turns into a null result. The item's
 * click event routes back through JALDELIX.CallPushEvent with the click position.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 推广的游戏
/// </summary>
public class GameShowData
{
    public int id;
    public string title;
    public string icon;
    public string description;
    public string downloadUrl;
    public string img;
    public string banner;
    public bool isHorizontal;
    internal string logoFilePath;

    public Action<int> clickEvt;

    public string packageName;

    /// <summary>
    /// Returns def when the dictionary is null or the key is absent. A present key with a null
    /// value throws on ToString, which both Parse methods catch and turn into null.
    /// </summary>
    static string TryGetForDic(Dictionary<string, object> dic, string key, string def)
    {
        if (dic == null) return def;
        if (dic.ContainsKey(key)) return dic[key].ToString();
        return def;
    }

    internal static GameShowData Parse(string data)
    {
        Dictionary<string, System.Object> json;

        try
        {
            // The cast throws when the text is not a JSON object, so a null result covers that
            // case too.
            json = (Dictionary<string, System.Object>)__Json.Deserialize(data);

            GameShowData result = new GameShowData();
            // id is the only required key: if it is absent or not an integer, the whole parse
            // returns null.
            result.id = int.Parse(json["id"].ToString());
            result.title = TryGetForDic(json, "title", "");
            result.icon = TryGetForDic(json, "icon", "");
            result.description = TryGetForDic(json, "description", "");
            result.downloadUrl = TryGetForDic(json, "download_link", "");
            result.img = TryGetForDic(json, "img", "");
            result.banner = TryGetForDic(json, "banner", "");
            result.packageName = TryGetForDic(json, "url_scheme", "");
            // screen "1" gives true, any other integer gives false, and non-numeric text throws so
            // the parse yields null.
            result.isHorizontal = int.Parse(TryGetForDic(json, "screen", "0")) == 1;
            // The lambda captures this result, so a click reports this same item plus the position
            // passed in.
            result.clickEvt = (pos) => { JALDELIX.CallPushEvent(result, pos); };

            return result;
        }
        catch (Exception)
        {
            return null;
        }
    }

    internal static GameShowData Parse(Dictionary<string, System.Object> json)
    {
        if (json == null) return null;
        GameShowData result = new GameShowData();

        try
        {

            result.id = int.Parse(json["id"].ToString());
            result.title = TryGetForDic(json, "title", "");
            result.icon = TryGetForDic(json, "icon", "");
            result.description = TryGetForDic(json, "description", "");
            result.downloadUrl = TryGetForDic(json, "download_link", "");
            result.img = TryGetForDic(json, "img", "");
            result.banner = TryGetForDic(json, "banner", "");
            result.packageName = TryGetForDic(json, "url_scheme", "");
            result.isHorizontal = int.Parse(TryGetForDic(json, "screen", "0")) == 1;
            result.clickEvt = (pos) => { JALDELIX.CallPushEvent(result, pos); };
        }
        catch (Exception)
        {
            return null;
        }


        return result;
    }
}
