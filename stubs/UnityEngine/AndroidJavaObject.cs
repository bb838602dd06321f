// Stand-in for the phone's ad service behind AndroidTool: not Unity's code, nor the phone's.
// The current activity does the phone's part: a rewarded video plays to its end and answers
// AdSuccessCallBack on "AndroidObj", as UnitySendMessage would; Version answers SetVersion with
// the channel in the environment variable AD_CHANNEL ("Other" when unset); the other ads and
// pages are logged; any other method fails, as a missing Java method does.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        private static readonly Dictionary<string, string> pages = new Dictionary<string, string>
        {
            { "ChaPing", "interstitial ad" },
            { "BtnChaPing", "button interstitial ad" },
            { "ShowBanner", "banner ad" },
            { "showPrivacy", "privacy policy page" },
            { "KeFu", "customer service page" },
            { "MoreGame", "more games page" },
            { "U3DToAndroidExit", "exit ad" },
            { "TimerAD", "timed ad" },
            { "DeleteAllAD", "removal of every ad on screen" }
        };

        public void Call(string methodName, params object[] args)
        {
            if (methodName == "GameVideo1")
            {
                Debug.Log("[phone] GameVideo1: rewarded video " + args[0] + " played to the end");
                UnitySendMessage("AndroidObj", "AdSuccessCallBack", args[0]);
            }
            else if (methodName == "Version")
            {
                UnitySendMessage("AndroidObj", "SetVersion", Environment.GetEnvironmentVariable("AD_CHANNEL") ?? "Other");
            }
            else if (pages.ContainsKey(methodName))
            {
                Debug.Log("[phone] " + methodName + ": shows the " + pages[methodName]);
            }
            else
            {
                throw new MissingMethodException("java.lang.NoSuchMethodError: no method " + methodName + " on the activity");
            }
        }

        private static void UnitySendMessage(string objectName, string methodName, object message)
        {
            GameObject.Find(objectName).SendMessage(methodName, message);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
        }

        /// <summary>The only static that the scripts read is the current activity.</summary>
        public T GetStatic<T>(string fieldName)
        {
            return (T)(object)new AndroidJavaObject();
        }
    }
}
