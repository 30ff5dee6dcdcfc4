/*
 * Shows a timed collect action that can only start between in-game hours 8 and 15, and keeps a
 * clock and the recorded collect hour current every frame. Start caches the player's schedule and
 * world info, finds the child widgets and wires the buttons, then Init fills the texts. A click
 * inside that window records the hour and opens a confirm dialog. Confirming runs a progress bar
 * of about five seconds from Update. When it fills, the hour is written to the schedule, a taskbar
 * update is sent and Init restores the idle layout.
 */
using UnityEngine;
using UnityEngine.UI;

public class UltravioletCollectorPanel : MonoBehaviour {

    #region UI
    Text TitleText;
    Transform CenterTrans;
    Button CollectBtn;
    Button RetBtn;

    Transform SecondaryUITrans;
    Button SecondaryTrueBtn, SecondaryCancelBtn;

    Transform ProgressTrans;

    #endregion
    #region Local
    WorldBaseInfo WorldInfor;
    ExplorationSchedule ThisExplorationSchedule;

    /// <summary>
    /// Set by the confirm button and cleared when the bar fills; while it is true, Update advances
    /// the progress bar.
    /// </summary>
    bool IsCollecting;
    /// <summary>
    /// Hour of day captured when the collect button was clicked; this hour, not the hour at
    /// completion, is what gets stored when the bar fills.
    /// </summary>
    int CollectHour;
    #endregion
    void Start()
    {
        ThisExplorationSchedule = PlayerData.Me.GetexplorationSchedule();
        WorldInfor = PlayerData.Me.GetWorldInfo();

        TitleText = transform.FindChild("Title").GetComponent<Text>();
        CenterTrans = transform.FindChild("Center");
        SecondaryUITrans = transform.FindChild("SecondaryUI");
        ProgressTrans = transform.FindChild("Progress");
        CollectBtn = transform.FindChild("CollectBtn").GetComponent<Button>();
        SecondaryTrueBtn = SecondaryUITrans.FindChild("True").GetComponent<Button>();
        SecondaryCancelBtn = SecondaryUITrans.FindChild("False").GetComponent<Button>();
        RetBtn = transform.FindChild("Ret").GetComponent<Button>();

        CollectBtn.onClick.AddListener(OnClickCollect);

        SecondaryTrueBtn.onClick.AddListener(OnClickSecondaryTrueBtn);
        SecondaryCancelBtn.onClick.AddListener(OnClickSecondaryCancelBtn);
        RetBtn.onClick.AddListener(OnClickRet);

        // Runs after all the lookups above, because Init writes through these cached references.
        Init();
    }
    /// <summary>
    /// 初始化
    /// </summary>
    void Init() {
        CollectBtn.gameObject.SetActive(true);
        TitleText.text = DescFormat.GetDesc(CSV.riddle_def.Get(4).riddle_name);
        CenterTrans.FindChild("1").GetComponent<Text>().text = DescFormat.GetDesc(CSV.riddle_def.Get(4).riddle_desc);
        // WorldTime is a numeric string of seconds; the remainder within a day divided by 3600
        // gives the hour, e.g. a remainder of 30600 gives 8.
        long Hour = long.Parse(WorldInfor.WorldTime) % Constant.DAY_SECOND / 3600;


        CenterTrans.FindChild("2").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(290) + TimeFormat.GetTimeFormat_1(long.Parse(WorldInfor.WorldTime), "时分", ":");

        string IsCollect = string.Empty;

        // A stored hour of 0 or more means a collect has been recorded, so that hour replaces the
        // current one in the status line; -1 marks none.
        if (ThisExplorationSchedule.CollectSunshine_Hour >= 0)
        {
            IsCollect = DescFormat.GetWorldStockDesc(296);
            Hour = ThisExplorationSchedule.CollectSunshine_Hour;
        }
        else
        {
            IsCollect = DescFormat.GetWorldStockDesc(295);
        }

        CenterTrans.FindChild("3").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(291), Hour) + DescFormat.GetWorldStockDesc(49) + IsCollect + DescFormat.GetWorldStockDesc(50);

        CollectBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(292);
        // Hides the progress bar and the dialog, so calling Init after a finished collect returns
        // the panel to its idle state.
        ProgressTrans.gameObject.SetActive(false);
        SecondaryUITrans.gameObject.SetActive(false);
    }
    /// <summary>
    /// 初始化二级界面
    /// </summary>
    void InitSecondaryUI() {
        SecondaryUITrans.gameObject.SetActive(true);
        SecondaryUITrans.FindChild("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(292);
        long Hour = long.Parse(WorldInfor.WorldTime) % Constant.DAY_SECOND / 3600;
        string text = string.Empty;
        // -1 means nothing has been recorded yet; any other value selects a second text that shows
        // both the stored hour and the current one.
        if (ThisExplorationSchedule.CollectSunshine_Hour == -1)
        {
            text = string.Format(DescFormat.GetWorldStockDesc(293), Hour);
        }
        else
        {
            text = string.Format(DescFormat.GetWorldStockDesc(294), ThisExplorationSchedule.CollectSunshine_Hour, Hour);
        }
        SecondaryUITrans.FindChild("Desc").GetComponent<Text>().text = text;
        SecondaryTrueBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
        SecondaryCancelBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(112);
    }
    void OnClickCollect()
    {
        long Hour = long.Parse(WorldInfor.WorldTime) % Constant.DAY_SECOND / 3600;

        // Both bounds are inclusive, so hours 8 through 15 are accepted; outside them only a
        // floating hint appears.
        if (Hour >= 8 && Hour <= 15)
        {
            CollectHour = (int)Hour;
            InitSecondaryUI();
        }
        else
        {
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(313));
        }
    }
    /// <summary>
    /// 二级界面事件
    /// </summary>
    void OnClickSecondaryTrueBtn()
    {
        // The collect button is hidden while the bar runs, so another collect can't start until
        // Init shows it again.
        IsCollecting = true;

        ProgressTrans.gameObject.SetActive(true);
        ProgressTrans.FindChild("Image").GetComponent<Image>().fillAmount = 0;
        ProgressTrans.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(297);
        CollectBtn.gameObject.SetActive(false); 
        SecondaryUITrans.gameObject.SetActive(false);
    }
    void OnClickSecondaryCancelBtn()
    {
        SecondaryUITrans.gameObject.SetActive(false);
    }
    void UpdateCollectProgress()
    {
        if (IsCollecting)
        {
            // Adding deltaTime/5 each frame fills the bar from 0 to 1 in about five seconds of
            // game time.
            ProgressTrans.FindChild("Image").GetComponent<Image>().fillAmount += Time.deltaTime / 5;
            if (ProgressTrans.FindChild("Image").GetComponent<Image>().fillAmount >= 1)
            {
                IsCollecting = false;
                // Writing the hour here is what later makes Init, UpdateTime and the confirm
                // dialog show the recorded hour.
                ThisExplorationSchedule.CollectSunshine_Hour = CollectHour;
                TaskbarModule.UpdateTaskbarState_Type104_109(104);
                Init();
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(567));
            } 
        }

    }
    void UpdateTime()
    {
        // Repeats the clock and status lines from Init each frame, so the time and the stored hour
        // stay current while the panel is open.
        CenterTrans.FindChild("2").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(290) + TimeFormat.GetTimeFormat_1(long.Parse(WorldInfor.WorldTime), "时分", ":");
        long Hour = long.Parse(WorldInfor.WorldTime) % Constant.DAY_SECOND / 3600;
        string IsCollect = string.Empty;

        if (ThisExplorationSchedule.CollectSunshine_Hour >= 0)
        {
            IsCollect = DescFormat.GetWorldStockDesc(296);
            Hour = ThisExplorationSchedule.CollectSunshine_Hour;
        }
        else
        {
            IsCollect = DescFormat.GetWorldStockDesc(295);
        }

        CenterTrans.FindChild("3").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(291), Hour) + DescFormat.GetWorldStockDesc(49) + IsCollect + DescFormat.GetWorldStockDesc(50);
    }
    void OnClickRet()
    {
        LoadPanel.ClosePanel(this.name);
    }
    void Update()
    {
        // Progress runs before the time refresh, so a collect that finishes this frame shows its
        // stored hour in the same frame.
        UpdateCollectProgress(); 
        UpdateTime();
    }
}
