/*
 * Lets the player send a bug report. The main button opens an email form when the network is
 * reachable. Confirming the form checks the address, stores the send time and description, and
 * starts UpFileEvent on a background thread. UpFileEvent zips the game files, uploads them over
 * FTP and returns whether that worked. Meanwhile Update loops a progress bar until the background
 * callback sets UpResult to 1 or 2, then shows the result view. Start also deletes any zip file
 * and transfer folder left from an earlier run.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Text.RegularExpressions;
using System.IO;

public class BugPanel : MonoBehaviour {

    private Text TitleText;
    private Text DescText;
    private Button Btn;
    private Button RetBtn;

    //上传信息UI
    private Transform EMailUI;
    private Text EmailPathTitleText;
    private InputField EmailPathInputField;
    private Text EmailPathDescText;
    private InputField EmailDescInputField;
    private Button EmailTrueBtn;
    private Button EmailFalseBtn;

    //进度条UI
    private Transform ProgressUITrans;
    private Text ProgressTitleText;
    private Image ProgressSliderImage;

    //结果UI
    private Transform ResultUITrans;
    private Text ResultDescText;
    private Button ResultUIBtn;

    GameSystem GSystem;
    /// <summary>
    /// 0 while no result is known, 1 after a successful upload and 2 after a failed one. The
    /// background callback writes it and Update reads it.
    /// </summary>
    int UpResult;

    /// <summary>
    /// 压缩并且上传文件
    /// </summary>
    System.Func<string, bool> UpFileEvent = (EmaliName) =>
    {
        //先压缩文件
        FileCompression f = new FileCompression();
        f.Zip(GameFilePath.GetFileParPath(), GameFilePath.GetZipPath(), false);

        //打开FTP上传文件
        return FtpTest.Me.UpText("Bug", EmaliName);
    };

    /// <summary>
    /// 初始化
    /// </summary>
    void Start()
    {
        GSystem = PlayerData.Me.GetGSystem();

        TitleText = this.transform.FindChild("Title").GetComponent<Text>();
        DescText = this.transform.FindChild("Desc").GetComponent<Text>();
        Btn = this.transform.FindChild("Button").GetComponent<Button>();
        RetBtn = this.transform.FindChild("Ret").GetComponent<Button>();

        EMailUI = this.transform.FindChild("EMailUI");
        EmailPathTitleText = EMailUI.FindChild("Path/Title").GetComponent<Text>();
        EmailPathInputField = EMailUI.FindChild("Path/InputField").GetComponent<InputField>();
        EmailPathDescText = EMailUI.FindChild("Desc/Title").GetComponent<Text>();
        EmailDescInputField = EMailUI.FindChild("Desc/InputField").GetComponent<InputField>();
        EmailTrueBtn = EMailUI.FindChild("True").GetComponent<Button>();
        EmailFalseBtn = EMailUI.FindChild("False").GetComponent<Button>();

        ProgressUITrans = this.transform.FindChild("ProgressUI");
        ProgressTitleText = ProgressUITrans.FindChild("Title").GetComponent<Text>();
        ProgressSliderImage = ProgressUITrans.FindChild("Slider/Image").GetComponent<Image>();

        ResultUITrans = this.transform.FindChild("ResultUI");
        ResultDescText = ResultUITrans.FindChild("Desc").GetComponent<Text>();
        ResultUIBtn = ResultUITrans.FindChild("Button").GetComponent<Button>();

        Btn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(491);
        EmailTrueBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(494);
        EmailFalseBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(112);
        ResultUIBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);

        Btn.onClick.AddListener(OnClickBtn);
        RetBtn.onClick.AddListener(OnClose);
        EmailTrueBtn.onClick.AddListener(OnClickEmailTrueBtn);
        EmailFalseBtn.onClick.AddListener(OnClickEmailFalseBtn);
        ResultUIBtn.onClick.AddListener(OnClickReslutBtn);

        // Init hides the form, progress and result views, so the panel always opens on the
        // description.
        Init();

        // Leftovers from an earlier report are removed before a new one can be built.
        string zippath = GameFilePath.GetZipPath();
        if (File.Exists(zippath))
        {
            File.Delete(zippath);
        }
        //删除中转文件夹
        string folderpath = GameFilePath.GetMoveFloderPath();
        if (Directory.Exists(folderpath))
        {
            Directory.Delete(folderpath, true);
        }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    private void Init()
    {
        EMailUI.gameObject.SetActive(false);
        ProgressUITrans.gameObject.SetActive(false);
        ResultUITrans.gameObject.SetActive(false);

        TitleText.text = DescFormat.GetWorldStockDesc(493);
        DescText.text = DescFormat.GetWorldStockDesc(483) + "\n\n" + DescFormat.GetWorldStockDesc(484) + "\n\n" + DescFormat.GetWorldStockDesc(485);
    }

    /// <summary>
    /// 初始化邮箱信息
    /// </summary>
    private void InitEMailUI()
    {
        EMailUI.gameObject.SetActive(true);
        EmailPathTitleText.text = DescFormat.GetWorldStockDesc(492);
        EmailPathInputField.transform.FindChild("Placeholder").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(486);
        EmailPathDescText.text = DescFormat.GetWorldStockDesc(495);
        EmailDescInputField.transform.FindChild("Placeholder").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(486);
    }

    /// <summary>
    /// 初始化进度条信息
    /// </summary>
    private void InitProgressUI()
    {
        ProgressUITrans.gameObject.SetActive(true);
        ProgressTitleText.text = DescFormat.GetWorldStockDesc(488);
        ProgressSliderImage.fillAmount = 0;
        // For ints, Random.Range excludes the upper bound, so the speed is 1, 2 or 3 fills per
        // second.
        ProgressSpeed = UnityEngine.Random.Range(1, 4);
    }

    /// <summary>
    /// 设置结果
    /// </summary>
    public void SetResult()
    {
        ResultUITrans.gameObject.SetActive(true);
        // Any value other than 1 shows the failure text; Update only calls this once UpResult is
        // nonzero.
        if (UpResult == 1)
        {
            ResultDescText.text = DescFormat.GetWorldStockDesc(489);
        }
        else
        {
            ResultDescText.text = DescFormat.GetWorldStockDesc(490);
        }
    }

    /// <summary>
    /// 点击反馈问题
    /// </summary>
    private void OnClickBtn()
    {
        // Only a missing connection is caught here; any other reachability opens the email form.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(498));
        }
        else
        {
            InitEMailUI();
        }
    }

    /// <summary>
    /// 点击确定邮箱信息
    /// </summary>
    private void OnClickEmailTrueBtn()
    {
        // Cleared first, so Update waits for this upload's result rather than the previous one.
        UpResult = 0;
        //判断账号为正常
        Regex rx = new Regex(@"^\s*([A-Za-z0-9_-]+(\.\w+)*@(\w+\.)+\w{2,5})\s*$");
        if (rx.IsMatch(EmailPathInputField.text))
        {
            System.DateTime time = new System.DateTime(1970, 1, 1);
            System.TimeSpan nowtime = System.DateTime.Now.Subtract(time);
            // Whole seconds since the Unix epoch, taken from local time rather than UTC.
            long NowMaxSeconds = (long)nowtime.TotalSeconds;
            Debug.Log("EmailTrue" + NowMaxSeconds);

            //检查是否已经上传过一次了
            if (NowMaxSeconds - long.Parse(GSystem.BugUpTime) >= 0)
            {
                GSystem.BugUpTime = "" + NowMaxSeconds;
                GSystem.BugDesc = EmailDescInputField.text;
                //保存时间
                PlayerData.Me.SaveFile();

                // The progress view is shown before the upload starts, so Update begins animating
                // at once.
                InitProgressUI();
                EMailUI.gameObject.SetActive(false);

                // BeginInvoke runs the upload on a thread-pool thread, and the callback runs there
                // too. The callback only sets UpResult, leaving the UI to Update on the main
                // thread.
                UpFileEvent.BeginInvoke(EmailPathInputField.text, (ar) =>
                {
                    bool result = UpFileEvent.EndInvoke(ar);
                    if (result)
                    {
                        UpResult = 1;
                    }
                    else
                    {
                        UpResult = 2;
                    }
                }, null);
            }
            else
            {
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(496));
            }
        }
        else
        {
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(497));
        }
    }

    /// <summary>
    /// 点击取消邮箱信息
    /// </summary>
    private void OnClickEmailFalseBtn()
    {
        EMailUI.gameObject.SetActive(false);
    }

    /// <summary>
    /// 点击结果按钮
    /// </summary>
    private void OnClickReslutBtn()
    {
        // Hides the result only; the panel stays open until Ret is clicked.
        ResultUITrans.gameObject.SetActive(false);
    }

    void OnClose()
    {
        LoadPanel.ClosePanel(this.name);
    }

    int ProgressSpeed;
    void Update()
    {
        if (ProgressUITrans.gameObject.activeSelf)
        {
            if (ProgressSliderImage.fillAmount < 1)
            {
                // The fill does not track the upload; it wraps to 0 when full and picks a new
                // speed, so speed 2 fills in half a second.
                ProgressSliderImage.fillAmount += (ProgressSpeed * Time.deltaTime);
            }
            else
            {
                ProgressSliderImage.fillAmount = 0;
                ProgressSpeed = UnityEngine.Random.Range(1, 4);
            }

            // Checked every frame while the bar shows, so the result appears on the first frame
            // after the callback sets UpResult.
            if (UpResult != 0)
            {
                ProgressUITrans.gameObject.SetActive(false);
                SetResult();
            }
        }
    }

}
