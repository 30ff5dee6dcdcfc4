/*
 * Shows and drives the repair of a bridge, using bridge_def entry 1 and the level kept in the
 * player's ExplorationSchedule. Start finds the UI, wires the buttons and calls Init. Init either
 * lists the next stage's materials through InitMaterial or shows the finished state. Away from
 * place -5, the main button walks the hero there. At -5 with enough materials, it starts a bar
 * that Update fills. When the bar is full, the materials are removed, the level rises and the
 * button becomes a close button. IsCanRepair, IsRepairing and IsFinshRepair carry this state
 * between the handlers.
 */
using UnityEngine;
using UnityEngine.UI;
using CSV;

public class BridgePanel : MonoBehaviour {

    private Text TitleText;
    private Text LvText;
    private Text FinishDescText;
    private Transform TopTrans;
    private Transform MaterialTrans;
    private Transform ProgressTrans;
    private Image BridgeIcon;
    private Button RetBtn;
    private Button TrueBtn;

    private HeroInfo hero;
    private ExplorationSchedule ThisExplorationSchedule;
    /// <summary>
    /// Set by InitMaterial from the backpack counts at that moment; OnClickRepair reads it without
    /// counting again.
    /// </summary>
    private bool IsCanRepair = false;
    /// <summary>
    /// True only while the repair bar fills; UpdateCollectProgress does nothing otherwise.
    /// </summary>
    private bool IsRepairing = false;
    /// <summary>
    /// Once true, the main button only closes the panel.
    /// </summary>
    private bool IsFinshRepair = false;
    private int RepairTime;

    /// <summary>
    /// 初始化
    /// </summary>
    void Start()
    {
        hero = PlayerData.Me.GetHero();
        ThisExplorationSchedule = PlayerData.Me.GetexplorationSchedule();

        TitleText = this.transform.FindChild("Title").GetComponent<Text>();
        LvText = this.transform.FindChild("Lv").GetComponent<Text>();
        FinishDescText = this.transform.FindChild("FinishDesc").GetComponent<Text>();
        TopTrans = this.transform.FindChild("Top");
        MaterialTrans = this.transform.FindChild("Material");
        ProgressTrans = this.transform.FindChild("Progress");
        BridgeIcon = TopTrans.FindChild("Icon").GetComponent<Image>();
        RetBtn = this.transform.FindChild("Ret").GetComponent<Button>();
        TrueBtn = this.transform.FindChild("Button").GetComponent<Button>();

        RetBtn.onClick.AddListener(OnClickRet);
        TrueBtn.onClick.AddListener(OnClickRepair);

        // Runs after all lookups and listeners are in place, since Init uses every reference found
        // above.
        Init();
    }

    private void Init()
    {
        TitleText.text = DescFormat.GetDesc(bridge_def.Get(1).bridge_name);
        TopTrans.FindChild("Desc").GetComponent<Text>().text = DescFormat.GetDesc(bridge_def.Get(1).bridge_desc);
        //等级
        LvText.text = DescFormat.GetWorldStockDesc(307) + ThisExplorationSchedule.BridgeLv + "/3";

        //判断修建的进度 添加对应的图片
        int lv = ThisExplorationSchedule.BridgeLv;
        // Below the maximum, the sprite name is built from the level, so level 0 loads Bridge_0;
        // at or above the maximum, Bridge_3 is used.
        if (lv < ThisExplorationSchedule.MaxBridgeLv)
        {
            BridgeIcon.sprite = LoadSprite.GetMapElement("Bridge_" + (lv));
        }
        else
        {
            BridgeIcon.sprite = LoadSprite.GetMapElement("Bridge_3");
        }

        //判断修建的进度 是否大于最大等级
        if (lv < ThisExplorationSchedule.MaxBridgeLv)
        {
            //吊桥是否在该点
            if (hero.MoveState.StartPlaceID == -5)
            {
                // At place -5 the button shows the repair text; elsewhere it shows the travel
                // text, and clicking it moves the hero.
                TrueBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(312);
            }
            else
            {
                TrueBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(167);
            }
            FinishDescText.text = "";
            // The material list also sets IsCanRepair, which OnClickRepair reads.
            InitMaterial();
            ProgressTrans.gameObject.SetActive(false);
        }
        else
        {
            ProgressTrans.gameObject.SetActive(false);
            MaterialTrans.gameObject.SetActive(false);
            //完成
            FinishDescText.text = DescFormat.GetWorldStockDesc(310);
            TrueBtn.gameObject.SetActive(true);
            TrueBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
            // Makes OnClickRepair close the panel instead of repairing or travelling.
            IsFinshRepair = true;
        }
    }

    /// <summary>
    /// 初始化材料
    /// </summary>
    private void InitMaterial()
    {
        bridge_def bd = bridge_def.Get(1);
        MaterialTrans.gameObject.SetActive(true);
        MaterialTrans.FindChild("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(311);

        int[] materialtype, materialid, materialnum;
        // Level 0 uses stage 1, level 1 uses stage 2, and any other level uses stage 3.
        // DeleteMaterial and OnClickMaterial repeat this choice, so all three read the same
        // arrays.
        if (ThisExplorationSchedule.BridgeLv == 0)
        {
            materialtype = bd.stage_1_material_type;
            materialid = bd.stage_1_material_id;
            materialnum = bd.stage_1_material_num;
            RepairTime = bd.stage_1_time;
        }
        else if (ThisExplorationSchedule.BridgeLv == 1)
        {
            materialtype = bd.stage_2_material_type;
            materialid = bd.stage_2_material_id;
            materialnum = bd.stage_2_material_num;
            RepairTime = bd.stage_2_time;
        }
        else
        {
            materialtype = bd.stage_3_material_type;
            materialid = bd.stage_3_material_id;
            materialnum = bd.stage_3_material_num;
            RepairTime = bd.stage_3_time;
        }

        
        // Starts true and drops to false at the first material the backpack holds too few of; with
        // no materials it stays true.
        IsCanRepair = true;
        // The type, id and count arrays are read at the same index, so each must be at least as
        // long as the type array. The slot objects are named 1, 2 and 3, so index i uses child i +
        // 1.
        for (int i = 0; i < materialtype.Length; i++)
        {
            MaterialTrans.FindChild(i + 1 + "/Name").GetComponent<Text>().text = PropModule.GetPropName(materialtype[i], materialid[i]);
            MaterialTrans.FindChild(i + 1 + "").GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(materialtype[i], materialid[i]);
            int num = BackpackModule.GetPropNum(materialtype[i], materialid[i]);
            if (num < materialnum[i])
            {
                IsCanRepair = false;
                // A short material shows its held and required counts in red rich text; holding 2
                // of 5 shows 2/5 in red.
                MaterialTrans.FindChild(i + 1 + "/Num").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(110) + DescFormat.GetWorldStockDesc(45) + "<color=#ab0e0e>" + num + "/" + materialnum[i] + "</color>";
            }
            else
            {
                MaterialTrans.FindChild(i + 1 + "/Num").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(110) + DescFormat.GetWorldStockDesc(45) + num + "/" + materialnum[i];
            }
        }
        // Slots beyond the stage's material count are hidden; for example, two materials hide slot
        // 3.
        for (int i = materialtype.Length; i < 3; i++)
        {
            MaterialTrans.FindChild("" + (i + 1)).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 删除修建所需材料
    /// </summary>
    private void DeleteMaterial()
    {
        // The stage is picked from the current BridgeLv, so the caller runs this before it
        // raises the level.
        bridge_def bd = bridge_def.Get(1);
        int[] materialtype, materialid, materialnum;
        if (ThisExplorationSchedule.BridgeLv == 0)
        {
            materialtype = bd.stage_1_material_type;
            materialid = bd.stage_1_material_id;
            materialnum = bd.stage_1_material_num;
        }
        else if (ThisExplorationSchedule.BridgeLv == 1)
        {
            materialtype = bd.stage_2_material_type;
            materialid = bd.stage_2_material_id;
            materialnum = bd.stage_2_material_num;
        }
        else
        {
            materialtype = bd.stage_3_material_type;
            materialid = bd.stage_3_material_id;
            materialnum = bd.stage_3_material_num;
        }
        for (int i = 0; i < materialtype.Length; i++)
        {
            // Removes each material's full required count; the backpack counts were only checked
            // in InitMaterial.
            BackpackModule.DeleteProp(materialtype[i], materialid[i], materialnum[i]);
        }
    }

    /// <summary>
    /// 点击关闭界面
    /// </summary>
    private void OnClickRet()
    {
        LoadPanel.ClosePanel(this.name);
    }

    /// <summary>
    /// 点击材料弹出信息
    /// </summary>
    public void OnClickMaterial(GameObject btn)
    {
        // The clicked slot's name gives the index, so slot 2 maps to index 1; a name that is not a
        // number makes int.Parse throw.
        int index = int.Parse(btn.transform.name) - 1;

        bridge_def bd = bridge_def.Get(1);
        // Shows the material list and its title again before opening the prop info.
        MaterialTrans.gameObject.SetActive(true);
        MaterialTrans.FindChild("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(311);

        int[] materialtype, materialid, materialnum;
        if (ThisExplorationSchedule.BridgeLv == 0)
        {
            materialtype = bd.stage_1_material_type;
            materialid = bd.stage_1_material_id;
            materialnum = bd.stage_1_material_num;
        }
        else if (ThisExplorationSchedule.BridgeLv == 1)
        {
            materialtype = bd.stage_2_material_type;
            materialid = bd.stage_2_material_id;
            materialnum = bd.stage_2_material_num;
        }
        else
        {
            materialtype = bd.stage_3_material_type;
            materialid = bd.stage_3_material_id;
            materialnum = bd.stage_3_material_num;
        }

        LoadPanel.AddPanel("PropInfoPanel");
        // Passes the required count for that material, not the amount held.
        PropInfoPanel.Me.Init(materialtype[index], materialid[index], materialnum[index], false, null, null, false);
    }

    /// <summary>
    /// 点击开始修建
    /// </summary>
    private void OnClickRepair()
    {
        //吊桥是否在该点
        // Once the bridge is finished its OK closes the panel wherever the hero is.
        if (hero.MoveState.StartPlaceID == -5 || IsFinshRepair)
        {
            if (!IsFinshRepair)
            {
                // IsCanRepair holds the result of the last InitMaterial check.
                if (IsCanRepair)
                {
                    // Starting the bar hides the materials and the button, so no second repair can
                    // start while this one fills.
                    IsRepairing = true;
                    ProgressTrans.gameObject.SetActive(true);
                    ProgressTrans.FindChild("Image").GetComponent<Image>().fillAmount = 0;
                    ProgressTrans.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(308);
                    MaterialTrans.gameObject.SetActive(false);
                    TrueBtn.gameObject.SetActive(false);
                }
                else
                {
                    GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(610));
                }
            }
            else
            {
                //关闭界面
                LoadPanel.ClosePanel(this.name);
            }
        }
        else
        {
            //可以探索
            Hero.SetPlayerState(PlayerState.None);
            // Away from place -5, the button clears the player state, sets -5 as the move target
            // and closes the panel.
            Hero.SetMoveDestination(-5);

            LoadPanel.ClosePanel(this.name);
        }
    }

    /// <summary>
    /// 更新修建进度
    /// </summary>
    private void UpdateCollectProgress()
    {
        if (IsRepairing)
        {
            // Adds a fifth of the elapsed seconds each frame, so the bar fills in about five
            // seconds of running frames; 0.02 s per frame adds 0.004.
            ProgressTrans.FindChild("Image").GetComponent<Image>().fillAmount += Time.deltaTime / 5.00f;
            if (ProgressTrans.FindChild("Image").GetComponent<Image>().fillAmount >= 1)
            {
                IsRepairing = false;
                // The materials are removed before the level is raised, so the stage just built
                // is the one paid for.
                DeleteMaterial();
                ThisExplorationSchedule.BridgeLv++;
                LvText.text = DescFormat.GetWorldStockDesc(307) + ThisExplorationSchedule.BridgeLv + "/3";
                // Finishing a stage clears IsDisperse and resets its timer in the schedule.
                ThisExplorationSchedule.IsDisperse = false;
                ThisExplorationSchedule.DisperseContinueTime = 0;
                ProgressTrans.gameObject.SetActive(false);
                if (ThisExplorationSchedule.BridgeLv >= ThisExplorationSchedule.MaxBridgeLv)
                {
                    FinishDescText.text = DescFormat.GetWorldStockDesc(310);
                    // Reaching the maximum level reports to the taskbar with 106; a lower level
                    // instead clears IsClickBridge.
                    TaskbarModule.UpdateTaskbarState_Type104_109(106);
                }
                else
                {
                    FinishDescText.text = DescFormat.GetWorldStockDesc(309);
                    ThisExplorationSchedule.IsClickBridge = false;
                }
                TrueBtn.gameObject.SetActive(true);
                TrueBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
                // Set after every stage, not only the last, so one opening of the panel repairs at
                // most one stage and the next click closes it.
                IsFinshRepair = true;
            }
        }
    }


    void Update()
    {
        // The bar only advances while TimeSchedule reports no time-out, so a time-out pauses the
        // repair without cancelling it.
        if (!TimeSchedule.Me.GetIsTimeOut())
        {
            //更新修建进度条
            UpdateCollectProgress();
        }
    }
}
