/*
 * Bridges Unity and the Android activity for a payment channel. Awake publishes the instance
 * through Me. UnityToAndroidBuy sends a pipe-joined order string to the Java Pay method, and
 * QuitGame calls the Java QuitGame method. VIVOBuyCallBack turns a purchase message into a
 * PurchaseDropModule.PurchaseDrop(day, priceId) call. Every Java call swallows its exceptions.
 */
using UnityEngine;


public class Android_Vivo : MonoBehaviour {
    static Android_Vivo ms_me;

    /// <summary>
    /// Null until Awake runs; a second instance's Awake overwrites it.
    /// </summary>
    public static Android_Vivo Me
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
        string _prams;
        // Joined as buykey|ShopName|ShopDesc|Price whatever the argument order, e.g. ("6", "Gems",
        // "Pack", "k1") gives "k1|Gems|Pack|6".
        _prams = buykey + "|" + ShopName + "|" + ShopDesc + "|" + Price;

        try
        {
            //VIVO支付
            jo.Call("Pay", new object[] {  _prams });
        }
        catch (System.Exception)
        {

        }
    }

    /// <summary>
    /// VIVO支付回调事件        
    /// 解析格式： Survivor_第几天_商品Key_********************-Game每句的开头都适用这个算法
    /// </summary>
    /// <param name="message"></param>
    public void VIVOBuyCallBack(string message)
    {
        // Index 3 is read before anything is parsed, so a message with fewer than four '_' parts
        // throws. int.Parse throws on a non-numeric day or id, and a message without both markers
        // is ignored.
        string[] data = message.Split('_');

        if (data[0].Contains("Survivor") && data[3].Contains("Game"))
        {
            int duyDay = int.Parse(data[1]);
            int priceId = int.Parse(data[2]);
            PurchaseDropModule.PurchaseDrop(duyDay, priceId);
        }
    }

    /// <summary>
    /// 调用退出SDK方法（原生Java方法设计不好只能这样写测试了。。。）
    /// </summary>
    public void QuitGame()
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
            //VIVO退出
            jo.Call("QuitGame");
        }
        catch (System.Exception)
        {

        }
    }

    /// <summary>
    /// VIVO实名认证回调方法
    /// </summary>
    /// <param name="info"></param>
    public void GetRealNameInfo(string info)
    {
    }


}
