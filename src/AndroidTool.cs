/*
 * Bridges Unity code to methods on the current Android activity. A lazily created singleton
 * fetches the activity once in Awake, and each public method logs and then calls one activity
 * method whose name is kept in a static string field. Video ads are tied to callbacks: CallAdEvent
 * stores a delegate under the ad type's number and passes that number as a string to the activity,
 * and AdSuccessCallBack parses the number back and invokes the stored delegate. A release-version
 * string saved in PlayerPrefs selects which optional UI objects UpdateVersion switches on.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class AndroidTool : MonoBehaviour
{
    private static AndroidTool _single;

    /// <summary>
    /// 公开得静态单例
    /// </summary>
    public static AndroidTool single
    {
        get
        {
            // The first access creates a GameObject named objName and adds this component, which
            // runs Awake before the getter returns; DontDestroyOnLoad keeps that object, and so
            // the stored callbacks, across scene loads.
            if (_single == null)
            {
                GameObject obj = new GameObject(objName);
                _single = obj.AddComponent<AndroidTool>();
                DontDestroyOnLoad(obj);
            }
            return _single;
        }
    }

    private AndroidJavaClass jc;

    private AndroidJavaObject jo;

    /// <summary>
    /// 广告回调委托
    /// </summary>
    public delegate void AdCallBack();

    /// <summary>
    ///储存委托，对应 int状态—委托
    /// </summary>
    private Dictionary<int, Delegate> actions;

    /// <summary>
    ///对象名
    /// </summary>
    private static string objName = "AndroidObj";

    /// <summary>
    /// 视频广告1
    /// </summary>
    private static string gameVideo1 = "GameVideo1";

    /// <summary>
    /// 插屏广告1
    /// </summary>
    private static string gameVideo2 = "ChaPing";

    /// <summary>
    /// 按钮插屏广告1
    /// </summary>
    private static string gameVideo3 = "BtnChaPing";
    /// <summary>
    /// 联系客服
    /// </summary>
    private static string gameVideo4 = "KeFu";
    /// <summary>
    /// 更多精彩
    /// </summary>
    private static string gameVideo5 = "MoreGame";
    /// <summary>
    /// 退出广告
    /// </summary>
    private static string gameVideo6 = "U3DToAndroidExit";
    /// <summary>
    /// 计时广告
    /// </summary>
    private static string gameVideo7 = "TimerAD";
    /// <summary>
    /// 删除广告
    /// </summary>
    private static string gameVideo8 = "DeleteAllAD";
    /// <summary>
    /// 显示广告
    /// </summary>
    private static string showBanner = "ShowBanner";

    /// <summary>
    /// 显示版本
    /// </summary>
    private static string Version = "Version";

    /// <summary>
    /// 是否显示政策
    /// </summary>
    private static string showPrivacy = "showPrivacy";


    private string evaluating = "EVALUATING";

   

    private void Awake()
    {
        actions = new Dictionary<int, Delegate>();
        // Every AndroidToolEnum value gets a key up front with a null delegate, so the indexer in
        // CallAdEvent, AdSuccessCallBack and RemoveEvent finds a key for any enum value; a number
        // that is not an enum value throws KeyNotFoundException there.
        foreach (int sEnum in Enum.GetValues(typeof(AndroidToolEnum)))
        {
            actions.Add(sEnum, null);
        }
        // The activity object is read once here and reused by every jo.Call below.
        jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
    }


    /// <summary>
    /// 选择包
    /// <para>渠道包选择</para>
    /// </summary>
    public void IniVersion()
    {
        Debug.Log(String.Format("选择版本"));
        jo.Call(Version);
    }

    /// <summary>
    /// 调用广告事件
    /// </summary>
    /// <param name="type">类型对应的广告值</param>
    /// <param name="callBack">回调方法</param>
    public void CallAdEvent(AndroidToolEnum type, AdCallBack callBack)
    {
        // Assignment replaces any delegate already stored for this type rather than adding to it,
        // so only the latest callback per type runs.
        actions[(int)type] = callBack;
        Ad1Func(type);
    }

    /// <summary>
    /// 视频广告
    /// </summary>
    private void Ad1Func(AndroidToolEnum type = AndroidToolEnum.None)
    {
        Debug.Log(String.Format("视频广告{0}", type));
        // The type travels as its decimal number in a string; an enum value numbered 2 is sent as
        // "2", the form AdSuccessCallBack parses back.
        jo.Call(gameVideo1, ((int)type).ToString());
    }

    public void Ad2Func()
    {
        Debug.Log(String.Format("插屏广告"));
        jo.Call(gameVideo2);
    }

    public void Ad3Func()
    {
        Debug.Log(String.Format("按钮插屏广告"));
        jo.Call(gameVideo3);
    }

    public void AdBanner()
    {
        Debug.Log(String.Format("Banner广告"));
        jo.Call(showBanner);

    }

    /// <summary>
    /// 显示政策
    /// </summary>
    public void ShowYs()
    {
        Debug.Log(String.Format("显示隐私协议"));
        jo.Call(showPrivacy);
    }

    /// <summary>
    /// 联系客服
    /// </summary>
    public void KeFu()
    {
        Debug.Log("联系客服");
        jo.Call(gameVideo4);
    }

    /// <summary>
    /// 更多精彩
    /// </summary>
    public void MoreGame()
    {
        Debug.Log("更多精彩");
        jo.Call(gameVideo5);
    }

    /// <summary>
    /// 退出广告
    /// </summary>
    public void ExitCallBack()
    {
        Debug.Log(String.Format("退出广告"));
        jo.Call(gameVideo6);
    }

    /// <summary>
    /// 计时广告
    /// </summary>
    public void TimerAD()
    {
        Debug.Log(String.Format("计时广告"));
        jo.Call(gameVideo7);
    }
    /// <summary>
    /// 清理广告
    /// </summary>
    public void DeleteAllAD()
    {
        Debug.Log(String.Format("删除广告"));
        jo.Call(gameVideo8);
    }

    //安卓回调数据
    private void AdSuccessCallBack(string iStr = "0")
    {
        int i = int.Parse(iStr);
        // A stored null, whether never set or emptied by RemoveEvent, raises an exception instead
        // of being skipped; int.Parse above also throws on text that is not a whole number.
        if (actions[i] == null)
        {
            throw new Exception(String.Format("此委托没有数据{0}", (AndroidToolEnum)i));
        }
        else
        {
            ((AdCallBack)actions[i])();
        }
    }

    /// <summary>
    /// 反监听事件
    /// </summary>
    public void RemoveEvent(AndroidToolEnum type, AdCallBack callBack)
    {
        // Delegate.Remove returns null once the last matching callback is taken out, which leaves
        // the slot in the state AdSuccessCallBack rejects with an exception.
        actions[(int)type] = Delegate.Remove((AdCallBack)actions[(int)type], callBack);
    }

    /// <summary>
    /// 设置发行版本号
    /// </summary>
    public void SetVersion(string version)
    {
        PlayerPrefs.SetString("VersionNum", version);
    }
    /// <summary>
    /// 获取发行版本号
    /// </summary>
    public string GetVersion()
    {
        // Returns an empty string when nothing has been saved under this key.
        return PlayerPrefs.GetString("VersionNum", "");
    }

    /// <summary>
    /// 版本功能对应配置
    /// </summary>
    public void UpdateVersion(GameObject kefu, GameObject moregame)
    {
        Debug.Log("zzz更新版本配置");
        // Objects are only switched on here, never off. One recognised value enables kefu alone,
        // the other enables both moregame and kefu; "Other", an unsaved version and any unmatched
        // string leave both as they were.
        switch (GetVersion())
        {
            case "Vivo":
                kefu.SetActive(true);
                break;
            case "Oppo":
                moregame.SetActive(true);
                kefu.SetActive(true);
                break;
            case "Other":
                break;
        }
    }
}
