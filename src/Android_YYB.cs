using System;
using UnityEngine;

/// <summary>
/// The YYB channel: QQ and WeChat sign-in and payment through the channel's Android SDK.
/// </summary>
public class Android_YYB : MonoBehaviour
{
    static Android_YYB ms_me;

    public static Android_YYB Me
    {
        get
        {
            return ms_me;
        }
    }

    void Awake()
    {
        ms_me = this;
    }

    //调用android的方法
    public void UnityToAndroidBuy(string Price, string ShopName, string ShopDesc, string buykey)
    {
        // Same "key|name|desc|price" format as the other channels.
        CallActivity("YYBPay", buykey + "|" + ShopName + "|" + ShopDesc + "|" + Price);
    }

    public void LogInQQ()
    {
        CallActivity("LoginQQ");
    }

    public void LogINWX()
    {
        CallActivity("LoginWX");
    }

    void CallActivity(string method, params object[] args)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        if (jo == null)
        {
            Debug.LogError("获得不到JAVA对象");
            return;
        }
        try
        {
            jo.Call(method, args);
        }
        catch (Exception)
        {
        }
    }
}
