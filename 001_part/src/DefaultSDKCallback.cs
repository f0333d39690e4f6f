/*
 * Fallback SDKCallback that JALDELIX.Init installs when the game passes null. Every hook only logs
 * its argument, GetUserData returns an empty string, and both score and level queries return 1.
 */
using System.Collections.Generic;
using UnityEngine;

class DefaultSDKCallback : SDKCallback
{
    public void OnMailCountChanged(int count)
    {
        Debug.Log("OnMailCountChanged:" + count);
    }

    public void UseUIMode(int modeId)
    {
        Debug.Log("UseUIMode:" + modeId);
    }

    public void OnGotServerData(string data, List<GRewardItem> items)
    {
        Debug.Log("OnGotServerData:" + data);
    }

    public string GetUserData()
    {
        return "";
    }

    public void JumpPage(string data)
    {
        Debug.Log("JumpPage:" + data);
    }

    public int GetMaxScore()
    {
        return 1;
    }

    public int GetGameLevel(bool isMax)
    {
        return 1;
    }

    public void ShowTips(string tip)
    {
        // Tips go to the error log, not the info log.
        Debug.LogError("ShowTips:" + tip);
    }
}
