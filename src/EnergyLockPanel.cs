/*
 * Shows the energy-lock panel for one map point. Init fills the texts, checks whether that point
 * is already locked and whether the hero stands there. The confirm button then does one of three
 * things: it locks the point by spending one required material, closes the panel, or sends the
 * hero toward the point. Hero and exploration-schedule data are cached from PlayerData in Awake
 * and shared by Init and the click handler. Init must run before any click, since it is the only
 * place that sets DestinationID, IsArrive and IsLock. After a successful lock the handler calls
 * Init again to refresh the display.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using CSV;

public class EnergyLockPanel : MonoBehaviour
{

    /// <summary>
    /// Set in Awake to the latest instance, so Me returns the most recently awakened panel.
    /// </summary>
    private static EnergyLockPanel ms_me;                                                       //单例  
    public static EnergyLockPanel Me
    {
        get { return ms_me; }
    }

    private ExplorationSchedule ThisExplorationSchedule;

    private HeroInfo hero;

    private Text titleText;            //标题
    private Text DescText;             //介绍
    private Text NumText;              //当前样本数量
    private Text LockHintText;         //锁定完毕提示
    private Button TrueBtn;            //确认按钮
    private Button RetBtn;             //返回按钮

    private bool IsArrive;     //是否已到达
    private bool IsLock;       //是否已经成功锁定

    /// <summary>
    /// Place ID derived from the point ID in Init; it is used as the hero's move target and to
    /// recover the point ID for a refresh.
    /// </summary>
    private int DestinationID = -1;

    void Awake()
    {
        ms_me = this;

        hero = PlayerData.Me.GetHero();
        ThisExplorationSchedule = PlayerData.Me.GetexplorationSchedule();

        titleText = transform.FindChild("Title").GetComponent<Text>();
        DescText = transform.FindChild("Desc").GetComponent<Text>();
        NumText = transform.FindChild("Num").GetComponent<Text>();
        LockHintText = transform.FindChild("LockHint").GetComponent<Text>();
        RetBtn = transform.FindChild("Ret").GetComponent<Button>();
        TrueBtn = transform.FindChild("Button").GetComponent<Button>();

    }

    void Start()
    {
        TrueBtn.onClick.AddListener(OnClickBtn);
        RetBtn.onClick.AddListener(OnClickRet);
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init(int PointID)
    {
        //传过来的参数反转，配合方法1的控制器条件
        //1是基地 2是6号站 3是2号核心
        DestinationID = -PointID - 1;

        titleText.text = DescFormat.GetWorldStockDesc(267);
        DescText.text = DescFormat.GetWorldStockDesc(266);

        // Row 1 of riddle_pattern_def names the material type and ID that the lock consumes. The
        // count shown is current holdings over a requirement of 1, wrapped in a red color tag when
        // the player holds none.
        var TaskJewelNum = riddle_pattern_def.Get(1);

        var CurrentJewelNum = BackpackModule.GetPropNum(TaskJewelNum.lock_red_material_type, TaskJewelNum.lock_red_material_id);
        if (CurrentJewelNum > 0)
        {
            NumText.text = string.Format(DescFormat.GetWorldStockDesc(264), PropModule.GetPropName(TaskJewelNum.lock_red_material_type, TaskJewelNum.lock_red_material_id)) + CurrentJewelNum + "/" + 1;
        }
        else
        {
            NumText.text = string.Empty + "<color=#ab0e0e>" + string.Format(DescFormat.GetWorldStockDesc(264), PropModule.GetPropName(TaskJewelNum.lock_red_material_type, TaskJewelNum.lock_red_material_id))
                                       + CurrentJewelNum + "/" + 1 + "</color>";
        }

        // Point 1 reads IsFinishLocking_1; any other point reads IsFinishLocking_2.
        if (PointID == 1)
        {
            if (ThisExplorationSchedule.IsFinishLocking_1)
            {
                IsLock = true;
            }
        }
        else
        {
            if (ThisExplorationSchedule.IsFinishLocking_2)
            {
                IsLock = true;
            }
        }


        if (IsLock)
        {
            LockHintText.text = DescFormat.GetWorldStockDesc(270);
        }
        else
        {
            LockHintText.text = string.Empty;
        }

        //判断主角是否在此
        if (hero.MoveState.StartPlaceID == (-PointID - 1))
        {
            // The hero counts as arrived when the start place equals -PointID - 1, e.g. PointID 1
            // needs StartPlaceID -2. The button then reads as lock or close; otherwise it reads as
            // travel.
            IsArrive = true;

            if (!IsLock)
            {
                TrueBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(213);
            }
            else
            {
                TrueBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
            }
        }
        else
        {
            IsArrive = false;

            //前往按钮
            TrueBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(167);

        }

    }


    /// <summary>
    /// 确定按钮
    /// </summary>
    void OnClickBtn()
    {
        if (IsArrive)
        {
            if (!IsLock)
            {
                //锁定按钮
                var TaskJewelNum = riddle_pattern_def.Get(1);

                var CurrentJewelNum = BackpackModule.GetPropNum(TaskJewelNum.lock_red_material_type, TaskJewelNum.lock_red_material_id);
                if (CurrentJewelNum > 0)
                {
                    // Only reached when IsArrive is true, so StartPlaceID equals DestinationID
                    // here. -2 corresponds to PointID 1 and selects the first lock flag, and any
                    // other place selects the second, matching the flags Init reads.
                    if (hero.MoveState.StartPlaceID == -2)                                   //基础是-2
                    {
                        ThisExplorationSchedule.IsFinishLocking_1 = true;  //玩家数据锁定状态
                    }
                    else
                    {
                        ThisExplorationSchedule.IsFinishLocking_2 = true;  //玩家数据锁定状态
                    }

                    // The lock flag is set before the taskbar update and the material removal, so
                    // the task state already sees the lock; exactly one unit is removed.
                    TaskbarModule.UpdateTaskbarState_Type102();
                    BackpackModule.DeleteProp(TaskJewelNum.lock_red_material_type, TaskJewelNum.lock_red_material_id, 1);

                    // Inverts the mapping from Init: DestinationID -2 gives -(-2 + 1) = 1, so the
                    // panel redraws for the same point and now shows the lock hint and close
                    // label.
                    Init(-(DestinationID + 1));

                    //飘字
                    GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(566));
                }
                else
                {
                    // With none of the material held, all state stays untouched and only a
                    // floating hint appears.
                    GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(191));
                }
            }
            else
            {
                //关闭菜单
                LoadPanel.ClosePanel(transform.name);
            }

        }
        else
        {
            //传送 通过界面按钮直接关闭菜单通过事件自动触发传送
            Hero.SetPlayerState(PlayerState.None);
            // The player state is reset first, then DestinationID becomes the hero's move target
            // before the panel closes.
            Hero.SetMoveDestination(DestinationID); 
            LoadPanel.ClosePanel(transform.name);

        }

    }

    /// <summary>
    /// 返回按钮
    /// </summary>
    void OnClickRet()
    {
        LoadPanel.ClosePanel(transform.name);
    }






    void Update()
    {
        
    }

}
