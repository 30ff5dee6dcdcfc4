/*
 * Bridges Unity and the Android activity for a payment channel. Awake publishes the instance
 * through Me. The buy and exit methods look up UnityPlayer.currentActivity and call a Java method
 * on it by name, dropping any exception, so callers get no result. MIBuyCallBack parses a purchase
 * message and passes its day and price id to PurchaseDropModule.PurchaseDrop.
 */
using UnityEngine;

public class Android_MI : MonoBehaviour
{

    static Android_MI ms_me;
    /// <summary>
    /// Null until an Awake has run; a later Awake from another instance replaces the stored one.
    /// </summary>
    public static Android_MI Me
    {
        get { return ms_me; }
    }


    void Awake()
    {
        ms_me = this;
    }

    //调用android的方法
    public void UnityToAndroidBuy(string buykey)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        if (jo == null)
        {
            Debug.LogError("获得不到JAVA对象");
            return;
        }
        
        string _prams ;
        // The buy key goes to the Java method unchanged, as the only element of the argument
        // array.
        _prams = buykey ;
        try
        {
            //小米支付
            jo.Call("MiPay", new object[] {   _prams });
        }
        catch (System.Exception)
        {
         
        }
    }

    /// <summary>
    /// 小米支付回调事件        
    //解析格式： Survivor_第几天_商品Key_********************-Game每句的开头都适用这个算法
    /// </summary>
    /// <param name="message"></param>
    public void MIBuyCallBack(string message)
    {
        // Example: "Survivor_5_2_xGame" splits into four parts and calls PurchaseDrop(5, 2). A
        // message with fewer than four parts, or a non-numeric day or id, throws here instead.
        string[] data = message.Split('_');

        if (data[0].Contains("Survivor") && data[3].Contains("Game"))
        {
            int duyDay = int.Parse(data[1]);
            int priceId = int.Parse(data[2]);
            PurchaseDropModule.PurchaseDrop(duyDay, priceId);
        }
    }
    ///<summary>
    ///小米渠道退出游戏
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
            //小米退出
            jo.Call("QuitGame");
        }
        catch (System.Exception)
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
