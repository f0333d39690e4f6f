// Stand-in for the phone's com.unity3d.player.UnityPlayer: the current activity, and UnitySendMessage, the way
// the device answers the game (a message with one string to a named GameObject, delivered here at once).
// On a phone the message arrives a frame later, after any older object of that name has gone; delivered
// at once, it goes to the newest live object of that name.
using System.Linq;
using UnityEngine;

namespace com.unity3d.player
{
    public static class UnityPlayer
    {
        public static AndroidJavaObject currentActivity = new AndroidJavaObject();

        public static void UnitySendMessage(string gameObject, string methodName, string message)
        {
            GameObject go = EngineHost.Objects.LastOrDefault(g => g.activeInHierarchy && g.name == gameObject);
            if (go == null) Debug.LogError("UnitySendMessage: no GameObject " + gameObject + " for " + methodName);
            else go.SendMessage(methodName, message);
        }
    }
}
