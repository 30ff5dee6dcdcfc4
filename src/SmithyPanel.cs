/// <summary>
/// SmithyPanel.cs
/// * 铁匠铺面板
/// * 铁匠铺的功能:
/// *         建造 修理 打造 升级 
/// * 各种提示 建造失败 材料不够
/// </summary>
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Runs a building's forge panel in three parts: the top shows durability and the materials to
/// build or upgrade, the left lists craftable items for the building's device type, and the right
/// shows the selected item's targets and costs. Init must come after Awake has cached the
/// transforms, and it fills the top, then the left, then the right, because the right reads the
/// ClickPropID that the left list picks. The Init methods compute the flags IsCanLvUp, IsCanMake
/// and IsHaveLifeAttrib, and the click handlers check those flags. An upgrade shows a progress bar
/// that Update fills over LvUpTime seconds, then spends the materials and rebuilds the panel; while
/// the bar is visible, most handlers ignore clicks.
/// </summary>
public class SmithyPanel : MonoBehaviour
{
    /// <summary>
    /// Instance exposed through Me; whichever panel ran Awake last is the one returned.
    /// </summary>
    private static SmithyPanel ms_me;
    private Transform BuildHintTrans;
    private FunctionBuild ThisBuild;
    private GameProperty GProperty;
    private Transform CenterTrans;
    private Transform TopTrans;
    private Transform NoBuildUI;
    private Transform LvUpTrans;
    private Image LvUpSliderImage;
    /// <summary>
    /// Make counts keyed by device_make id as a string; InitCenter_Left adds a zero entry for each
    /// listed id that has none.
    /// </summary>
    private Dictionary<string, int> PropMakeTimesDic;

    /// <summary>
    /// device_make id of the selected item; 0 means nothing is selected, and InitCenter_Left then
    /// selects the first item it lists.
    /// </summary>
    private int ClickPropID;
    /// <summary>
    /// Seconds the upgrade bar takes to fill; UpdateLvUpProgress divides each frame's deltaTime by
    /// it, so a value of 4 fills the bar in about four seconds.
    /// </summary>
    private int LvUpTime = 1; //升级时间
    /// <summary>
    /// Reset to true by InitTop and cleared there when any build or upgrade material is short;
    /// OnClickLvUp refuses to start while it is false.
    /// </summary>
    private bool IsCanLvUp = true;
    private bool IsCanMake = true;      //是否满足制造的素材条件
    private bool IsHaveLifeAttrib = true;   //武将是否有足够的体力食物进行打造

    public static SmithyPanel Me { get { return ms_me; } }

    private void Awake()
    {
        ms_me = this;
        TopTrans = transform.FindChild("Top");
        BuildHintTrans = TopTrans.FindChild("BuildIcon/Hint");
        CenterTrans = transform.FindChild("Center");
        LvUpSliderImage = TopTrans.FindChild("LvUpSlider/Image").GetComponent<Image>();
        LvUpTrans = TopTrans.FindChild("LvUpSlider");
        NoBuildUI = transform.FindChild("NoBuild");

        // Read once here; its functionAccess flags later decide which target descriptions and
        // vigor/food costs are shown.
        GProperty = PlayerData.Me.GetGProperty();
        PropMakeTimesDic = PlayerData.Me.GetPropMakeTimesDic();
    }

    // Use this for initialization
    void Start()
    {

    }

    public void Init(FunctionBuild info)
    {
        transform.FindChild("Title").GetComponent<Text>().text = DescFormat.GetDesc(CSV.device_def.Get(info.ID).device_name);
        // Taken from the device_def row of the building being shown, so each building can use a
        // different upgrade duration.
        LvUpTime = CSV.device_def.Get(info.ID).upgrade_time;
        ThisBuild = info;

        // The left list must be built before the right side, because InitCenter_Right looks up the
        // ClickPropID that InitCenter_Left may set.
        InitTop();
        InitCenter_Left();
        InitCenter_Right();

        // Hides the upgrade bar, which re-enables the handlers guarded by it; when Init is called
        // after an upgrade finishes, this also stops the bar from advancing.
        LvUpTrans.gameObject.SetActive(false);

        if (ThisBuild.IsBuild)
        {
            NoBuildUI.gameObject.SetActive(false);
        }
        else
        {
            InitNoBuild();
        }
    }

    /// <summary>
    /// Called every frame from Update; the hint icon shows whenever durability has dropped to zero
    /// or below.
    /// </summary>
    private void SetBuildHint()
    {
        if (ThisBuild.Durable <= 0)
        {
            BuildHintTrans.gameObject.SetActive(true);
        }
        else
        {
            BuildHintTrans.gameObject.SetActive(false);
        }
    }



    private void InitNoBuild()
    {
        NoBuildUI.gameObject.SetActive(true);
        NoBuildUI.FindChild("Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(588);
        NoBuildUI.FindChild("Button/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
    }

    /// <summary>
    /// The durability percent is Durable / base_abrasion, truncated: Durable 37 with base_abrasion
    /// 50 gives 0.74, shown as "74%". A built device whose upgrade_device_id is -1 shows its
    /// description and no materials. A built device with an upgrade target shows the materials from
    /// the target row. An unbuilt device shows the materials from its own row, which are the cost
    /// to build it.
    /// </summary>
    public void InitTop()
    {
        IsCanLvUp = true;
        CSV.device_def DefInfo = CSV.device_def.Get(ThisBuild.ID);
        TopTrans.FindChild("BuildIcon").GetComponent<Image>().sprite = LoadSprite.GetDeviceIcon(DefInfo.res_id);
        float LifePer = ThisBuild.Durable * 1f / DefInfo.base_abrasion;
        TopTrans.FindChild("BuildIcon/Text").GetComponent<Text>().text = (int)(LifePer * 100) + "%";

        if (ThisBuild.IsBuild && DefInfo.upgrade_device_id == -1)
        {
            TopTrans.FindChild("Matrial").gameObject.SetActive(false);
            // The button stays visible at max level, but OnClickLvUp ignores the click because
            // upgrade_device_id is not positive.
            TopTrans.FindChild("Button").gameObject.SetActive(true);
            TopTrans.FindChild("Button/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(546);
            TopTrans.FindChild("Text").GetComponent<Text>().text = DescFormat.GetDesc(DefInfo.device_desc);
        }
        else
        {
            TopTrans.FindChild("Text").GetComponent<Text>().text = string.Empty;
            TopTrans.FindChild("Matrial").gameObject.SetActive(true);
            TopTrans.FindChild("Button").gameObject.SetActive(true);
            int[] MatType, MatID, MatNum;
            if (ThisBuild.IsBuild)
            {
                int UpID = (int)DefInfo.upgrade_device_id;
                CSV.device_def UpDeviceInfo = CSV.device_def.Get(UpID);
                MatType = UpDeviceInfo.upgrade_material_type;
                MatID = UpDeviceInfo.upgrade_material_id;
                MatNum = UpDeviceInfo.upgrade_material_num;
                TopTrans.FindChild("Button/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(132);
            }
            else
            {
                MatType = DefInfo.upgrade_material_type;
                MatID = DefInfo.upgrade_material_id;
                MatNum = DefInfo.upgrade_material_num;
                TopTrans.FindChild("Button/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(370);
            }

            // Slot children are named 1 to 6, so index i uses slot i+1. A slot with enough stock
            // shows "have/need"; a short one, for example 3 owned of 5 needed, shows a red "3/5"
            // and blocks the upgrade.
            for (int i = 0; i < MatType.Length; i++)
            {
                TopTrans.FindChild("Matrial/" + (i + 1)).gameObject.SetActive(true);
                int TheNum = BackpackModule.GetPropNum(MatType[i], MatID[i]);
                TopTrans.FindChild("Matrial/" + (i + 1)).GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(MatType[i], MatID[i]);
                if (MatNum[i] <= TheNum)
                {
                    TopTrans.FindChild("Matrial/" + (i + 1) + "/Text").GetComponent<Text>().text = TheNum + "/" + MatNum[i];
                }
                else
                {
                    IsCanLvUp = false;
                    TopTrans.FindChild("Matrial/" + (i + 1) + "/Text").GetComponent<Text>().text = "<color=#ab0e0e>" + TheNum + "/" + MatNum[i] + "</color>";
                }
            }

            // Hides the unused slots out of the six the top section provides.
            for (int i = MatType.Length; i < 6; i++)
            {
                TopTrans.FindChild("Matrial/" + (i + 1)).gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// First collects the ids of all device_def rows that share this building's device_type. It
    /// then lists the device_make rows made by any of those devices. A row with make_show_type 1 is
    /// always listed; a row with type 0 is listed only if its make_device is at or above the
    /// current ID; rows with other types are never listed. For example, with current ID 102, a type
    /// 0 row made by 101 is hidden and one made by 103 is shown locked.
    /// </summary>
    private void InitCenter_Left()
    {
        int DeviceType = CSV.device_def.Get(ThisBuild.ID).device_type;
        List<int> DeviceList = new List<int>();
        foreach (var item in CSV.device_def.ms_table)
        {
            if (item.Value.device_type == DeviceType)
            {
                DeviceList.Add(item.Value.id);
            }
        }

        Transform ItemTrans = CenterTrans.FindChild("Left/Item");
        Transform ItemParent = CenterTrans.FindChild("Left/Scroll View/Viewport/Content");
        DeleteNoUsePanel.DeleteChild(ItemParent, string.Empty);

        foreach (var item in CSV.device_make.ms_table)
        {
            if (DeviceList.Contains(item.Value.make_device))
            {
                if (item.Value.make_show_type == 1 || (item.Value.make_show_type == 0 && item.Value.make_device >= ThisBuild.ID))
                {
                    // Only the first listed row becomes the default selection; an existing
                    // selection is kept across rebuilds.
                    if (ClickPropID == 0)
                    {
                        ClickPropID = item.Value.id;
                    }
                    Transform child = Instantiate(ItemTrans);
                    child.SetParent(ItemParent);
                    child.gameObject.SetActive(true);
                    child.localScale = Vector3.one;
                    // The child's name is its device_make id; OnClickPropIcon parses it back and
                    // uses it to find the previously selected child.
                    child.name = string.Empty + item.Value.id;
                    child.GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(item.Value.disp_type, item.Value.disp_id);
                    // Items needing a higher device than this one get a lock overlay and their
                    // lock_tips text; OnClickMake refuses to make them.
                    if (item.Value.make_device > ThisBuild.ID)
                    {
                        child.FindChild("Image").gameObject.SetActive(true);
                        child.FindChild("Text").GetComponent<Text>().text = DescFormat.GetDesc(item.Value.lock_tips);
                    }
                    if (ClickPropID == item.Value.id)
                    {
                        child.FindChild("Click").gameObject.SetActive(true);
                    }
                    if (!PropMakeTimesDic.ContainsKey(string.Empty + item.Value.id))
                    {
                        PropMakeTimesDic[string.Empty + item.Value.id] = 0;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Checks attribute indices 1 through 35 and adds one line for each positive value, as the
    /// attribute name followed by a red "+value". An attribute worth 12 becomes "name  +12" in red.
    /// It returns an empty string if no attribute is positive.
    /// </summary>
    private string GetEquipAttribDesc(int EquipID)
    {
        string retstr = string.Empty;
        for (int i = 1; i <= 35; i++)
        {
            float AttribNum = PropModule.GetEquipAttrib(EquipID, i);
            if (AttribNum > 0)
            {
                retstr += DescFormat.GetDesc(CSV.role_attribute_def.Get(i).attribute_name) + "  " + "<color=#ab0e0e>+" + AttribNum + "</color>" + "\n";
            }
        }
        return retstr;
    }


    /// <summary>
    /// Fills three target rows from index 0 to 2 of the selected row's arrays, so each array needs
    /// at least three entries. Column 1 uses target_rand_pay5_desc when JuniorBlacksmith is
    /// unlocked and target_desc2 otherwise; column 2 uses target_desc3; column 3 lists equipment
    /// attributes.
    /// </summary>
    private void InitCenter_Right()
    {
        CSV.device_make MakeInfo = CSV.device_make.Get(ClickPropID);
        CenterTrans.FindChild("Right/Image/Name").GetComponent<Text>().text = PropModule.GetPropName(MakeInfo.disp_type, MakeInfo.disp_id);

        if (ThisBuild.ID < MakeInfo.make_device)
        {
            CenterTrans.FindChild("Right/Image/Hint").GetComponent<Text>().text = string.Empty;
        }
        else
        {
            CenterTrans.FindChild("Right/Image/Hint").GetComponent<Text>().text = string.Empty;
        }

        if (!GProperty.functionAccess.JuniorBlacksmith)
        {
            CenterTrans.FindChild("Right/Image/1/1").GetComponent<Text>().text = DescFormat.GetDesc(MakeInfo.target_desc2[0]);
            CenterTrans.FindChild("Right/Image/2/1").GetComponent<Text>().text = DescFormat.GetDesc(MakeInfo.target_desc2[1]);
            CenterTrans.FindChild("Right/Image/3/1").GetComponent<Text>().text = DescFormat.GetDesc(MakeInfo.target_desc2[2]);
        }
        else
        {
            CenterTrans.FindChild("Right/Image/1/1").GetComponent<Text>().text = DescFormat.GetDesc(MakeInfo.target_rand_pay5_desc[0]);
            CenterTrans.FindChild("Right/Image/2/1").GetComponent<Text>().text = DescFormat.GetDesc(MakeInfo.target_rand_pay5_desc[1]);
            CenterTrans.FindChild("Right/Image/3/1").GetComponent<Text>().text = DescFormat.GetDesc(MakeInfo.target_rand_pay5_desc[2]);
        }

        CenterTrans.FindChild("Right/Image/1/2").GetComponent<Text>().text = DescFormat.GetDesc(MakeInfo.target_desc3[0]);
        CenterTrans.FindChild("Right/Image/2/2").GetComponent<Text>().text = DescFormat.GetDesc(MakeInfo.target_desc3[1]);
        CenterTrans.FindChild("Right/Image/3/2").GetComponent<Text>().text = DescFormat.GetDesc(MakeInfo.target_desc3[2]);

        CenterTrans.FindChild("Right/Image/1/3").GetComponent<Text>().text = GetEquipAttribDesc(MakeInfo.target_equip_disp_id[0]);
        CenterTrans.FindChild("Right/Image/2/3").GetComponent<Text>().text = GetEquipAttribDesc(MakeInfo.target_equip_disp_id[1]);
        CenterTrans.FindChild("Right/Image/3/3").GetComponent<Text>().text = GetEquipAttribDesc(MakeInfo.target_equip_disp_id[2]);

        // Also recomputes IsCanMake and IsHaveLifeAttrib for the newly selected item.
        InitMakeMaterial();

        CenterTrans.FindChild("Right/Button/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(137);
    }

    /// <summary>
    /// Resets both make flags and recomputes them for ClickPropID, filling up to five material
    /// slots the same way InitTop does, with a red "have/need" for short materials.
    /// </summary>
    private void InitMakeMaterial()
    {
        IsHaveLifeAttrib = true;
        IsCanMake = true;
        CSV.device_make MakeInfo = CSV.device_make.Get(ClickPropID);
        CenterTrans.FindChild("Right/Material/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(135);

        int[] MatType = MakeInfo.request_material_type;
        int[] MatID = MakeInfo.request_material_id;
        int[] MatNum = MakeInfo.request_material_num;
        for (int i = 0; i < MatType.Length; i++)
        {
            CenterTrans.FindChild("Right/Material/" + (i + 1)).gameObject.SetActive(true);
            CenterTrans.FindChild("Right/Material/" + (i + 1) + "/Name").GetComponent<Text>().text = PropModule.GetPropName(MatType[i], MatID[i]);
            int TheNum = BackpackModule.GetPropNum(MatType[i], MatID[i]);
            CenterTrans.FindChild("Right/Material/" + (i + 1)).GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(MatType[i], MatID[i]);
            if (MatNum[i] <= TheNum)
            {
                CenterTrans.FindChild("Right/Material/" + (i + 1) + "/Text").GetComponent<Text>().text = TheNum + "/" + MatNum[i];
            }
            else
            {
                IsCanMake = false;
                CenterTrans.FindChild("Right/Material/" + (i + 1) + "/Text").GetComponent<Text>().text = "<color=#ab0e0e>" + TheNum + "/" + MatNum[i] + "</color>";
            }
        }

        for (int i = MatType.Length; i < 5; i++)
        {
            CenterTrans.FindChild("Right/Material/" + (i + 1)).gameObject.SetActive(false);
        }

        // Without Practice_makes_perfect, having too little food or vigor clears IsHaveLifeAttrib
        // and the real costs are shown. With it, the costs show as 0 and the flag stays true.
        // Attribute rows 2 and 3 supply the labels paired with request_vigor and request_food.
        if (!GProperty.functionAccess.Practice_makes_perfect)
        {
            if (MakeInfo.request_food > Hero.GetHeroFood() || MakeInfo.request_vigor > Hero.GetHeroVigor())
            {
                IsHaveLifeAttrib = false;
            }
            CenterTrans.FindChild("Right/Material/use").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(136) + DescFormat.GetWorldStockDesc(45) +
                                                                                    DescFormat.GetDesc(CSV.role_attribute_def.Get(2).attribute_name) + MakeInfo.request_vigor + "    " +
                                                                                    DescFormat.GetDesc(CSV.role_attribute_def.Get(3).attribute_name) + MakeInfo.request_food;
        }
        else
        {
            CenterTrans.FindChild("Right/Material/use").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(136) + DescFormat.GetWorldStockDesc(45) +
                                                                                     DescFormat.GetDesc(CSV.role_attribute_def.Get(2).attribute_name) + "0" + "    " +
                                                                                     DescFormat.GetDesc(CSV.role_attribute_def.Get(3).attribute_name) + "0";
        }
    }

    /// <summary>
    /// btn is a left-list item. The old selection is found among its siblings by the old id's name
    /// and unhighlighted, the new id is parsed from btn's name, and only the right side is
    /// refreshed.
    /// </summary>
    public void OnClickPropIcon(GameObject btn)
    {
        btn.transform.parent.FindChild(string.Empty + ClickPropID).FindChild("Click").gameObject.SetActive(false);
        ClickPropID = int.Parse(btn.name);
        btn.transform.FindChild("Click").gameObject.SetActive(true);

        InitCenter_Right();
    }

    //材料图标
    public void OnClickMaterialIcon(GameObject btn)
    {
        if (!LvUpTrans.gameObject.activeSelf)
        {
            CSV.device_make MakeInfo = CSV.device_make.Get(ClickPropID);
            int[] MatType = MakeInfo.request_material_type;
            int[] MatID = MakeInfo.request_material_id;
            int[] MatNum = MakeInfo.request_material_num;
            // Material slots are named 1 to 5, so the name minus one indexes the request arrays.
            int i = int.Parse(btn.name) - 1;

            LoadPanel.AddPanel("PropInfoPanel");
            // Opens the item info panel for that material, passing the required count.
            PropInfoPanel.Me.Init(MatType[i], MatID[i], MatNum[i], false, null, null, false);
        }
    }

    public void OnClickLvUpMaterial()
    {
        if (!LvUpTrans.gameObject.activeSelf)
        {
            // Picks the same material lists InitTop shows: the upgrade target's when built, the
            // device's own when not.
            CSV.device_def DefInfo = CSV.device_def.Get(ThisBuild.ID);
            int[] MatType, MatID, MatNum;
            if (ThisBuild.IsBuild)
            {
                int UpID = (int)DefInfo.upgrade_device_id;
                CSV.device_def UpDeviceInfo = CSV.device_def.Get(UpID);
                MatType = UpDeviceInfo.upgrade_material_type;
                MatID = UpDeviceInfo.upgrade_material_id;
                MatNum = UpDeviceInfo.upgrade_material_num;
            }
            else
            {
                MatType = DefInfo.upgrade_material_type;
                MatID = DefInfo.upgrade_material_id;
                MatNum = DefInfo.upgrade_material_num;
            }
            LoadPanel.AddPanel("MaterialListInfoPanel");
            MaterialListInfoPanel.Me.Init(DescFormat.GetWorldStockDesc(335), MatType, MatID, MatNum);
        }
    }

    /// <summary>
    /// Checks in order that the device is built, has durability left, the hero has enough food and
    /// vigor, the materials suffice, and the item is not locked; the first check that fails shows
    /// its hint. The flags come from the last InitMakeMaterial call.
    /// </summary>
    public void OnClickMake()
    {
        if (!LvUpTrans.gameObject.activeSelf)
        {
            if (ThisBuild.IsBuild)
            {
                if (ThisBuild.Durable > 0)
                {
                    if (IsHaveLifeAttrib)
                    {
                        if (IsCanMake)
                        {
                            CSV.device_make MakeInfo = CSV.device_make.Get(ClickPropID);
                            if (MakeInfo.make_device <= ThisBuild.ID)
                            {
                                MakeProp.ToMakeProp(ClickPropID);
                                // Backpack counts change after making, so both material displays
                                // are refreshed; the top can share materials with the item.
                                InitMakeMaterial();
                                InitTop();
                            }
                            else
                            {
                                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(332));
                            }
                        }
                        else
                        {
                            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(191));
                        }
                    }
                    else
                    {
                        GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(656));
                    }
                }
                else
                {
                    GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(616));
                }
            }
            else
            {
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(371));
            }
        }
    }

    public void OnClickLvUp()
    {
        CSV.device_def DefInfo = CSV.device_def.Get(ThisBuild.ID);

        // Starts only when there is an upgrade target or the device is still unbuilt, so upgrading
        // and first-time building share this path.
        if (DefInfo.upgrade_device_id > 0 || !ThisBuild.IsBuild)
        {
            if (ThisBuild.Durable > 0)
            {
                if (IsCanLvUp)
                {
                    TopTrans.FindChild("Matrial").gameObject.SetActive(false);
                    TopTrans.FindChild("Button").gameObject.SetActive(false);
                    LvUpTrans.gameObject.SetActive(true);
                    // Materials are not spent here; UpdateLvUpProgress spends them once the bar is
                    // full.
                    LvUpSliderImage.fillAmount = 0;
                }
                else
                {
                    GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(191));
                }
            }
            else
            {
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(616));
            }
        }
    }

    public void OnClickRet()
    {
        // Closing is blocked while an upgrade is in progress so it can finish.
        if (!LvUpTrans.gameObject.activeSelf)
        {
            LoadPanel.ClosePanel(name);
        }
    }

    public void OnClickBuildIcon()
    {
        if (!LvUpTrans.gameObject.activeSelf)
        {
            LoadPanel.AddPanel("BuildRepairPanel");
            // Passes the same building to the repair panel; the durability it changes shows here
            // through Update.
            BuildRepairPanel.Me.Init(ThisBuild);
        }
    }

    /// <summary>
    /// Each frame adds deltaTime / LvUpTime to the fill. The frame after the fill reaches 1
    /// completes the upgrade; if LvUpTime is 2 and a frame is 0.5 s, that takes five frames.
    /// </summary>
    private void UpdateLvUpProgress()
    {
        if (LvUpTrans.gameObject.activeSelf)
        {
            if (LvUpSliderImage.fillAmount < 1)
            {
                LvUpSliderImage.fillAmount += Time.deltaTime / LvUpTime;
            }
            else
            {
                CSV.device_def DefInfo = CSV.device_def.Get(ThisBuild.ID);
                // The material lists are read before BuildGenerate.BuildLvUp runs, so they match
                // the building's state when the bar filled.
                int[] MatType, MatID, MatNum;
                if (ThisBuild.IsBuild)
                {
                    int UpID = (int)DefInfo.upgrade_device_id;
                    CSV.device_def UpDeviceInfo = CSV.device_def.Get(UpID);
                    MatType = UpDeviceInfo.upgrade_material_type;
                    MatID = UpDeviceInfo.upgrade_material_id;
                    MatNum = UpDeviceInfo.upgrade_material_num;
                }
                else
                {
                    MatType = DefInfo.upgrade_material_type;
                    MatID = DefInfo.upgrade_material_id;
                    MatNum = DefInfo.upgrade_material_num;
                }

                BuildGenerate.BuildLvUp(ThisBuild);
                for (int i = 0; i < MatType.Length; i++)
                {
                    // Removes the required amount of each material, as shown before the upgrade.
                    BackpackModule.DeleteProp(MatType[i], MatID[i], MatNum[i]);
                }
                // Clearing the selection lets InitCenter_Left pick a default from the rebuilt
                // list, which can differ after the upgrade.
                ClickPropID = 0;
                // Rebuilding through Init also hides the bar, so completion runs once.
                Init(ThisBuild);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Refreshed every frame so that durability changes made outside this panel show without
        // another Init.
        UpdateLvUpProgress();
        SetBuildHint();
        CSV.device_def DefInfo = CSV.device_def.Get(ThisBuild.ID);
        float LifePer = ThisBuild.Durable * 1f / DefInfo.base_abrasion;
        TopTrans.FindChild("BuildIcon/Text").GetComponent<Text>().text = (int)(LifePer * 100) + "%";
    }
}
