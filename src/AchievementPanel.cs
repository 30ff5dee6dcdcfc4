/*
 * Builds the achievement screen: a list of stages, and for the selected stage its tasks with their
 * scores and rewards. Start caches the child widgets and pulls the hero, the task dictionary and
 * the last selected stage from PlayerData, and then Init fills both lists. Stage and task items
 * are clones of hidden templates, each named by its table id, so the click handlers parse the
 * clicked object's name to find the row. Claiming a task raises the hero's points, moves the task
 * to state 3 and rebuilds the task list.
 */
using UnityEngine.EventSystems;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 成就面板
/// </summary>
public class AchievementPanel : MonoBehaviour
{

    /// <summary>
    /// Set in Awake and read through Me, so it holds whichever instance awoke last and is null
    /// before any has.
    /// </summary>
    private static AchievementPanel ms_me = null; //成就面板

    private Text ProgressText = null; //阶段进度
    private Text TitleText = null; //标题文字
    private Text PointNumText = null; //我的积分数值

    private Transform tipsTrans = null;  //阶段列表
    private Transform TaskListTrans = null;  //任务列表

    private Transform TaskContentTrans = null;  //任务列表内容
    private Transform TipsContentTrans = null;  //阶段列表内容

    private Transform TaskItemTrans = null; //任务项
    private Transform TipsItemTrans = null; //阶段项

    private Transform HelpUI = null; //帮助

    private Button AchievementBtn = null; //成就目标按钮

    private Button Guide_29 = null; //引导29按钮

    private Button HelpBtn = null; //帮助按钮
    private Button HelpTrueBtn = null; //帮助确认按钮

    private HeroInfo hero = null; //玩家

    private Button MyIntergralBtn = null; //我的积分按钮

    /// <summary>
    /// Keys are task ids in string form, so every lookup appends an empty string to the int id.
    /// </summary>
    private Dictionary<string, TaskbarNature> TaskDic = null; //任务项字典

    /// <summary>
    /// Stage whose tasks are listed. Start reads it from the exploration schedule, and OnClickTips
    /// writes it back there.
    /// </summary>
    private int ClickTipsID = 0; //点击的阶段id

    /// <summary>
    /// 初始阶段化自身
    /// </summary>
    public static AchievementPanel Me
    {
        get
        {
            return ms_me;
        }
    }

    //初始化
    private void Awake()
    {
        ms_me = this;
    }

    // Use this for initialization
    void Start()
    {
        HelpUI = transform.FindChild("HelpUI");
        HelpTrueBtn = HelpUI.FindChild("Button").GetComponent<Button>();
        MyIntergralBtn = transform.FindChild("MyIntegralBtn").GetComponent<Button>();
        ProgressText = transform.FindChild("Progress").GetComponent<Text>();
        TitleText = transform.FindChild("Title").GetComponent<Text>();
        tipsTrans = transform.FindChild("Tips");
        TaskListTrans = transform.FindChild("TaskList");
        TaskContentTrans = transform.FindChild("TaskList/Viewport/Content");
        TipsContentTrans = transform.FindChild("Tips/Scroll View/Viewport/Content");
        TaskItemTrans = transform.FindChild("TaskItem");
        TipsItemTrans = tipsTrans.FindChild("TipsItem");
        PointNumText = transform.FindChild("Info/Text").GetComponent<Text>();

        AchievementBtn = transform.FindChild("Info/Button").GetComponent<Button>();

        Guide_29 = transform.FindChild("Guide_29").GetComponent<Button>();

        // hero, TaskDic and ClickTipsID must all be set before Init runs, because the list
        // builders read all three.
        hero = PlayerData.Me.GetHero();
        TaskDic = PlayerData.Me.GetTaskbarDic();

        transform.FindChild("Ret").GetComponent<Button>().onClick.AddListener(OnClickRet);
        AchievementBtn.onClick.AddListener(OnClickTalentBtn);
        // The guide button forwards its position to GuidePanel only while that panel is open;
        // otherwise a click does nothing.
        Guide_29.onClick.AddListener(() =>
          {
              if (LoadPanel.PanelIsActive("GuidePanel"))
              {
                  GuidePanel.Me.OnClickGuide(Guide_29.transform.position);
              }
          });
        ClickTipsID = PlayerData.Me.GetexplorationSchedule().ClickTaskTips;
        Init();

        // Hidden when no guide is running; ShowGuide applies the same test.
        if (!LoadPanel.PanelIsActive("GuidePanel"))
        {
            Guide_29.gameObject.SetActive(false);
        }

        HelpBtn = transform.FindChild("HelpBtn").GetComponent<Button>();
        HelpBtn.onClick.AddListener(OnClickHepBtn); //点击帮助按钮
        HelpTrueBtn.onClick.AddListener(OnClickHelpTrueBtn);
        HelpTrueBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
        MyIntergralBtn.onClick.AddListener(OnClickMyIntegralBtn); //点击积分按钮

        // The help overlay starts hidden; InitHelpUI shows it and fills its text.
        HelpUI.gameObject.SetActive(false);
    }

    //初始化
    private void Init()
    {
        TitleText.text = DescFormat.GetWorldStockDesc(32); //标题

        // The stage list is built only here; later stage clicks just rebuild the tasks and recolor
        // the existing stage items.
        InitTips(); //初始化阶段列表
        InitTaskList(); //初始化任务列表


        PointNumText.text = DescFormat.GetWorldStockDesc(204) + hero.TalentPoint; //积分
        //积分按钮文本
        AchievementBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(205);
    }

    //判定是否通过该阶段
    private bool IsPassStage(int[] StageTarget)
    {
        // A stage counts as passed only if every listed task is in TaskDic and not in state 1, so
        // state 2 (not yet claimed) also passes, and an empty array passes. Example: tasks {5, 6}
        // with 5 in state 3 and 6 absent fail on 6.
        bool IsPass = true;
        for (int i = 0; i < StageTarget.Length; i++)
        {
            if (!TaskDic.ContainsKey(StageTarget[i] + "") || TaskDic[StageTarget[i] + ""].FinishState
                == 1)
            {
                IsPass = false;
                break;
            }
        }
        return IsPass;
    }

    /// <summary>
    /// 初始化阶段列表
    /// </summary>
    private void InitTips()
    {
        // Id of the last passed stage listed, so the next unpassed stage can be recognised by id
        // == MaxStageID + 1.
        int MaxStageID = 0;

        foreach (KeyValuePair<int, CSV.achievement_role_def> kvp in CSV.achievement_role_def.ms_table) //克隆阶段项
        {
            // Stages whose chapter is not yet open are skipped without ending the loop.
            if (kvp.Value.open_chapter <= hero.NowOpenChapterID)
            {
                // Stage 1 is listed without checking its tasks; later stages are listed when
                // passed. Rows are visited in the table's enumeration order.
                if (kvp.Value.id == 1 || IsPassStage(kvp.Value.include_function_id))
                {
                    //克隆阶段项
                    Transform Item = GameObject.Instantiate<Transform>(TipsItemTrans);
                    Item.gameObject.SetActive(true);
                    Item.SetParent(TipsContentTrans);
                    // The id as name lets UpdateTipsBG compare it and OnClickTips parse it.
                    Item.name = kvp.Value.id + "";
                    Item.localScale = Vector2.one;
                    Item.FindChild("Text").GetComponent<Text>().text = DescFormat.GetDesc(kvp.Value.stage_name);
                    MaxStageID = kvp.Value.id;
                }
                else if (kvp.Value.id == MaxStageID + 1)
                {
                    //克隆阶段项
                    Transform Item = GameObject.Instantiate<Transform>(TipsItemTrans);
                    Item.gameObject.SetActive(true);
                    Item.SetParent(TipsContentTrans);
                    Item.name = kvp.Value.id + "";
                    Item.localScale = Vector2.one;
                    Item.FindChild("Text").GetComponent<Text>().text = DescFormat.GetDesc(kvp.Value.stage_name);
                    break;
                }
            }
        }

        // Highlights the item matching ClickTipsID among those just made.
        UpdateTipsBG(); //更新点击阶段背景
    }

    /// <summary>
    /// 初始化任务列表
    /// </summary>
    private void InitTaskList()
    {
        // Run on every call, because OnClickTask and OnClickTips rebuild the list after state
        // changes.
        DeleteNoUsePanel.DeleteChild(TaskContentTrans, ""); //清空

        // Tasks are listed only for stage 1, or when TaskbarModule reports the previous stage
        // finished; otherwise text 206 stands in for the list.
        if (ClickTipsID == 1 || TaskbarModule.TaskTipsIsFinish(ClickTipsID - 1))
        {
            transform.FindChild("TaskNull").GetComponent<Text>().text = "";
            int[] TaskIDArr = CSV.achievement_role_def.Get(ClickTipsID).include_function_id;
            // A leading 0 in the id array marks a stage without tasks, which shows text 716
            // instead of items.
            if (TaskIDArr[0] == 0)
            {
                transform.FindChild("TaskNull").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(716);
            }
            else
            {
                // Three passes order the list: state 2 first, then tasks that are missing or in
                // state 1 or lower, then state 3. Each item's number is its position in the table
                // array, not in the list; for example, a claimable third task is shown first but
                // numbered 3.
                for (int i = 0; i < TaskIDArr.Length; i++)
                {
                    if (TaskDic.ContainsKey(TaskIDArr[i] + "") && TaskDic[TaskIDArr[i] + ""].FinishState == 2)
                    {
                        CloneItem(TaskIDArr[i], i + 1);
                    }
                }
                for (int i = 0; i < TaskIDArr.Length; i++)
                {
                    if (!TaskDic.ContainsKey(TaskIDArr[i] + "") || TaskDic[TaskIDArr[i] + ""].FinishState <= 1)
                    {
                        CloneItem(TaskIDArr[i], i + 1);
                    }
                }

                for (int i = 0; i < TaskIDArr.Length; i++)
                {
                    if (TaskDic.ContainsKey(TaskIDArr[i] + "") && TaskDic[TaskIDArr[i] + ""].FinishState == 3)
                    {
                        CloneItem(TaskIDArr[i], i + 1);
                    }
                }
            }
        }
        else
        {
            transform.FindChild("TaskNull").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(206);
        }
        //刷新进度条
        ProgressText.text = DescFormat.GetWorldStockDesc(619) //你的进度为
    + TaskbarModule.TaskTipsFinshProgress(ClickTipsID);

        // A value above zero is shown as the stage's target score; zero or less shows ??? in its
        // place, followed by the same progress text.
        int val = TaskbarModule.GetNowIntegral(ClickTipsID); //通过该阶段需要积分

        if (val > 0)
        {
            ProgressText.text = DescFormat.GetWorldStockDesc(639) + val + DescFormat.GetWorldStockDesc(42) //该阶段目标积分为
                + DescFormat.GetWorldStockDesc(619) //你的进度为
                + TaskbarModule.TaskTipsFinshProgress(ClickTipsID);
        }
        else
        {
            ProgressText.text = DescFormat.GetWorldStockDesc(639) + "???" + DescFormat.GetWorldStockDesc(42) //该阶段目标积分为
            + DescFormat.GetWorldStockDesc(619) //你的进度为
            + TaskbarModule.TaskTipsFinshProgress(ClickTipsID);
        }
    }

    //更新阶段列表点击背景
    private void UpdateTipsBG()
    {
        // Stage items are matched by name against ClickTipsID; the match gets the selected
        // background and every other item gets the plain one.
        for (int i = 0; i < TipsContentTrans.childCount; i++)
        {
            if (TipsContentTrans.GetChild(i).name == ClickTipsID + "")
            {
                TipsContentTrans.GetChild(i).GetComponent<Image>().sprite = LoadSprite.GetCommen("AchieveTipsBG_2");
            }
            else
            {
                TipsContentTrans.GetChild(i).GetComponent<Image>().sprite = LoadSprite.GetCommen("AchieveTipsBG_1");
            }

            // Resizes each item to the native size of the sprite it just received.
            TipsContentTrans.GetChild(i).GetComponent<Image>().SetNativeSize();
        }
    }

    /// <summary>
    /// 克隆任务列表项
    /// </summary>
    private void CloneItem(int TaskID, int index)
    {
        CSV.achievement_role_function Info = CSV.achievement_role_function.Get(TaskID);

        Transform Item = GameObject.Instantiate<Transform>(TaskItemTrans);
        Item.gameObject.SetActive(true);
        Item.SetParent(TaskContentTrans);
        Item.localScale = Vector3.one;
        Item.name = TaskID + "";
        // Shows the 1-based table position passed in by the caller.
        Item.FindChild("Text").GetComponent<Text>().text = "" + index;
        Item.FindChild("Name").GetComponent<Text>().text = DescFormat.GetDesc(Info.achievement_desc);

    	// Types 3 and 5 append a counter in texts 49 and 50: FinishNum over type_para4, or 0 over
    	// it when the task has no entry. Example: FinishNum 2 and type_para4 5 append 2/5.
    	if(Info.achievement_type == 3 || Info.achievement_type == 5)
        {
            if(TaskDic.ContainsKey(TaskID + ""))
            {
                Item.FindChild("Name").GetComponent<Text>().text = Item.FindChild("Name").GetComponent<Text>().text
                    + DescFormat.GetWorldStockDesc(49) //（
                    + TaskDic[TaskID + ""].FinishNum + "/" + Info.type_para4
                    + DescFormat.GetWorldStockDesc(50); //）
            }
            else
            {
                Item.FindChild("Name").GetComponent<Text>().text = Item.FindChild("Name").GetComponent<Text>().text
                    + DescFormat.GetWorldStockDesc(49) //（
                    + "0/" + Info.type_para4
                    + DescFormat.GetWorldStockDesc(50); //）
            }
        }

        Item.FindChild("Reward").GetComponent<Text>().text = DescFormat.GetDesc(Info.reward_auxiliary_desc);

        // The background, the finish mark and the score digits are set only for tasks found in
        // TaskDic; other tasks keep the template's look.
        if (TaskDic.ContainsKey(TaskID + ""))
        {

            if (TaskDic[TaskID + ""].FinishState == 3)
            {
                Item.FindChild("Finish").gameObject.SetActive(true); //显示已完成
                Item.GetComponent<Image>().sprite = LoadSprite.GetCommen("Target_3");
            }
            else
            {
                Item.FindChild("Finish").gameObject.SetActive(false);
                // States 1 and 2 get their own backgrounds; any other value keeps the template
                // sprite.
                if (TaskDic[TaskID + ""].FinishState == 1)
                {
                    Item.GetComponent<Image>().sprite = LoadSprite.GetCommen("Target_1");
                }
                else if (TaskDic[TaskID + ""].FinishState == 2)
                {
                    Item.GetComponent<Image>().sprite = LoadSprite.GetCommen("Target_2");
                }
            }
            Item.GetComponent<Image>().SetNativeSize();

            //设置积分         
            if (Info.achievement_integration < 10)
            {
                Item.FindChild("Number/1").gameObject.SetActive(true);
                Item.FindChild("Number/2").gameObject.SetActive(false);
                Item.FindChild("Number/1/1").GetComponent<Image>().sprite = LoadSprite.GetNum(Info.achievement_integration + "");
            }
            else
            {
                Item.FindChild("Number/1").gameObject.SetActive(false);
                Item.FindChild("Number/2").gameObject.SetActive(true);
                Item.FindChild("Number/2/1").GetComponent<Image>().sprite = LoadSprite.GetNum(Info.achievement_integration / 10 + "");
                Item.FindChild("Number/2/2").GetComponent<Image>().sprite = LoadSprite.GetNum(Info.achievement_integration % 10 + "");
            }
        }
    }

    //初始化帮助UI
    private void InitHelpUI()
    {
        HelpUI.gameObject.SetActive(true);

        HelpUI.FindChild("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(402); //帮助

        // Two help strings joined by a blank line. Spaces become non-breaking spaces so line
        // wrapping does not split at them.
        string Desc = DescFormat.GetWorldStockDesc(647) + "\n\n" + DescFormat.GetWorldStockDesc(648);
        if (Desc.Contains(" "))
        {
            Desc = Desc.Replace(" ", "\u00A0");
        }
        HelpUI.FindChild("Desc").GetComponent<Text>().text = Desc;
    }

    //点击帮助按钮
    private void OnClickHepBtn()
    {
        // Ignored while ListenMouseClick reports that buttons cannot be clicked.
        if (ListenMouseClick.Me.GetButtonIsCanClick())
        {
            InitHelpUI();
        }
    }

    //点击帮助确认按钮
    private void OnClickHelpTrueBtn()
    {
        HelpUI.gameObject.SetActive(false);
    }

    //点击任务项按钮
    public void OnClickTask(GameObject btn)
    {
        if (ListenMouseClick.Me.GetButtonIsCanClick())
        {
            // The name is the task id set by CloneItem; a non-numeric name makes int.Parse throw.
            int ItemID = int.Parse(btn.name); //项ID
            if (TaskDic.ContainsKey(ItemID + ""))
            {
                // Only a task in state 2 can be claimed; clicks on other states do nothing and log
                // nothing.
                if (TaskDic[ItemID + ""].FinishState == 2)
                {
                    CSV.achievement_role_function Info = CSV.achievement_role_function.Get(ItemID);
                    if (Info != null)
                    {
                        //添加积分
                        hero.TalentPoint += Info.achievement_integration;
                        TaskDic[ItemID + ""].FinishState = 3;

                        PointNumText.text = DescFormat.GetWorldStockDesc(204) + hero.TalentPoint;


                        InitTaskList(); //更新任务列表


                        // The reward arrays run in parallel: entry i of type, id and num describe
                        // one drop, and the type array's length sets the count.
                        for (int i = 0; i < Info.reward_auxiliary_type.Length; i++) //奖励
                        {
                            DropModule.AddDropProp(Info.reward_auxiliary_type[i], Info.reward_auxiliary_id[i], Info.reward_auxiliary_num[i]);
                        }

                        LoadPanel.AddPanel("ShowHintInfoPanel");
                        ShowHintInfoPanel.Me.Init(DescFormat.GetWorldStockDesc(604), DescFormat.GetDesc(Info.reward_auxiliary_desc)
                            , true);


                        InitTaskList(); //更新任务列表
                    }
                    else
                    {
                        Log.Error("初始化任务列表出错，任务ID不存在");
                    }
                }
            }
            else
            {
                Log.Error("初始化任务列表出错，任务ID不存在");
            }
        }

    }

    //点击阶段项按钮
    public void OnClickTips(GameObject btn)
    {
        if (ListenMouseClick.Me.GetButtonIsCanClick())
        {
            // The item name is its stage id. Storing it in the exploration schedule lets Start
            // restore the selection later.
            ClickTipsID = int.Parse(btn.name);
            PlayerData.Me.GetexplorationSchedule().ClickTaskTips = ClickTipsID;
            InitTaskList(); //更新任务列表
            UpdateTipsBG(); //更新点击阶段背景
        }
    }


    /// <summary>
    /// 获得阶段点击ID
    /// </summary>
    public int GetTipsID()
    {
        return ClickTipsID;
    }

    //点击返回按钮
    private void OnClickRet()
    {
        if (ListenMouseClick.Me.GetButtonIsCanClick())
        {
            // Closes the panel that carries this object's name.
            LoadPanel.ClosePanel(name);
        }
    }

    //点击天赋按钮
    private void OnClickTalentBtn()
    {
        if (ListenMouseClick.Me.GetButtonIsCanClick())
        {
            LoadPanel.AddPanel("TalentSkillPanel");
        }
    }

    //点击我的积分
    private void OnClickMyIntegralBtn()
    {
        if (ListenMouseClick.Me.GetButtonIsCanClick())
        {
            LoadPanel.AddPanel("MyIntegralPanel");
        }
    }

    //显示引导脚本
    private void ShowGuide()
    {
        // Shows the guide button only while GuidePanel is open, the same test Start uses.
        if (LoadPanel.PanelIsActive("GuidePanel"))
        {
            Guide_29.gameObject.SetActive(true);
        }
        else
        {
            Guide_29.gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// 获得引导位置
    /// </summary>
    public Vector3 GetGuidePosition(int GuideID)
    {
        // Guide 33 points at the guide button and guide 34 at the return button. Other ids, or a
        // missing guide button, get the fixed fallback vector.
        Transform ThisFindTrans = null;

        if (GuideID == 33)
        {
            if (Guide_29 != null)
            {
                ThisFindTrans = Guide_29.transform;
            }
        }
        else if (GuideID == 34)
        {
            ThisFindTrans = transform.FindChild("Ret");
        }

        if (ThisFindTrans != null)
        {
            return ThisFindTrans.position;
        }
        else

            return new Vector3(-20000, -1000);
    }

    // Update is called once per frame

    //更新
    void Update()
    {

        // Refreshed every frame, so point changes made outside this panel appear without a
        // rebuild.
        PointNumText.text = DescFormat.GetWorldStockDesc(204) + hero.TalentPoint; //积分
    }
}
