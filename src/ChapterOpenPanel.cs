/*
 * Decides whether the next chapter may be opened and shows why it may not. Init loads the chapter
 * definition, then SetTime, InitOpenCondition and InitMaterial each set one of three flags. These
 * cover whether enough world time has passed, whether the required scenes and special event are
 * cleared, and whether the required item is owned. OnClickOpen proceeds only when all three are
 * true: it puts the hero in the ChapterScenario state and opens ChapterScenarioPanel for the
 * chapter after NowOpenChapterID. Otherwise it raises one hint for each failed flag. Cancel and
 * return both just close the panel.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using CSV;

public class ChapterOpenPanel : MonoBehaviour {

    private static ChapterOpenPanel ms_me;//唯一实例

    private Text TitleText;//章节标题
    private Text DescText;//章节描述
    private Text TimeText;//开启时间
    private Transform OpenCondition;//开启条件
    private Transform Material;//材料需求
    private Button OpenBtn;//开启按钮
    private Button CancelBtn;//取消按钮
    private Button RetBtn;//返回按钮

    private int NowChapterID;//当前章节ID
    /// <summary>
    /// Cleared by InitOpenCondition for any unmet scene or special-event requirement and reset to
    /// true in Init.
    /// </summary>
    private bool IsCanOpen = true;//是否可以开启 （副本是否通关）
    /// <summary>
    /// Set by SetTime; it is true once the remaining time reaches zero.
    /// </summary>
    private bool IsOpenTime = true;//是否可以开启(剩余时间)
    /// <summary>
    /// Reset at the start of InitMaterial rather than in Init.
    /// </summary>
    private bool IsHaveMaterial = true;//是否拥有材料

    public static ChapterOpenPanel Me { get { return ms_me; } }

    void Awake()
    {
        //保存自身实例
        ms_me = this;
        TitleText = transform.FindChild("Title").GetComponent<Text>();
        DescText = transform.FindChild("Desc").GetComponent<Text>();
        TimeText = transform.FindChild("Time").GetComponent<Text>();
        OpenCondition = transform.FindChild("OpenCondition");
        Material = transform.FindChild("Material");
        OpenBtn = transform.FindChild("Open").GetComponent<Button>();
        CancelBtn = transform.FindChild("Cancel").GetComponent<Button>();
        RetBtn = transform.FindChild("Ret").GetComponent<Button>();
    }

	void Start () {
        //添加按钮点击事件
        OpenBtn.onClick.AddListener(() => OnClickOpen());
        CancelBtn.onClick.AddListener(() => OnClickCancel());
        // The return button reuses the cancel handler.
        RetBtn.onClick.AddListener(() => OnClickCancel());
	}

    //初始化
    public void Init(int chapterID)
    {
        NowChapterID = chapterID;
        // These must be reset before the helpers run, because InitOpenCondition only ever sets
        // IsCanOpen to false.
        IsCanOpen = true;
        IsOpenTime = true;
        instance_chapter_def def = instance_chapter_def.Get(chapterID);
        TitleText.text = DescFormat.GetDesc(def.chapter_name);
        DescText.text = DescFormat.GetDesc(def.chapter_desc);
        // SetTime reads NowChapterID, so it must run after that field is assigned above.
        SetTime();

        OpenCondition.FindChild("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(179);
        InitOpenCondition(def);
        InitMaterial(def);
        OpenBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(180);
        CancelBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(112);
    }

    //设置剩余时间
    void SetTime()
    {
        //剩余时间 剩余时间=开启时间（天）*24*60*60-当期时间-交互事件已过时间
        instance_chapter_def chapterDef = instance_chapter_def.Get(NowChapterID);
        // Remaining seconds = days * 86400 - WorldTime - EventValue/100. For example, 2 days
        // (172800) with WorldTime 100000 and EventValue 5000 leaves 172800-100000-50=72750; the
        // cast drops any fraction.
        long laveSecond = (long)((chapterDef.open_condition_time * 24 * 60 * 60) -
                               long.Parse(PlayerData.Me.GetWorldInfo().WorldTime) - (PlayerData.Me.GetHero().EventValue * 1.0f / 100));
        if (laveSecond <= 0)
        {
            // Clamped so a passed deadline shows as zero rather than as a negative time.
            laveSecond = 0;
            IsOpenTime = true;

        }
        else
        {
            IsOpenTime = false;
        }
        TimeText.text = DescFormat.GetWorldStockDesc(1) + "<color=#ab0e0e>" +
                        TimeFormat.GetTimeFormat_2(laveSecond, "日时分", string.Empty) + "</color>";
    }

    //初始化开启条件
    void InitOpenCondition(instance_chapter_def ChapterDef)
    {
        //获取全部通关副本
        List<int> instanceIDList = PlayerData.Me.GetexplorationSchedule().PassSceneID;
        List<int> spePassList = PlayerData.Me.GetexplorationSchedule().PassEventID;

        // Clears the four condition lines so text from a chapter shown earlier does not remain.
        for (int nIndex = 0; nIndex < 4; nIndex++)
        {
            OpenCondition.FindChild("" + (nIndex + 1)).GetComponent<Text>().text = "";
        }
        bool isNull = true;
        // A first instance id of 0 means the chapter has no scene conditions. Otherwise the loop
        // runs over the desc array and checks the id at the same index.
        if (ChapterDef.open_condition_instance_id[0] != 0)
        {
            isNull = false;
            for (int nIndex = 0; nIndex < ChapterDef.open_condition_instance_desc.Length; nIndex++)
            {
                if (instanceIDList.Contains(ChapterDef.open_condition_instance_id[nIndex]))
                {
                    // Met conditions show plain text; unmet ones are coloured and block opening.
                    OpenCondition.FindChild("" + (nIndex + 1)).GetComponent<Text>().text = "" + DescFormat.GetDesc(ChapterDef.open_condition_instance_desc[nIndex]);
                }
                else
                {
                    IsCanOpen = false;
                    OpenCondition.FindChild("" + (nIndex + 1)).GetComponent<Text>().text = "<color=#ab0e0e>" + DescFormat.GetDesc(ChapterDef.open_condition_instance_desc[nIndex]) + "</color>";
                }
            }
        }
        // A special condition hides the "none" text; it is checked against the
        // passed-event list.
        if (ChapterDef.open_condition_spe_id != 0)
        {
            isNull = false;
            // The special condition adds no text line, so an unmet one blocks opening without any
            // visible entry.
            if (!spePassList.Contains(ChapterDef.open_condition_spe_id))
            {
                IsCanOpen = false;
            }
        }
        // The Null text appears only when neither kind of condition exists.
        if(isNull == true)
        {
            OpenCondition.FindChild("Null").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(147);
        }
        else
        OpenCondition.FindChild("Null").GetComponent<Text>().text = string.Empty;
    }

    //材料需求
    void InitMaterial(instance_chapter_def ChapterDef)
    {
        IsHaveMaterial = true;
        Material.FindChild("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(178);
        // Only the first entry of the auxiliary arrays is used; a type of 0 means no item is
        // needed.
        if (ChapterDef.open_need_auxiliary_type[0] != 0)
        {
            Material.FindChild("Null").GetComponent<Text>().text = string.Empty;
            Material.FindChild("Icon").gameObject.SetActive(true);
            Material.FindChild("Icon").GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(ChapterDef.open_need_auxiliary_type[0], ChapterDef.open_need_auxiliary_id[0]);
            Material.FindChild("Icon/Name").GetComponent<Text>().text = PropModule.GetPropName(ChapterDef.open_need_auxiliary_type[0], ChapterDef.open_need_auxiliary_id[0]);

            int propNum = BackpackModule.GetPropNum(ChapterDef.open_need_auxiliary_type[0], ChapterDef.open_need_auxiliary_id[0]);
            int needNum = ChapterDef.open_need_auxiliary_num[0];
            if (needNum <= propNum)
            {
                // Shown as needed/owned, the reverse of BuildRepairPanel's owned/needed order.
                Material.FindChild("Icon/Num").GetComponent<Text>().text = "" + needNum + "/" + propNum;
            }
            else
            {
                IsHaveMaterial = false;
                Material.FindChild("Icon/Num").GetComponent<Text>().text = "<color=#ab0e0e>" + needNum + "/" + propNum + "</color>";
            }
        }
        else//没有材料需求
        {
            Material.FindChild("Icon").gameObject.SetActive(false);
            Material.FindChild("Null").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(147);
        }
    }

    //开启按钮点击事件
    void OnClickOpen()
    {
        // All three flags must hold. The chapter passed on is NowOpenChapterID + 1, not
        // NowChapterID.
        if (IsCanOpen == true && IsHaveMaterial == true && IsOpenTime == true)
        {
            //加载章节开场剧情
            PlayerData.Me.GetHero().MoveState.state = PlayerState.ChapterScenario;
            LoadPanel.AddPanel("ChapterScenarioPanel");
            ChapterScenarioPanel.Me.Init(PlayerData.Me.GetHero().NowOpenChapterID + 1);
        }
        else
        {
            // Each failing check raises its own hint, so one click can show up to three.
            if (IsHaveMaterial == false)
            {
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(191));
            }
            if (IsCanOpen == false)
            {
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(192));
            }
            if (IsOpenTime == false)
            {
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(193));
            }
        }
    }
    //取消按钮点击事件
    void OnClickCancel()
    {
        LoadPanel.ClosePanel(this.name);
    }
    void Update()
    {

    }
}
