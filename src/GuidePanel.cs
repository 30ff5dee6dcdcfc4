/*
 * Drives the tutorial hand pointer through two numbered step sequences stored in
 * ThisExplorationSchedule.GuideID. Steps below 100 form the start guide, which ends after
 * MaxStartGuide. Steps from 100 up form the home guide, which ends after MaxHomeGuide. Every
 * frame, Update asks the panel that owns the current step for a target position, or gets the
 * sentinel (-10000, -1000) when that panel is closed. SetMoveDir and HandMove then animate the
 * hand from OldPosition to that target. Clicks forwarded through IsClickPosition or OnClickGuide
 * advance the step, refresh the hint text through UpdateTextPosition and close the panel past the
 * last step. InitStartGuideID and InitHomeGuideID rewind half-finished steps to a resumable one.
 */
#region

using CSV;
using UnityEngine;
using UnityEngine.UI;

#endregion

public class GuidePanel : MonoBehaviour
{
    /// <summary>
    ///     单例，可用于其他类中，调用其中方法
    /// </summary>
    private static GuidePanel ms_me;

    //临时变量
    private HeroInfo hero;
    private GameSystem GSystem;
    private ExplorationSchedule ThisExplorationSchedule;

    private Transform HandsTrans;
    private Image HandImage;
    private Transform TextAreaTrans;
    private Button PassBtn;

    /// <summary>
    /// Time of the last step change. For 0.01 s after it, Update parks the hand off screen instead
    /// of tracking a target.
    /// </summary>
    private float ST;
    /// <summary>
    /// Canvas width and height from Start, used to anchor the Pass button near the canvas's
    /// bottom-right corner.
    /// </summary>
    private float wight, hight;

    /// <summary>
    /// Position the current move started from, and after arrival the last target reached. A move
    /// only begins when the target differs from this.
    /// </summary>
    private Vector2 OldPosition;
    /// <summary>
    /// Current target of the hand. The Get…GuidePosition methods declare a local with the same
    /// name, so they never write this field; only Update does.
    /// </summary>
    private Vector2 DesctionPostion;
    /// <summary>
    /// Unit vector pointing from the target back to OldPosition. HandMove subtracts it, so the hand
    /// travels toward the target.
    /// </summary>
    private Vector3 MoveDir;
    /// <summary>
    /// Hand speed in canvas units per second, multiplied by 100 for long moves in HandMove.
    /// </summary>
    private float speed = 10;
    private bool IsMove;
    /// <summary>
    /// Time of the last sprite swap in UpdateHandImage.
    /// </summary>
    private float HandUpdateTime;

    /// <summary>
    /// Highest start-guide step. Advancing past it ends the start guide and sets IsCanPassGuild.
    /// </summary>
    private readonly int MaxStartGuide = 35;
    private readonly int MaxHomeGuide = 113;

    /// <summary>
    /// 界面单例
    /// </summary>
    public static GuidePanel Me
    {
        get { return ms_me; }
    }

    /// <summary>
    /// 界面加载前初始化
    /// </summary>
    void Awake()
    {
        ms_me = this;
        HandsTrans = transform.FindChild("Hand");
        HandImage = HandsTrans.FindChild("Image").GetComponent<Image>();
        TextAreaTrans = HandsTrans.FindChild("TextArea");
        PassBtn = transform.FindChild("Pass").GetComponent<Button>();

        hero = PlayerData.Me.GetHero();
        GSystem = PlayerData.Me.GetGSystem();
        ThisExplorationSchedule = PlayerData.Me.GetexplorationSchedule();
    }

    /// <summary>
    /// 界面加载中初始化
    /// </summary>
    void Start()
    {
        // The canvas RectTransform's sizeDelta is taken as the full canvas size.
        wight = LoadPanel.GetCanvasTrans().GetComponent<RectTransform>().sizeDelta.x;
        hight = LoadPanel.GetCanvasTrans().GetComponent<RectTransform>().sizeDelta.y;

        // Extra inset from the right edge, set to 50 only for the device models matched below.
        float QuXian = 0;
        if (SystemInfo.deviceModel.Contains("iPhone10,3") || SystemInfo.deviceModel.Contains("iPhone10,6") ||
            SystemInfo.deviceModel.Contains("iPhone11") || SystemInfo.deviceModel.Contains("iPhone12"))
        {
            QuXian = 50;
        }

        // Worked example on a 1080×1920 canvas with no inset: x = 540 − 62 = 478 and y = −960 +
        // 291 = −669, measured from the panel centre.
        PassBtn.transform.localPosition = new Vector3(wight / 2 - (62 + QuXian), -hight / 2 + 291);
        PassBtn.onClick.AddListener(OnClickPass);
        PassBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(480);
        // The Pass button appears once the start guide has been completed (IsCanPassGuild is set
        // when a click advances past step 35) or whenever the current step belongs to the home
        // guide.
        if (GSystem.IsCanPassGuild || ThisExplorationSchedule.GuideID >= 100)
        {
            PassBtn.gameObject.SetActive(true);
        }
        else
        {
            PassBtn.gameObject.SetActive(false);
        }


        // Starts the 0.01 s hidden period that Update applies before the first target is tracked.
        ST = Time.time;
    }

    /// <summary>
    /// 初始化开始的引导状态
    /// </summary>
    public void InitStartGuideID()
    {
        // Steps are only rewound while the hero is not in a moving state; otherwise GuideID is
        // left as is.
        if (!hero.MoveState.IsMoving) //如果目前状态不是在移动区域界面
        {
            // Maps an interrupted step to another step in its group, mostly the group's first
            // step. For example, 8, 9 or 10 become 7. Steps 31 and 34 move forward instead, to 32
            // and 35. Unlisted steps are kept.
            switch (ThisExplorationSchedule.GuideID)
            {
                case 6:
                    ThisExplorationSchedule.GuideID = 5;
                    break;
                case 8:
                case 9:
                case 10:
                    ThisExplorationSchedule.GuideID = 7;
                    break;
                case 12:
                    ThisExplorationSchedule.GuideID = 11;
                    break;
                case 13:
                case 15:
                case 16:
                    ThisExplorationSchedule.GuideID = 14;
                    break;
                case 17:
                case 19:
                    ThisExplorationSchedule.GuideID = 18;
                    break;
                case 20:
                case 22:
                    ThisExplorationSchedule.GuideID = 21;
                    break;
                case 24:
                case 25:
                    ThisExplorationSchedule.GuideID = 23;
                    break;
                case 27:
                    ThisExplorationSchedule.GuideID = 26;
                    break;
                case 28:
                    // Step 28 resumes at 29 if function building 1000 is built, otherwise back at
                    // 26.
                    if (BuildGenerate.GetFunctionBuild(1000).IsBuild)
                    {
                        ThisExplorationSchedule.GuideID = 29;
                    }
                    else
                    {
                        ThisExplorationSchedule.GuideID = 26;
                    }

                    break;
                case 30:
                    ThisExplorationSchedule.GuideID = 29;
                    break;
                case 31:
                    ThisExplorationSchedule.GuideID = 32;
                    break;
                case 33:
                    ThisExplorationSchedule.GuideID = 32;
                    break;
                case 34:
                    ThisExplorationSchedule.GuideID = 35;
                    break;
                default:
                    break;
            }
        }

        // The text is refreshed even when no rewind happened.
        UpdateTextPosition();
    }

    /// <summary>
    /// 获得开始引导的引导位置
    /// </summary>
    private Vector3 GetStartGuidePosition(int GuideID)
    {
        // Starts at the zero vector, which is returned for any unlisted step (for example 0 or
        // 36–99) and for step 1 while its hint panel is still being opened.
        Vector3 DesctionPostion;
        DesctionPostion = new Vector3();
        switch (GuideID)
        {
            case 1:
                if (LoadPanel.PanelIsActive("HomeGuideHintPanel"))
                {
                    DesctionPostion = LoadPanel.GetPanelTrans("HomeGuideHintPanel").GetComponent<HomeGuideHintPanel>()
                        .GetGuidePosition(GuideID);
                }
                else
                {
                    // Step 1 opens HomeGuideHintPanel if it is not active, so this call returns
                    // (0,0,0). Later calls read the real position once the panel is active.
                    LoadPanel.AddPanel("HomeGuideHintPanel");
                }

                break;
            case 2:
            case 3:
            case 4:
            case 14:
            case 32:
                if (LoadPanel.PanelIsActive("MainPanel"))
                {
                    DesctionPostion = MainPanel.Me.GetGuidePosition(GuideID);
                }
                else
                {
                    // Sentinel for "owning panel not shown". Update recognises it by x <= -10000
                    // and parks the hand there without animating.
                    DesctionPostion = new Vector3(-10000, -1000);
                }

                break;
            case 15:
            case 17:
                if (LoadPanel.PanelIsActive("PlayerInfoPanel"))
                {
                    DesctionPostion = PlayerInfoPanel.Me.GetGuidePosition(GuideID);
                }
                else
                {
                    DesctionPostion = new Vector3(-10000, -1000);
                }

                break;
            case 16:
                if (LoadPanel.PanelIsActive("PropInfoPanel"))
                {
                    DesctionPostion = PropInfoPanel.Me.GetGuidePosition(GuideID);
                }
                else
                {
                    DesctionPostion = new Vector3(-10000, -1000);
                }

                break;
            case 5:
            case 26:
            case 29:
            case 35:
                if (LoadPanel.PanelIsActive("HomePanel"))
                {
                    DesctionPostion = HomePanel.Me.GetGuidePosition(GuideID);
                }
                else
                {
                    DesctionPostion = new Vector3(-10000, -1000);
                }

                break;
            case 6:
            case 22:
                if (LoadPanel.PanelIsActive("ExitPanel"))
                {
                    DesctionPostion =
                        LoadPanel.GetPanelTrans("ExitPanel").GetComponent<ExitPanel>().GetGuidePosition(GuideID);
                }
                else
                {
                    DesctionPostion = new Vector3(-10000, -1000);
                }

                break;
            case 7:
            case 23:
                if (LoadPanel.PanelIsActive("WorldMapPanel"))
                {
                    DesctionPostion = WorldMapPanel.Me.GetGuidePosition(GuideID);
                }
                else
                {
                    DesctionPostion = new Vector3(-10000, -1000);
                }

                break;
            case 8:
                if (LoadPanel.PanelIsActive("ChapterSceneListPanel"))
                {
                    DesctionPostion = ChapterSceneListPanel.Me.GetGuidePosition(GuideID);
                }
                else
                {
                    DesctionPostion = new Vector3(-10000, -1000);
                }

                break;
            case 9:
            case 10:
            case 24:
            case 25:
                if (LoadPanel.PanelIsActive("SceneInfoPanel"))
                {
                    DesctionPostion = SceneInfoPanel.Me.GetGuidePosition(GuideID);
                }
                else
                {
                    DesctionPostion = new Vector3(-10000, -1000);
                }

                break;
            case 11:
            case 18:
            case 21:
                if (LoadPanel.PanelIsActive("SceneMapPanel"))
                {
                    DesctionPostion = SceneMapPanel.Me.GetGuidePosition(GuideID);
                }
                else
                {
                    DesctionPostion = new Vector3(-10000, -1000);
                }

                break;

            case 12:
            case 13:
            case 19:
            case 20:
                if (LoadPanel.PanelIsActive("OtherEventPanel"))
                {
                    DesctionPostion = OtherEventPanel.Me.GetGuidePosition(GuideID);
                }
                else
                {
                    DesctionPostion = new Vector3(-10000, -1000);
                }

                break;
            case 27:
            case 28:
                if (LoadPanel.PanelIsActive("SleepPanel"))
                {
                    DesctionPostion = SleepPanel.Me.GetGuidePosition(GuideID);
                }
                else
                {
                    DesctionPostion = new Vector3(-10000, -1000);
                }

                break;
            case 30:
            case 31:
                if (LoadPanel.PanelIsActive("DrugHousePanel"))
                {
                    DesctionPostion = DrugHousePanel.Me.GetGuidePosition(GuideID);
                }
                else
                {
                    DesctionPostion = new Vector3(-10000, -1000);
                }

                break;
            case 33:
            case 34:
                if (LoadPanel.PanelIsActive("AchievementPanel"))
                {
                    DesctionPostion =
                        LoadPanel.GetPanelTrans("AchievementPanel").GetComponent<AchievementPanel>()
                            .GetGuidePosition(GuideID);
                }
                else
                {
                    DesctionPostion = new Vector3(-10000, -1000);
                }

                break;
        }

        return DesctionPostion;
    }

    /// <summary>
    /// 初始化家园的引导状态
    /// </summary>
    public void InitHomeGuideID()
    {
        // Rewinds interrupted home steps the same way: 102–104 become 101, 107–110 become 106, and
        // 112 moves forward to 113.
        switch (ThisExplorationSchedule.GuideID)
        {
            case 102:
            case 103:
            case 104:
                ThisExplorationSchedule.GuideID = 101;
                break;
            case 107:
            case 108:
            case 109:
            case 110:
                ThisExplorationSchedule.GuideID = 106;
                break;
            case 112:
                ThisExplorationSchedule.GuideID = 113;
                break;
            default:
                break;
        }

        // The text is refreshed even when the step is unchanged.
        UpdateTextPosition();
    }

    /// <summary>
    /// 获得其他引导的引导位置
    /// </summary>
    private Vector3 GetHomeGuidePosition(int GuideID)
    {
        Vector3 DesctionPostion;
        // Unlisted home steps, such as 114 and above, yield the zero vector.
        DesctionPostion = new Vector3();
        switch (GuideID)
        {
            case 100:
                if (LoadPanel.PanelIsActive("HomeGuideHintPanel"))
                {
                    DesctionPostion = LoadPanel.GetPanelTrans("HomeGuideHintPanel").GetComponent<HomeGuideHintPanel>()
                        .GetGuidePosition(GuideID);
                }
                else
                {
                    // Step 100 opens its hint panel if it is missing and returns (0,0,0) for this
                    // call.
                    LoadPanel.AddPanel("HomeGuideHintPanel");
                }

                break;
            case 101:
            case 105:
            case 113:
                if (LoadPanel.PanelIsActive("MainPanel"))
                {
                    DesctionPostion = MainPanel.Me.GetGuidePosition(GuideID);
                }
                else
                {
                    DesctionPostion = new Vector3(-10000, -1000);
                }

                break;
            case 102:
            case 104:
            case 112:
                if (LoadPanel.PanelIsActive("HomeInvasionHintPanel"))
                {
                    DesctionPostion = HomeInvasionHintPanel.Me.GetGuidePosition(GuideID);
                }
                else
                {
                    DesctionPostion = new Vector3(-10000, -1000);
                }

                break;
            case 103:
                if (LoadPanel.PanelIsActive("DisplayImagePanel"))
                {
                    DesctionPostion = DisplayImagePanel.Me.GetGuidePosition(GuideID);
                }
                else
                {
                    DesctionPostion = new Vector3(-10000, -1000);
                }

                break;
            case 106:
            case 107:
            case 108:
            case 110:
                if (LoadPanel.PanelIsActive("HomeBuildPlacePanel"))
                {
                    DesctionPostion = HomeBuildPlacePanel.Me.GetGuidePosition(GuideID);
                }
                else
                {
                    DesctionPostion = new Vector3(-10000, -1000);
                }

                break;
            case 109:
            case 111:
                if (LoadPanel.PanelIsActive("HomePanel"))
                {
                    DesctionPostion = HomePanel.Me.GetGuidePosition(GuideID);
                }
                else
                {
                    DesctionPostion = new Vector3(-10000, -1000);
                }

                break;
        }

        return DesctionPostion;
    }

    private void SetMoveDir()
    {
        // Step 100 skips animation: the hand is placed directly on the target and OldPosition
        // records it.
        if (ThisExplorationSchedule.GuideID == 100) //如果为家园的第一步
        {
            HandsTrans.position = GetHomeGuidePosition(ThisExplorationSchedule.GuideID);
            OldPosition = GetHomeGuidePosition(ThisExplorationSchedule.GuideID);
        }
        else if (OldPosition != DesctionPostion)
        {
            if (!IsMove) //如果没有在移动则开始移动
            {
                // Example: OldPosition (100,0) and target (0,0) give MoveDir (1,0). HandMove
                // subtracts it, so x decreases toward 0.
                MoveDir = (OldPosition - DesctionPostion).normalized;

                HandsTrans.position = OldPosition;
                IsMove = true;
                // The hint text stays hidden while the hand travels; HandMove shows it again on
                // arrival.
                TextAreaTrans.gameObject.SetActive(false);
            }
        }
        else
        {
            // With no change of target, the hand is pinned to it every frame.
            HandsTrans.position = DesctionPostion;
        }
    }

    private void HandMove()
    {
        if (IsMove)
        {
            // Normal step per frame is speed·deltaTime, e.g. 10 × 0.016 ≈ 0.16 units at 60 fps.
            Vector2 Curtr = HandsTrans.position - MoveDir * speed * Time.deltaTime;
            float OldDis = GetSceneInfo.GetDistance(OldPosition, DesctionPostion);
            // When the whole move from OldPosition to the target exceeds 50 units, each step is
            // 100 times larger, about 16 units per frame at 60 fps.
            if (OldDis > 50)
            {
                Curtr = HandsTrans.position - MoveDir * speed * 100 * Time.deltaTime;
            }

            float Curdis = GetSceneInfo.GetDistance(HandsTrans.position, DesctionPostion);
            float NextDis = GetSceneInfo.GetDistance(Curtr, DesctionPostion);
            // The hand advances only while the next point is strictly closer to the target. Once a
            // step would overshoot or stop getting closer, it snaps to the target and the move
            // ends.
            if (Curdis > NextDis)
            {
                HandsTrans.position = Curtr;
            }
            else
            {
                HandsTrans.position = DesctionPostion;
                OldPosition = DesctionPostion;
                IsMove = false;
                // Steps 1 and 100 keep the text hidden, matching UpdateTextPosition.
                if (ThisExplorationSchedule.GuideID != 1 && ThisExplorationSchedule.GuideID != 100)
                {
                    TextAreaTrans.gameObject.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// 接收导航界面发送来的信息
    /// </summary>
    public bool IsClickPosition(Vector3 MouseClickPosition)
    {
        bool IsHead = false;
        // Both coordinates are multiplied by 1000 and truncated toward zero, so the click must
        // match the hand position within the same thousandth of a unit. Any mismatch returns false
        // and leaves the step unchanged.
        if ((int) (MouseClickPosition.x * 1000) == (int) (HandsTrans.position.x * 1000))
        {
            if ((int) (MouseClickPosition.y * 1000) == (int) (HandsTrans.position.y * 1000))
            {
                IsHead = true;
                TimeSchedule.Me.SetIsTimeOut(false);
                bool IsBreak = false;
                // Steps 9 and 24 skip the following step (+2) when the hero's start place equals
                // its destination. For example, 9 becomes 11; otherwise the step advances by 1.
                if (ThisExplorationSchedule.GuideID == 9 || ThisExplorationSchedule.GuideID == 24)
                {
                    if (PlayerData.Me.GetHero().MoveState.StartPlaceID ==
                        PlayerData.Me.GetHero().MoveState.DestinationID)
                    {
                        ThisExplorationSchedule.GuideID += 2;
                    }
                    else
                    {
                        ThisExplorationSchedule.GuideID += 1;
                    }
                }
                else
                {
                    ThisExplorationSchedule.GuideID += 1;
                }

                // The range check picks the limit. Passing 35 in the start guide sets
                // IsCanPassGuild and closes the panel. Passing 113 in the home guide only closes
                // it. GuideID keeps the value one past the limit.
                if (ThisExplorationSchedule.GuideID < 100)
                {
                    if (ThisExplorationSchedule.GuideID > MaxStartGuide)
                    {
                        //避免空引用
                        GSystem.IsCanPassGuild = true;
                        LoadPanel.ClosePanel(name);
                        IsBreak = true;
                    }
                }
                else
                {
                    if (ThisExplorationSchedule.GuideID > MaxHomeGuide)
                    {
                        //避免空引用
                        LoadPanel.ClosePanel(name);
                        IsBreak = true;
                    }
                }

                // UpdateTextPosition is skipped once the panel is being closed.
                if (!IsBreak)
                {
                    UpdateTextPosition();
                }

                // Restarts the 0.01 s hidden period before the next target is tracked.
                ST = Time.time;
            }
        }

        return IsHead;
    }


    /// <summary>
    /// 接收导航界面发送来的信息
    /// </summary>
    public void OnClickGuide(Vector3 position)
    {
        // Uses Vector3 equality, which in Unity tolerates tiny differences. Unlike
        // IsClickPosition, it always advances exactly one step, with no special case for steps 9
        // and 24.
        if (position == HandsTrans.position)
        {
            TimeSchedule.Me.SetIsTimeOut(false);
            ThisExplorationSchedule.GuideID += 1;
            bool IsBreak = false;
            if (ThisExplorationSchedule.GuideID < 100)
            {
                if (ThisExplorationSchedule.GuideID > MaxStartGuide)
                {
                    //避免空引用
                    GSystem.IsCanPassGuild = true;
                    LoadPanel.ClosePanel(name);
                    IsBreak = true;
                }
            }
            else
            {
                if (ThisExplorationSchedule.GuideID > MaxHomeGuide)
                {
                    //避免空引用
                    LoadPanel.ClosePanel(name);
                    IsBreak = true;
                }
            }

            if (!IsBreak)
            {
                UpdateTextPosition();
            }

            ST = Time.time;
        }
    }

    /// <summary>
    /// 变更导航面板上显示的文本位置
    /// </summary>
    public void UpdateTextPosition()
    {
        //更改当前的描述信息
        CSV.game_guide_def NowGuideDef = game_guide_def.Get(ThisExplorationSchedule.GuideID);
        // If the table has no row for the step, the text's position and content are left as they
        // were.
        if (NowGuideDef != null)
        {
            // The row's x_ratio and y_ratio are used directly as local coordinates of the text
            // area.
            TextAreaTrans.localPosition = new Vector3(NowGuideDef.x_ratio, NowGuideDef.y_ratio);
            TextAreaTrans.FindChild("Text").GetComponent<Text>().text = DescFormat.GetDesc(NowGuideDef.desc);

            if (ThisExplorationSchedule.GuideID == 1 || ThisExplorationSchedule.GuideID == 100)
            {
                TextAreaTrans.gameObject.SetActive(false);
            }
            else
            {
                TextAreaTrans.gameObject.SetActive(true);
            }
        }
    }

    private void UpdateHandImage()
    {
        // Every 0.3 s the hand sprite alternates between "gide" and "gide2". A sprite of any other
        // name becomes "gide".
        if (Time.time - HandUpdateTime > 0.3)
        {
            if (HandImage.sprite.name == "gide")
            {
                HandImage.sprite = LoadSprite.GetCommen("gide2");
            }
            else
            {
                HandImage.sprite = LoadSprite.GetCommen("gide");
            }

            HandUpdateTime = Time.time;
        }
    }

    /// <summary>
    /// 界面加载中机制
    /// </summary>
    void Update()
    {
        // Within 0.01 s of the last step change, the hand is parked at the sentinel instead.
        if (Time.time - ST > 0.01)
        {
            Vector2 NowDesctionPostion;
            if (ThisExplorationSchedule.GuideID < 100)
            {
                NowDesctionPostion = GetStartGuidePosition(ThisExplorationSchedule.GuideID);
            }
            else
            {
                NowDesctionPostion = GetHomeGuidePosition(ThisExplorationSchedule.GuideID);
            }

            // When the owning panel is closed, the hand jumps to the sentinel. DesctionPostion and
            // the move state are left untouched.
            if (NowDesctionPostion.x <= -10000)
            {
                HandsTrans.position = NowDesctionPostion;
            }
            else
            {
                DesctionPostion = NowDesctionPostion;
                SetMoveDir();
            }

            // Step 105 hides only the hand image; its transform and the text are still updated.
            if (ThisExplorationSchedule.GuideID == 105)
            {
                HandImage.gameObject.SetActive(false);
            }
            else
            {
                HandImage.gameObject.SetActive(true);
            }

            HandMove();
        }
        else
        {
            HandsTrans.position = new Vector3(-10000, -1000);
        }

        // Blinking runs every frame, including the hidden period.
        UpdateHandImage();
    }

    /// <summary>
    /// 点击跳过按钮
    /// </summary>
    void OnClickPass()
    {
        if (ThisExplorationSchedule.GuideID < 100) //如果是进入大月的引导
        {
            // Skipping the start guide jumps to step 36 without setting IsCanPassGuild.
            ThisExplorationSchedule.GuideID = MaxStartGuide + 1;
        }
        else
        {
            //为第一次引导
            if (PlayerData.Me.GetexplorationSchedule().GuideID <= 114)
            {
                FunctionBuild functionBuild = BuildGenerate.GetFunctionBuildByType(7);
                functionBuild.Durable = (int) (BuildGenerate.GetBuildAttrib(functionBuild, 1));
                BuildGenerate.RetSetBuidAttrib(functionBuild);
                HomeInvasionInfo HomeInvasion = PlayerData.Me.GethomeInvasion();
                WorldBaseInfo WorldBaseInfo = PlayerData.Me.GetWorldInfo();
                HomePanel.Me.OpenInvasion();
                HomeInvasion.HappenTime = WorldBaseInfo.WorldTime;
                HomeInvasion.InvasionIsHappen = true;
            }

            // Moves past the last home step, so neither InitHomeGuideID nor the click handlers
            // resume the guide.
            ThisExplorationSchedule.GuideID = MaxHomeGuide + 1;
        }

        LoadPanel.ClosePanel(name);
    }
}
