/*
 * Uploads the local save folder to an FTP store, or downloads and restores it, behind a series of
 * sub-views: intro (1), up/down choice (2), confirm, progress and result. After confirmation the
 * transfer delegate runs on a thread-pool thread through BeginInvoke. Its callback only writes
 * UpResult. Update polls UpResult on the main thread and switches from progress to result. UpType
 * picks upload or download at every step. The temporary zip file and unzip folder are cleared both
 * on Init and on close.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using System.IO;

public class GMPanel : MonoBehaviour 
{
    private Transform State_1_Trans;
    private Transform State_2_Trans;

    private Transform ProgressUITrans;
    private Text ProgressTitleText;
    private Image ProgressSliderImage;

    private Transform ResultUITrans;
    private Text ResultDescText;
    private Button ResultUIBtn;

    private Transform ConfirmUI;

    /// <summary>
    /// 0 while a transfer is pending, 1 on success and 2 on failure. It is written by the worker
    /// callback or by Update when the network drops, and it is read by Update and SetResult.
    /// </summary>
    int UpResult;
    /// <summary>
    /// 1 means upload and 2 means download. The Up and Down buttons set it before the confirm
    /// dialog, and the confirm, progress and result views read it to choose texts and the delegate
    /// to run.
    /// </summary>
    private int UpType = 1;
    /// <summary>
    /// When non-empty, it replaces the default download-failure text. Only Update sets it, when
    /// connectivity is lost.
    /// </summary>
    string ResultString = string.Empty;

    int ProgressSpeed;

    /// <summary>
    /// It is static volatile because Update writes it on the main thread while DownFileEvent reads
    /// it on the worker. It is checked between the fetch, unzip and move stages, so it stops the
    /// later stages but does not interrupt one already running.
    /// </summary>
    private static volatile bool DownCancelled;

    /// <summary>
    /// Runs on the worker: it zips the save folder into the zip path, then uploads under the given
    /// user id. The returned bool is the upload's result only.
    /// </summary>
    private Func<string, bool> UpFileEvent = (EmaliName) =>
    {
        FileCompression tmp_FC = new FileCompression();
        tmp_FC.Zip(GameFilePath.GetFileParPath(), GameFilePath.GetZipPath(), false);

        return FtpTest.Me.UpText("GM_Up", EmaliName);
    };

    /// <summary>
    /// Download pipeline on the worker: fetch, then unzip into the unzip folder, then move into the
    /// save folder. Each stage runs only if the previous one returned true and no cancel was
    /// signalled, so any failure or cancel yields false.
    /// </summary>
    private Func<string, bool> DownFileEvent = (EmaliName) =>
    {
        //解压UnZipDic文件夹
        //解压之后移动loadpath
        bool issuccess = FtpTest.Me.LoadText("GM_Down", EmaliName);
        if (issuccess == true && !DownCancelled)
        {
            FileCompression tmp_FC = new FileCompression();
            bool result = tmp_FC.UnZip(GameFilePath.GetZipPath(), GameFilePath.GetUnZipPath(), false);
            if (result == true && !DownCancelled)
            {
                //把UnZipDic文件夹移动到文件夹
                return tmp_FC.MoveFolder(GameFilePath.GetMoveFloderPath(), GameFilePath.GetFileParPath());
            }
            else return false;
        }
        else
        {
            return false;
        }
    };

    /// <summary>
    /// Every child is found by name and cached before Init, because Init and the sub-view setups
    /// use these references.
    /// </summary>
    void Start()
    {
        State_1_Trans = transform.FindChild("1");
        State_2_Trans = transform.FindChild("2");

        ProgressUITrans = transform.FindChild("ProgressUI");
        ProgressTitleText = ProgressUITrans.FindChild("Title").GetComponent<Text>();
        ProgressSliderImage = ProgressUITrans.FindChild("Slider/Image").GetComponent<Image>();

        ResultUITrans = transform.FindChild("ResultUI");
        ResultDescText = ResultUITrans.FindChild("Desc").GetComponent<Text>();
        ResultUIBtn = ResultUITrans.FindChild("Button").GetComponent<Button>();

        ConfirmUI = transform.FindChild("ConfirmUI");

        Text tmp_text = ResultUIBtn.transform.FindChild("Text").GetComponent<Text>();
        tmp_text.text = DescFormat.GetWorldStockDesc(111);

        ResultUIBtn.onClick.AddListener(OnClickReslutBtn);

        ConfirmUI.FindChild("True").GetComponent<Button>().onClick.AddListener(OnClickConfirmTrue);
        ConfirmUI.FindChild("False").GetComponent<Button>().onClick.AddListener(OnClickConfirmFalse);

        State_1_Trans.FindChild("True").GetComponent<Button>().onClick.AddListener(OnClickState_1_True);
        State_1_Trans.FindChild("False").GetComponent<Button>().onClick.AddListener(OnClose);

        State_2_Trans.FindChild("Up").GetComponent<Button>().onClick.AddListener(OnClickUpBtn);
        State_2_Trans.FindChild("Down").GetComponent<Button>().onClick.AddListener(OnClickDownBtn);
        State_2_Trans.FindChild("Ret").GetComponent<Button>().onClick.AddListener(OnClose);

        Init();
    }

    /// <summary>
    /// Removes any zip file or unzip folder left from an earlier run so a new transfer starts from
    /// nothing, then shows the intro view.
    /// </summary>
    void Init()
    {
        LogIn();
        UpResult = 0;

        string tmp_zip = GameFilePath.GetZipPath();
        if (File.Exists(tmp_zip))
        {
            File.Delete(tmp_zip);
        }

        string tmp_unZipDic = GameFilePath.GetUnZipPath();
        if (Directory.Exists(tmp_unZipDic))
        {
            Directory.Delete(tmp_unZipDic, true);
        }

        InitState_1_Trans();
    }

    /// <summary>
    /// When offline, sign-in is skipped. Otherwise it is requested only if the user is not already
    /// signed in. The Up and Down buttons re-check the sign-in state when clicked, so the callback
    /// can ignore the result.
    /// </summary>
    void LogIn()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            return;
        }

        if(Social.localUser.authenticated == false)
        {
            Social.localUser.Authenticate(AuthenticateCallBack);
        }   
    }

    void AuthenticateCallBack(bool Success)
    {
    }

    void InitState_1_Trans()
    {
        State_2_Trans.gameObject.SetActive(false);

        ConfirmUI.gameObject.SetActive(false);

        ProgressUITrans.gameObject.SetActive(false);

        ResultUITrans.gameObject.SetActive(false);

        State_1_Trans.gameObject.SetActive(true);

        State_1_Trans.FindChild("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(717);

        // Three texts are joined with blank lines, and the last one is wrapped in a rich-text red
        // colour tag.
        State_1_Trans.FindChild("Desc").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(718) + "\n\n" + DescFormat.GetWorldStockDesc(719) + "\n\n<color=#ab0e0e>" + DescFormat.GetWorldStockDesc(720) + "</color>";


        State_1_Trans.FindChild("True/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
        State_1_Trans.FindChild("False/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(112);
    }

    void InitState_2_Trans()
    {
        State_1_Trans.gameObject.SetActive(false);
        State_2_Trans.gameObject.SetActive(true);

        State_2_Trans.FindChild("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(724);

        string tmp_desc = DescFormat.GetWorldStockDesc(721);
        // The stored text may use <br> breaks, which UI Text does not render, so they become
        // newlines.
        if(tmp_desc.Contains("<br>"))
        {
            tmp_desc = tmp_desc.Replace("<br>", "\n");
        }

        State_2_Trans.FindChild("Desc").GetComponent<Text>().text = tmp_desc;
        State_2_Trans.FindChild("Up/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(520);
        State_2_Trans.FindChild("Down/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(521);
    }

    //初始化确认UI
    void InitConfirmUI()
    {
        ConfirmUI.gameObject.SetActive(true);

        if (UpType == 1)
        {
            ConfirmUI.FindChild("Desc").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(722);
        }
        else
        {
            ConfirmUI.FindChild("Desc").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(723);
        }

        ConfirmUI.FindChild("True/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
        ConfirmUI.FindChild("False/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(112);
    }

    void InitProgressUI()
    {
        ProgressUITrans.gameObject.SetActive(true);

        if (UpType == 1)
        {
            ProgressTitleText.text = DescFormat.GetWorldStockDesc(488);
        }
        else
        {
            ProgressTitleText.text = DescFormat.GetWorldStockDesc(514);
        }

        ProgressSliderImage.fillAmount = 0;
        // The integer Range excludes its max, so the speed is 1, 2 or 3 fills per second.
        ProgressSpeed = UnityEngine.Random.Range(1, 4);
    }

    /// <summary>
    /// On success, an upload then calls SaveFile and a download calls LoadFile, so the restored
    /// files are read back into player data. A failed download shows ResultString if Update set
    /// one, or else the default failure text.
    /// </summary>
    public void SetResult()
    {
        ResultUITrans.gameObject.SetActive(true);

        if (UpResult == 1)
        {
            if (UpType == 1)
            {
                ResultDescText.text = DescFormat.GetWorldStockDesc(489);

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
            if (UpType == 1)
            {
                ResultDescText.text = DescFormat.GetWorldStockDesc(490);
            }
            else
            {
                if (ResultString == string.Empty)
                {
                    ResultDescText.text = DescFormat.GetWorldStockDesc(516);
                }
                else
                {
                    ResultDescText.text = ResultString;
                }
            }
        }
    }

    void OnClickState_1_True()
    {
        InitState_2_Trans();
    }

    //上传登录存档
    void OnClickUpBtn()
    {
        // The local user id is passed to the transfer, so a user who is not signed in gets a
        // floating hint instead of the confirm dialog.
        if(Social.localUser.authenticated == true)
        {
            UpType = 1;
            UpResult = 0;
            ResultString = string.Empty;
            InitConfirmUI();
        }
        else
        {
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(528));
        }
    }

    //下载登录存档
    void OnClickDownBtn()
    {
        if (Social.localUser.authenticated == true)
        {
            UpType = 2;
            UpResult = 0;
            ResultString = string.Empty;
            InitConfirmUI();
        }
        else
        {
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(528));
        }
    }

    //确认
    void OnClickConfirmTrue()
    {
        // The progress view must be active before the transfer starts, because Update only polls
        // UpResult while it is visible.
        InitProgressUI();

        if (UpType == 1)
        {
            //上传
            UpFileEvent.BeginInvoke(Social.localUser.id, (ar) =>
            {
                bool tmp_success = UpFileEvent.EndInvoke(ar);
                if (tmp_success)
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
            //下载
            DownCancelled = false;
            // The flag is cleared before each download, since an earlier network drop leaves it
            // true.
            DownFileEvent.BeginInvoke(Social.localUser.id, (ar) =>
            {
                bool tmp_success = DownFileEvent.EndInvoke(ar);
                if (tmp_success)
                {
                    UpResult = 1;
                }
                else
                {
                    UpResult = 2;
                }
            }, null);
        }

        ConfirmUI.gameObject.SetActive(false);
    }

    void OnClickConfirmFalse()
    {
        ConfirmUI.gameObject.SetActive(false);
    }

    void OnClickReslutBtn()
    {
        ResultUITrans.gameObject.SetActive(false);
    }

    /// <summary>
    /// Closes the panel and removes the same temporary zip file and unzip folder that Init clears.
    /// </summary>
    void OnClose()
    {
        LoadPanel.ClosePanel(this.name);

        string tmp_zip = GameFilePath.GetZipPath();
        if (File.Exists(tmp_zip))
        {
            File.Delete(tmp_zip);
        }

        string tmp_unZipDic = GameFilePath.GetUnZipPath();
        if (Directory.Exists(tmp_unZipDic))
        {
            Directory.Delete(tmp_unZipDic, true);
        }
    }

    /// <summary>
    /// While progress is visible, the bar fills at ProgressSpeed per second and wraps to 0 with a
    /// new random speed, so it loops rather than tracking real progress. For example, at speed 2
    /// and a deltaTime of 0.02 it gains 0.04 per frame and fills in about 25 frames.
    /// </summary>
    void Update()
    {
        if (ProgressUITrans.gameObject.activeSelf)
        {
            if(ProgressSliderImage.fillAmount < 1)
            {
                ProgressSliderImage.fillAmount += (float)ProgressSpeed * Time.deltaTime;
            }
            else
            {
                ProgressSliderImage.fillAmount = 0;
                ProgressSpeed = UnityEngine.Random.Range(1, 4);
            }

            // Losing connectivity marks failure at once and signals the download worker to stop.
            // The upload delegate has no such flag.
            if(Application.internetReachability == NetworkReachability.NotReachable)
            {
                UpResult = 2;
                DownCancelled = true;
                ResultString = DescFormat.GetWorldStockDesc(728);
            }

            // Hiding the progress view here also stops this block, so SetResult runs once per
            // transfer.
            if (UpResult != 0)
            {
                ProgressUITrans.gameObject.SetActive(false);
                SetResult();
            }
        }
    }
}
