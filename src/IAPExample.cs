using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The iOS store and iCloud bridge on the scene object. The native side answers through callbacks
/// on the main thread: a purchase's grant would come back from the App Store, which never confirms
/// one here (unpaid); the cloud drive's results go to iCloudUploadPanel's result hooks.
/// </summary>
public class IAPExample : MonoBehaviour
{
    static IAPExample ms_me;
    public static IAPExample Me
    {
        get { return ms_me; }
    }

    /// <summary>
    /// The cloud's answers, queued from the worker threads that call FileToiCloud.
    /// </summary>
    readonly Queue<KeyValuePair<string, bool>> Results = new Queue<KeyValuePair<string, bool>>();

    void Awake()
    {
        ms_me = this;
    }

    /// <summary>
    /// Would load the products from the App Store, which is not here.
    /// </summary>
    public void Init()
    {
    }

    /// <summary>
    /// 购买商品: the request goes to the App Store while PayStateHintPanel shows it pending; the
    /// grant comes only from its confirmation. The App Store that is not here answers every
    /// request unpaid, as a failed payment.
    /// </summary>
    public void BuyCommodity(string productId)
    {
        Debug.Log("App Store purchase requested: " + productId);
        LoadPanel.AddPanel("PayStateHintPanel");
        PayStateHintPanel.Me.SetIsPayFail(string.Empty);
    }

    /// <summary>
    /// 恢复购买: restores what the App Store confirmed for this account.
    /// </summary>
    public void restore()
    {
        Debug.Log("App Store restore requested");
    }

    public void FileToiCloud()
    {
        Answer("GetUploadCallBack", CloudDrive.Upload(GameFilePath.GetZipPath(), CloudName()));
    }

    public void DownForiCloud()
    {
        Answer("DownFileCallBack", CloudDrive.Download(CloudName(), GameFilePath.GetZipPath()));
    }

    /// <summary>
    /// The save is kept in the cloud under the player's Game Center id, as the upload names it.
    /// </summary>
    static string CloudName()
    {
        return "Survivor2-" + Social.localUser.id + ".zip";
    }

    void Answer(string hook, bool ok)
    {
        lock (Results)
        {
            Results.Enqueue(new KeyValuePair<string, bool>(hook, ok));
        }
    }

    void Update()
    {
        lock (Results)
        {
            while (Results.Count > 0)
            {
                KeyValuePair<string, bool> result = Results.Dequeue();
                if (iCloudUploadPanel.Me == null)
                    continue;
                if (result.Key == "GetUploadCallBack")
                    iCloudUploadPanel.Me.GetUploadCallBack(result.Value);
                else
                    iCloudUploadPanel.Me.DownFileCallBack(result.Value);
            }
        }
    }
}
