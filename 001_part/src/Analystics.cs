using UnityEngine;

/// <summary>
/// 架平台统计
/// </summary>
class Analystics
{
#if UNITY_ANDROID
    AndroidJavaClass mJava;
#endif

    internal void Init()
    {
        if (Application.isEditor)
            return;
#if UNITY_ANDROID
        mJava = new AndroidJavaClass("com.games.gp.sdks.analysis.Analystics");
#endif
    }

    public void SendLog(string category, string action, string label)
    {
        if (Application.isEditor)
            return;
#if UNITY_ANDROID
        if (mJava == null)
            return;
        mJava.CallStatic("Send", category, action, label);
#endif
    }

}
