/*
 * Bridges Unity and the Android activity for a payment channel. Awake publishes the instance
 * through Me. UnityToAndroidBuy packs the order into one pipe-separated string for the Java doPay
 * method, and ExitGame calls the Java ExitGame method. OppoBuyCallBack parses a purchase message
 * into a day and a price id for PurchaseDropModule.PurchaseDrop. Exceptions from the Java calls
 * are caught and dropped, so callers learn nothing of a failure.
 */
using System;
using UnityEngine;

public class Android_Oppo : MonoBehaviour
{
    static Android_Oppo ms_me;

    /// <summary>
    /// Null until Awake has run; the newest instance to wake replaces any earlier one.
    /// </summary>
    public static Android_Oppo Me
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
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        if (jo == null)
        {
            Debug.LogError("获得不到JAVA对象");
            return;
        }
        // The field order is buykey, ShopName, ShopDesc, Price, not the parameter order. For
        // example, ("6", "Gems", "Pack", "k1") becomes "k1|Gems|Pack|6". A value containing "|"
        // adds extra fields.
        string _prams;

        //自定义的格式(自定义这个格式原因:省的统一通过传对象来new对象转换,只要将所有的数据排列成数组发给原生就行,省的改来改去)
        _prams = buykey + "|" + ShopName + "|" + ShopDesc + "|" + Price;

        try
        {
            //OPPO支付
            jo.Call("doPay", new object[] { _prams });
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// OPPO支付回调事件        
    /// //解析格式： Survivor_第几天_商品Key_********************-Game每句的开头都适用这个算法
    /// </summary>
    /// <param name="message"></param>
    public void OppoBuyCallBack(string message)
    {
        // Needs at least four parts, with "Survivor" in the first and "Game" in the fourth;
        // "Survivor_3_7_xGame" calls PurchaseDrop(3, 7), and a non-matching message does nothing.
        string[] data = message.Split('_');

        if (data[0].Contains("Survivor") && data[3].Contains("Game"))
        {
            int duyDay = int.Parse(data[1]);
            int priceId = int.Parse(data[2]);
            PurchaseDropModule.PurchaseDrop(duyDay, priceId);
        }
    }

    ///<summary>
    ///oppo渠道退出游戏
    /// </summary>
    public void ExitGame()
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
            //OPPO退出
            jo.Call("ExitGame");
        }
        catch (Exception)
        {

        }
    }

    /// <summary>
    /// 实名认证回调方法
    /// </summary>
    /// <param name="info"></param>
    public void GetRealNameInfo(string info)
    {
    }
}
