/*
 * Drives a building panel with three parts: a top strip for building or upgrading the device, a
 * left list of recipes that the device line can make, and a right pane with the selected recipe's
 * details and its material and food/vigor cost. Init fills all three parts from the CSV device and
 * make tables and from backpack counts. The flags IsCanLvUp, IsCanMake and IsHaveLifeAttrib that
 * it computes are what the click handlers check later. An upgrade runs in two steps: OnClickLvUp
 * shows the progress bar, then Update advances it each frame and, once it is full, levels the
 * building, takes the materials and re-runs Init. Most buttons ignore clicks while that bar is
 * visible.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DrugHousePanel : MonoBehaviour 
{
    /// <summary>
    /// Set by each Awake, so if several instances exist, Me returns the one that woke last.
    /// </summary>
    private static DrugHousePanel ms_me;
    private FunctionBuild ThisBuild;
    private GameProperty GProperty;
    private Transform CenterTrans, TopTrans;
    private Transform NoBuildUI, BuildHintTrans;
    private Image LvUpSliderImage;
    private Transform LvUpTrans;
    /// <summary>
    /// device_make id of the selected recipe, with zero meaning none. InitCenter_Left picks a
    /// default only while it is zero, so a selection survives later Init calls.
    /// </summary>
    private int ClickPropID;
    /// <summary>
    /// Seconds the upgrade bar takes to fill, read from the device's upgrade_time in Init. The
    /// starting 1 matters only before Init runs.
    /// </summary>
    private int LvUpTime = 1;
    /// <summary>
    /// Serialized so it shows in the inspector, but InitTop overwrites it each time: it ends true
    /// only when every upgrade material is in stock.
    /// </summary>
    [SerializeField]
    private bool IsCanLvUp = true;
    /// <summary>
    /// Both flags are reset to true and then cleared by InitMakeMaterial. OnClickMake reads them
    /// instead of recounting, so they are only as fresh as the last InitMakeMaterial call.
    /// </summary>
    private bool IsCanMake = true;
    private bool IsHaveLifeAttrib = true;
    public static DrugHousePanel Me
    {
        get { return ms_me;}
    }
	/// <summary>
	/// Looks up child transforms once, by path. The paths must match the prefab's hierarchy, and
	/// LvUpSliderImage sits under the same LvUpSlider object that LvUpTrans holds.
	/// </summary>
	void Awake () 
    {
        ms_me = this;
        TopTrans = transform.FindChild("Top");
        BuildHintTrans = TopTrans.FindChild("BuildIcon/Hint");
        LvUpSliderImage = TopTrans.FindChild("LvUpSlider/Image").GetComponent<Image>();
        CenterTrans = transform.FindChild("Center");
        NoBuildUI = transform.FindChild("NoBuild");
        LvUpTrans = TopTrans.FindChild("LvUpSlider");
	}

    void Start()
    {

    }
    
    /// <summary>
    /// Entry point for showing a building. GProperty must be fetched before InitCenter_Left reads
    /// its unlock flags. InitCenter_Left must run before InitCenter_Right, because it may choose
    /// the default ClickPropID.
    /// </summary>
    public void Init(FunctionBuild info)
    {
        GProperty = PlayerData.Me.GetGProperty();
        transform.FindChild("Title").GetComponent<Text>().text = DescFormat.GetDesc(CSV.device_def.Get(info.ID).device_name);
        // Every Init rereads this, so after an upgrade the bar duration follows the device's new
        // record.
        LvUpTime = CSV.device_def.Get(info.ID).upgrade_time;
        ThisBuild = info;
        InitTop();
        InitCenter_Left();
        InitCenter_Right();
        // Hiding the bar here is also how a finished upgrade ends, because UpdateLvUpProgress only
        // advances while it is visible.
        LvUpTrans.gameObject.SetActive(false);
        // An unbuilt device gets the overlay from InitNoBuild, while the top strip still lists its
        // build materials.
        if (ThisBuild.IsBuild)
            NoBuildUI.gameObject.SetActive(false);
        else
            InitNoBuild();
    }

    /// <summary>
    /// Called every frame from Update. The hint shows while durability is zero or below, the same
    /// case in which OnClickMake and OnClickLvUp refuse with text 616.
    /// </summary>
    void SetBuildHint()
    {
        if (ThisBuild.Durable <= 0)
            BuildHintTrans.gameObject.SetActive(true);
        else
            BuildHintTrans.gameObject.SetActive(false);
    }

    private void InitNoBuild()
    {
        NoBuildUI.gameObject.SetActive(true);
        NoBuildUI.FindChild("Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(588);
        NoBuildUI.FindChild("Button/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
    }

    /// <summary>
    /// Returns the world position of the element a guide step points at. Guide IDs other than 31
    /// and 30 get a fixed fallback vector, because Vector3 is a value type and cannot be null.
    /// </summary>
    public Vector3 GetGuidePosition(int GuideID)
    {
        Transform sender = null;
        if (GuideID == 31)
            sender = transform.FindChild("Ret");
        else if (GuideID == 30)
            sender = TopTrans.FindChild("Matrial/ClickScope");
        if (sender != null)
            return sender.position;
        return new Vector3(-20000, -1000);
    }

    /// <summary>
    /// Rebuilds the top strip and recomputes IsCanLvUp from the current backpack counts.
    /// </summary>
    public void InitTop()
    {
        IsCanLvUp = true;
        CSV.device_def capitalLevelidData = CSV.device_def.Get(ThisBuild.ID);
        TopTrans.FindChild("BuildIcon").GetComponent<Image>().sprite = LoadSprite.GetDeviceIcon(capitalLevelidData.res_id);
        // A built device whose upgrade_device_id is -1 has no next level, so the strip shows its
        // description instead of a material list.
        if (ThisBuild.IsBuild && capitalLevelidData.upgrade_device_id == -1)
        {
            TopTrans.FindChild("Matrial").gameObject.SetActive(false);
            TopTrans.FindChild("Button").gameObject.SetActive(true);
            TopTrans.FindChild("Button/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(546);
            TopTrans.FindChild("Text").GetComponent<Text>().text = DescFormat.GetDesc(capitalLevelidData.device_desc);
        }
        else
        {
            TopTrans.FindChild("Text").GetComponent<Text>().text = string.Empty;
            TopTrans.FindChild("Matrial").gameObject.SetActive(true);
            TopTrans.FindChild("Button").gameObject.SetActive(true);
            int[] curMaterialType, curMaterialID, curMaterialNum;
            // A built device costs the next level's upgrade materials; an unbuilt one costs its
            // own record's materials. OnClickLvUpMaterial and UpdateLvUpProgress choose the lists
            // the same way, so the three places must stay in step.
            if (ThisBuild.IsBuild)
            {
                CSV.device_def nextBuildInfo = CSV.device_def.Get(capitalLevelidData.upgrade_device_id);
                curMaterialType = nextBuildInfo.upgrade_material_type;
                curMaterialID = nextBuildInfo.upgrade_material_id;
                curMaterialNum = nextBuildInfo.upgrade_material_num;

                TopTrans.FindChild("Button/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(132);
            }
            else
            {
                curMaterialType = capitalLevelidData.upgrade_material_type;
                curMaterialID = capitalLevelidData.upgrade_material_id;
                curMaterialNum = capitalLevelidData.upgrade_material_num;
                TopTrans.FindChild("Button/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(370);
            }

            // The three arrays are indexed together and must be the same length. Each slot shows
            // have/need: owning 3 of 5 needed gives a red "3/5" and clears IsCanLvUp, while 5 of 5
            // shows a plain "5/5".
            for (int i = 0; i < curMaterialType.Length; i++)
            {
                TopTrans.FindChild("Matrial/" + (i + 1)).gameObject.SetActive(true);
                int curNum = BackpackModule.GetPropNum(curMaterialType[i], curMaterialID[i]);
                TopTrans.FindChild("Matrial/" + (i + 1)).GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(curMaterialType[i], curMaterialID[i]);
                if (curMaterialNum[i] <= curNum)
                    TopTrans.FindChild("Matrial/" + (i + 1) + "/Text").GetComponent<Text>().text = curNum + "/" + curMaterialNum[i];
                else
                {
                    IsCanLvUp = false;
                    TopTrans.FindChild("Matrial/" + (i + 1) + "/Text").GetComponent<Text>().text = "<color=#ab0e0e>" + curNum + "/" + curMaterialNum[i] + "</color>";
                }
            }
            // The prefab holds slots 1 to 6, and any slot past the list is hidden; for example,
            // two materials leave slots 3 to 6 hidden.
            for (int i = curMaterialType.Length; i < 6; i++)
                TopTrans.FindChild("Matrial/" + (i + 1)).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Lists recipes for the whole device line. It first gathers every device id that shares this
    /// device's device_type, then takes each device_make row made by one of them.
    /// </summary>
    private void InitCenter_Left()
    {
        int deviceType = CSV.device_def.Get(ThisBuild.ID).device_type;
        List<int> deviceIDList = new List<int>();
        foreach (KeyValuePair<int, CSV.device_def> item in CSV.device_def.ms_table)
        {
            if (item.Value.device_type == deviceType)
                deviceIDList.Add(item.Value.id);
        }
        Transform itemTrans = CenterTrans.FindChild("Left/Item");
        Transform ParentTrans = CenterTrans.FindChild("Left/Scroll View/Viewport/Content");
        // Old rows are removed first so that repeated calls do not stack duplicates.
        DeleteNoUsePanel.DeleteChild(ParentTrans, string.Empty);
        foreach (KeyValuePair<int, CSV.device_make> item in CSV.device_make.ms_table)
        {
            if (deviceIDList.Contains(item.Value.make_device))
            {
                // A recipe with make_show_type 1 always shows; one with 0 shows only if it belongs
                // to this device's id or a higher one.
                if (item.Value.make_show_type == 1 || (item.Value.make_show_type == 0 && item.Value.make_device >= ThisBuild.ID))
                {
                    // The first shown row becomes the default only when nothing is selected yet.
                    if (ClickPropID == 0)
                        ClickPropID = item.Value.id;
                    Transform obj = GameObject.Instantiate(itemTrans) as Transform;
                    obj.SetParent(ParentTrans);
                    obj.gameObject.SetActive(true);
                    obj.localScale = Vector3.one;
                    // The row is named by recipe id. OnClickPropIcon parses that name back and
                    // also finds the previously selected row by it.
                    obj.name = string.Empty + item.Value.id;
                    obj.GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(item.Value.disp_type, item.Value.disp_id);
                    // A recipe of a higher device id shows the lock image and tips. Otherwise a
                    // paid recipe shows ShopLock until UnlockTurret is set. OnClickMake repeats
                    // both checks.
                    if (item.Value.make_device > ThisBuild.ID)
                    {
                        obj.FindChild("Image").gameObject.SetActive(true);
                        obj.FindChild("Text").GetComponent<Text>().text = DescFormat.GetDesc(item.Value.lock_tips);
                    }
                    else if (item.Value.is_make_pay7 == 1 && GProperty.functionAccess.UnlockTurret == false)
                    {
                        obj.FindChild("ShopLock").gameObject.SetActive(true);
                        obj.FindChild("Text").GetComponent<Text>().text = DescFormat.GetDesc(item.Value.lock_tips);
                    }

                    if (ClickPropID == item.Value.id)
                        obj.FindChild("Click").gameObject.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Maps a home_attack_type of 1 or 2 to its own text; any other value, including zero, falls
    /// back to the third text.
    /// </summary>
    string GetAttType(int ID)
    {
        if (ID == 1)
            return DescFormat.GetWorldStockDesc(86);
        else if (ID == 2)
            return DescFormat.GetWorldStockDesc(87);
        return DescFormat.GetWorldStockDesc(88);
    }

    /// <summary>
    /// Fills the detail pane for ClickPropID, which must name an existing device_make row.
    /// </summary>
    private void InitCenter_Right()
    {
        CSV.device_make clickPropData = CSV.device_make.Get(ClickPropID);
        // Type 4 builds add a type label after the level as the second argument to format text
        // 333; other types pass an empty string there.
        if (ThisBuild.Type != 4)
            CenterTrans.FindChild("Right/Image/Name").GetComponent<Text>().text = PropModule.GetPropName(clickPropData.disp_type, clickPropData.disp_id) +
                    string.Format(DescFormat.GetWorldStockDesc(333), PropModule.GetPropLv(clickPropData.disp_type, clickPropData.disp_id), string.Empty);
        else
            CenterTrans.FindChild("Right/Image/Name").GetComponent<Text>().text = PropModule.GetPropName(clickPropData.disp_type, clickPropData.disp_id) +
                    string.Format(DescFormat.GetWorldStockDesc(333), PropModule.GetPropLv(clickPropData.disp_type, clickPropData.disp_id), "  " + DescFormat.GetWorldStockDesc(221) + PropModule.GetPropTypeDesc(clickPropData.disp_type));
        // The hint appears only when the recipe needs a higher device than this one, which matches
        // the level check in OnClickMake.
        if (ThisBuild.ID >= clickPropData.make_device)
            CenterTrans.FindChild("Right/Image/Hint").GetComponent<Text>().text = string.Empty;
        else
            CenterTrans.FindChild("Right/Image/Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(332);

        // Type 4 shows a stat sheet: twelve rows pair an attribute name with the building's value
        // for that attribute id, and a thirteenth row gives the attack type and attribute 35.
        // Other types hide the sheet and show a plain description.
        if (ThisBuild.Type == 4)
        {
            CenterTrans.FindChild("Right/Image/Desc_2").gameObject.SetActive(true);
            CenterTrans.FindChild("Right/Image/Desc_1").GetComponent<Text>().text = string.Empty;
            CenterTrans.FindChild("Right/Image/Desc_2/1").GetComponent<Text>().text = DescFormat.GetDesc(CSV.role_attribute_def.Get(1).attribute_name) + DescFormat.GetWorldStockDesc(45) + DefendBuildModule.GetDefendBuildAttrib(clickPropData.disp_id, 1);
            CenterTrans.FindChild("Right/Image/Desc_2/2").GetComponent<Text>().text = DescFormat.GetDesc(CSV.role_attribute_def.Get(4).attribute_name) + DescFormat.GetWorldStockDesc(45) + DefendBuildModule.GetDefendBuildAttrib(clickPropData.disp_id, 4);
            CenterTrans.FindChild("Right/Image/Desc_2/3").GetComponent<Text>().text = DescFormat.GetDesc(CSV.role_attribute_def.Get(9).attribute_name) + DescFormat.GetWorldStockDesc(45) + DefendBuildModule.GetDefendBuildAttrib(clickPropData.disp_id, 9);
            CenterTrans.FindChild("Right/Image/Desc_2/4").GetComponent<Text>().text = DescFormat.GetDesc(CSV.role_attribute_def.Get(5).attribute_name) + DescFormat.GetWorldStockDesc(45) + DefendBuildModule.GetDefendBuildAttrib(clickPropData.disp_id, 5);
            CenterTrans.FindChild("Right/Image/Desc_2/5").GetComponent<Text>().text = DescFormat.GetDesc(CSV.role_attribute_def.Get(6).attribute_name) + DescFormat.GetWorldStockDesc(45) + DefendBuildModule.GetDefendBuildAttrib(clickPropData.disp_id, 6);
            CenterTrans.FindChild("Right/Image/Desc_2/6").GetComponent<Text>().text = DescFormat.GetDesc(CSV.role_attribute_def.Get(7).attribute_name) + DescFormat.GetWorldStockDesc(45) + DefendBuildModule.GetDefendBuildAttrib(clickPropData.disp_id, 7);
            CenterTrans.FindChild("Right/Image/Desc_2/7").GetComponent<Text>().text = DescFormat.GetDesc(CSV.role_attribute_def.Get(8).attribute_name) + DescFormat.GetWorldStockDesc(45) + DefendBuildModule.GetDefendBuildAttrib(clickPropData.disp_id, 8);
            CenterTrans.FindChild("Right/Image/Desc_2/8").GetComponent<Text>().text = DescFormat.GetDesc(CSV.role_attribute_def.Get(10).attribute_name) + DescFormat.GetWorldStockDesc(45) + DefendBuildModule.GetDefendBuildAttrib(clickPropData.disp_id, 10);
            CenterTrans.FindChild("Right/Image/Desc_2/9").GetComponent<Text>().text = DescFormat.GetDesc(CSV.role_attribute_def.Get(11).attribute_name) + DescFormat.GetWorldStockDesc(45) + DefendBuildModule.GetDefendBuildAttrib(clickPropData.disp_id, 11);
            CenterTrans.FindChild("Right/Image/Desc_2/10").GetComponent<Text>().text = DescFormat.GetDesc(CSV.role_attribute_def.Get(12).attribute_name) + DescFormat.GetWorldStockDesc(45) + DefendBuildModule.GetDefendBuildAttrib(clickPropData.disp_id, 12);
            CenterTrans.FindChild("Right/Image/Desc_2/11").GetComponent<Text>().text = DescFormat.GetDesc(CSV.role_attribute_def.Get(13).attribute_name) + DescFormat.GetWorldStockDesc(45) + DefendBuildModule.GetDefendBuildAttrib(clickPropData.disp_id, 13);
            CenterTrans.FindChild("Right/Image/Desc_2/12").GetComponent<Text>().text = DescFormat.GetDesc(CSV.role_attribute_def.Get(14).attribute_name) + DescFormat.GetWorldStockDesc(45) + DefendBuildModule.GetDefendBuildAttrib(clickPropData.disp_id, 14);
            CenterTrans.FindChild("Right/Image/Desc_2/13").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(76) + DescFormat.GetWorldStockDesc(45) + GetAttType(CSV.building_def.Get(clickPropData.disp_id).home_attack_type)+ "，" + DescFormat.GetWorldStockDesc(138) + DescFormat.GetWorldStockDesc(45) + DefendBuildModule.GetDefendBuildAttrib(clickPropData.disp_id, 35);
        }
        else
        {
            CenterTrans.FindChild("Right/Image/Desc_2").gameObject.SetActive(false);
            CenterTrans.FindChild("Right/Image/Desc_1").GetComponent<Text>().text = PropModule.GetPropDesc(clickPropData.disp_type, clickPropData.disp_id);
        }
        CenterTrans.FindChild("Right/Image/Texing").GetComponent<Text>().text = DescFormat.GetDesc(clickPropData.target_desc1);
        InitMakeMaterial();
        CenterTrans.FindChild("Right/Button/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(137);
    }

    /// <summary>
    /// Redraws the recipe's cost and recomputes IsCanMake and IsHaveLifeAttrib. It is called again
    /// after making, so the counts reflect the items just spent.
    /// </summary>
    private void InitMakeMaterial()
    {
        IsHaveLifeAttrib = true;
        IsCanMake = true;
        CSV.device_make clickPropData = CSV.device_make.Get(ClickPropID);
        CenterTrans.FindChild("Right/Material/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(135);
        int[] curMaterialType = clickPropData.request_material_type;
        int[] curMaterialID = clickPropData.request_material_id;
        int[] curMaterialNum = clickPropData.request_material_num;
        // Uses the same have/need display as InitTop, but with five slots; any material that is
        // short clears IsCanMake.
        for (int i = 0; i < curMaterialType.Length; i++)
        {
            CenterTrans.FindChild("Right/Material/" + (i + 1)).gameObject.SetActive(true);
            CenterTrans.FindChild("Right/Material/" + (i + 1) + "/Name").GetComponent<Text>().text = PropModule.GetPropName(curMaterialType[i], curMaterialID[i]);
            CenterTrans.FindChild("Right/Material/" + (i + 1)).GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(curMaterialType[i], curMaterialID[i]);
            int curNum = BackpackModule.GetPropNum(curMaterialType[i], curMaterialID[i]);

            CenterTrans.FindChild("Right/Material/" + (i + 1)).GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(curMaterialType[i], curMaterialID[i]);
            if (curMaterialNum[i] <= curNum)
                CenterTrans.FindChild("Right/Material/" + (i + 1) + "/Text").GetComponent<Text>().text = curNum + "/" + curMaterialNum[i];
            else
            {
                IsCanMake = false;
                CenterTrans.FindChild("Right/Material/" + (i + 1) + "/Text").GetComponent<Text>().text = "<color=#ab0e0e>" + curNum + "/" + curMaterialNum[i] + "</color>";
            }
        }
        for (int i = curMaterialType.Length; i < 5; i++)
            CenterTrans.FindChild("Right/Material/" + (i + 1)).gameObject.SetActive(false);
        #region 粮食、体力相关
        // With Practice_makes_perfect set, food and vigor are not checked and the cost shows as 0,
        // so IsHaveLifeAttrib stays true. Otherwise, needing more of either than the hero holds
        // clears it, for example needing 10 vigor while holding 8.
        if (GProperty.functionAccess.Practice_makes_perfect == false)
        {
            if (clickPropData.request_food > Hero.GetHeroFood() || clickPropData.request_vigor > Hero.GetHeroVigor())
                IsHaveLifeAttrib = false;
            CenterTrans.FindChild("Right/Material/use").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(136) + DescFormat.GetWorldStockDesc(45) + DescFormat.GetDesc(CSV.role_attribute_def.Get(2).attribute_name) + clickPropData.request_vigor + "    " + DescFormat.GetDesc(CSV.role_attribute_def.Get(3).attribute_name) + clickPropData.request_food;
        }
        else
            CenterTrans.FindChild("Right/Material/use").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(136) + DescFormat.GetWorldStockDesc(45) + DescFormat.GetDesc(CSV.role_attribute_def.Get(2).attribute_name) + "0    " + DescFormat.GetDesc(CSV.role_attribute_def.Get(3).attribute_name) + "0";
        #endregion
    }

    /// <summary>
    /// Moves the highlight from the old row to the clicked one, finding the old row among the
    /// clicked row's siblings by name, then redraws the detail pane for the new id.
    /// </summary>
    public void OnClickPropIcon(GameObject btn)
    {
        if (ListenMouseClick.Me.GetButtonIsCanClick())
        {
            Transform oldRow = btn.transform.parent.FindChild("" + ClickPropID);
            if (oldRow != null)
                oldRow.FindChild("Click").gameObject.SetActive(false);
            ClickPropID = int.Parse(btn.name);
            btn.transform.FindChild("Click").gameObject.SetActive(true);
            InitCenter_Right();
        }
    }

    /// <summary>
    /// Opens the material list for the pending build or upgrade. It is ignored while the upgrade
    /// bar is showing or while GuidePanel is open.
    /// </summary>
    public void OnClickLvUpMaterial()
    {
        if (LvUpTrans.gameObject.activeSelf == false)
        {
            if (ListenMouseClick.Me.GetButtonIsCanClick())
            {
                if (LoadPanel.PanelIsActive("GuidePanel"))
                {
                    return;
                }
                CSV.device_def capitalLevelidData = CSV.device_def.Get(ThisBuild.ID);
                int[] curMaterialType, curMaterialID, curMaterialNum;
                if (ThisBuild.IsBuild)
                {
                    CSV.device_def nextBuildInfo = CSV.device_def.Get(capitalLevelidData.upgrade_device_id);
                    curMaterialType = nextBuildInfo.upgrade_material_type;
                    curMaterialID = nextBuildInfo.upgrade_material_id;
                    curMaterialNum = nextBuildInfo.upgrade_material_num;
                }
                else
                {
                    curMaterialType = capitalLevelidData.upgrade_material_type;
                    curMaterialID = capitalLevelidData.upgrade_material_id;
                    curMaterialNum = capitalLevelidData.upgrade_material_num;
                }
                LoadPanel.AddPanel("MaterialListInfoPanel");
                MaterialListInfoPanel.Me.Init(DescFormat.GetWorldStockDesc(335), curMaterialType, curMaterialID, curMaterialNum);
            }
        }
    }
    /// <summary>
    /// Slot objects are named 1 to 5, so the name minus one indexes the recipe's arrays; for
    /// example, slot 2 reads entry 1.
    /// </summary>
    public void OnClickMaterialIcon(GameObject btn)
    {
        if (LvUpTrans.gameObject.activeSelf == false)
        {
            if (ListenMouseClick.Me.GetButtonIsCanClick())
            {
                CSV.device_make clickPropData = CSV.device_make.Get(ClickPropID);
                int[] curMaterialType = clickPropData.request_material_type;
                int[] curMaterialID = clickPropData.request_material_id;
                int[] curMaterialNum = clickPropData.request_material_num;

                int ID = int.Parse(btn.name) - 1;
                LoadPanel.AddPanel("PropInfoPanel");
                PropInfoPanel.Me.Init(curMaterialType[ID], curMaterialID[ID], curMaterialNum[ID]);
            }
        }
    }

    /// <summary>
    /// Checks in order that the device is built, durability is above zero, food and vigor suffice,
    /// materials suffice, any paid unlock is owned, and the device level is high enough. The first
    /// failure shows its hint and stops.
    /// </summary>
    public void OnClickMake()
    {
        if (LvUpTrans.gameObject.activeSelf == false)
        {
            if (ListenMouseClick.Me.GetButtonIsCanClick())
            {
                if (ThisBuild.IsBuild)
                {
                    if (ThisBuild.Durable > 0)
                    {
                        if (IsHaveLifeAttrib)
                        {
                            if (IsCanMake)
                            {
                                CSV.device_make clickPropData = CSV.device_make.Get(ClickPropID);
                                if (clickPropData.is_make_pay7 == 0 || GProperty.functionAccess.UnlockTurret)
                                {
                                    if (clickPropData.make_device <= ThisBuild.ID)
                                    {
                                        // After making, both cost displays are redrawn because
                                        // backpack counts may have changed, and InitTop also
                                        // recomputes IsCanLvUp.
                                        MakeProp.ToMakeProp(ClickPropID);
                                        InitMakeMaterial();
                                        InitTop();
                                    }
                                    else
                                        GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(332));
                                }
                                else
                                    GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(379));
                            }
                            else
                                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(191));
                        }
                        else
                            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(656));
                    }
                    else
                        GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(616));
                }
                else
                    GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(371));
            }
        }
    }

    /// <summary>
    /// Only starts the upgrade; UpdateLvUpProgress later takes the materials and changes the level.
    /// It acts only when upgrade_device_id is above zero or the device is unbuilt, and otherwise
    /// stays silent. The durability check comes before the click gate, so its hint can show even
    /// while clicks are blocked.
    /// </summary>
    public void OnClickLvUp()
    {
        CSV.device_def capitalLevelidData = CSV.device_def.Get(ThisBuild.ID);
        if (capitalLevelidData.upgrade_device_id > 0 || ThisBuild.IsBuild == false)
        {
            if (ThisBuild.Durable > 0)
            {
                if (ListenMouseClick.Me.GetButtonIsCanClick())
                {
                    if (IsCanLvUp)
                    {
                        // Hiding the materials and button and zeroing the fill starts the bar,
                        // which Update then advances.
                        TopTrans.FindChild("Matrial").gameObject.SetActive(false);
                        TopTrans.FindChild("Button").gameObject.SetActive(false);
                        LvUpTrans.gameObject.SetActive(true);
                        LvUpSliderImage.fillAmount = 0;
                    }
                    else
                        GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(191));
                }
            }
            else
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(616));
        }
    }

    /// <summary>
    /// Closes this panel by its object name, unless an upgrade is in progress.
    /// </summary>
    public void OnClickRet()
    {
        if (LvUpTrans.gameObject.activeSelf == false)
        {
            if (ListenMouseClick.Me.GetButtonIsCanClick())
            {
                LoadPanel.ClosePanel(this.name);
            }
        }
    }

    /// <summary>
    /// Opens the repair panel for this building, unless an upgrade is in progress.
    /// </summary>
    public void OnClickBuildIcon()
    {
        if (LvUpTrans.gameObject.activeSelf == false)
        {
            if (ListenMouseClick.Me.GetButtonIsCanClick())
            {
                LoadPanel.AddPanel("BuildRepairPanel");
                BuildRepairPanel.Me.Init(ThisBuild);
            }
        }
    }
    /// <summary>
    /// Adds deltaTime / LvUpTime to the fill each frame, so with LvUpTime 4 the bar fills in about
    /// four seconds. Time.deltaTime is scaled, so a timeScale of 0 pauses the bar.
    /// </summary>
    private void UpdateLvUpProgress()
    {
        if (LvUpTrans.gameObject.activeSelf)
        {
            if (LvUpSliderImage.fillAmount < 1)
                LvUpSliderImage.fillAmount += Time.deltaTime / LvUpTime;
            else
            {
                CSV.device_def capitalLevelidData = CSV.device_def.Get(ThisBuild.ID);
                // The cost is chosen from the state before BuildGenerate.BuildLvUp runs, which
                // matches the list InitTop showed when the upgrade began.
                int[] curMaterialType, curMaterialID, curMaterialNum;
                if (ThisBuild.IsBuild)
                {
                    CSV.device_def nextBuildInfo = CSV.device_def.Get(capitalLevelidData.upgrade_device_id);
                    curMaterialType = nextBuildInfo.upgrade_material_type;
                    curMaterialID = nextBuildInfo.upgrade_material_id;
                    curMaterialNum = nextBuildInfo.upgrade_material_num;
                }
                else
                {
                    curMaterialType = capitalLevelidData.upgrade_material_type;
                    curMaterialID = capitalLevelidData.upgrade_material_id;
                    curMaterialNum = capitalLevelidData.upgrade_material_num;
                }

                BuildGenerate.BuildLvUp(ThisBuild);
                for (int i = 0; i < curMaterialType.Length; i++)
                {
                    BackpackModule.DeleteProp(curMaterialType[i], curMaterialID[i], curMaterialNum[i]);
                }
                // Init redraws everything and hides LvUpTrans, which closes this branch so the
                // upgrade completes only once.
                Init(ThisBuild);
            }
        }
    }
    /// <summary>
    /// Runs every frame and reads ThisBuild, so Init must have run before the panel updates.
    /// </summary>
    void Update()
    {
        UpdateLvUpProgress();
        CSV.device_def capitalLevelidData = CSV.device_def.Get(ThisBuild.ID);
        // Durability as a share of base_abrasion, shown as a truncated percent: 45 of 60 gives
        // 0.75 and "75%", and 2 of 3 gives "66%".
        float value = ThisBuild.Durable * 1.0f / capitalLevelidData.base_abrasion;
        TopTrans.FindChild("BuildIcon/Text").GetComponent<Text>().text = (int)(value * 100) + "%";
        SetBuildHint();
    }
}
