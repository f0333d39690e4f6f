/*
 * Lets the Unity editor send form requests to the game server for testing, and defines two
 * one-shot objects that pass a native string result to a C# callback. getFromServer_ starts the
 * coroutine, which adds fixed channel, app, guid, version and unlock fields plus the caller's
 * fields and hands the response text to the callback. OnStringResult and OnShareResult each
 * deliver one result, then destroy their own GameObject.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class ServerTest : MonoBehaviour
{
    static ServerTest _instance;
    public static ServerTest Instance
    {
        get
        {
            // Awake only assigns the instance in the editor, so on a device this returns null
            // without a warning.
            if (Application.isEditor && _instance == null)
            {
                Debug.LogError("你可以在场景中挂载ServerTest脚本，用来在PC上测试服务器的一些访问请求,手机无效");
            }
            return _instance;
        }
    }
    public int appId;
    public string channelId = "9000000";
    public string uid = "";

    void Awake()
    {
        if (Application.isEditor)
        {
            DontDestroyOnLoad(this.gameObject);
            _instance = this;
        }
    }

    public IEnumerator getFromServer(string url, Dictionary<string, string> datas, Action<string> callback)
    {
        // On a device, or with a null callback, the coroutine ends at once and sends no request.
        if (Application.isEditor && null != callback)
        {
            url = "http://service.example/" + url;
            WWWForm form = new WWWForm();
            form.AddField("channel_id", channelId);
            form.AddField("app_id", appId);
            form.AddField("guid", uid);
            form.AddField("version", Application.version);
            form.AddField("unlock", 1);
            if (null != datas)
            {
                // Caller fields are added after the fixed ones; a null dictionary sends only the
                // fixed fields.
                foreach (string key in datas.Keys)
                {
                    string value = datas[key];
                    form.AddField(key, value);
                }
            }
            WWW www = new WWW(url, form);
            yield return www;
            callback(www.text);
        }
    }
    public void getFromServer_(string url, Dictionary<string, string> datas, Action<string> callback)
    {
        StartCoroutine(getFromServer(url, datas, callback));
    }
}
internal class OnStringResult : MonoBehaviour
{
    internal Action<string> callback = null;
    internal void OnResult(string data)
    {
        // The callback must be set before OnResult runs, and the object then destroys itself, so
        // each instance serves one result.
        callback(data);
        GameObject.DestroyObject(gameObject);
    }
    void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
    }
}
internal class OnShareResult : MonoBehaviour
{
    internal Action<bool> callback = null;
    internal void OnResult(string data)
    {
        int result = 0;
        // TryParse leaves 0 on failure, so only a value parsing to 1 counts as success: "1" gives
        // true, "0" or "ok" give false.
        int.TryParse(data, out result);
        if (result == 1)
        {
            callback(true);
        }
        else
        {
            callback(false);
        }
        GameObject.DestroyObject(gameObject);
    }
    void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
    }
}
