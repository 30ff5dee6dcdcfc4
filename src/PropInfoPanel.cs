/*
 * Shows the details of one item, equipment piece, pet, hero or building: a title, a header block,
 * either a text description or an attribute sheet, and Sell/Use buttons with a quantity picker for
 * selling. Callers choose a mode through Init, InitAttribProp or InitHomePet. Each stores the item
 * and its mode flags, then runs the same title, header, body and button builders and hides the
 * picker, so the flags are set before those builders read them. Clicks here change no inventory;
 * they pass a count to the caller's sell or use callback, or close the panel.
 */
using UnityEngine;
using UnityEngine.UI;

//物品信息面板

public class PropInfoPanel : MonoBehaviour {

    /// <summary>
    /// Static handle set in Awake, so it points at the most recently awakened panel and is null
    /// before any panel has awoken.
    /// </summary>
    private static PropInfoPanel ms_me;
    public static PropInfoPanel Me { get { return ms_me; } }

    //物品类型,ID,数量
    private int propType;
    /// <summary>
    /// propID, together with propType just above, indexes the matching CSV and module lookups.
    /// propNum is the owned count that the header and the sell picker display.
    /// </summary>
    private int propID;
    private int propNum;
    //是否能被点击
    private bool IsCanClickBtn = true;
    //从背包打开
    private bool IsInBag;
    //是否被装备 
    private bool PropEquipped;
    //打开英雄界面中的宠物属性
    private bool IsShowHomePet;
    //属性道具
    private bool IsShowAttribProp;

    /// <summary>
    /// Quantity picker overlay. Every Init variant hides it, InitSellUI shows it, and confirming or
    /// cancelling hides it again.
    /// </summary>
    private Transform SellUI;
    /// <summary>
    /// Set only by InitHomePet and read only while IsShowHomePet is true, for the food value and
    /// current HP.
    /// </summary>
    private Pet ThisPet;
    /// <summary>
    /// Holds the sell count as text; the InputStringFormat helpers read and rewrite it.
    /// </summary>
    private InputField SellInput;
    //出售数量
    private int SellNum = 1;

    /// <summary>
    /// Caching SellUI here rather than in Start lets an Init call made soon after activation hide
    /// it, since every Init variant touches it.
    /// </summary>
    void Awake()
    {
        ms_me = this;
        SellUI = transform.FindChild("SellUI");
        SellInput = SellUI.FindChild("Center/InputField").GetComponent<InputField>();
    }

    void Start()
    {

    }

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="type">物品类型</param>
    /// <param name="ID">物品ID</param>
    /// <param name="Num">物品数量</param>
    /// <param name="SellCallBack"></param>
    /// <param name="UseCallBack"></param>
    /// <param name="IsEquipped">是否装备</param>
    public void Init(int type, int ID, int Num, bool openInBag = false, PropDealDelegate SellCallBack = null, PropDealDelegate UseCallBack = null, bool IsEquipped = false)
    {
        IsShowAttribProp = false;
        IsShowHomePet = false;
        PropSellEvent = SellCallBack;
        PropUseEvent = UseCallBack;
        PropEquipped = IsEquipped;
        IsInBag = openInBag;
        propType = type;
        propID = ID;
        propNum = Num;
        InitTitle();
        InitTop();
        InitMain();
        SetBtn();
        SellUI.gameObject.SetActive(false);
    }

    /// <summary>
    /// 可以使用的属性物品
    /// </summary>
    /// <param name="type"></param>
    /// <param name="ID"></param>
    /// <param name="Num"></param>
    /// <param name="UseCallBack"></param>
    public void InitAttribProp(int type, int ID, int Num, PropDealDelegate UseCallBack)
    {
        IsShowHomePet = false;
        IsShowAttribProp = true;
        PropUseEvent = UseCallBack;
        PropEquipped = false;
        IsInBag = false;
        propType = type;
        propID = ID;
        propNum = Num;
        InitTitle();
        InitTop();
        InitMain();
        SetBtn();
        SellUI.gameObject.SetActive(false);
    }

    /// <summary>
    /// 打开英雄界面中的宠物属性
    /// </summary>
    /// <param name="p"></param>
    public void InitHomePet(Pet p)
    {
        ThisPet = p;
        IsShowAttribProp = false;
        IsShowHomePet = true;
        PropEquipped = false;
        IsInBag = false;
        propType = (int)PROP_TYPE.PET;
        propID = p.ID;
        propNum = 1;
        InitTitle();
        InitTop();
        InitMain();
        SetBtn();
        SellUI.gameObject.SetActive(false);
    }


    /// <summary>
    /// GuideID is not used. Returns the Use button's world position, or the far point (-20000,
    /// -1000) when that child is missing.
    /// </summary>
    public Vector3 GetGuidePosition(int GuideID)
    {
        Transform trans = null;
        trans = transform.FindChild("Use");
        if (trans != null)
        {
            return trans.position;
        }
        else
        {
            return new Vector3(-20000, -1000);
        }
    }

    /// <summary>
    /// 初始化标题
    /// </summary>
    private void InitTitle()
    {
        transform.FindChild("Title").GetComponent<Text>().text = PropModule.GetPropName(propType, propID);
    }

    /// <summary>
    /// 初始化信息栏上面部分
    /// </summary>
    private void InitTop()
    {
        // Both header variants get the item's sprite and both are hidden. Then only block 1
        // (non-equipment) or block 2 (equipment) is shown.
        transform.FindChild("Top/1").GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(propType, propID);
        transform.FindChild("Top/2").GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(propType, propID);
        transform.FindChild("Top/1").gameObject.SetActive(false);
        transform.FindChild("Top/2").gameObject.SetActive(false);
        if (propType != (int)PROP_TYPE.EQUIPMENT)
        {
            transform.FindChild("Top/1").gameObject.SetActive(true);
            transform.FindChild("Top/1/1").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(99) + DescFormat.GetWorldStockDesc(45) + PropModule.GetPropTypeDesc(propType);
            // For a home pet the second line shows fullness instead of a count: FoodValue over the
            // pet's food_load as a percentage with two decimals, e.g. 30 of 40 gives "75.00%".
            if (IsShowHomePet)
            {
                int MaxFoodValue = CSV.pet_def.Get(ThisPet.ID).food_load;
                transform.FindChild("Top/1/2").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(551) + ((float)ThisPet.FoodValue / MaxFoodValue * 100).ToString("f2") + "%";
            }
            else
            {
                transform.FindChild("Top/1/2").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(100) + DescFormat.GetWorldStockDesc(45) + propNum;
            }
        }
        else
        {
            transform.FindChild("Top/2").gameObject.SetActive(true);
            CSV.equipment_def equipDef = CSV.equipment_def.Get(propID);
            transform.FindChild("Top/2/1").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(101) + DescFormat.GetWorldStockDesc(45);
            transform.FindChild("Top/2/Text").GetComponent<Text>().text = "100%";
            // Durability is Durable over the definition's abrasion, truncated to an int: 37 of 50
            // gives 74%. An equipped piece is read from the hero's EquipArray at equip_type - 1,
            // so equip_type is used as 1-based. An unequipped piece comes from PlayerInfoPanel's
            // clicked prop, and without a PlayerInfoPanel the "100%" default stays.
            if (PropEquipped)
            {
                transform.FindChild("Top/2/Text").GetComponent<Text>().text = (int)((float)PlayerData.Me.GetHero().EquipArray[equipDef.equip_type - 1].Durable / (float)equipDef.abrasion * 100) + "%";
            }
            else
            {
                if (PlayerInfoPanel.Me != null)
                {
                    transform.FindChild("Top/2/Text").GetComponent<Text>().text = (int)((float)PlayerInfoPanel.Me.GetClickProp().Durable / (float)equipDef.abrasion * 100) + "%";
                }
            }
            // There are five star slots. Slots up to equip_star are shown and the rest hidden, so
            // equip_star 3 shows slots 1 to 3 and hides 4 and 5.
            for (int i = 1; i <= 5; ++i)
            {
                if (i <= equipDef.equip_star)
                {
                    transform.FindChild("Top/2/1/" + i).gameObject.SetActive(true);
                }
                else
                {
                    transform.FindChild("Top/2/1/" + i).gameObject.SetActive(false);
                }

            }
            transform.FindChild("Top/2/2").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(102) + DescFormat.GetWorldStockDesc(45) + equipDef.equip_quality;
            transform.FindChild("Top/2/3").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(103) + DescFormat.GetWorldStockDesc(45) + PropModule.GetEquipTypeDesc(propID);
        }
    }


    /// <summary>
    /// 初始化主体部分
    /// </summary>
    private void InitMain()
    {
        // Pets, heroes, houses and the three defend building types get the attribute sheet. Every
        // other type gets the text description. GetAttribNum and GetAttType depend on this split.
        if ((propType != (int)PROP_TYPE.PET) && (propType != (int)PROP_TYPE.House_Building)
            && (propType != (int)PROP_TYPE.DefendBuild) && (propType != (int)PROP_TYPE.DefendBuild1)
            && (propType != (int)PROP_TYPE.DefendBuild2) && (propType != (int)PROP_TYPE.Hero))
        {
            InitMain_1();
        }
        else
        {
            InitMain_2();
        }
    }

    /// <summary>
    /// 不是宠物时
    /// </summary>
    private void InitMain_1()
    {
        transform.FindChild("Main/1").gameObject.SetActive(true);
        transform.FindChild("Main/2").gameObject.SetActive(false);
        Text Desc = transform.FindChild("Main/1/Scroll View/Viewport/Content/Text").GetComponent<Text>();
        if (propType != (int)PROP_TYPE.EQUIPMENT)
        {
            Desc.text = PropModule.GetPropDesc(propType, propID);
            if (propType == (int)PROP_TYPE.FOOD)
            {
                Desc.text += "\n\n<color=#ab0e0e>" + DescFormat.GetWorldStockDesc(113) + DescFormat.GetWorldStockDesc(45) + DescFormat.GetDesc(CSV.food_def.Get(propID).food_function_desc) + "</color>";
            }
            else if (propType == (int)PROP_TYPE.DRUG)
            {
                Desc.text += "\n\n<color=#ab0e0e>" + DescFormat.GetWorldStockDesc(113) + DescFormat.GetWorldStockDesc(45) + DescFormat.GetDesc(CSV.drug_def.Get(propID).drug_function_desc) + "</color>";
            }
            else if (propType == (int)PROP_TYPE.MATERIAL)
            {
                // type_para1 is cast to a monster ID. A value of 0 shows text 98 instead of a
                // monster name.
                int monsterID = (int)CSV.item_auxiliary_def.Get(propID).type_para1;
                if (monsterID != 0)
                {
                    Desc.text += "\n\n<color=#ab0e0e>" + DescFormat.GetWorldStockDesc(97) + DescFormat.GetWorldStockDesc(45) + DescFormat.GetDesc(CSV.monster_def.Get(monsterID).monster_name) + "</color>";
                }
                else
                {
                    Desc.text += "\n\n<color=#ab0e0e>" + DescFormat.GetWorldStockDesc(97) + DescFormat.GetWorldStockDesc(45) +  DescFormat.GetWorldStockDesc(98) + "</color>";
                }
            }
        }
        else
        {
            string EquipDesc = string.Empty;
            // Walks attribute IDs 1 to 35 and lists only positive values, each as a name and a red
            // "+value". A dashed separator and the item description follow.
            for (int i = 1; i <= 35; ++i)
            {
                float Attrib = PropModule.GetEquipAttrib(propID, i);
                if (Attrib > 0)
                {
                    EquipDesc += DescFormat.GetDesc(CSV.role_attribute_def.Get(i).attribute_name) + "  <color=#ab0e0e>+" + Attrib + "</color>\n";
                }
            }
            EquipDesc += "----------------------------";
            Desc.text = EquipDesc + "\n";
            Desc.text += PropModule.GetPropDesc(propType, propID);
        }
    }

    /// <summary>
    /// 得到属性值
    /// </summary>
    /// <param name="AttribID"></param>
    /// <returns></returns>
    private float GetAttribNum(int AttribID)
    {
        float num = 0f;
        // Any type that is neither pet nor hero is read as a building, which matches the types
        // InitMain sends to InitMain_2.
        if (propType == (int)PROP_TYPE.PET)
        {
            num = PetData.GetBaseAttrib(propID, AttribID);
        }
        else if (propType == (int)PROP_TYPE.Hero)
        {
            num = Hero.GetRoleBaseAttrib(propID, AttribID);
        }
        else
        {
            num = DefendBuildModule.GetDefendBuildAttrib(propID, AttribID);
        }
        return num;
    }

    /// <summary>
    /// 得到属性值的字符串
    /// </summary>
    /// <param name="AttribID"></param>
    /// <returns></returns>
    private string GetAttribNumDesc(int AttribID)
    {
        float num = 0f;
        num = GetAttribNum(AttribID);
        string content = string.Empty;
        // Crit, anti-crit and dodge rate are divided by 100 and shown with one decimal and a
        // percent sign, so 1250 becomes "12.5%". Other attributes print the raw float.
        if (AttribID == (int)ROLE_ATTRIBUTE.CRIT || AttribID == (int)ROLE_ATTRIBUTE.ANTI_CRIT || AttribID == (int)ROLE_ATTRIBUTE.DODGE_RATE)
        {
            content = ((float)num / 100).ToString("F1") + "%";
        }
        else
        {
            content = string.Empty + num;
        }
        return DescFormat.GetDesc(CSV.role_attribute_def.Get(AttribID).attribute_name) + DescFormat.GetWorldStockDesc(45) + content;
    }
    
    /// <summary>
    /// 得到攻击方式
    /// </summary>
    /// <returns></returns>
    private string GetAttType()
    {
        int AttackType = 0;
        if (propType == (int)PROP_TYPE.PET)
        {
            AttackType = CSV.pet_def.Get(propID).home_attack_type;
        }
        else if (propType == (int)PROP_TYPE.Hero)
        {
            AttackType = CSV.role_def.Get(propID).home_attack_type;
        }
        else
        {
            AttackType = CSV.building_def.Get(propID).home_attack_type;
        }
        // Any attack type other than CLOSE or FAR falls through to text 88.
        if (AttackType == (int)HomeAttackType.CLOSE)
        {
            return DescFormat.GetWorldStockDesc(86);
        }
        else if (AttackType == (int)HomeAttackType.FAR)
        {
            return DescFormat.GetWorldStockDesc(87);
        }
        else
        {
            return DescFormat.GetWorldStockDesc(88);
        }
    }

    /// <summary>
    /// 是宠物时
    /// </summary>
    private void InitMain_2()
    {
        transform.FindChild("Main/1").gameObject.SetActive(false);
        transform.FindChild("Main/2").gameObject.SetActive(true);
        Transform Content = transform.FindChild("Main/2/Scroll View/Viewport/Content");
        Content.FindChild("Normal/Title/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(66);
        Content.FindChild("Normal/1").GetComponent<Text>().text = GetAttribNumDesc((int)ROLE_ATTRIBUTE.AGILITY);
        Content.FindChild("Normal/2").GetComponent<Text>().text = GetAttribNumDesc((int)ROLE_ATTRIBUTE.ATTACK_SPEED);
        Content.FindChild("Normal/3").GetComponent<Text>().text = GetAttribNumDesc((int)ROLE_ATTRIBUTE.STRENGTH);
        Content.FindChild("Normal/4").GetComponent<Text>().text = GetAttribNumDesc((int)ROLE_ATTRIBUTE.STR_INCREASE);
        Content.FindChild("Normal/5").GetComponent<Text>().text = GetAttribNumDesc((int)ROLE_ATTRIBUTE.PHYSIQUE);
        Content.FindChild("Normal/6").GetComponent<Text>().text = GetAttribNumDesc((int)ROLE_ATTRIBUTE.PHY_INCREASE);
        Content.FindChild("Normal/7").GetComponent<Text>().text = GetAttribNumDesc((int)ROLE_ATTRIBUTE.DEXTERITY);
        Content.FindChild("Normal/8").GetComponent<Text>().text = GetAttribNumDesc((int)ROLE_ATTRIBUTE.DEX_INCREASE);
        Content.FindChild("Normal/9").GetComponent<Text>().text = GetAttribNumDesc((int)ROLE_ATTRIBUTE.VITALITY);
        Content.FindChild("Normal/10").GetComponent<Text>().text = GetAttribNumDesc((int)ROLE_ATTRIBUTE.VIT_INCREASE);
        Content.FindChild("Normal/11").GetComponent<Text>().text = GetAttribNumDesc((int)ROLE_ATTRIBUTE.SPEED);
        Content.FindChild("Top/Title/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(67);
        Content.FindChild("Top/1").GetComponent<Text>().text = GetAttribNumDesc((int)ROLE_ATTRIBUTE.ATTACK);
        Content.FindChild("Top/2").GetComponent<Text>().text = GetAttribNumDesc((int)ROLE_ATTRIBUTE.DEFENCE);
        // Rows 3, 5 and 7 append a second attribute, also divided by 100, between texts 49 and 50,
        // with text 83 after the number. They pair crit with crit strength, anti-crit with
        // anti-crit rate, and dodge rate with dodge.
        Content.FindChild("Top/3").GetComponent<Text>().text = GetAttribNumDesc((int)ROLE_ATTRIBUTE.CRIT) + DescFormat.GetWorldStockDesc(49) + (float)(GetAttribNum((int)ROLE_ATTRIBUTE.CRIT_STRENGTH) / 100) + DescFormat.GetWorldStockDesc(83) + DescFormat.GetWorldStockDesc(50);
        Content.FindChild("Top/4").GetComponent<Text>().text = GetAttribNumDesc((int)ROLE_ATTRIBUTE.ARMOR);
        Content.FindChild("Top/5").GetComponent<Text>().text = GetAttribNumDesc((int)ROLE_ATTRIBUTE.ANTI_CRIT) + DescFormat.GetWorldStockDesc(49) + (float)(GetAttribNum((int)ROLE_ATTRIBUTE.ANTI_CRIT_RATE) / 100) + DescFormat.GetWorldStockDesc(83) + DescFormat.GetWorldStockDesc(50);
        Content.FindChild("Top/6").GetComponent<Text>().text = GetAttribNumDesc((int)ROLE_ATTRIBUTE.HIT);
        Content.FindChild("Top/7").GetComponent<Text>().text = GetAttribNumDesc((int)ROLE_ATTRIBUTE.DODGE_RATE) + DescFormat.GetWorldStockDesc(49) + (float)(GetAttribNum((int)ROLE_ATTRIBUTE.DODGE) / 100) + DescFormat.GetWorldStockDesc(83) + DescFormat.GetWorldStockDesc(50);
        Content.FindChild("Top/8").GetComponent<Text>().text = GetAttribNumDesc((int)ROLE_ATTRIBUTE.ELE_HP_RATE);
        // A home pet shows current HP over its base HP, such as "45/120"; other units show base HP
        // only.
        if (IsShowHomePet)
        {
            Content.FindChild("Home/1").GetComponent<Text>().text = DescFormat.GetDesc(CSV.role_attribute_def.Get((int)ROLE_ATTRIBUTE.HP).attribute_name) + DescFormat.GetWorldStockDesc(45) + ThisPet.Hp + "/" + GetAttribNum((int)ROLE_ATTRIBUTE.HP);
        }
        else
        {
            Content.FindChild("Home/1").GetComponent<Text>().text = GetAttribNumDesc((int)ROLE_ATTRIBUTE.HP);
        }
        Content.FindChild("Home/2").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(76) + DescFormat.GetWorldStockDesc(45) + GetAttType();
        Content.FindChild("Home/3").GetComponent<Text>().text = GetAttribNumDesc((int)ROLE_ATTRIBUTE.HOME_ATTACK_DISTANCE);
        Content.FindChild("Home/4").GetComponent<Text>().text = GetAttribNumDesc((int)ROLE_ATTRIBUTE.HOME_ATTACK_SPEED);
        Content.FindChild("Desc").GetComponent<Text>().text = PropModule.GetPropDesc(propType, propID);
    }

    /// <summary>
    /// 设置按键
    /// </summary>
    private void SetBtn()
    {
        Transform SellBtn = transform.FindChild("Sell");
        Transform UseBtn = transform.FindChild("Use");
        CSV.item_type_def typeDef = CSV.item_type_def.Get(propType);
        // Sell appears only in the bag and for types whose is_sell is nonzero. With Sell hidden,
        // Use is centred at x 0; otherwise it moves to x 103 beside Sell.
        if ((!IsInBag) || (typeDef.is_sell == 0))
        {
            SellBtn.gameObject.SetActive(false);
            UseBtn.localPosition = new Vector3(0f, UseBtn.localPosition.y);
        }
        else
        {
            SellBtn.gameObject.SetActive(true);
            UseBtn.localPosition = new Vector3(103f, UseBtn.localPosition.y);
        }
        // Equipped items always show the Sell button, relabelled 107, even when the check above
        // hid it. OnClickSell then fires the sell callback with 0 instead of opening the picker.
        if (PropEquipped)
        {
            SellBtn.gameObject.SetActive(true);
            SellBtn.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(107);
        }
        else
        {
            SellBtn.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(104);
        }
        // Same condition as in OnClickUse, so the label matches the click result. Label 106 means
        // a plain close and 105 an attribute item that fires the callback; usable bag items get
        // 375 for equipment or 105 otherwise.
        if ((!IsInBag) || (typeDef.is_use == 0) || PropEquipped)
        {
            if (IsShowAttribProp)
            {
                UseBtn.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(105);
            }
            else
            {
                UseBtn.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(106);
            }
        }
        else
        {
            //如果是装备
            if (propType == (int)PROP_TYPE.EQUIPMENT)
            {
                UseBtn.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(375);
            }
            else
            {
                UseBtn.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(105);
            }
        }
    }

    /// <summary>
    /// 点击出售
    /// </summary>
    public void OnClickSell()
    {
        // Both the global click gate and this panel's IsCanClickBtn must allow the click.
        if (ListenMouseClick.Me.GetButtonIsCanClick() && IsCanClickBtn)
        {
            if (PropEquipped)
            {
                if (PropSellEvent != null)
                {
                    PropSellEvent(0);
                }
                LoadPanel.ClosePanel(name);
            }
            else
            {
                InitSellUI();
            }
        }
    }

    /// <summary>
    /// 点击使用
    /// </summary>
    public void OnClickUse()
    {
        if (ListenMouseClick.Me.GetButtonIsCanClick() && IsCanClickBtn)
        {
            CSV.item_type_def typeDef = CSV.item_type_def.Get(propType);
            //如果不能在背包中使用
            if ((!IsInBag) || (typeDef.is_use == 0) || PropEquipped)
            {
                //是属性物品
                if (IsShowAttribProp)
                {
                    if (PropUseEvent != null)
                    {
                        PropUseEvent(1);
                    }
                }
                else
                {
                    LoadPanel.ClosePanel(name);
                }
            }
            else
            {
                if (PropUseEvent != null)
                {
                    PropUseEvent(1);
                }
            }
        }
    }

    /// <summary>
    /// 打开出售界面
    /// </summary>
    private void InitSellUI()
    {
        // Each opening resets the count to 1 and syncs the field, so the gold line starts at one
        // unit's sell value. PropNum shows the owned stack.
        SellNum = 1;
        SellInput.text = string.Empty + SellNum;
        SellUI.gameObject.SetActive(true);
        SellUI.FindChild("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(108);
        SellUI.FindChild("Center/GoldNum").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(109) + DescFormat.GetWorldStockDesc(45) + PropModule.GetPropSellValue(propType, propID) * SellNum;
        SellUI.FindChild("Center/PropNum").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(110) + DescFormat.GetWorldStockDesc(45) + propNum;
        SellUI.FindChild("True/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
        SellUI.FindChild("False/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(112);
    }

    /// <summary>
    /// 增加
    /// </summary>
    public void SellAdd()
    {
        // The helper gets the field and propNum and returns the new count. That count prices the
        // gold line as sell value × SellNum, e.g. 15 × 4 = 60.
        SellNum = InputStringFormat.Input_Add(SellInput, propNum);
        SellUI.FindChild("Center/GoldNum").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(109) + DescFormat.GetWorldStockDesc(45) + PropModule.GetPropSellValue(propType, propID) * SellNum;
    }

    /// <summary>
    /// 减少
    /// </summary>
    public void SellDelete()
    {
        // Same pattern, with 1 passed instead of propNum.
        SellNum = InputStringFormat.Input_Delete(SellInput, 1);
        SellUI.FindChild("Center/GoldNum").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(109) + DescFormat.GetWorldStockDesc(45) + PropModule.GetPropSellValue(propType, propID) * SellNum;
    }

    /// <summary>
    /// 修改数量
    /// </summary>
    public void SellChange()
    {
        // Typed edits go through the helper with both propNum and 1, then the gold line is
        // repriced.
        SellNum = InputStringFormat.Input_Change(SellInput, propNum, 1);
        SellUI.FindChild("Center/GoldNum").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(109) + DescFormat.GetWorldStockDesc(45) + PropModule.GetPropSellValue(propType, propID) * SellNum;
    }

    /// <summary>
    /// 全部
    /// </summary>
    public void SellAll()
    {
        // Writes the whole stack into the field as well, so a later Add or Delete starts from it.
        SellNum = propNum;
        SellInput.text = string.Empty + propNum;
        SellUI.FindChild("Center/GoldNum").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(109) + DescFormat.GetWorldStockDesc(45) + PropModule.GetPropSellValue(propType, propID) * SellNum;
    }

    /// <summary>
    /// 点击确定
    /// </summary>
    public void OnClickTrueSell()
    {
        // Passes the chosen count to the caller and hides only the picker, so the panel stays
        // open. Neither click gate is checked here.
        if (PropSellEvent != null)
        {
            PropSellEvent(SellNum);
        }
        SellUI.gameObject.SetActive(false);
    }

    /// <summary>
    /// 点击取消
    /// </summary>
    public void OnClickFalseSell()
    {
        SellUI.gameObject.SetActive(false);
    }

    /// <summary>
    /// 返回按钮事件
    /// </summary>
    public void OnClickRet()
    {
        // Return checks only the global gate, not IsCanClickBtn.
        if (ListenMouseClick.Me.GetButtonIsCanClick())
        {
            LoadPanel.ClosePanel(name);
        }
    }

    /// <summary>
    /// Private events invoked directly by the click handlers. Each Init assignment replaces the
    /// previous handlers, and the null checks before each invoke cover callers that passed none.
    /// </summary>
    private event PropDealDelegate PropSellEvent;
    private event PropDealDelegate PropUseEvent;

    void Update()
    {

    }
}
