/*
 * A scene object that survives scene loads and forwards reward, item-removal, mail-count and rank
 * results to the callbacks held by JALDELIX. Awake forces a fixed GameObject name, so any lookup
 * by that name finds it.
 */
using System;
using UnityEngine;

public class SDKLinkUI : MonoBehaviour
{
    private SDKCallbackInf _inf;
    private SDKCallbackInf inf
    {
        get
        {
            // Caches JALDELIX.user.callback on first use; while that is still null, each access
            // tries again, and each forwarder then does nothing.
            if (_inf == null)
            {
                _inf = JALDELIX.user.callback;
            }
            return _inf;
        }
    }
    private static SDKLinkUI _instance;
    internal static SDKLinkUI Instance
    {
        get
        {
            if (_instance == null)
            {
                // Finds an existing instance in the scene; if none exists this returns null and
                // the search repeats on the next access.
                _instance = FindObjectOfType<SDKLinkUI>();
            }
            return _instance;
        }
    }
    void Awake()
    {
        if ("SDKLinkUI" != this.name)
        {
            this.name = "SDKLinkUI";
        }
        DontDestroyOnLoad(this.gameObject);
    }

    internal void giveUserReward(string data)
    {
        if (inf != null)
            inf.giveUserReward(data);
    }
    internal void reduceUserItems(string items)
    {
        if (inf != null)
            inf.reduceUserItems(items);
    }

    void AddItem(string data)
    {
        this.giveUserReward(data);
    }

    internal void getNeverReadMailNum()
    {
        // The count is fetched even when mInf is null; it is only reported when mInf exists.
        int count = JALDELIX.user.getNeverReadMailNum();
        if (JALDELIX.mInf != null)
        {
            JALDELIX.mInf.OnMailCountChanged(count);
        }
    }

    internal Action<string> uploadRankCB;
    internal Action<string> getRanksDataCB;
    /// <summary>
    /// Results arriving with no callback set are dropped silently.
    /// </summary>
    void OnUploadRankScoreResultReceiver(string data)
    {
        if (uploadRankCB != null) uploadRankCB(data);
    }
    void OnGetRankDataResultReceiver(string data)
    {
        if (getRanksDataCB != null) getRanksDataCB(data);
    }
}
