/*
 * Shows the lock state of one of three element slots and lets the player lock an unlocked slot by
 * spending one item, taken from stone_table_def row 1. Init(info) picks the slot and copies its
 * Prop_n_IsLock flag into IsLock. It then fills the texts with the item's name and backpack count
 * shown as "count/1". The single action button locks the slot when it is unlocked and closes the
 * panel when it is locked. Init must run before the button is used, since ElementIndex and IsLock
 * are set only there.
 */
#region

using CSV;
using UnityEngine;
using UnityEngine.UI;

#endregion

public class HiddenElementPanel : MonoBehaviour
{
    /// <summary>
    ///     单例，可用于其他类中，调用其中方法
    /// </summary>
    private static HiddenElementPanel ms_me;

    private Text TitleText;
    private Text DescText;
    private Text PropNumText;
    private Text StateText;
    private Button TrueBtn;
    private Button RetBtn;

    private ExplorationSchedule ThisExplorationSchedule;

    /// <summary>
    /// Slot number passed to Init. Only 1, 2 and 3 select one of the schedule's three lock flags.
    /// </summary>
    private int ElementIndex;
    /// <summary>
    /// Copy of the chosen slot's flag. It decides both the button label and what OnClickBtn does.
    /// </summary>
    private bool IsLock;

    /// <summary>
    /// 界面单例
    /// </summary>
    public static HiddenElementPanel Me
    {
        get { return ms_me; }
    }

    /// <summary>
    /// 界面加载前初始化
    /// </summary>
    void Awake()
    {
        ms_me = this;

        TitleText = transform.FindChild("Title").GetComponent<Text>();
        DescText = transform.FindChild("Desc").GetComponent<Text>();
        PropNumText = transform.FindChild("PropNum").GetComponent<Text>();
        StateText = transform.FindChild("State").GetComponent<Text>();
        RetBtn = transform.FindChild("Ret").GetComponent<Button>();
        TrueBtn = transform.FindChild("Button").GetComponent<Button>();
        // The schedule is cached once here; Init reads its flags and OnClickBtn writes them.
        ThisExplorationSchedule = PlayerData.Me.GetexplorationSchedule();
    }

    /// <summary>
    /// 界面加载中初始化
    /// </summary>
    void Start()
    {
        //给选择按钮添加监听
        TrueBtn.onClick.AddListener(OnClickBtn);
        // Both buttons are wired once; Init may run many times without adding listeners.
        RetBtn.onClick.AddListener(OnClickRet);
    }


    /// <summary>
    /// 对界面进行初始化
    /// </summary>
    public void Init(int info)
    {
        stone_table_def NowStone = stone_table_def.Get(1);
        ElementIndex = info;
        // Reset first, so a slot number outside 1–3 is displayed as unlocked.
        IsLock = false;
        if (info == 1)
        {
            IsLock = ThisExplorationSchedule.Prop_1_IsLock;
        }
        else if (info == 2)
        {
            IsLock = ThisExplorationSchedule.Prop_2_IsLock;
        }
        else if (info == 3)
        {
            IsLock = ThisExplorationSchedule.Prop_3_IsLock;
        }

        TitleText.text = DescFormat.GetWorldStockDesc(328);
        DescText.text = DescFormat.GetWorldStockDesc(322);
        // Worked example: with 3 items in the backpack, the text reads name, separator text 45,
        // then "3/1".
        int PropNum = BackpackModule.GetPropNum(NowStone.lock_material_type, NowStone.lock_material_id);
        PropNumText.text = PropModule.GetPropName(NowStone.lock_material_type, NowStone.lock_material_id) +
                           DescFormat.GetWorldStockDesc(45) + PropNum + "/1";
        // Locked: status suffix 325 and button text 111, and a click only closes the panel.
        // Unlocked: suffix 326 and button text 323, and a click tries to lock the slot.
        if (IsLock)
        {
            StateText.text = DescFormat.GetWorldStockDesc(324) + DescFormat.GetWorldStockDesc(325);
            //选择按钮文字
            TrueBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
        }
        else
        {
            StateText.text = DescFormat.GetWorldStockDesc(324) + DescFormat.GetWorldStockDesc(326);
            //选择按钮文字
            TrueBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(323);
        }
    }

    /// <summary>
    /// 点击选择按钮
    /// </summary>
    private void OnClickBtn()
    {
        if (!IsLock)
        {
            stone_table_def NowStone = stone_table_def.Get(1);
            int PropNum = BackpackModule.GetPropNum(NowStone.lock_material_type, NowStone.lock_material_id);
            // At least one item is required. Otherwise hint 191 is shown and nothing changes.
            if (PropNum > 0)
            {
                if (ElementIndex == 1)
                {
                    ThisExplorationSchedule.Prop_1_IsLock = true;
                }
                else if (ElementIndex == 2)
                {
                    ThisExplorationSchedule.Prop_2_IsLock = true;
                }
                else if (ElementIndex == 3)
                {
                    ThisExplorationSchedule.Prop_3_IsLock = true;
                }

                // After the flag is set, the taskbar state is updated and exactly one item is
                // removed from the backpack.
                TaskbarModule.UpdateTaskbarState_Type110();
                BackpackModule.DeleteProp(NowStone.lock_material_type, NowStone.lock_material_id, 1);
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(572));
                // Re-running Init turns IsLock true and switches the texts, so a second click
                // closes the panel.
                Init(ElementIndex);
            }
            else
            {
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(191));
            }
        }
        else
        {
            LoadPanel.ClosePanel(name);
        }
    }

    /// <summary>
    /// 点击返回按钮
    /// </summary>
    private void OnClickRet()
    {
        // Return closes the panel without changing any lock flag.
        LoadPanel.ClosePanel(name);
    }

    /// <summary>
    /// 界面加载中机制
    /// </summary>
    void Update()
    {
    }
}
