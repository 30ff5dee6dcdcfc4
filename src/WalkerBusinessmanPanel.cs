/*
 * Runs an exchange shop for one map widget. The left list shows the shop's exchange rows, the
 * right side describes the selected reward, and the material area compares owned counts with the
 * counts needed for the chosen quantity. Init must be called with the widget; it resolves the shop
 * ID, then builds the list, the reward view and the material view in that order, since the last
 * two read the selection that the list sets. An exchange adds the reward, removes the materials,
 * records the purchase count on the widget and recomputes the remaining limit. The static Me
 * exposes the most recently awakened instance.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class WalkerBusinessmanPanel : MonoBehaviour {

    static WalkerBusinessmanPanel ms_me;
    /// <summary>
    /// Reward type, ID and per-exchange amount of the selected row, cached by InitRight and used by
    /// the description helpers and OnClickEx.
    /// </summary>
    int propType, propID, propNum;
    /// <summary>
    /// Recomputed by InitMaterial: false when any material's owned count is below the need for the
    /// current ExNum.
    /// </summary>
    bool IsCanEx = true;

    #region UI
    Transform RightTrans;
    Transform MaterialTrans;
    Transform PropItemTrans;
    Transform ContentTrans;
    int ExNum;//兑换数量
    /// <summary>
    /// Exchanges still allowed for the selected row after earlier purchases, never below 0; a row
    /// with a negative limit gets 100000000 instead.
    /// </summary>
    int ExMaxNum;//交易上限

    Text TitleText;
    InputField ExInput;
    Button ExBtn;

    Button RetBtn;
    #endregion
    #region Local
    MapWidgetNature ThisMapWidget;

    int ShopID;
    /// <summary>
    /// Exchange row ID of the selected list entry; 0 means none is selected yet, which lets
    /// InitLeft pick the first matching row.
    /// </summary>
    int clickTabID;//左边的Item
    #endregion

    public static WalkerBusinessmanPanel Me
    {
        get { return ms_me; }
    }

    void Awake()
    {
        // Set in Awake, so Me is available to callers before Start runs.
        ms_me = this;

        RightTrans = transform.FindChild("Right");
        MaterialTrans = transform.FindChild("Material");

        ExBtn = transform.FindChild("Button").GetComponent<Button>();
        RetBtn = transform.FindChild("Ret").GetComponent<Button>();
        ExInput = transform.FindChild("Num/InputField").GetComponent<InputField>();
        TitleText = transform.FindChild("Title").GetComponent<Text>();

        PropItemTrans = transform.FindChild("PropItem");
        ContentTrans = transform.FindChild("Left/Viewport/Content");
    }

    void Start()
    {
        ExBtn.onClick.AddListener(OnClickEx);
        RetBtn.onClick.AddListener(OnClickRet);
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init( MapWidgetNature info)
    {
        ThisMapWidget = info;

        // The widget's ID selects the event row; its type_para1 holds the shop whose exchange rows
        // are listed.
        CSV.part_respond_event_def csv = CSV.part_respond_event_def.Get(ThisMapWidget.ID);

        TitleText.text = DescFormat.GetDesc(csv.name);

        ExBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(222);

        ShopID = (int)csv.type_para1;

        // Order matters: InitLeft chooses clickTabID and the limit, InitRight resets ExNum to 1
        // and caches the reward, and InitMaterial then computes the needs from both.
        InitLeft();

        InitRight();

        InitMaterial();
    }
    #region 左边
    /// <summary>
    /// 初始化左边界面
    /// </summary>
    void InitLeft()
    {
        // Every table row whose exchange_normal_id equals ShopID becomes a list entry; the first
        // one met while nothing is selected becomes the selection.
        foreach (KeyValuePair<int, CSV.part_respond_exchange_normal> kpv in CSV.part_respond_exchange_normal.ms_table)
        {
            if (kpv.Value.exchange_normal_id == ShopID)
            {
                if (clickTabID == 0)
                {
                    clickTabID = kpv.Value.id;

                    SeExNum();
                }
                CloneItem(kpv.Value.id);
            }
        }
    }
    /// <summary>
    /// 设置上限
    /// </summary>
    void SeExNum()
    {
        CSV.part_respond_exchange_normal csv = CSV.part_respond_exchange_normal.Get(clickTabID);
        ExMaxNum = csv.exchange_normal_time;
        // A negative limit means unlimited: the cap becomes 100000000 and the label shows a fixed
        // text instead of a count.
        if (ExMaxNum < 0)
        {
            ExMaxNum = 100000000;
            transform.FindChild("Num/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(224) + DescFormat.GetWorldStockDesc(659);
        }
        else
        {
            // Purchases are keyed by the row ID as a string; e.g. a limit of 5 with 3 bought
            // leaves 2, while 7 bought would give -2, which is clamped to 0 below.
            if (ThisMapWidget.ShopBuyTimes.ContainsKey(clickTabID + string.Empty))
            {
                ExMaxNum -= ThisMapWidget.ShopBuyTimes[clickTabID + string.Empty];
            }

          
            if (ExMaxNum < 0)
            {
                ExMaxNum = 0;
            }
            transform.FindChild("Num/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(224) + ExMaxNum;
        }
    }
    void CloneItem(int TabID)
    {
        // The hidden template is copied and renamed to the row ID, which OnClickPropItem later
        // reads back to find and parse entries.
        Transform item = GameObject.Instantiate(PropItemTrans);
        item.gameObject.SetActive(true);
        item.SetParent(ContentTrans);
        item.localScale = Vector3.one;

        item.name = TabID + string.Empty;

        CSV.part_respond_exchange_normal csv = CSV.part_respond_exchange_normal.Get(TabID);

        item.FindChild("Icon").GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(csv.reward_auxiliary_type, csv.reward_auxiliary_id);
        item.FindChild("Name").GetComponent<Text>().text = PropModule.GetPropName(csv.reward_auxiliary_type, csv.reward_auxiliary_id);
        item.FindChild("Type").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(221) + PropModule.GetPropTypeDesc(csv.reward_auxiliary_type);
        // Only the selected row gets the ExClick_2 sprite; SetNativeSize then resizes the image to
        // whichever sprite was set.
        if (TabID == clickTabID)
        {
            item.FindChild("Image").GetComponent<Image>().sprite = LoadSprite.GetCommen("ExClick_2");
        }
        else
        {
            item.FindChild("Image").GetComponent<Image>().sprite = LoadSprite.GetCommen("ExClick_1");
        }
        item.FindChild("Image").GetComponent<Image>().SetNativeSize();
    }
    #endregion
    #region 右边
    void InitRight()
    {
        // Selecting a row always restarts the quantity at 1, in both the field and the input text.
        ExNum = 1;
        ExInput.text = ExNum + string.Empty;

        CSV.part_respond_exchange_normal csv = CSV.part_respond_exchange_normal.Get(clickTabID);
        propType = csv.reward_auxiliary_type;
        propID = csv.reward_auxiliary_id;
        propNum = csv.reward_auxiliary_num;

        // Types 103 and 300 to 303 use the attribute sheet of InitRight_2; every other type gets
        // the text description of InitRight_1.
        if (propType != 103 && propType != 300 && propType != 301 && propType != 302 && propType != 303)
        {
            InitRight_1();
        }
        else
        {
            InitRight_2();
        }
    }
    /// <summary>
    /// 初始化右边的1级界面
    /// </summary>
    void InitRight_1()
    {
        RightTrans.FindChild("1").gameObject.SetActive(true);
        RightTrans.FindChild("2").gameObject.SetActive(false);
        Text DescText = RightTrans.FindChild("1/Scroll View/Viewport/Content/Text").GetComponent<Text>();
        #region 道具描述

        // Type 102 is described by its attribute bonuses; every other type starts from the plain
        // prop description and may get one extra red line.
        if (propType != 102)
        {
            DescText.text = PropModule.GetPropDesc(propType, propID);

            if (propType == 100)
            {
                DescText.text += "\n\n<color=#ab0e0e>" + DescFormat.GetWorldStockDesc(113) + DescFormat.GetWorldStockDesc(45) + DescFormat.GetDesc(CSV.food_def.Get(propID).food_function_desc) + "</color>";
            }
            else if (propType == 101)
            {
                DescText.text += "\n\n<color=#ab0e0e>" + DescFormat.GetWorldStockDesc(113) + DescFormat.GetWorldStockDesc(45) + DescFormat.GetDesc(CSV.drug_def.Get(propID).drug_function_desc) + "</color>";
            }
            else if (propType == 3)
            {
                // For type 3 the item's type_para1 holds a monster ID; 0 selects a fixed text
                // instead of a monster name.
                int monsterID = (int)CSV.item_auxiliary_def.Get(propID).type_para1;
                if (monsterID != 0)
                {
                    DescText.text += "\n\n<color=#ab0e0e>" + DescFormat.GetWorldStockDesc(97) + DescFormat.GetWorldStockDesc(45) + DescFormat.GetDesc(CSV.monster_def.Get(monsterID).monster_name) + "</color>";
                }
                else
                {
                    DescText.text += "\n\n<color=#ab0e0e>" + DescFormat.GetWorldStockDesc(97) + DescFormat.GetWorldStockDesc(45) + DescFormat.GetWorldStockDesc(98) + "</color>";
                }
            }

        }
        else
        {
            string attstr = string.Empty;
            // Checks attribute IDs 1 to 35 and lists only those with a positive value, one per
            // line, before the separator and the description.
            for (int i = 1; i <= 35; i++)
            {
                float num = PropModule.GetEquipAttrib(propID, i);
                if (num > 0)
                {
                    attstr += DescFormat.GetDesc(CSV.role_attribute_def.Get(i).attribute_name) + "  " + "<color=#ab0e0e>+" + num + "</color>\n";
                }

            }



            attstr += "----------------------------";

            DescText.text = attstr + "\n";

            DescText.text += PropModule.GetPropDesc(propType, propID);
        }


        #endregion
    }
    /// <summary>
    /// 获取一个属性的值
    /// </summary>
    string GetAttribNumDesc(int AttribID)
    {
        float num = 0;
        // Type 103 reads base attributes from PetData; the other types that reach here from
        // InitRight, 300 to 303, read from DefendBuildModule.
        if (propType == 103)
        {
            num = PetData.GetBaseAttrib(propID, AttribID);
        }
        else
        {
            num = DefendBuildModule.GetDefendBuildAttrib(propID, AttribID);
        }

        return DescFormat.GetDesc(CSV.role_attribute_def.Get(AttribID).attribute_name) + DescFormat.GetWorldStockDesc(45) + num;
    }
    /// <summary>
    /// 获取一个攻击类型的值
    /// </summary>
    string GetAttType()
    {
        int AttackType = 0;
        if (propType == 103)
        {
            AttackType = CSV.pet_def.Get(propID).home_attack_type;
        }
        else
        {
            AttackType = CSV.building_def.Get(propID).home_attack_type;
        }

        // Attack types 1 and 2 map to their own texts; any other value, including 0, falls back to
        // a third.
        if (AttackType == 1)
        {
            return DescFormat.GetWorldStockDesc(86);
        }
        else if (AttackType == 2)
        {
            return DescFormat.GetWorldStockDesc(87);
        }
        else
        {
            return DescFormat.GetWorldStockDesc(88);
        }
    }
    /// <summary>
    /// 初始化右边的2级界面
    /// </summary>
    void InitRight_2()
    {
        #region 战斗和人物属性描述
        RightTrans.FindChild("1").gameObject.SetActive(false);
        RightTrans.FindChild("2").gameObject.SetActive(true);
        Transform TargetTrans = RightTrans.FindChild("2/Scroll View/Viewport/Content");

        TargetTrans.FindChild("Normal/Title/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(66);
        TargetTrans.FindChild("Normal/1").GetComponent<Text>().text = GetAttribNumDesc(4);
        TargetTrans.FindChild("Normal/2").GetComponent<Text>().text = GetAttribNumDesc(5);
        TargetTrans.FindChild("Normal/3").GetComponent<Text>().text = GetAttribNumDesc(6);
        TargetTrans.FindChild("Normal/4").GetComponent<Text>().text = GetAttribNumDesc(7);
        TargetTrans.FindChild("Normal/5").GetComponent<Text>().text = GetAttribNumDesc(8);
        TargetTrans.FindChild("Normal/6").GetComponent<Text>().text = GetAttribNumDesc(9);
        TargetTrans.FindChild("Normal/7").GetComponent<Text>().text = GetAttribNumDesc(10);
        TargetTrans.FindChild("Normal/8").GetComponent<Text>().text = GetAttribNumDesc(11);
        TargetTrans.FindChild("Normal/9").GetComponent<Text>().text = GetAttribNumDesc(12);
        TargetTrans.FindChild("Normal/10").GetComponent<Text>().text = GetAttribNumDesc(13);
        TargetTrans.FindChild("Normal/11").GetComponent<Text>().text = GetAttribNumDesc(14);

        TargetTrans.FindChild("Top/Title/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(67);
        TargetTrans.FindChild("Top/1").GetComponent<Text>().text = GetAttribNumDesc(15);
        TargetTrans.FindChild("Top/2").GetComponent<Text>().text = GetAttribNumDesc(16);
        // Rows 3, 5 and 7 append the hero's own value of attributes 18, 21 and 24, wrapped by desc
        // strings 49 and 50, next to the prop's value.
        TargetTrans.FindChild("Top/3").GetComponent<Text>().text = GetAttribNumDesc(17) + DescFormat.GetWorldStockDesc(49) + Hero.GetHeroAttrib(18) + DescFormat.GetWorldStockDesc(83) + DescFormat.GetWorldStockDesc(50);
        TargetTrans.FindChild("Top/4").GetComponent<Text>().text = GetAttribNumDesc(19);
        TargetTrans.FindChild("Top/5").GetComponent<Text>().text = GetAttribNumDesc(20) + DescFormat.GetWorldStockDesc(49) + Hero.GetHeroAttrib(21) + DescFormat.GetWorldStockDesc(83) + DescFormat.GetWorldStockDesc(50);
        TargetTrans.FindChild("Top/6").GetComponent<Text>().text = GetAttribNumDesc(22);
        TargetTrans.FindChild("Top/7").GetComponent<Text>().text = GetAttribNumDesc(23) + DescFormat.GetWorldStockDesc(49) + Hero.GetHeroAttrib(24) + DescFormat.GetWorldStockDesc(83) + DescFormat.GetWorldStockDesc(50);
        TargetTrans.FindChild("Top/8").GetComponent<Text>().text = GetAttribNumDesc(25);

        TargetTrans.FindChild("Home/1").GetComponent<Text>().text = GetAttribNumDesc(1);
        TargetTrans.FindChild("Home/2").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(76) + DescFormat.GetWorldStockDesc(45) + GetAttType();
        TargetTrans.FindChild("Home/3").GetComponent<Text>().text = GetAttribNumDesc(35);
        TargetTrans.FindChild("Home/4").GetComponent<Text>().text = GetAttribNumDesc(34);

        TargetTrans.FindChild("Desc").GetComponent<Text>().text = PropModule.GetPropDesc(propType, propID);
        #endregion
    }
    #endregion
    /// <summary>
    ///  初始化材料信息
    /// </summary>
    void InitMaterial()
    {
        // Starts true and is cleared only inside the loop, so a row whose first need type is 0
        // counts as needing no materials.
        IsCanEx = true;

        CSV.part_respond_exchange_normal csv = CSV.part_respond_exchange_normal.Get(clickTabID);
        MaterialTrans.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(220);

        if (csv.need_auxiliary_type[0] != 0)
        {
            for (int i = 0; i < csv.need_auxiliary_type.Length; i++)
            {
                MaterialTrans.FindChild((i + 1) + string.Empty).gameObject.SetActive(true);
                MaterialTrans.FindChild((i + 1) + string.Empty).GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(csv.need_auxiliary_type[i], csv.need_auxiliary_id[i]);
                MaterialTrans.FindChild((i + 1) + string.Empty + "/Name").GetComponent<Text>().text = PropModule.GetPropName(csv.need_auxiliary_type[i], csv.need_auxiliary_id[i]);

                int ownNum = BackpackModule.GetPropNum(csv.need_auxiliary_type[i], csv.need_auxiliary_id[i]);
                // The need scales with quantity: 4 per exchange at ExNum 3 needs 12, so owning 10
                // shows 10/12 in red and blocks the exchange.
                int needNum = csv.need_auxiliary_num[i] * ExNum;
                if (needNum > ownNum)
                {
                    IsCanEx = false;
                    MaterialTrans.FindChild((i + 1) + string.Empty + "/Num").GetComponent<Text>().text = "<color=#ab0e0e>" + ownNum + "/" + needNum + "</color>";
                }
                else
                {
                    MaterialTrans.FindChild((i + 1) + string.Empty + "/Num").GetComponent<Text>().text = ownNum + "/" + needNum;
                }
            }

            // Slots past the row's material count, up to three, are hidden.
            for (int i = csv.need_auxiliary_type.Length; i < 3; i++)
            {
                MaterialTrans.FindChild((i + 1) + string.Empty).gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// 购买设置
    /// </summary>
    public void SellAdd()
    {
        // Each quantity control stores its result in ExNum and reruns InitMaterial, so the shown
        // counts and IsCanEx match the new quantity; ExMaxNum is passed as the limit where one is
        // taken.
        ExNum = InputStringFormat.Input_Add(ExInput, ExMaxNum);
        InitMaterial();
    }
    public void SellDelete()
    {
        ExNum = InputStringFormat.Input_Delete(ExInput, 1);
        InitMaterial();
    }
    public void SellChange()
    {
        ExNum = InputStringFormat.Input_Change(ExInput, ExMaxNum, 1);
        InitMaterial();
    }

    //点击兑换
    void OnClickEx()
    {
        // An ExNum past the exchanges left, e.g. when the limit has run out, does nothing and shows no hint.
        if (ExNum > 0 && ExNum <= ExMaxNum)
        {
            // IsCanEx reflects the last InitMaterial, which every quantity change and row switch
            // runs.
            if (IsCanEx)
            {
                CSV.part_respond_exchange_normal csv = CSV.part_respond_exchange_normal.Get(clickTabID);

                // The reward is propNum times ExNum, e.g. 2 per exchange at quantity 3 gives 6.
                DropModule.AddDropProp(propType, propID, propNum * ExNum);
                TaskbarModule.UpdateTaskbarState_Type3(propType, propID, propNum * ExNum);

                for (int i = 0; i < csv.need_auxiliary_type.Length; i++)
                {
                    BackpackModule.DeleteProp(csv.need_auxiliary_type[i], csv.need_auxiliary_id[i], csv.need_auxiliary_num[i] * ExNum);
                }

                // Refreshes owned counts after the deduction, which also recomputes IsCanEx for
                // the unchanged ExNum.
                InitMaterial();

                // Purchase history is stored on the widget, so the limit stays tied to that
                // widget; SeExNum then subtracts the new total.
                if (ThisMapWidget.ShopBuyTimes.ContainsKey(clickTabID + string.Empty))
                {
                    ThisMapWidget.ShopBuyTimes[clickTabID + string.Empty] += ExNum;
                }
                else
                {
                    ThisMapWidget.ShopBuyTimes[clickTabID + string.Empty] = ExNum;
                }

                SeExNum();
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(562) + PropModule.GetPropName(propType, propID) + "*" + ExNum);
            }
            else
            {
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(191));
            }
        }
    }
    /// <summary>
    /// 点击左边道具事件
    /// </summary>
    public void OnClickPropItem(GameObject btn)
    {
        // The old entry is reset before clickTabID changes, because it is found under Content by
        // the previous ID; btn's parent is the cloned entry whose name is the row ID.
        btn.transform.parent.parent.FindChild(clickTabID + "/Image").GetComponent<Image>().sprite = LoadSprite.GetCommen("ExClick_1");
        btn.transform.parent.parent.FindChild(clickTabID + "/Image").GetComponent<Image>().SetNativeSize();
        clickTabID = int.Parse(btn.transform.parent.name);
        btn.GetComponent<Image>().sprite = LoadSprite.GetCommen("ExClick_2");
        btn.GetComponent<Image>().SetNativeSize();

        // Same order as Init: the limit, then the reward view with ExNum back at 1, then the
        // materials.
        SeExNum();
        InitRight();
        InitMaterial();
    }
    public void OnClickMaterial(GameObject btn)
    {
        CSV.part_respond_exchange_normal csv = CSV.part_respond_exchange_normal.Get(clickTabID);
        // Slot objects are named 1 to 3, so the name minus one indexes the row's need arrays.
        int num = int.Parse(btn.name) - 1;

        // The info panel is added before its Me is used, since Init is called on it right away.
        LoadPanel.AddPanel("PropInfoPanel");
        PropInfoPanel.Me.Init(csv.need_auxiliary_type[num], csv.need_auxiliary_id[num], csv.need_auxiliary_num[num], false, null, null, false);
    }
    void OnClickRet()
    {
        LoadPanel.ClosePanel(this.name);
    }
    void Update()
    {

    }
}
