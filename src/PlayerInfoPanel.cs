/*
 * Runs a tabbed player info panel with two layouts. Tabs 1 to 4 use one layout: the left side
 * shows either equipment slots with hp, vigor and food bars, or a pet list, and the right side
 * shows role details, role attributes, a backpack grid or the selected pet's attributes. Tabs 5
 * and above use a second layout that lists skins or head frames from the mall tables. Awake caches
 * child transforms and the hero, pet lists, backpack and skin objects from PlayerData, and the
 * handlers change those objects in place. Init(tag) rebuilds whatever the tag needs; selling,
 * using, unequipping, releasing and sending pets to battle then call Init(NowTagID) again, while
 * Update redraws currency and lock icons every frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// MonoBehaviour placed on the panel root; every FindChild path in this class is relative to this
/// transform or a cached child, so renaming prefab children breaks the matching lookups.
/// </summary>
public class PlayerInfoPanel : MonoBehaviour   //玩家属性面板
{
    /// <summary>
    /// Assigned in Awake, so Me points at the most recently awakened instance; other panels reach
    /// this one only through Me.
    /// </summary>
    private static PlayerInfoPanel ms_me;
    public static PlayerInfoPanel Me { get { return ms_me; } }

    /// <summary>
    /// Turned on by InitFreeUI and turned off by Init, OnClickFreeTrue and OnClickFreeFalse.
    /// </summary>
    private Transform FreeHintUITrans;    //二次提示面板

    /// <summary>
    /// Container for tabs 1 to 4; Init turns it on exactly when InfoTrans_Type2 is turned off.
    /// </summary>
    private Transform InfoTrans_Type1;
    /// <summary>
    /// Container for tabs 5 and above (skins and head frames).
    /// </summary>
    private Transform InfoTrans_Type2;
    private Transform LeftTrans;
    private Transform RightTrans;

    private HeroInfo hero;
    /// <summary>
    /// PetHouse and HomePet are List instances obtained once in Awake, so RemoveAt, Insert and Add
    /// calls here change the same lists that PlayerData handed out.
    /// </summary>
    private List<Pet> PetHouse;
    private List<Pet> HomePet;
    private Backpack MyBackpack;

    /// <summary>
    /// Values 1 to 4 select the first layout, 5 selects skins, and any value above 5 takes the
    /// head-frame branches of InitSHAPE, InitSHAPERight and InitSHAPEItem.
    /// </summary>
    private int NowTagID;                                              //当前分页ID
    /// <summary>
    /// Format is "type_index", for example "2_3" for the fourth home pet. It equals the name
    /// ClonePetItem gives each list item, so OnClickPet can find the highlighted item by name. An
    /// empty string means nothing is selected.
    /// </summary>
    private string ClickPetInfo = string.Empty;                        //点击的宠物信息（1表示装备宠物2表示家中宠物3表示仓库中宠物）
    /// <summary>
    /// Slot index 0 to 6 recorded by OnClickEquipIcon and read by UnLoadEquip; -1 means no slot was
    /// clicked.
    /// </summary>
    private int ClickEquipIndex = -1;                                  //点击的装备index
    /// <summary>
    /// Index into MyBackpack.PropList. Each cloned bag item is named with this index, and
    /// OnClickBagProp reads it back from the button's parent name.
    /// </summary>
    private int ClickBagPropIndex = -1;                                //点击背包物品的index
    /// <summary>
    /// Set in InitRight_3 to the last category 6 bag item whose equipment definition has equip_type
    /// 5. GetGuidePosition and SetBagScrollRect read it.
    /// </summary>
    private Transform EquipGuildTrans;                                 //装备引导界面
    /// <summary>
    /// Checked together with ListenMouseClick.Me.GetButtonIsCanClick() in the tab, return,
    /// equip-pet and bag-item handlers.
    /// </summary>
    private bool IsCanClickBtn = true;

    //换装页面
    private Transform SHAPELeftTrans;
    private Transform SHAPERightTrans;
    /// <summary>
    /// Scroll content that holds the cloned skin or head-frame items; InitSHAPE clears it before
    /// refilling it.
    /// </summary>
    private Transform SHAPEContentTrans;
    /// <summary>
    /// Template for the cloned skin or head-frame items; it sits directly under SHAPELeftTrans,
    /// outside the scroll content.
    /// </summary>
    private Transform SHAPEItemTrans;
    /// <summary>
    /// Selected skin or head-frame id. 0 means none, and InitSHAPE then takes the first table
    /// entry. Each cloned item is named with its id, so this value also finds the highlighted item.
    /// </summary>
    private int ClickPropID;                           //点击的道具ID
    private GameProperty Gproprety;
    /// <summary>
    /// Holds HeroSkinID and HeroHeadFrameID for the items currently in use; OnClickUse writes 0 to
    /// take one off.
    /// </summary>
    private SkinInfo ThisSkinInfo;

    /// <summary>
    /// Needs PlayerData.Me to exist when the panel object wakes, because every data field used
    /// later by Init is fetched here, only once.
    /// </summary>
    void Awake()
    {
        ms_me = this;
        InfoTrans_Type1 = transform.FindChild("Content/BG/1");
        InfoTrans_Type2 = transform.FindChild("Content/BG/2");
        LeftTrans = transform.FindChild("Content/BG/1/Left");
        RightTrans = transform.FindChild("Content/BG/1/Right");
        SHAPELeftTrans = transform.FindChild("Content/BG/2/Left");
        SHAPERightTrans = transform.FindChild("Content/BG/2/Right");
        SHAPEContentTrans = SHAPELeftTrans.FindChild("Scroll View/Viewport/Content");
        SHAPEItemTrans = SHAPELeftTrans.FindChild("Item");

        // These references are taken once. Later code that reassigns hero.pet still works through
        // the same hero object, but the six fields themselves are never fetched again.
        Gproprety = PlayerData.Me.GetGProperty();
        hero = PlayerData.Me.GetHero();
        PetHouse = PlayerData.Me.GetPetHouse();
        HomePet = PlayerData.Me.GetHomePet();
        MyBackpack = PlayerData.Me.GetbackpackInfo();
        ThisSkinInfo = PlayerData.Me.GetTHisSkinInfo();

        // The confirmation panel is found here, but Init is what hides it each time a tab is
        // drawn.
        FreeHintUITrans = transform.FindChild("FreeHintUI");//二次提示面板
    }

    void Start()
    {
        // Start runs after Awake and before the first Update. If the canvas is shorter than 634
        // units, the Content child is moved to its parent's origin; taller canvases keep the
        // prefab position.
        float TopSize = LoadPanel.GetCanvasTrans().GetComponent<RectTransform>().sizeDelta.y;
        if (TopSize < 634)
        {
            transform.FindChild("Content").localPosition = new Vector3(0, 0);
        }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="IntoTag">进入的分页</param>
    public void Init(int IntoTag)
    {
        // Tabs 1 to 3 share the equipment and attribute left side and differ only on the right.
        // Tab 4 shows the pet list and the selected pet. Tabs 5 and up reset ClickPropID so
        // InitSHAPE selects the first table entry. A tag below 1 matches no branch but still shows
        // the first layout.
        NowTagID = IntoTag;
        if (IntoTag == 1)
        {
            InitLeft_1();
            InitRight_1();
        }
        else if (IntoTag == 2)
        {
            InitLeft_1();
            InitRight_2();
        }
        else if (IntoTag == 3)
        {
            InitLeft_1();
            InitRight_3();
        }
        else if (IntoTag == 4)
        {
            InitLeft_2();
            InitRight_4();
        }
        else if (IntoTag >= 5)
        {
            // Cleared on every entry to a skin or head-frame tab, so switching between tabs 5 and
            // 6 never keeps an id from the other table.
            ClickPropID = 0;
            InitSHAPE();
        }

        // The same threshold decides the layout as the branches above: for example, tag 4 shows
        // Type1 and tag 6 shows Type2.
        if (IntoTag <= 4)
        {
            InfoTrans_Type1.gameObject.SetActive(true);
            InfoTrans_Type2.gameObject.SetActive(false);
        }
        else
        {
            InfoTrans_Type1.gameObject.SetActive(false);
            InfoTrans_Type2.gameObject.SetActive(true);
        }

        // These four steps run for every tag. SetTagBG and SetTitleName read NowTagID, so they
        // must run after the assignment at the top of Init.
        SetTagName();
        SetTagBG();
        SetTitleName();
        SetProperty();
        // Hiding the release confirmation here means any redraw, including the one DeletePet
        // triggers, closes a pending prompt.
        FreeHintUITrans.gameObject.SetActive(false);
    }

    /// <summary>
    /// 设置资源
    /// </summary>
    private void SetProperty()
    {
        // Chooses between two currency rows based on the parent's height: above 650 units row 2 is
        // shown, otherwise row 1. Update calls this every frame, so gold and diamond text follow
        // changes without an explicit refresh.
        if (transform.parent.GetComponent<RectTransform>().sizeDelta.y > 650)
        {
            transform.FindChild("Content/Property/2").gameObject.SetActive(true);
            transform.FindChild("Content/Property/1").gameObject.SetActive(false);
            transform.FindChild("Content/Property/2/Gold/Num").GetComponent<Text>().text = string.Empty + hero.Gold;
            // Diamond is read through a fresh PlayerData.Me.GetGProperty() call instead of the
            // cached Gproprety field.
            transform.FindChild("Content/Property/2/Diamond/Num").GetComponent<Text>().text = string.Empty + PlayerData.Me.GetGProperty().Diamond;
        }
        else
        {
            transform.FindChild("Content/Property/2").gameObject.SetActive(false);
            transform.FindChild("Content/Property/1").gameObject.SetActive(true);
            transform.FindChild("Content/Property/1/Gold/Num").GetComponent<Text>().text = string.Empty + hero.Gold;
            transform.FindChild("Content/Property/1/Diamond/Num").GetComponent<Text>().text = string.Empty + PlayerData.Me.GetGProperty().Diamond;
        }
    }

    /// <summary>
    /// 设置分页名称
    /// </summary>
    private void SetTagName()
    {
        // Tabs 1 to 4 use consecutive text entries 93 to 96 and tabs 5 and 6 use 465 and 466.
        // SetTitleName computes the same entries from NowTagID.
        transform.FindChild("Content/Tag/1/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(93);
        transform.FindChild("Content/Tag/2/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(94);
        transform.FindChild("Content/Tag/3/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(95);
        transform.FindChild("Content/Tag/4/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(96);
        transform.FindChild("Content/Tag/5/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(465);
        transform.FindChild("Content/Tag/6/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(466);
    }

    /// <summary>
    /// 设置分页背景
    /// </summary>
    private void SetTagBG()
    {
        // Exactly one of the six tab backgrounds gets TagBG_2, the one whose index equals
        // NowTagID; a tag above 6 leaves all six on TagBG_1.
        for (int i = 1; i <= 6; i++)
        {
            if (NowTagID == i)
            {
                transform.FindChild("Content/Tag/" + i).GetComponent<Image>().sprite = LoadSprite.GetCommen("TagBG_2");
            }
            else
            {
                transform.FindChild("Content/Tag/" + i).GetComponent<Image>().sprite = LoadSprite.GetCommen("TagBG_1");
            }
        }
    }

    /// <summary>
    /// 设置标题名
    /// </summary>
    private void SetTitleName()
    {
        if (NowTagID <= 4)
        {
            // Example: NowTagID 3 gives entry 93 + 3 - 1 = 95, the same text as tab 3's label.
            transform.FindChild("Content/BG/Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(93 + NowTagID - 1);
        }
        else
        {
            // Example: NowTagID 6 gives 465 + 6 - 5 = 466; tag 5 gives 465.
            transform.FindChild("Content/BG/Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(465 + NowTagID - 5);
        }
    }

    /// <summary>
    /// 初始化装备
    /// </summary>
    private void InitEquip()
    {
        // Slots 0 to 6 are filled from hero.EquipArray and slot 7 from hero.pet; each slot child
        // is named with its index.
        Transform EquipListTrans = LeftTrans.FindChild("1/EquipList");
        for (int i = 0; i < 7; i++)
        {
            // A slot counts as empty when its entry is null or has ID 0; both cases show the Null
            // sprite and a placeholder label.
            if (hero.EquipArray[i] != null && hero.EquipArray[i].ID != 0)
            {
                CSV.equipment_def EquipDef = CSV.equipment_def.Get(hero.EquipArray[i].ID);
                EquipListTrans.FindChild(string.Empty + i).GetComponent<Image>().sprite = LoadSprite.Getequipment(hero.EquipArray[i].ID);
                EquipListTrans.FindChild(string.Empty + i + "/Text").GetComponent<Text>().text = string.Empty;
                // Durability percent is Durable divided by the definition's abrasion, truncated:
                // Durable 45 with abrasion 60 gives 0.75, shown as "75%".
                EquipListTrans.FindChild(string.Empty + i + "/Durability").GetComponent<Text>().text = (int)((hero.EquipArray[i].Durable * 1.0f / EquipDef.abrasion) * 100) + "%";

            }
            else
            {

                EquipListTrans.FindChild(string.Empty + i).GetComponent<Image>().sprite = LoadSprite.GetCommen("Null");
                // Empty slots use label entries 56 + i, so slot 0 uses 56 and slot 6 uses 62; the
                // empty pet slot continues the run with 63.
                EquipListTrans.FindChild(string.Empty + i + "/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(56 + i);
                EquipListTrans.FindChild(string.Empty + i + "/Durability").GetComponent<Text>().text = string.Empty;
            }
        }

        if (hero.pet != null && hero.pet.ID != 0)
        {
            // Pet icons use material sprite type 103 here and in ClonePetItem.
            EquipListTrans.FindChild("7").GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(103, hero.pet.ID);
            EquipListTrans.FindChild("7/Text").GetComponent<Text>().text = string.Empty;
            CSV.pet_def PetDef = CSV.pet_def.Get(hero.pet.ID);
            // The percent shown for the pet is FoodValue over food_load: 30 of 120 gives "25%".
            EquipListTrans.FindChild("7/Durability").GetComponent<Text>().text = (int)((hero.pet.FoodValue * 1.0f / PetDef.food_load) * 100) + "%";
        }
        else
        {
            EquipListTrans.FindChild("7").GetComponent<Image>().sprite = LoadSprite.GetCommen("Null");
            EquipListTrans.FindChild("7/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(63);
            EquipListTrans.FindChild("7/Durability").GetComponent<Text>().text = string.Empty;
        }
    }

    /// <summary>
    /// 初始化状态
    /// </summary>
    private void InitAttrib()
    {
        Transform AttribTrans = LeftTrans.FindChild("1/Attrib");
        AttribTrans.FindChild("Hp/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(27) + DescFormat.GetWorldStockDesc(45);
        AttribTrans.FindChild("Vigor/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(28) + DescFormat.GetWorldStockDesc(45);
        AttribTrans.FindChild("Food/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(29) + DescFormat.GetWorldStockDesc(45);

        // Each bar fill is the current value over the hero's attribute 1, 2 or 3. The float cast
        // keeps the division fractional, for example Hp 80 over 200 gives 0.4.
        float hpNum = (float)hero.Hp * 1.0f / Hero.GetHeroAttrib(1);
        float vigorNum = (float)hero.Vigor * 1.0f / Hero.GetHeroAttrib(2);
        float foodNum = (float)hero.Food * 1.0f / Hero.GetHeroAttrib(3);

        AttribTrans.FindChild("Hp/Slider/Image").GetComponent<Image>().fillAmount = hpNum;
        AttribTrans.FindChild("Vigor/Slider/Image").GetComponent<Image>().fillAmount = vigorNum;
        AttribTrans.FindChild("Food/Slider/Image").GetComponent<Image>().fillAmount = foodNum;

        // The label truncates the current value with an int cast and shows the maximum as
        // returned, for example "80/200".
        AttribTrans.FindChild("Hp/Slider/Text").GetComponent<Text>().text = (int)hero.Hp + "/" + Hero.GetHeroAttrib(1);
        AttribTrans.FindChild("Vigor/Slider/Text").GetComponent<Text>().text = (int)hero.Vigor + "/" + Hero.GetHeroAttrib(2);
        AttribTrans.FindChild("Food/Slider/Text").GetComponent<Text>().text = (int)hero.Food + "/" + Hero.GetHeroAttrib(3);
    }

    /// <summary>
    /// 初始化左侧详情
    /// </summary>
    private void InitLeft_1()
    {
        // Shows child "1" (equipment and attributes) and hides the pet list, then clears the
        // empty-list message before refilling both parts.
        LeftTrans.FindChild("1").gameObject.SetActive(true);
        LeftTrans.FindChild("2").gameObject.SetActive(false);
        LeftTrans.FindChild("Null").GetComponent<Text>().text = string.Empty;

        InitEquip();
        InitAttrib();
    }

    /// <summary>
    /// 初始化左侧宠物
    /// </summary>
    private void InitLeft_2()
    {
        // Pet-list counterpart of InitLeft_1. It is also called directly by OnClickPetFeed,
        // without going through Init.
        LeftTrans.FindChild("1").gameObject.SetActive(false);
        LeftTrans.FindChild("2").gameObject.SetActive(true);
        LeftTrans.FindChild("Null").GetComponent<Text>().text = string.Empty;
        LeftTrans.FindChild("2/Free/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(672);
        // The hint line shows the current pet count from PetData.GetPetNum against the hero's
        // pet_num capacity.
        LeftTrans.FindChild("2/Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(92) + DescFormat.GetWorldStockDesc(45) + PetData.GetPetNum() + "/" + Hero.GetHeroAttrib((int)RoleAttribute.pet_num);

        // The content is emptied with DeleteNoUsePanel.DeleteChild before cloning, so each call
        // rebuilds the list from the current data.
        DeleteNoUsePanel.DeleteChild(LeftTrans.FindChild("2/Scroll View/Viewport/Content"), string.Empty);
        bool IsNoPet = true;//是否没有宠物

        // The equipped pet is listed first, then home pets, then warehouse pets. When nothing is
        // selected, the first item listed becomes the selection; an existing selection is kept.
        if (hero.pet != null && hero.pet.ID != 0)
        {
            IsNoPet = false;
            if (ClickPetInfo == string.Empty) { ClickPetInfo = "1_0"; }
            // Every rebuild of this list sets the equipped pet's Hp to its MaxHp before it is
            // drawn, so this is a data change as well as a display step.
            hero.pet.Hp = hero.pet.MaxHp;
            ClonePetItem(1, 0, hero.pet);
        }
        for (int i = 0; i < HomePet.Count; i++)
        {
            IsNoPet = false;
            if (ClickPetInfo == string.Empty) { ClickPetInfo = "2_" + i; }
            ClonePetItem(2, i, HomePet[i]);
        }
        for (int i = 0; i < PetHouse.Count; i++)
        {
            IsNoPet = false;
            if (ClickPetInfo == string.Empty) { ClickPetInfo = "3_" + i; }
            ClonePetItem(3, i, PetHouse[i]);
        }

        // IsNoPet stays true only when all three sources added nothing; the Null text then shows
        // entry 90.
        if (IsNoPet)
        {
            LeftTrans.FindChild("Null").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(90);
        }
    }

    /// <summary>
    /// 克隆宠物项
    /// </summary>
    private void ClonePetItem(int PetType, int PetIndex, Pet p)
    {
        // Clones the PetItem template into the scroll content. The clone's name "type_index" is
        // what ClickPetInfo and OnClickPet compare against.
        Transform PetItem = LeftTrans.FindChild("2/PetItem");
        Transform Content = LeftTrans.FindChild("2/Scroll View/Viewport/Content");

        Transform go = GameObject.Instantiate<Transform>(PetItem);
        go.SetParent(Content);
        go.gameObject.SetActive(true);
        go.localScale = Vector3.one;
        go.name = PetType + "_" + PetIndex;

        go.FindChild("Icon").GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(103, p.ID);

        string petName = string.Empty;
        // The equipped pet (type 1) and home pets (type 2) get a coloured suffix built from
        // entries 49, 64 or 65, and 50; warehouse pets get no suffix.
        if (PetType == 1)
        {
            petName = "<color=#ab0e0e>" + DescFormat.GetWorldStockDesc(49) + DescFormat.GetWorldStockDesc(64) + DescFormat.GetWorldStockDesc(50) + "</color>";
        }
        else if (PetType == 2)
        {
            petName = "<color=#ab0e0e>" + DescFormat.GetWorldStockDesc(49) + DescFormat.GetWorldStockDesc(65) + DescFormat.GetWorldStockDesc(50) + "</color>";
        }
        go.FindChild("Name").GetComponent<Text>().text = DescFormat.GetDesc(CSV.pet_def.Get(p.ID).pet_name)+ petName;
        // A negative Hp is set to 0 on the pet object itself before the "Hp/MaxHp" text is built.
        if (p.Hp < 0) { p.Hp = 0; }
        go.FindChild("Hp").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(27) + DescFormat.GetWorldStockDesc(45) + p.Hp + "/" + p.MaxHp;
        // Only the clone whose name matches ClickPetInfo gets the ExClick_2 sprite; the rest keep
        // the template's sprite.
        if (ClickPetInfo == go.name)
        {
            go.FindChild("Image").GetComponent<Image>().sprite = LoadSprite.GetCommen("ExClick_2");
            go.FindChild("Image").GetComponent<Image>().SetNativeSize();
        }
    }

    /// <summary>
    /// 得到玩家属性描述
    /// </summary>
    private string GetHeroAttribNumDesc(int AttribID)
    {
        // Attack speed, crit chance and dodge chance are treated as hundredths of a percent: 1250
        // becomes 12.5 and is shown as "12.5%". Every other attribute is shown as its raw integer.
        // The result is the attribute's name from role_attribute_def, then entry 45, then the
        // number.
        string AttribNum = string.Empty;
        if (AttribID == (int)RoleAttribute.attack_speed || AttribID == (int)RoleAttribute.cri_probability || AttribID == (int)RoleAttribute.dod_probability)
        {
            AttribNum = (Hero.GetHeroAttrib(AttribID) * 1.0f / 100).ToString("F1") + "%";
        }
        else
        {
            AttribNum = string.Empty + Hero.GetHeroAttrib(AttribID);
        }
        return DescFormat.GetDesc(CSV.role_attribute_def.Get(AttribID).attribute_name) + DescFormat.GetWorldStockDesc(45) + AttribNum;
    }

    /// <summary>
    /// 得到宠物属性描述
    /// </summary>
    private string GetPetAttribNumDesc(int petID, int AttribID)
    {
        // Same formatting rules as GetHeroAttribNumDesc, but the numbers come from
        // PetData.GetBaseAttrib for the given pet ID.
        string AttribNum = string.Empty;
        if (AttribID == (int)RoleAttribute.attack_speed || AttribID == (int)RoleAttribute.cri_probability || AttribID == (int)RoleAttribute.dod_probability)
        {
            AttribNum = (PetData.GetBaseAttrib(petID, AttribID) * 1.0f / 100).ToString("F1") + "%";
        }
        else
        {
            AttribNum = string.Empty + PetData.GetBaseAttrib(petID, AttribID);
        }
        return DescFormat.GetDesc(CSV.role_attribute_def.Get(AttribID).attribute_name) + DescFormat.GetWorldStockDesc(45) + AttribNum;
    }

    /// <summary>
    /// Only an ID of 1 selects entry 84; every other value, 0 included, gives entry 85.
    /// </summary>
    private string GetSexDesc(int ID)
    {
        if (ID == 1)
        {
            return DescFormat.GetWorldStockDesc(84);//男
        }
        else
        {
            return DescFormat.GetWorldStockDesc(85);//女
        }
    }

    /// <summary>
    /// 1 maps to entry 86 and 2 to entry 87; any other value falls through to entry 88.
    /// </summary>
    private string GetAttType(int ID)
    {
        if (ID == 1)
        {
            return DescFormat.GetWorldStockDesc(86);//远程
        }
        else if (ID == 2)
        {
            return DescFormat.GetWorldStockDesc(87);//近战
        }
        else
        {
            return DescFormat.GetWorldStockDesc(88);//远程近战
        }
    }

    /// <summary>
    /// 初始化右侧(角色详情)
    /// </summary>
    private void InitRight_1()
    {
        // Each right-side builder shows only its own numbered child. Child "4" is turned on only
        // by InitRight_4.
        RightTrans.FindChild("1").gameObject.SetActive(true);
        RightTrans.FindChild("2").gameObject.SetActive(false);
        RightTrans.FindChild("3").gameObject.SetActive(false);
        RightTrans.FindChild("4").gameObject.SetActive(false);
        RightTrans.FindChild("Null").GetComponent<Text>().text = string.Empty;

        Transform ScrollContentTrans = RightTrans.FindChild("1/Scroll View/Viewport/Content");
        // The role definition is looked up by hero.ID and supplies career, name, sex, description,
        // skill text and home attack type.
        CSV.role_def RoleDef = CSV.role_def.Get(hero.ID);

        ScrollContentTrans.FindChild("Info/Title/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(69);
        ScrollContentTrans.FindChild("Info/1").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(70) + DescFormat.GetWorldStockDesc(45) + hero.Name;
        ScrollContentTrans.FindChild("Info/2").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(71) + DescFormat.GetWorldStockDesc(45) + DescFormat.GetDesc(RoleDef.role_career);
        ScrollContentTrans.FindChild("Info/3").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(72) + DescFormat.GetWorldStockDesc(45) + DescFormat.GetDesc(RoleDef.role_name);
        ScrollContentTrans.FindChild("Info/4").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(73)+ DescFormat.GetWorldStockDesc(45) + GetSexDesc(RoleDef.sex_id);

        ScrollContentTrans.FindChild("Introduction/Title/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(74);
        ScrollContentTrans.FindChild("Introduction/1").GetComponent<Text>().text = DescFormat.GetDesc(RoleDef.role_desc);

        ScrollContentTrans.FindChild("SkillDesc/Title/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(565);
        ScrollContentTrans.FindChild("SkillDesc/1").GetComponent<Text>().text = DescFormat.GetDesc(RoleDef.special_skill_desc);

        ScrollContentTrans.FindChild("HomeAttrib/Title/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(75);
        ScrollContentTrans.FindChild("HomeAttrib/1").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(76) + DescFormat.GetWorldStockDesc(45) + GetAttType(RoleDef.home_attack_type);
        ScrollContentTrans.FindChild("HomeAttrib/2").GetComponent<Text>().text = GetHeroAttribNumDesc((int)RoleAttribute.cook_adv);
        ScrollContentTrans.FindChild("HomeAttrib/3").GetComponent<Text>().text = GetHeroAttribNumDesc((int)RoleAttribute.plant_adv);

        #region 删除多余的项
        // Keeps the first four children of the scroll content and removes the rest. Destroy only
        // takes effect at the end of the frame, so childCount stays fixed while the loop runs and
        // it reaches every child from index 4 on.
        for (int i = 4; i < ScrollContentTrans.childCount; i++)
            Destroy(ScrollContentTrans.GetChild(i).gameObject);
        #endregion
    }

    /// <summary>
    /// 初始化右侧(角色属性)
    /// </summary>
    private void InitRight_2()
    {
        RightTrans.FindChild("1").gameObject.SetActive(false);
        RightTrans.FindChild("2").gameObject.SetActive(true);
        RightTrans.FindChild("3").gameObject.SetActive(false);
        RightTrans.FindChild("4").gameObject.SetActive(false);
        RightTrans.FindChild("Null").GetComponent<Text>().text = string.Empty;

        Transform ScrollContentTrans = RightTrans.FindChild("2/Scroll View/Viewport/Content");
        // The text fields of three fixed groups are filled: Normal has 11 lines, Top has 8 and
        // Life has 6. Each line comes from GetHeroAttribNumDesc, except three Top lines that
        // append an extra value.
        ScrollContentTrans.FindChild("Normal/Title/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(66);
        ScrollContentTrans.FindChild("Normal/1").GetComponent<Text>().text = GetHeroAttribNumDesc((int)RoleAttribute.atk);
        ScrollContentTrans.FindChild("Normal/2").GetComponent<Text>().text = GetHeroAttribNumDesc((int)RoleAttribute.cook_probability);
        ScrollContentTrans.FindChild("Normal/3").GetComponent<Text>().text = GetHeroAttribNumDesc((int)RoleAttribute.ad_def);
        ScrollContentTrans.FindChild("Normal/4").GetComponent<Text>().text = GetHeroAttribNumDesc((int)RoleAttribute.plant_probability);
        ScrollContentTrans.FindChild("Normal/5").GetComponent<Text>().text = GetHeroAttribNumDesc((int)RoleAttribute.ap_def);
        ScrollContentTrans.FindChild("Normal/6").GetComponent<Text>().text = GetHeroAttribNumDesc((int)RoleAttribute.handwork_adv);
        ScrollContentTrans.FindChild("Normal/7").GetComponent<Text>().text = GetHeroAttribNumDesc((int)RoleAttribute.mp);
        ScrollContentTrans.FindChild("Normal/8").GetComponent<Text>().text = GetHeroAttribNumDesc((int)RoleAttribute.handwork_probability);
        ScrollContentTrans.FindChild("Normal/9").GetComponent<Text>().text = GetHeroAttribNumDesc((int)RoleAttribute.magic_p);
        ScrollContentTrans.FindChild("Normal/10").GetComponent<Text>().text = GetHeroAttribNumDesc((int)RoleAttribute.load);
        ScrollContentTrans.FindChild("Normal/11").GetComponent<Text>().text = GetHeroAttribNumDesc((int)RoleAttribute.move_speed);

        ScrollContentTrans.FindChild("Top/Title/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(67);
        ScrollContentTrans.FindChild("Top/1").GetComponent<Text>().text = GetHeroAttribNumDesc((int)RoleAttribute.ad_atk);
        ScrollContentTrans.FindChild("Top/2").GetComponent<Text>().text = GetHeroAttribNumDesc((int)RoleAttribute.ap_atk);
        // After the crit chance, the crit damage percent is added between entries 49 and 50,
        // divided by 100 with two decimals: 15000 becomes "150.00" followed by entry 83.
        ScrollContentTrans.FindChild("Top/3").GetComponent<Text>().text = GetHeroAttribNumDesc((int)RoleAttribute.cri_probability) + DescFormat.GetWorldStockDesc(49) + (Hero.GetHeroAttrib((int)RoleAttribute.cri_damage_per) * 1.0f / 100).ToString("F2") + DescFormat.GetWorldStockDesc(83) + DescFormat.GetWorldStockDesc(50);
        ScrollContentTrans.FindChild("Top/4").GetComponent<Text>().text = GetHeroAttribNumDesc((int)RoleAttribute.hp);
        // Same pattern for dodge: the dodge chance, then dod_damage_per divided by 100 with two
        // decimals.
        ScrollContentTrans.FindChild("Top/5").GetComponent<Text>().text = GetHeroAttribNumDesc((int)RoleAttribute.dod_probability) + DescFormat.GetWorldStockDesc(49) + (Hero.GetHeroAttrib((int)RoleAttribute.dod_damage_per) * 1.0f / 100).ToString("F2") + DescFormat.GetWorldStockDesc(83) + DescFormat.GetWorldStockDesc(50);
        ScrollContentTrans.FindChild("Top/6").GetComponent<Text>().text = GetHeroAttribNumDesc((int)RoleAttribute.defense);
        // Same pattern for attack speed, with attack_per as the appended value.
        ScrollContentTrans.FindChild("Top/7").GetComponent<Text>().text = GetHeroAttribNumDesc((int)RoleAttribute.attack_speed) + DescFormat.GetWorldStockDesc(49) + (Hero.GetHeroAttrib((int)RoleAttribute.attack_per) * 1.0f / 100).ToString("F2") + DescFormat.GetWorldStockDesc(83) + DescFormat.GetWorldStockDesc(50);
        ScrollContentTrans.FindChild("Top/8").GetComponent<Text>().text = GetHeroAttribNumDesc((int)RoleAttribute.sight);

        ScrollContentTrans.FindChild("Life/Title/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(68);
        ScrollContentTrans.FindChild("Life/1").GetComponent<Text>().text = GetHeroAttribNumDesc((int)RoleAttribute.food_speed);
        ScrollContentTrans.FindChild("Life/2").GetComponent<Text>().text = GetHeroAttribNumDesc((int)RoleAttribute.pick_mine_adv);
        ScrollContentTrans.FindChild("Life/3").GetComponent<Text>().text = GetHeroAttribNumDesc((int)RoleAttribute.v_speed);
        ScrollContentTrans.FindChild("Life/4").GetComponent<Text>().text = GetHeroAttribNumDesc((int)RoleAttribute.pick_mine_probability);
        ScrollContentTrans.FindChild("Life/5").GetComponent<Text>().text = GetHeroAttribNumDesc((int)RoleAttribute.cook_mine_adv);
        ScrollContentTrans.FindChild("Life/6").GetComponent<Text>().text = GetHeroAttribNumDesc((int)RoleAttribute.dig_mine_adv);
    }

    /// <summary>
    /// 得到引导对象所在位置
    /// </summary>
    public Vector3 GetGuidePosition(int GuideID)
    {
        // Guide 15 points at the equipment item found while building the bag; any other guide ID
        // points at the return button.
        Transform PanelButton = null;
        if (GuideID == 15)
        {
            PanelButton = EquipGuildTrans;
        }
        else
        {
            PanelButton = transform.FindChild("Content/Ret");
        }
        if (PanelButton != null)
        {
            return PanelButton.position;
        }
        // This fixed position is returned when the chosen transform is null, for example for guide
        // 15 before InitRight_3 has found a matching item.
        return new Vector3(-20000, -1000);
    }

    /// <summary>
    /// 初始化右侧(背包)
    /// </summary>
    private void InitRight_3()
    {
        RightTrans.FindChild("1").gameObject.SetActive(false);
        RightTrans.FindChild("2").gameObject.SetActive(false);
        RightTrans.FindChild("3").gameObject.SetActive(true);
        RightTrans.FindChild("4").gameObject.SetActive(false);

        Transform Bag = RightTrans.FindChild("3");
        // The bag content is emptied before rebuilding. The empty-bag message is cleared and is
        // set again only when PropList is empty.
        DeleteNoUsePanel.DeleteChild(Bag.FindChild("Scroll View/Viewport/Content"), string.Empty);
        RightTrans.FindChild("Null").GetComponent<Text>().text = string.Empty;

        if (MyBackpack.PropList.Count > 0)
        {
            // Maps each bag category (the item type's bag_type) to the backpack indexes of the
            // items in it, in backpack order. Items whose type has no definition, or whose
            // bag_type is 0, are left out.
            Dictionary<int, List<int>> BagProInfo = new Dictionary<int, List<int>>();

            for (int i = 0; i < MyBackpack.PropList.Count; i++)
            {
                CSV.item_type_def PropType = CSV.item_type_def.Get(MyBackpack.PropList[i].Type);
                if (PropType != null && PropType.bag_type != 0)
                {
                    if (BagProInfo.ContainsKey(PropType.bag_type))
                    {
                        BagProInfo[PropType.bag_type].Add(i);
                    }
                    else
                    {
                        BagProInfo[PropType.bag_type] = new List<int>();
                        BagProInfo[PropType.bag_type].Add(i);
                    }
                }
            }
            Transform TitleTrans = Bag.FindChild("Title");
            Transform PropListTrans = Bag.FindChild("PropList");
            Transform PropItemTrans = Bag.FindChild("PropItem");
            Transform LineTrans = Bag.FindChild("Line");
            Transform Content = Bag.FindChild("Scroll View/Viewport/Content");
            // Only categories 1 to 8 are drawn, in ascending order. Each one gets a title (entry
            // 114 + i - 1), a grid of items and a separator line; categories with no items are
            // skipped entirely.
            for (int i = 1; i <= 8; i++)
            {
                if (BagProInfo.ContainsKey(i))
                {

                    Transform Title = GameObject.Instantiate<Transform>(TitleTrans);
                    Title.gameObject.SetActive(true);
                    Title.SetParent(Content);
                    Title.localScale = Vector3.one;
                    Title.FindChild("Title/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(114+ i-1); 

                    Transform PropList = GameObject.Instantiate<Transform>(PropListTrans);//物品列表
                    PropList.gameObject.SetActive(true);
                    PropList.SetParent(Content);
                    PropList.localScale = Vector3.one;
                    // The row count is the item count divided by 6, rounded up. The height is 10
                    // per gap plus 64 per row: 7 items give 2 rows and 10 * 3 + 64 * 2 = 158.
                    int HeightLine = BagProInfo[i].Count / 6;
                    if (BagProInfo[i].Count % 6 > 0) { HeightLine++; }
                    int PropListHeight = 10 * (HeightLine + 1) + 32 * 2 * HeightLine;
                    PropList.GetComponent<RectTransform>().sizeDelta = new Vector2(PropList.GetComponent<RectTransform>().sizeDelta.x, PropListHeight);
                    // Items start at x -174 and step 74 to the right. After x 196 is used, the
                    // next step gives 270, which is greater than 196, so x returns to -174 and y
                    // drops 74. This gives six columns: -174, -100, -26, 48, 122, 196.
                    int PointX = -174;
                    // The first row is centred 42 below the top edge: a height of 158 gives 79 -
                    // 42 = 37, and the second row sits at -37.
                    int PointY = PropListHeight / 2 - 10 - 32;
                    for (int j = 0; j < BagProInfo[i].Count; j++)
                    {
                        Transform Prop = GameObject.Instantiate<Transform>(PropItemTrans);
                        Prop.gameObject.SetActive(true);
                        Prop.SetParent(PropList);
                        // The clone's name is the backpack index, so OnClickBagProp can read the
                        // index back from the button's parent name.
                        Prop.name = string.Empty + BagProInfo[i][j];
                        Prop.localScale = Vector3.one;
                        Prop.localPosition = new Vector3(PointX, PointY);
                        Prop.FindChild("Image").GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(MyBackpack.PropList[BagProInfo[i][j]].Type, MyBackpack.PropList[BagProInfo[i][j]].ID);
                        Prop.FindChild("Num").GetComponent<Text>().text = string.Empty + MyBackpack.PropList[BagProInfo[i][j]].Num;
                        PointX += 32 + 42;
                        if (PointX > 196)
                        {
                            PointX = -174;
                            PointY -= 32 * 2 + 10;
                        }
                        // Category 6 items show a durability percent (Durable over abrasion,
                        // truncated) in place of the stack count. Each one with equip_type 5
                        // overwrites EquipGuildTrans, so the last one wins.
                        if (i == 6)
                        {
                            CSV.equipment_def eqDef= CSV.equipment_def.Get(MyBackpack.PropList[BagProInfo[i][j]].ID);
                            if (eqDef.equip_type == 5) { EquipGuildTrans = Prop; }
                            Prop.FindChild("Num").GetComponent<Text>().text = string.Empty + (int)((MyBackpack.PropList[BagProInfo[i][j]].Durable * 1.0f / eqDef.abrasion) * 100) + "%";
                        }
                    }

                    Transform Line = GameObject.Instantiate<Transform>(LineTrans);
                    Line.gameObject.SetActive(true);
                    Line.SetParent(Content);
                    Line.localScale = Vector3.one;
                }
            }
            #region 引导战斗波动滚动条
            // When the guide panel is open on guide 15, the coroutine scrolls the bag so the
            // guided item's grid comes into view.
            if (LoadPanel.PanelIsActive("GuidePanel") && PlayerData.Me.GetexplorationSchedule().GuideID == 15)
            {
                StartCoroutine(SetBagScrollRect());
            }
            #endregion
        }
        else
        {
            RightTrans.FindChild("Null").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(89);
        }
    }

    /// <summary>
    /// 自动设置背包页面的滚动条
    /// </summary>
    IEnumerator SetBagScrollRect()
    {
        // The wait puts off reading positions until after this frame's construction of the grid
        // clones.
        yield return new WaitForSeconds(0);
        // The ratio is the local y of the grid holding the guided item over the content's height,
        // and it is written straight into the normalized scroll position: y -300 in a 1200-high
        // content gives -0.25.
        float para = (EquipGuildTrans.parent.localPosition.y) / RightTrans.FindChild("3/Scroll View/Viewport/Content").GetComponent<RectTransform>().sizeDelta.y;
        RightTrans.FindChild("3").FindChild("Scroll View").GetComponent<ScrollRect>().verticalNormalizedPosition = para;
    }

    private Pet GetClickPet()
    {
        // Splits "type_index"; for example "3_2" returns PetHouse[2]. Any type other than 1 or 2
        // reads the warehouse list. An empty ClickPetInfo makes int.Parse throw, so callers need a
        // selection first.
        int type = int.Parse(ClickPetInfo.Split('_')[0]);
        int index = int.Parse(ClickPetInfo.Split('_')[1]);
        if (type == 1) { return hero.pet; }
        if (type == 2) { return HomePet[index]; }
        return PetHouse[index];
    }

    /// <summary>
    /// 删除点击的宠物
    /// </summary>
    private void DeletePet()
    {
        // Type 1 only sets the equipped pet's ID to 0, which every check here treats as no pet.
        // Type 2 removes the home pet and refreshes HomePanel when it exists; anything else
        // removes from the warehouse. Clearing ClickPetInfo before Init lets InitLeft_2 select the
        // first remaining pet.
        int type = int.Parse(ClickPetInfo.Split('_')[0]);
        int index = int.Parse(ClickPetInfo.Split('_')[1]);
        if (type == 1) { hero.pet.ID = 0; }
        else if (type == 2)
        {
            HomePet.RemoveAt(index);
            if (HomePanel.Me != null)
            {
                HomePanel.Me.InitPetList();
            }
        }
        else { PetHouse.RemoveAt(index); }
        ClickPetInfo = string.Empty;
        Init(NowTagID);
    }

    /// <summary>
    /// 删除点击的宠物
    /// </summary>
    private void DeleteClickPet()
    {
        // Unlike DeletePet, this replaces the equipped pet with a new Pet and leaves the selection
        // and display alone; OnClickPetBattle sets the selection and calls Init itself.
        int type = int.Parse(ClickPetInfo.Split('_')[0]);
        int index = int.Parse(ClickPetInfo.Split('_')[1]);
        if (type == 1) { hero.pet = new Pet(); }
        else if (type == 2)
        {
            HomePet.RemoveAt(index);
        }
        else { PetHouse.RemoveAt(index); }
    }

    /// <summary>
    /// 初始化右侧(宠物详情)
    /// </summary>
    private void InitRight_4()
    {
        // All four right-side children are hidden first, and child "4" is turned back on only when
        // a pet is selected; otherwise the Null text shows entry 91.
        RightTrans.FindChild("1").gameObject.SetActive(false);
        RightTrans.FindChild("2").gameObject.SetActive(false);
        RightTrans.FindChild("3").gameObject.SetActive(false);
        RightTrans.FindChild("4").gameObject.SetActive(false);
        RightTrans.FindChild("Null").GetComponent<Text>().text = string.Empty;

        Transform Attrib = RightTrans.FindChild("4");
        if (ClickPetInfo != string.Empty)
        {
            RightTrans.FindChild("4").gameObject.SetActive(true);
            Pet p = GetClickPet();
            int PetID = p.ID;
            Attrib.FindChild("Normal/Title/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(66);
            Attrib.FindChild("Normal/1").GetComponent<Text>().text = GetPetAttribNumDesc(PetID, (int)RoleAttribute.atk);
            Attrib.FindChild("Normal/2").GetComponent<Text>().text = GetPetAttribNumDesc(PetID, (int)RoleAttribute.cook_probability);
            Attrib.FindChild("Normal/3").GetComponent<Text>().text = GetPetAttribNumDesc(PetID, (int)RoleAttribute.ad_def);
            Attrib.FindChild("Normal/4").GetComponent<Text>().text = GetPetAttribNumDesc(PetID, (int)RoleAttribute.plant_probability);
            Attrib.FindChild("Normal/5").GetComponent<Text>().text = GetPetAttribNumDesc(PetID, (int)RoleAttribute.ap_def);
            Attrib.FindChild("Normal/6").GetComponent<Text>().text = GetPetAttribNumDesc(PetID, (int)RoleAttribute.handwork_adv);
            Attrib.FindChild("Normal/7").GetComponent<Text>().text = GetPetAttribNumDesc(PetID, (int)RoleAttribute.mp);
            Attrib.FindChild("Normal/8").GetComponent<Text>().text = GetPetAttribNumDesc(PetID, (int)RoleAttribute.handwork_probability);
            Attrib.FindChild("Normal/9").GetComponent<Text>().text = GetPetAttribNumDesc(PetID, (int)RoleAttribute.magic_p);
            Attrib.FindChild("Normal/10").GetComponent<Text>().text = GetPetAttribNumDesc(PetID, (int)RoleAttribute.load);
            Attrib.FindChild("Normal/11").GetComponent<Text>().text = GetPetAttribNumDesc(PetID, (int)RoleAttribute.move_speed);

            Attrib.FindChild("Top/Title/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(67);
            Attrib.FindChild("Top/1").GetComponent<Text>().text = GetPetAttribNumDesc(PetID, (int)RoleAttribute.ad_atk);
            Attrib.FindChild("Top/2").GetComponent<Text>().text = GetPetAttribNumDesc(PetID, (int)RoleAttribute.ap_atk);
            // The values appended to the crit, dodge and attack-speed lines are read from
            // Hero.GetHeroAttrib, while the main value uses the pet's base attribute.
            Attrib.FindChild("Top/3").GetComponent<Text>().text = GetPetAttribNumDesc(PetID, (int)RoleAttribute.cri_probability) + DescFormat.GetWorldStockDesc(49) + (Hero.GetHeroAttrib((int)RoleAttribute.cri_damage_per) * 1.0f / 100).ToString("F2") + DescFormat.GetWorldStockDesc(83) + DescFormat.GetWorldStockDesc(50);
            Attrib.FindChild("Top/4").GetComponent<Text>().text = GetPetAttribNumDesc(PetID, (int)RoleAttribute.hp);
            Attrib.FindChild("Top/5").GetComponent<Text>().text = GetPetAttribNumDesc(PetID, (int)RoleAttribute.dod_probability) + DescFormat.GetWorldStockDesc(49) + (Hero.GetHeroAttrib((int)RoleAttribute.dod_damage_per) * 1.0f / 100).ToString("F2") + DescFormat.GetWorldStockDesc(83) + DescFormat.GetWorldStockDesc(50);
            Attrib.FindChild("Top/6").GetComponent<Text>().text = GetPetAttribNumDesc(PetID, (int)RoleAttribute.defense);
            Attrib.FindChild("Top/7").GetComponent<Text>().text = GetPetAttribNumDesc(PetID, (int)RoleAttribute.attack_speed) + DescFormat.GetWorldStockDesc(49) + (Hero.GetHeroAttrib((int)RoleAttribute.attack_per) * 1.0f / 100).ToString("F2") + DescFormat.GetWorldStockDesc(83) + DescFormat.GetWorldStockDesc(50);
            Attrib.FindChild("Top/8").GetComponent<Text>().text = GetPetAttribNumDesc(PetID, (int)RoleAttribute.sight);
            CSV.pet_def pd = CSV.pet_def.Get(PetID);
            int LoadFood = pd.food_load;
            // The food line shows "FoodValue/food_load" with a truncated percent between entries
            // 49 and 50: 30 of 120 gives "30/120" and 25%.
            Attrib.FindChild("Other/1").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(80) + DescFormat.GetWorldStockDesc(45) + p.FoodValue + "/" + LoadFood + DescFormat.GetWorldStockDesc(49) + (int)(p.FoodValue * 1.0f / LoadFood * 100) + "%" + DescFormat.GetWorldStockDesc(50);
            Attrib.FindChild("Other/2").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(76) + DescFormat.GetWorldStockDesc(45) + GetAttType(pd.home_attack_type);
            // Shows how many of the pet's feed_item (item type 1) are in the backpack over "/1",
            // matching the one item OnClickPetFeed uses per feed.
            Attrib.FindChild("Other/3").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(81) + DescFormat.GetWorldStockDesc(45) + BackpackModule.GetPropNum(1, pd.feed_item) + "/1";
            // These two values come from the hero's plant_adv and cook_adv, not from the pet.
            Attrib.FindChild("Other/4").GetComponent<Text>().text = GetHeroAttribNumDesc((int)RoleAttribute.plant_adv) + "    " + GetHeroAttribNumDesc((int)RoleAttribute.cook_adv);
            SetPetBtnText();
        }
        else
        {
            RightTrans.FindChild("Null").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(91);
        }
    }

    /// <summary>
    /// 设置宠物界面的按钮文字
    /// </summary>
    private void SetPetBtnText()
    {
        // The battle button's label depends on where the selected pet is: type 1 uses entry 124,
        // type 2 entry 65 and type 3 entry 123. The feed label is always entry 122.
        int type = int.Parse(ClickPetInfo.Split('_')[0]);
        if (type == 1)
        {
            RightTrans.FindChild("4/Fight/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(124);
        }
        else if (type == 2)
        {
            RightTrans.FindChild("4/Fight/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(65);
        }
        else if (type == 3)
        {
            RightTrans.FindChild("4/Fight/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(123);
        }
        RightTrans.FindChild("4/Feed/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(122);
    }

    public void OnClickTag(GameObject btn)
    {
        if (ListenMouseClick.Me.GetButtonIsCanClick() && IsCanClickBtn)
        {
            // The tab button's GameObject name is the tag number, so a tab object named "4" opens
            // tag 4.
            int tagID = int.Parse(btn.name);
            Init(tagID);
        }
    }

    public void OnClickRet()
    {
        if (ListenMouseClick.Me.GetButtonIsCanClick() && IsCanClickBtn)
        {
            // Closes the panel by this GameObject's name, the same name LoadPanel uses for it.
            LoadPanel.ClosePanel(name);
        }
    }

    public void OnClickEquipPet()
    {
        if (ListenMouseClick.Me.GetButtonIsCanClick() && IsCanClickBtn)
        {
            // Jumps straight to the pet tab.
            Init(4);
        }
    }

    /// <summary>
    /// 点击装备
    /// </summary>
    public void OnClickEquipIcon(GameObject btn)
    {
        // The clicked slot's name is its EquipArray index. Only a filled slot opens PropInfoPanel,
        // with UnLoadEquip as the first callback and null as the second; an empty slot shows
        // floating text entry 339.
        int EquipIndex = int.Parse(btn.name);//装备格子ID
        if (hero.EquipArray[EquipIndex] != null && hero.EquipArray[EquipIndex].ID != 0)
        {
            ClickEquipIndex = EquipIndex;
            LoadPanel.AddPanel("PropInfoPanel");
            PropInfoPanel.Me.Init(hero.EquipArray[EquipIndex].Type, hero.EquipArray[EquipIndex].ID, 1, true, UnLoadEquip, null,true);
        }
        else
        {
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(339));
        }
    }

    /// <summary>
    /// 点击背包道具
    /// </summary>
    public void OnClickBagProp(GameObject btn)
    {
        if (ListenMouseClick.Me.GetButtonIsCanClick() && IsCanClickBtn)
        {
            // The button is a child of the cloned grid item, so the parent's name is the backpack
            // index set in InitRight_3.
            ClickBagPropIndex = int.Parse(btn.transform.parent.name);

            // For type 4, the first auxiliary-table row whose active_auxiliary_id equals the item
            // ID opens EscapeInfoPanel with that row's bag_ui_id; if no row matches, nothing
            // opens.
            if (MyBackpack.PropList[ClickBagPropIndex].Type == 4)
            {
                foreach (var item in CSV.island_left_auxiliary_def.ms_table)
                {
                    if (item.Value.active_auxiliary_id== MyBackpack.PropList[ClickBagPropIndex].ID)
                    {
                        LoadPanel.AddPanel("EscapeInfoPanel");
                        EscapeInfoPanel.Me.Init(item.Value.bag_ui_id);
                        break;
                    }
                }
            }
            else if (MyBackpack.PropList[ClickBagPropIndex].Type == 106 && MyBackpack.PropList[ClickBagPropIndex].ID == 1)
            {
                LoadPanel.AddPanel("ScratchingMusicPanel");
            }
            else if (MyBackpack.PropList[ClickBagPropIndex].Type == 106 && MyBackpack.PropList[ClickBagPropIndex].ID == 4)
            {
                LoadPanel.AddPanel("UltravioletCollectorPanel");
            }
            else if (MyBackpack.PropList[ClickBagPropIndex].Type == 106 && MyBackpack.PropList[ClickBagPropIndex].ID == 3)
            {
                LoadPanel.AddPanel("PocketWatchPanel");
            }
            else
            {
                LoadPanel.AddPanel("PropInfoPanel");
                PropInfoPanel.Me.Init(MyBackpack.PropList[ClickBagPropIndex].Type, MyBackpack.PropList[ClickBagPropIndex].ID, MyBackpack.PropList[ClickBagPropIndex].Num, true, SellPropNum, UsePropNum,false);
            }
        }
    }
    /// <summary>
    /// 卸下装备
    /// </summary>
    private void UnLoadEquip(int num)
    {
        // The num argument is ignored. The slot recorded by OnClickEquipIcon is unloaded through
        // PropModule and the current tab is redrawn.
        if (ClickEquipIndex >= 0)
        {
            PropModule.UnloadEquip(ClickEquipIndex);
            Init(NowTagID);
        }
    }

    /// <summary>
    /// 出售点击的道具
    /// </summary>
    private void SellPropNum(int Num)
    {
        if (ClickBagPropIndex >= 0)
        {
            // Gold gained is the per-item sell value times Num: a value of 15 with Num 3 adds 45,
            // and that amount fills entry 550's format placeholder.
            int SellMoneyCount = PropModule.GetPropSellValue(MyBackpack.PropList[ClickBagPropIndex].Type, MyBackpack.PropList[ClickBagPropIndex].ID) * Num;
            Hero.ChangeGold(SellMoneyCount);
            GameHintPanel.Me.InitSuspension(string.Format(DescFormat.GetWorldStockDesc(550), (SellMoneyCount)));
            // The info panel is refreshed while the entry still sits at ClickBagPropIndex, showing
            // the stack minus Num (10 minus 3 shows 7). If Num covers the whole stack, the info
            // panel is closed instead. DeletePropByIndex and the Init redraw run afterward.
            if (MyBackpack.PropList[ClickBagPropIndex].Num > Num)
            {
                if (LoadPanel.PanelIsActive("PropInfoPanel"))
                {
                    PropInfoPanel.Me.Init(MyBackpack.PropList[ClickBagPropIndex].Type, MyBackpack.PropList[ClickBagPropIndex].ID, MyBackpack.PropList[ClickBagPropIndex].Num - Num, true, SellPropNum, UsePropNum,false);
                }
            }
            else { LoadPanel.ClosePanel("PropInfoPanel"); }
            BackpackModule.DeletePropByIndex(ClickBagPropIndex, Num);
            Init(NowTagID);
        }
    }

    /// <summary>
    /// 得到点击的背包的道具
    /// </summary>
    public PropInfo GetClickProp()
    {
        // Returns whatever entry is currently at ClickBagPropIndex; the index is set in
        // OnClickBagProp and not adjusted here.
        return MyBackpack.PropList[ClickBagPropIndex];
    }

    /// <summary>
    /// 使用点击的道具
    /// </summary>
    private void UsePropNum(int Num)
    {
        if (ClickBagPropIndex >= 0)
        {
            // Items of any type but 3 are used Num times through PropModule.UseProp on the same
            // entry, then refreshed and removed exactly as in SellPropNum.
            if (MyBackpack.PropList[ClickBagPropIndex].Type != 3)
            {
                for (int i = 0; i < Num; i++)
                    PropModule.UseProp(MyBackpack.PropList[ClickBagPropIndex]);
                if (MyBackpack.PropList[ClickBagPropIndex].Num > Num)
                {
                    if (LoadPanel.PanelIsActive("PropInfoPanel"))
                    {
                        PropInfoPanel.Me.Init(MyBackpack.PropList[ClickBagPropIndex].Type, MyBackpack.PropList[ClickBagPropIndex].ID, MyBackpack.PropList[ClickBagPropIndex].Num - Num, true, SellPropNum, UsePropNum,false);
                    }
                }
                else { LoadPanel.ClosePanel("PropInfoPanel"); }
                BackpackModule.DeletePropByIndex(ClickBagPropIndex, Num);
                Init(NowTagID);
            }
            else
            {
                // Type 3 items are not removed here. Use is passed to SceneMapPanel only when the
                // pet count is below the hero's pet_num and SceneMapPanel is open; otherwise one
                // of two floating hints is shown.
                if (PetData.GetPetNum() < Hero.GetHeroAttrib((int)RoleAttribute.pet_num))
                {
                    if (LoadPanel.PanelIsActive("SceneMapPanel"))
                    {
                        SceneMapPanel.Me.UseSpecialProp(MyBackpack.PropList[ClickBagPropIndex].Type, MyBackpack.PropList[ClickBagPropIndex].ID, UseSpecialPropCallBack);
                    }
                    else
                    {
                        GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(342));
                    }
                }
                else
                {
                    GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(354));
                }
            }
        }
    }

    /// <summary>
    /// 使用特殊道具的回调(宠物魂晶)
    /// </summary>
    private void UseSpecialPropCallBack(bool IsCanUse)
    {
        // On success, both this panel and PropInfoPanel are closed; on failure both stay open.
        if (IsCanUse)
        {
            LoadPanel.ClosePanel(name);
            LoadPanel.ClosePanel("PropInfoPanel");
        }
    }

    public void OnClickPet(GameObject btn)
    {
        // The button is the Image child of a pet item, so parent.parent is the list content where
        // the old selection's item can be found by its "type_index" name. The old highlight is
        // reset before ClickPetInfo changes, and then only the right side is redrawn.
        btn.transform.parent.parent.FindChild(ClickPetInfo + "/Image").GetComponent<Image>().sprite = LoadSprite.GetCommen("ExClick_1");
        btn.transform.parent.parent.FindChild(ClickPetInfo + "/Image").GetComponent<Image>().SetNativeSize();
        ClickPetInfo = btn.transform.parent.name;
        btn.transform.GetComponent<Image>().sprite = LoadSprite.GetCommen("ExClick_2");
        btn.transform.GetComponent<Image>().SetNativeSize();

        InitRight_4();
    }

    /// <summary>
    /// 被选中宠物的出战按钮
    /// </summary>
    public void OnClickPetBattle()
    {
        // Type 1 moves the equipped pet to the front of the warehouse and leaves an empty Pet
        // equipped; the selection becomes "3_0", the pet just moved. Type 2 only shows a hint.
        // Every branch ends with an Init redraw.
        int type = int.Parse(ClickPetInfo.Split('_')[0]);
        if (type == 1)
        {
            PetHouse.Insert(0, hero.pet);
            hero.pet = new Pet();
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(348));//宠物状态已恢复
            ClickPetInfo = "3_0";
        }
        else if (type == 2)
        {
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(349));//宠物已出战
        }
        else if (type == 3)
        {
            Pet p = GetClickPet();
            // Pets whose definition has type 2 are refused. Otherwise the selected warehouse pet
            // becomes hero.pet, and DeleteClickPet removes it from the warehouse while
            // ClickPetInfo still says type 3; a previously equipped pet goes to the end of the
            // warehouse. The selection then moves to "1_0".
            if (CSV.pet_def.Get(p.ID).type != 2)
            {
                if (hero.pet == null || hero.pet.ID == 0) { hero.pet = GetClickPet(); DeleteClickPet(); }
                else { Pet temp = hero.pet; hero.pet = GetClickPet(); DeleteClickPet(); PetHouse.Add(temp); }
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(350));//宠物出战
                ClickPetInfo = "1_0";
            }
            else
            {
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(380));//该宠物无法出战
            }
        }
        Init(NowTagID);
    }

    /// <summary>
    /// 被选中宠物的喂养按钮
    /// </summary>
    public void OnClickPetFeed()
    {
        // Feeding needs FoodValue below food_load and at least one feed_item in the backpack. On
        // success, one item is removed and only the pet list and pet details are rebuilt, so the
        // current selection is kept.
        Pet p = GetClickPet();
        CSV.pet_def pd = CSV.pet_def.Get(p.ID);
        if (pd.food_load > p.FoodValue)
        {
            if (BackpackModule.GetPropNum(1, pd.feed_item) > 0)
            {
                PetData.FeedPet(p);
                BackpackModule.DeleteProp(1, pd.feed_item, 1);
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(356));//当前宠物喂养成功
                InitLeft_2();
                InitRight_4();
            }
            else
            {
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(191));//喂养食物不足
            }
        }
        else
        {
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(351));//宠物食物已满
        }
    }

    #region 换装界面

    /// <summary>
    /// 初始化换装
    /// </summary>
    private void InitSHAPE()
    {
        // The content is emptied and refilled from the skin table for tag 5, or from the
        // head-frame table otherwise, in the table's enumeration order. If ClickPropID is 0, the
        // first entry becomes the selection before its item is created, so that item is drawn
        // highlighted.
        DeleteNoUsePanel.DeleteChild(SHAPEContentTrans, string.Empty);

        if (NowTagID == 5)//皮肤
        {
            foreach (var item in CSV.system_mall_role_skin_def.ms_table)
            {
                if (ClickPropID == 0)
                {
                    ClickPropID = item.Value.id;
                }
                InitSHAPEItem(item.Value.id);
            }
        }
        else
        {
            foreach (var item in CSV.system_mall_role_headframe_def.ms_table)
            {
                if (ClickPropID == 0)
                {
                    ClickPropID = item.Value.id;
                }
                InitSHAPEItem(item.Value.id);
            }
        }
        InitSHAPERight();
    }

    private void InitSHAPERight()
    {
        // Does nothing while ClickPropID is 0, which happens when the table had no entries.
        if (ClickPropID > 0)
        {
            CSV.role_def RoleDef = CSV.role_def.Get(PlayerData.Me.GetHero().ID);
            string PathName = string.Empty;
            string PathDesc = string.Empty;
            string FuntionDesc = string.Empty;
            if (NowTagID == 5)//皮肤
            {
                CSV.system_mall_role_skin_def Skin = CSV.system_mall_role_skin_def.Get(ClickPropID);
                PathName = DescFormat.GetDesc(Skin.name);
                PathDesc = DescFormat.GetDesc(Skin.desc);
                FuntionDesc = DescFormat.GetDesc(Skin.function_desc);
            }
            else
            {
                CSV.system_mall_role_headframe_def HeadSkin = CSV.system_mall_role_headframe_def.Get(ClickPropID);
                PathName = DescFormat.GetDesc(HeadSkin.name);
                PathDesc = DescFormat.GetDesc(HeadSkin.desc);
                FuntionDesc = DescFormat.GetDesc(HeadSkin.function_desc);
            }

            SHAPERightTrans.FindChild("Title").GetComponent<Text>().text = PathName;
            SHAPERightTrans.FindChild("Name").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(451) + DescFormat.GetDesc(RoleDef.role_name);
            // The sex text uses entry sex_id + 83: sex_id 1 gives 84 and 2 gives 85, the same
            // entries GetSexDesc returns for those two values.
            SHAPERightTrans.FindChild("Sex").GetComponent<Text>().text = string.Empty + DescFormat.GetWorldStockDesc(73) + DescFormat.GetWorldStockDesc(45) + DescFormat.GetWorldStockDesc(RoleDef.sex_id + 84 - 1);
            SHAPERightTrans.FindChild("Info/1").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(585);
            SHAPERightTrans.FindChild("Info/2").GetComponent<Text>().text = PathDesc;
            SHAPERightTrans.FindChild("Info/3").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(586);
            SHAPERightTrans.FindChild("Info/4").GetComponent<Text>().text = FuntionDesc;

            if (NowTagID == 5) //皮肤
            {
                SHAPERightTrans.FindChild("Icon").gameObject.SetActive(true);
                SHAPERightTrans.FindChild("ImageEffects").gameObject.SetActive(false);
                // The skin preview sprite key is "skinId-heroId", so skin 3 on hero 1001 looks up
                // "3-1001".
                SHAPERightTrans.FindChild("Icon").GetComponent<Image>().sprite = LoadSprite.GetRoleSkin(ClickPropID + "-" + hero.ID);
                SHAPERightTrans.FindChild("Icon").GetComponent<Image>().SetNativeSize();
            }
            else
            {
                SHAPERightTrans.FindChild("Icon").gameObject.SetActive(false);
                SHAPERightTrans.FindChild("ImageEffects").gameObject.SetActive(true);
                // The head-frame preview shows the role's square and round head images twice each;
                // the frame sprite (type 404) is laid over children 3 and 4.
                SHAPERightTrans.FindChild("ImageEffects/1").GetComponent<Image>().sprite = LoadSprite.GetRoleHeadSquare(RoleDef.id);
                SHAPERightTrans.FindChild("ImageEffects/2").GetComponent<Image>().sprite = LoadSprite.GetRoleHeadRound(RoleDef.id);
                SHAPERightTrans.FindChild("ImageEffects/3").GetComponent<Image>().sprite = LoadSprite.GetRoleHeadSquare(RoleDef.id);
                SHAPERightTrans.FindChild("ImageEffects/4").GetComponent<Image>().sprite = LoadSprite.GetRoleHeadRound(RoleDef.id);
                SHAPERightTrans.FindChild("ImageEffects/3/Image").GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(404, ClickPropID);
                SHAPERightTrans.FindChild("ImageEffects/4/Image").GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(404, ClickPropID);
            }
            // The Use button shows entry 461 when the selected item is the one in use and entry
            // 462 otherwise; OnClickUse toggles on the same comparison.
            bool IsUse = false;
            if (NowTagID == 5)
            {
                if (ThisSkinInfo.HeroSkinID == ClickPropID) { IsUse = true; }
            }
            else
            {
                if (ThisSkinInfo.HeroHeadFrameID == ClickPropID) { IsUse = true; }
            }

            if (IsUse)
            {
                SHAPERightTrans.FindChild("Use/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(461);
            }
            else
            {
                SHAPERightTrans.FindChild("Use/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(462);
            }

            SHAPERightTrans.FindChild("GoToShop/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(464);
            SHAPELeftTrans.FindChild("Default/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(463);
            SHAPERightTrans.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(612);
        }
    }

    /// <summary>
    /// 初始化换装项
    /// </summary>
    private void InitSHAPEItem(int PropID)
    {
        Transform prop = GameObject.Instantiate<Transform>(SHAPEItemTrans);
        prop.gameObject.SetActive(true);
        prop.SetParent(SHAPEContentTrans);
        prop.localScale = Vector3.one;
        // Selected items get ShopClick_2 and all others ShopClick_1; the Num text shows entry 479
        // only on the item currently in use.
        if (PropID == ClickPropID)
        {
            prop.GetComponent<Image>().sprite = LoadSprite.GetCommen("ShopClick_2");
        }
        else
        {
            prop.GetComponent<Image>().sprite = LoadSprite.GetCommen("ShopClick_1");
        }

        string PathName = string.Empty;
        string PathDesc = string.Empty;
        string FuntionDesc = string.Empty;
        int IconType = 0;
        if (NowTagID == 5)//皮肤
        {
            CSV.system_mall_role_skin_def Skin = CSV.system_mall_role_skin_def.Get(PropID);
            PathName = DescFormat.GetDesc(Skin.name);
            PathDesc = DescFormat.GetDesc(Skin.desc);
            FuntionDesc = DescFormat.GetDesc(Skin.function_desc);
            IconType = 403;
            if (ThisSkinInfo.HeroSkinID == PropID)
            {
                prop.FindChild("Num").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(479);
            }
            else
            {
                prop.FindChild("Num").GetComponent<Text>().text = string.Empty;
            }
            // The lock is hidden when the id is in the GProperty list or in this file's shop-info
            // list; otherwise it is shown.
            if (Gproprety.SkinList.Contains(PropID) || PlayerData.Me.GetThisFileShopInfo().SkinList.Contains(PropID))
            {
                prop.FindChild("Lock").gameObject.SetActive(false);
            }
            else
            {
                prop.FindChild("Lock").gameObject.SetActive(true);
            }
        }
        else
        {
            CSV.system_mall_role_headframe_def HeadSkin = CSV.system_mall_role_headframe_def.Get(PropID);
            PathName = DescFormat.GetDesc(HeadSkin.name);
            PathDesc = DescFormat.GetDesc(HeadSkin.desc);
            FuntionDesc = DescFormat.GetDesc(HeadSkin.function_desc);
            IconType = 404;
            if (ThisSkinInfo.HeroHeadFrameID == PropID)
            {
                prop.FindChild("Num").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(479);
            }
            else
            {
                prop.FindChild("Num").GetComponent<Text>().text = string.Empty;
            }
            if (Gproprety.HeadframeList.Contains(PropID) || PlayerData.Me.GetThisFileShopInfo().HeadframeList.Contains(PropID))
            {
                prop.FindChild("Lock").gameObject.SetActive(false);
            }
            else
            {
                prop.FindChild("Lock").gameObject.SetActive(true);
            }
        }
        prop.FindChild("Image").GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(IconType, PropID);
        prop.name = string.Empty + PropID;
        prop.FindChild("Title").GetComponent<Text>().text = PathName;
    }

    /// <summary>
    /// 解锁物品
    /// </summary>
    private void UpdateLock()
    {
        // Update calls this every frame. It hides the lock for every id in the GProperty skin list
        // (tag 5) or head-frame list (tag 6); for other tags the list stays empty and nothing
        // changes.
        List<int> PorpList = new List<int>();
        if (NowTagID == 5)
        {
            PorpList = Gproprety.SkinList;
        }
        else if (NowTagID == 6)
        {
            PorpList = Gproprety.HeadframeList;
        }
        for (int i = 0; i < PorpList.Count; i++)
        {
            SHAPEContentTrans.FindChild(PorpList[i] + "/Lock").gameObject.SetActive(false);
        }
    }

    public void OnClickUse()
    {
        // Clicking the item already in use takes it off by setting the id to 0. Otherwise the item
        // is put on only when it is in either ownership list; if not, a hint is shown. Skin and
        // head-frame hints use different text entries.
        if (NowTagID == 5)
        {
            if (ThisSkinInfo.HeroSkinID == ClickPropID)
            {
                ThisSkinInfo.HeroSkinID = 0;
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(475));
            }
            else
            {
                if (Gproprety.SkinList.Contains(ClickPropID) || PlayerData.Me.GetThisFileShopInfo().SkinList.Contains(ClickPropID))
                {
                    ThisSkinInfo.HeroSkinID = ClickPropID;
                    GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(474));
                }
                else
                {
                    GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(473));
                }
            }

        }
        else if (NowTagID == 6)
        {
            if (ThisSkinInfo.HeroHeadFrameID == ClickPropID)
            {
                ThisSkinInfo.HeroHeadFrameID = 0;
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(478));
            }
            else
            {
                if (Gproprety.HeadframeList.Contains(ClickPropID) || PlayerData.Me.GetThisFileShopInfo().HeadframeList.Contains(ClickPropID))
                {
                    ThisSkinInfo.HeroHeadFrameID = ClickPropID;
                    GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(477));
                }
                else
                {
                    GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(476));
                }
            }
            // After a head-frame change, MainPanel's frame is redrawn only when it is open, while
            // PlayerHandPanel.Me is refreshed on every head-frame click.
            if (LoadPanel.PanelIsActive("MainPanel"))
            {
                MainPanel.Me.SetHeroHeadFrame();
            }
            PlayerHandPanel.Me.SetHeadFrame();
        }
        // InitSHAPE is called directly, not Init, so ClickPropID keeps the clicked item selected
        // after the list is rebuilt.
        InitSHAPE();
    }

    public void OnClickGoToShop()
    {
        // The skin tab opens the shop with (4, NowTagID - 4), that is (4, 1).
        if (NowTagID == 5)
        {
            LoadPanel.AddPanel("ShopPanel");
            ShopPanel.Me.Init(4, NowTagID - 4);
        }
        else
        {
            // Head frames choose the shop page from jump_type: 1 gives (4, NowTagID - 4), 2 gives
            // (2, 4) and 3 gives (1, 1); any other jump_type opens nothing.
            CSV.system_mall_role_headframe_def headFrame = CSV.system_mall_role_headframe_def.Get(ClickPropID);
            if (headFrame.jump_type == 1)
            {
                LoadPanel.AddPanel("ShopPanel");
                ShopPanel.Me.Init(4, NowTagID - 4);
            }
            else if (headFrame.jump_type == 2)
            {
                LoadPanel.AddPanel("ShopPanel");
                ShopPanel.Me.Init(2, 4);
            }
            else if (headFrame.jump_type == 3)
            {
                LoadPanel.AddPanel("ShopPanel");
                ShopPanel.Me.Init(1, 1);
            }
        }
    }

    private void OnClickDefault()
    {
    }

    public void OnClickItem(GameObject btn)
    {
        // The previous selection is found among the button's siblings by its id name and set back
        // to ShopClick_1. The button's own name becomes the new ClickPropID, and only the right
        // side is redrawn.
        btn.transform.parent.FindChild(string.Empty + ClickPropID).GetComponent<Image>().sprite = LoadSprite.GetCommen("ShopClick_1");
        ClickPropID = int.Parse(btn.name);
        btn.GetComponent<Image>().sprite = LoadSprite.GetCommen("ShopClick_2");
        InitSHAPERight();
    }
    #endregion

    public void OnClickPetFree()
    {
        // Only the confirmation prompt is opened here; the pet is removed when OnClickFreeTrue
        // runs.
        InitFreeUI();
    }
    #region 放生界面
    /// <summary>
    /// 初始化二次提示UI
    /// </summary>
    private void InitFreeUI()
    {
        // Reads the selected pet through GetClickPet, so a pet must be selected before the prompt
        // is built.
        Pet p = GetClickPet();
        CSV.pet_def PetDef= CSV.pet_def.Get(p.ID);
        FreeHintUITrans.gameObject.SetActive(true);
        FreeHintUITrans.FindChild("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(669);//放生
        // The description is entry 670, a blank line, then entry 671 and the pet's name in red.
        FreeHintUITrans.FindChild("Desc").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(670)+ "\n\n<color=#ab0e0e>"+ DescFormat.GetWorldStockDesc(671)+ DescFormat.GetDesc(PetDef.pet_name)+"</color>";//是否确认选中宠物的放生想=>您正要放生
        FreeHintUITrans.FindChild("True/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);//确定
        FreeHintUITrans.FindChild("False/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(112);//取消
    }

    public void OnClickFreeTrue()
    {
        // DeletePet ends with an Init redraw, which hides the prompt as well; the explicit hide
        // that follows keeps it closed regardless.
        DeletePet();
        FreeHintUITrans.gameObject.SetActive(false);
    }

    public void OnClickFreeFalse()
    {
        FreeHintUITrans.gameObject.SetActive(false);
    }
    #endregion


    void Update()
    {
        // Both calls run every frame: currency text follows changes to gold and diamonds, and lock
        // icons follow the GProperty ownership lists.
        SetProperty();
        UpdateLock();
    }
}
