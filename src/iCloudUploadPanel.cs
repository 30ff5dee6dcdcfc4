/*
 * Runs the panel for backing up and restoring save files. The Upload and Down buttons check the
 * network, sign-in and stored account id, then open a confirmation view. Confirming starts a
 * transfer and a looping progress bar. Uploads zip the save folder on a worker thread and then
 * hand off to IAPExample.Me. Downloads are requested from IAPExample.Me, and DownFileCallBack
 * unzips and moves the files on a worker thread. The transfer paths set UpResult, and once it is
 * nonzero Update hides the progress view and calls SetResult to show the outcome and save or
 * reload the data.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using System.IO;

public class iCloudUploadPanel : MonoBehaviour
{
    //单例
    static private iCloudUploadPanel ms_me;
    static public iCloudUploadPanel Me { get { return ms_me; } }

    private Text TitleText, DescText;
    private Button UploadBtn, DownBtn, RetBtn;

    private Transform UpLoadUI;
    private Text UpLoadUITitleText, UpLoadUISecondTitleText, UpLoadUIDescText;
    private Button UpLoadUITrueBtn, UpLoadUIFalseBtn, UpLoadUIRetBtn;

    private Transform ProgressUITrans;
    private Text ProgressTitleText;
    private Image ProgressSliderImage;

    private Transform ResultUITrans;
    private Text ResultDescText;
    private Button ResultUIBtn;

    private GameSystem GSystem;
    /// <summary>
    /// Holds the failure text of the last download. It is set when DownFileCallBack reports a
    /// failure and cleared before each new download.
    /// </summary>
    private string DownResultDesc = string.Empty;
    /// <summary>
    /// UpResult is 0 while a transfer is pending, 1 on success and 2 on failure. UpType is 1 for
    /// upload and 2 for download, and it decides which texts and which transfer the shared views
    /// use.
    /// </summary>
    private int UpResult = 0, UpType = 0;

    void Awake()
    {
        ms_me = this;
    }

    #region 初始化
    // 初始化
    void Start()
    {
        // Sign-in is started first and completes through its callback. GSystem must be fetched
        // before Init, because Init reads its iCloudUpTime.
        LogIn();
        GSystem = PlayerData.Me.GetGSystem();

        TitleText = transform.FindChild("Title").GetComponent<Text>();
        DescText = transform.FindChild("Desc").GetComponent<Text>();
        UploadBtn = transform.FindChild("Upload").GetComponent<Button>();
        DownBtn = transform.FindChild("Down").GetComponent<Button>();
        RetBtn = transform.FindChild("Ret").GetComponent<Button>();

        UpLoadUI = transform.FindChild("UpLoadUI");
        UpLoadUITitleText = UpLoadUI.FindChild("Title").GetComponent<Text>();
        UpLoadUISecondTitleText = UpLoadUI.FindChild("STitle").GetComponent<Text>();
        UpLoadUIDescText = UpLoadUI.FindChild("Desc").GetComponent<Text>();
        UpLoadUIRetBtn = UpLoadUI.FindChild("Ret").GetComponent<Button>();
        UpLoadUITrueBtn = UpLoadUI.FindChild("True").GetComponent<Button>();
        UpLoadUIFalseBtn = UpLoadUI.FindChild("False").GetComponent<Button>();

        ProgressUITrans = transform.FindChild("ProgressUI");
        ProgressTitleText = ProgressUITrans.FindChild("Title").GetComponent<Text>();
        ProgressSliderImage = ProgressUITrans.FindChild("Slider/Image").GetComponent<Image>();

        ResultUITrans = transform.FindChild("ResultUI");
        ResultDescText = ResultUITrans.FindChild("Desc").GetComponent<Text>();
        ResultUIBtn = ResultUITrans.FindChild("Button").GetComponent<Button>();

        UploadBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(520);
        DownBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(521);
        UploadBtn.transform.FindChild("Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(522);
        DownBtn.transform.FindChild("Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(523);
        UpLoadUIFalseBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(112);
        ResultUIBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);

        UploadBtn.onClick.AddListener(OnClickUpLoad);
        DownBtn.onClick.AddListener(OnClickDown);
        RetBtn.onClick.AddListener(OnClose);

        UpLoadUITrueBtn.onClick.AddListener(OnClickUploadTrue);
        UpLoadUIFalseBtn.onClick.AddListener(OnClickUploadFalse);
        UpLoadUIRetBtn.onClick.AddListener(OnClickUploadFalse);

        ResultUIBtn.onClick.AddListener(OnClickReslutBtn);

        // Init needs the views found above, so it has to run after them.
        Init();

        // Removes any zip file or move folder still on disk before a transfer uses those paths.
        string ZipPath = GameFilePath.GetZipPath();
        if(File.Exists(ZipPath))
        {
            File.Delete(ZipPath);
        }

        string MoveFolder = GameFilePath.GetMoveFloderPath();
        if(Directory.Exists(MoveFolder))
        {
            Directory.Delete(MoveFolder, true);
        }
    }

    /// <summary>
    /// 登录
    /// </summary>
    void LogIn()
    {
        // Returns without signing in when there is no network. Authenticate is requested only when
        // the local user is not already signed in.
        if(Application.internetReachability == NetworkReachability.NotReachable)
            return;

        if(!Social.localUser.authenticated)
            Social.localUser.Authenticate(AuthenticateCallBack);
    }

    /// <summary>
    /// 登录回调
    /// </summary>
    /// <param name="Success"></param>
    void AuthenticateCallBack(bool Success)
    {
        if(!Success)
            return;
    }

    /// <summary>
    /// 初始化
    /// </summary>
    void Init()
    {
        UpLoadUI.gameObject.SetActive(false);
        ProgressUITrans.gameObject.SetActive(false);
        ResultUITrans.gameObject.SetActive(false);
        TitleText.text = DescFormat.GetWorldStockDesc(519);

        string sttings = string.Empty;
        // An empty upload time means SetResult has recorded no upload, so a placeholder text is
        // shown instead.
        if (GSystem.iCloudUpTime == string.Empty)
            sttings = DescFormat.GetWorldStockDesc(525);
        else
            sttings = GSystem.iCloudUpTime;

        DescText.text = DescFormat.GetWorldStockDesc(517) + "\n" + sttings + "\n\n" + DescFormat.GetWorldStockDesc(518);
    }

    /// <summary>
    /// 初始化上传上传UI
    /// </summary>
    void InitUploadUI()
    {
        // Clearing UpResult here lets the next progress view run, because Update ends the progress
        // view as soon as UpResult is nonzero.
        UpResult = 0;
        UpLoadUI.gameObject.SetActive(true);

        if (UpType == 1)
        {
            UpLoadUITitleText.text = DescFormat.GetWorldStockDesc(520);
            UpLoadUISecondTitleText.text = DescFormat.GetWorldStockDesc(502);
            UpLoadUIDescText.text = DescFormat.GetWorldStockDesc(503) + "\n" + DescFormat.GetWorldStockDesc(504) + "\n" + DescFormat.GetWorldStockDesc(505)
                                + "\n" + DescFormat.GetWorldStockDesc(506) + "\n" + DescFormat.GetWorldStockDesc(507);
            UpLoadUITrueBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(494);
        }
        else
        {
            UpLoadUITitleText.text = DescFormat.GetWorldStockDesc(521);
            UpLoadUISecondTitleText.text = DescFormat.GetWorldStockDesc(508);
            UpLoadUIDescText.text = DescFormat.GetWorldStockDesc(509) + "\n" + DescFormat.GetWorldStockDesc(510) + "\n" + DescFormat.GetWorldStockDesc(511)
                                + "\n" + DescFormat.GetWorldStockDesc(512) + "\n" + DescFormat.GetWorldStockDesc(513);
            UpLoadUITrueBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(524);
        }
    }

    /// <summary>
    /// 初始化上传过程UI
    /// </summary>
    int ProgressSpeed = 0;
    void InitProgressUI()
    {
        ProgressUITrans.gameObject.SetActive(true);

        if (UpType == 1)
            ProgressTitleText.text = DescFormat.GetWorldStockDesc(488);
        else
            ProgressTitleText.text = DescFormat.GetWorldStockDesc(514);
        
        ProgressSliderImage.fillAmount = 0;
        // Random.Range with ints excludes the maximum, so the speed is 1, 2 or 3 fill units per
        // second. At 2, the bar fills in 0.5 s.
        ProgressSpeed = UnityEngine.Random.Range(1, 4);
    }

    /// <summary>
    /// 设置结果
    /// </summary>
    public void SetResult()
    {
        ResultUITrans.gameObject.SetActive(true);

        // A successful upload records the time and saves through PlayerData. A successful download
        // loads the unpacked files.
        if (UpResult == 1)
        {
            if (UpType == 1)
            {
                ResultDescText.text = DescFormat.GetWorldStockDesc(489);
                GSystem.iCloudUpTime = System.DateTime.Now.ToString();
                PlayerData.Me.SaveFile();
            }
            else
            {
                ResultDescText.text = DescFormat.GetWorldStockDesc(515);
                PlayerData.Me.LoadFile();
            }
        }
        else
        {
            //上传下载失败原因
            if (UpType == 1)
                ResultDescText.text = DescFormat.GetWorldStockDesc(490);
            else
            {
                // Uses the specific failure text from DownFileCallBack when one was set.
                if (DownResultDesc == string.Empty)
                    ResultDescText.text = DescFormat.GetWorldStockDesc(516);
                else
                    ResultDescText.text = DownResultDesc;
            }
        }
    }

    /// <summary>
    /// 按下上传按钮
    /// </summary>
    void OnClickUpLoad()
    {
        if(Application.internetReachability == NetworkReachability.NotReachable)
        {
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(498));
            return;
        }

        if(Social.localUser.authenticated)
        {
            // A transfer is allowed only when no account id is stored or the stored id matches the
            // signed-in user. Otherwise a hint is shown and nothing opens.
            if(GSystem.iCloudID == string.Empty || GSystem.iCloudID == Social.localUser.id)
            {
                UpType = 1;
                InitUploadUI();
            }
            else
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(500));
        }
        else
        {
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(499));
        }
    }

    /// <summary>
    /// 按下下载按钮
    /// </summary>
    void OnClickDown()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(498));
            return;
        }

        if (Social.localUser.authenticated)
        {
            if(GSystem.iCloudID == string.Empty || GSystem.iCloudID == Social.localUser.id)
            {
                UpType = 2;
                InitUploadUI();
            }
            else
            {
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(500));
            }
        }
        else
        {
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(499));
        }
    }

    /// <summary>
    /// 按下上传界面 取消按钮
    /// </summary>
    void OnClickUploadFalse()
    {
        UpLoadUI.gameObject.SetActive(false);
    }

    /// <summary>
    /// 按下上传界面 上传按钮
    /// </summary>
    void OnClickUploadTrue()
    {
        if(Application.internetReachability == NetworkReachability.NotReachable)
        {
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(498));
            return;
        }

        // The network and sign-in are checked again when the user confirms. The progress view
        // opens before the transfer starts, so it is already visible when a result arrives.
        if(Social.localUser.authenticated)
        {
            InitProgressUI();
            if (UpType == 1)
                UploadFileToiCloud();
            else
            {
                // Clears the previous failure text so that SetResult does not show an old message.
                DownResultDesc = string.Empty;
                DownFileForiCloud();
            }
        }
        else
        {
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(499));
        }
    }

    /// <summary>
    /// 按下结果按钮
    /// </summary>
    void OnClickReslutBtn()
    {
        ResultUITrans.gameObject.SetActive(false);
        // Returns to the confirmation view for the same UpType, and InitUploadUI also clears
        // UpResult for a retry.
        InitUploadUI();
    }

    /// <summary>
    /// 退出面板
    /// </summary>
    void OnClose()
    {
        // Closes this panel through LoadPanel, using its GameObject name.
        LoadPanel.ClosePanel(name);
    }
    #endregion

    #region 上传或下载
    /// <summary>
    /// Zips the save folder into the zip path. Because it is started with BeginInvoke, it runs on a
    /// thread-pool thread and the UI keeps updating while it works.
    /// </summary>
    System.Func<string, bool> UpFileEvent = (string EmaliName) => {
        FileCompression FilCom = new FileCompression();
        return FilCom.Zip(GameFilePath.GetFileParPath(), GameFilePath.GetZipPath(), true);
    };

    /// <summary>
    /// 上传文件到iCloud
    /// </summary>
    void UploadFileToiCloud()
    {
        // This completion callback runs on the worker thread. A failed zip sets UpResult to 2
        // directly. A successful zip calls IAPExample.Me.FileToiCloud, and UpResult stays 0 until
        // GetUploadCallBack sets it.
        UpFileEvent.BeginInvoke("Survivor2-" + Social.localUser.id, (ar) => {
            bool Result = UpFileEvent.EndInvoke(ar);
            if(Result)
            {
                IAPExample.Me.FileToiCloud();
            }
            else
            {
                UpResult = 2;
            }
        }, null);
    }

    /// <summary>
    /// 上传回调
    /// </summary>
    /// <param name="isSuccess"></param>
    public void GetUploadCallBack(bool isSuccess)
    {
        // Any nonzero value ends the progress view on the next Update.
        if (isSuccess)
            UpResult = 1;
        else
            UpResult = 2;
    }

    /// <summary>
    /// 下载文件
    /// </summary>
    void DownFileForiCloud()
    {
        // UpResult stays 0 until DownFileCallBack sets it.
        IAPExample.Me.DownForiCloud();
    }

    System.Func<bool> DownFileEvent = () => {
        bool Result = true;
        if(Result)
        {
            FileCompression FilCom = new FileCompression();
            // Unpacks the downloaded zip, then moves the unpacked folder onto the save folder. If
            // either step fails, the result is false.
            Result = FilCom.UnZip(GameFilePath.GetZipPath(), GameFilePath.GetUnZipPath(), true);
            if (Result)
            {
                return FilCom.MoveFolder(GameFilePath.GetMoveFloderPath(), GameFilePath.GetFileParPath());
            }
            else
                return false;
        }
        else
            return false;
    };
    public void DownFileCallBack(bool IsDownSuccess)
    {
        if(IsDownSuccess)
        {
            // After a successful download, the unzip and move run on a thread-pool thread, and
            // UpResult is set from there once they finish.
            DownFileEvent.BeginInvoke((ar) => {
                bool Result = DownFileEvent.EndInvoke(ar);
                if (Result)
                    UpResult = 1;
                else
                    UpResult = 2;
            }, null);
        }
        else
        {
            UpResult = 2;
            // A failed download sets its own failure text, which SetResult shows instead of the
            // generic one.
            DownResultDesc = DescFormat.GetWorldStockDesc(501);
        }
    }
    #endregion

    void Update()
    {
        if (ProgressUITrans.gameObject.activeSelf)
        {
            // The bar loops while the transfer is pending and does not follow the real progress.
            // Each time it reaches 1, it restarts from 0 with a new random speed.
            if (ProgressSliderImage.fillAmount < 1)
                ProgressSliderImage.fillAmount += ProgressSpeed * Time.deltaTime;
            else
            {
                ProgressSliderImage.fillAmount = 0;
                ProgressSpeed = UnityEngine.Random.Range(1, 4);
            }

            // Checked on every frame while the progress view is visible, so results set from
            // worker threads are picked up here on the main thread.
            if (UpResult != 0)
            {
                ProgressUITrans.gameObject.SetActive(false);
                SetResult();
            }
        }
    }
}
