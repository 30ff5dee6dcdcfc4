/*
 * Shows a build's durability, its attributes and the materials for its next upgrade, and runs the
 * upgrade as a timed fill bar. Init recomputes attributes, caps durability, reads the upgrade time
 * and then fills the top, left and right sections. InitTop checks whether the backpack holds every
 * material and stores the result in IsCanLvUp. OnClickLvUp reads that flag and, if it is set,
 * swaps the material row for the progress bar. Update advances the bar each frame; once it is
 * full, the build is upgraded, the materials are deleted, and Init runs again to hide the bar and
 * show the next step.
 */
using CSV;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 建筑升级界面
/// </summary>
public class CrystalPanel : MonoBehaviour
{
    private static CrystalPanel ms_me;
    /// <summary>
    /// Returns the instance that ran Awake last, so other code can call Init right after opening
    /// the panel.
    /// </summary>
    public static CrystalPanel Me { get { return ms_me; } }

    /// <summary>
    /// The build being shown; set by Init and read by the section builders, the click handlers and
    /// the upgrade loop.
    /// </summary>
    private FunctionBuild ThisBuild;
    /// <summary>
    /// Number of seconds the progress bar takes to fill, taken from upgrade_time of the current
    /// device; Init refreshes it after each upgrade.
    /// </summary>
    private int LvUpTime = 1;

    private Image LvUpSliderImage;
    private Transform CenterTrans, TopTrans, HintUITrans;
    private HeroInfo hero;
    /// <summary>
    /// True only if every material passed the stock check in the latest InitTop.
    /// </summary>
    private bool IsCanLvUp = true;

    void Awake()
    {
        ms_me = this;
        TopTrans = this.transform.FindChild("Top");
        CenterTrans = this.transform.FindChild("Center");
        HintUITrans = this.transform.FindChild("HintUI");
        LvUpSliderImage = TopTrans.FindChild("LvUpSlider/Image").GetComponent<Image>();
        // The hero is cached once; InitCenter_Right reads the home_attack_type of its role.
        hero = PlayerData.Me.GetHero();
    }
    void Start()
    {
        // The detail overlay starts hidden and opens only through OnClickDetailedBtn.
        HintUITrans.gameObject.SetActive(false);
    }

    public void Init(FunctionBuild info)
    {
        // Attributes are recomputed before durability is read, so the stored Durable is checked
        // against the current level's maximum.
        BuildGenerate.RetSetBuidAttrib(info);
        // Durability is capped at the maximum on every Init, including the one run after an upgrade
        // finishes.
        info.Durable = Mathf.Min(info.Durable, (int)BuildGenerate.GetBuildAttrib(info, 1));
        // Hiding the slider's parent also stops UpdateLvUpProgress, so the Init call made when an
        // upgrade finishes ends the progress loop.
        LvUpSliderImage.transform.parent.gameObject.SetActive(false);
        this.transform.FindChild("Title").GetComponent<Text>().text = DescFormat.GetDesc(CSV.device_def.Get(info.ID).device_name);
        LvUpTime = CSV.device_def.Get(info.ID).upgrade_time;
        ThisBuild = info;
        InitTop();
        InitCenter_Left();
        InitCenter_Right();
    }

    public void InitTop()
    {
        // Reset first so a false value from an earlier check does not carry over; the branch
        // without materials leaves it true.
        IsCanLvUp = true;
        CSV.device_def TempDeviceDef = CSV.device_def.Get(ThisBuild.ID);
        TopTrans.FindChild("BuildIcon").GetComponent<Image>().sprite = LoadSprite.GetDeviceIcon(TempDeviceDef.res_id);
        // Example: Durable 450 out of a maximum of 600 gives 0.75, shown as 75%; the int cast
        // truncates, so 0.756 also shows 75%.
        float BlockTemp = ThisBuild.Durable * 1f / (int)BuildGenerate.GetBuildAttrib(ThisBuild, 1);
        TopTrans.FindChild("BuildIcon/Text").GetComponent<Text>().text = (int)(BlockTemp * 100) + "%";

        // A built device whose upgrade_device_id is -1 has nothing to upgrade into: the materials
        // are hidden and its description is shown. Otherwise an unbuilt device lists its own
        // materials, and a built one lists those of the device it upgrades into.
        if (ThisBuild.IsBuild && TempDeviceDef.upgrade_device_id == -1)
        {
            TopTrans.FindChild("Matrial").gameObject.SetActive(false);
            TopTrans.FindChild("Button").gameObject.SetActive(true);
            TopTrans.FindChild("Button/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(546);
            TopTrans.FindChild("Text").GetComponent<Text>().text = DescFormat.GetDesc(TempDeviceDef.device_desc);
        }
        else
        {
            TopTrans.FindChild("Text").GetComponent<Text>().text = string.Empty;
            TopTrans.FindChild("Matrial").gameObject.SetActive(true);
            TopTrans.FindChild("Button").gameObject.SetActive(true);
            int[] arrayType;
            int[] arrayID;
            int[] arrayNum;
            if (ThisBuild.IsBuild)
            {
                device_def TempDeviceDef2 = CSV.device_def.Get(TempDeviceDef.upgrade_device_id);
                arrayType = TempDeviceDef2.upgrade_material_type;
                arrayID = TempDeviceDef2.upgrade_material_id;
                arrayNum = TempDeviceDef2.upgrade_material_num;
                TopTrans.FindChild("Button/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(132);
            }
            else
            {
                arrayType = TempDeviceDef.upgrade_material_type;
                arrayID = TempDeviceDef.upgrade_material_id;
                arrayNum = TempDeviceDef.upgrade_material_num;
                TopTrans.FindChild("Button/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(370);
            }
            //For全部背包，如果材料不能一样就出问题
            for (int i = 0; i < arrayType.Count(); i++)
            {
                TopTrans.FindChild("Matrial/" + (i + 1)).gameObject.SetActive(true);
                int HaveNum = BackpackModule.GetPropNum(arrayType[i], arrayID[i]);
                TopTrans.FindChild("Matrial/" + (i + 1)).GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(arrayType[i], arrayID[i]);
                if (arrayNum[i] <= HaveNum)
                    TopTrans.FindChild("Matrial/" + (i + 1) + "/Text").GetComponent<Text>().text = HaveNum + "/" + arrayNum[i];
                else
                {
                    IsCanLvUp = false;
                    TopTrans.FindChild("Matrial/" + (i + 1) + "/Text").GetComponent<Text>().text = "<color=#ab0e0e>" + HaveNum + "/" + arrayNum[i] + "</color>";
                }
            }
            // There are six slots; those past the material count are hidden, so two materials
            // leave slots 3 to 6 hidden.
            for (int i = arrayType.Count(); i < 6; i++)
            {
                TopTrans.FindChild("Matrial/" + (i + 1)).gameObject.SetActive(false);
            }
        }
    }

    private void InitCenter_Left()
    {
        CenterTrans.FindChild("Left/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(139);//拆除描述
        CenterTrans.FindChild("Left/Image").GetComponent<Image>().sprite = LoadSprite.GetDevice("" + CSV.device_def.Get(ThisBuild.ID).res_id);
        CenterTrans.FindChild("Left/Image").GetComponent<Image>().SetNativeSize();
    }

    /// <summary>
    /// Tank and Good each map to their own text; any other value falls through to the third.
    /// </summary>
    private string GetAttType(int ID)
    {
        if (ID == (int)HomeAttackType.Tank)
        {
            return DescFormat.GetWorldStockDesc(86);
        }
        else if (ID == (int)HomeAttackType.Good)
        {
            return DescFormat.GetWorldStockDesc(87);
        }
        else
        {
            return DescFormat.GetWorldStockDesc(88);
        }
    }
    //右
    private void InitCenter_Right()
    {
        // The right column is filled from the state Init just recomputed, so after an upgrade it
        // shows the new level's values.
        CenterTrans.FindChild("Right/Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(140) + "\n\n" + DescFormat.GetWorldStockDesc(141);//说明，详细信息
        CenterTrans.FindChild("Button/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(145); //详细信息

        //Attrib属性
        CenterTrans.FindChild("Right/Attrib/1").GetComponent<Text>().text = DescFormat.GetDesc(CSV.role_attribute_def.Get((int)RoleProperty.MaxDurable).attribute_name)
            + DescFormat.GetWorldStockDesc(45) + ThisBuild.Durable + "/" + (int)BuildGenerate.GetBuildAttrib(ThisBuild, 1)
            + DescFormat.GetWorldStockDesc(49) + (ThisBuild.Durable * 1f / (int)BuildGenerate.GetBuildAttrib(ThisBuild, 1) * 100).ToString("F2") + "%" + DescFormat.GetWorldStockDesc(50);
        // Row 1 above shows durability over its maximum (build attribute 1) and the same ratio to
        // two decimals, e.g. 450/600 and 75.00%. Rows 2 to 12 pair a role attribute name with
        // build attributes 4 to 14 in order; all rows except row 12 are truncated to int.
        CenterTrans.FindChild("Right/Attrib/2").GetComponent<Text>().text = DescFormat.GetDesc(CSV.role_attribute_def.Get((int)RoleProperty.HP).attribute_name)
            + DescFormat.GetWorldStockDesc(45) + (int)BuildGenerate.GetBuildAttrib(ThisBuild, 4); ;
        CenterTrans.FindChild("Right/Attrib/3").GetComponent<Text>().text = DescFormat.GetDesc(CSV.role_attribute_def.Get((int)RoleProperty.Attack).attribute_name)
            + DescFormat.GetWorldStockDesc(45) + (int)BuildGenerate.GetBuildAttrib(ThisBuild, 5); ;
        CenterTrans.FindChild("Right/Attrib/4").GetComponent<Text>().text = DescFormat.GetDesc(CSV.role_attribute_def.Get((int)RoleProperty.Defence).attribute_name)
            + DescFormat.GetWorldStockDesc(45) + (int)BuildGenerate.GetBuildAttrib(ThisBuild, 6); ;
        CenterTrans.FindChild("Right/Attrib/5").GetComponent<Text>().text = DescFormat.GetDesc(CSV.role_attribute_def.Get((int)RoleProperty.Accurate).attribute_name)
            + DescFormat.GetWorldStockDesc(45) + (int)BuildGenerate.GetBuildAttrib(ThisBuild, 7); ;
        CenterTrans.FindChild("Right/Attrib/6").GetComponent<Text>().text = DescFormat.GetDesc(CSV.role_attribute_def.Get((int)RoleProperty.Strik).attribute_name)
            + DescFormat.GetWorldStockDesc(45) + (int)BuildGenerate.GetBuildAttrib(ThisBuild, 8);
        CenterTrans.FindChild("Right/Attrib/7").GetComponent<Text>().text = DescFormat.GetDesc(CSV.role_attribute_def.Get((int)RoleProperty.Dodge).attribute_name)
            + DescFormat.GetWorldStockDesc(45) + (int)BuildGenerate.GetBuildAttrib(ThisBuild, 9); ;
        CenterTrans.FindChild("Right/Attrib/8").GetComponent<Text>().text = DescFormat.GetDesc(CSV.role_attribute_def.Get((int)RoleProperty.Tenacity).attribute_name)
            + DescFormat.GetWorldStockDesc(45) + (int)BuildGenerate.GetBuildAttrib(ThisBuild, 10); ;
        CenterTrans.FindChild("Right/Attrib/9").GetComponent<Text>().text = DescFormat.GetDesc(CSV.role_attribute_def.Get((int)RoleProperty.Speed).attribute_name)
            + DescFormat.GetWorldStockDesc(45) + (int)BuildGenerate.GetBuildAttrib(ThisBuild, 11); ;
        CenterTrans.FindChild("Right/Attrib/10").GetComponent<Text>().text = DescFormat.GetDesc(CSV.role_attribute_def.Get((int)RoleProperty.BackSpeed).attribute_name)
            + DescFormat.GetWorldStockDesc(45) + (int)BuildGenerate.GetBuildAttrib(ThisBuild, 12);
        CenterTrans.FindChild("Right/Attrib/11").GetComponent<Text>().text = DescFormat.GetDesc(CSV.role_attribute_def.Get((int)RoleProperty.AttackRange).attribute_name)
            + DescFormat.GetWorldStockDesc(45) + (int)BuildGenerate.GetBuildAttrib(ThisBuild, 13); ;
        CenterTrans.FindChild("Right/Attrib/12").GetComponent<Text>().text = DescFormat.GetDesc(CSV.role_attribute_def.Get((int)RoleProperty.Visual).attribute_name)
            + DescFormat.GetWorldStockDesc(45) + BuildGenerate.GetBuildAttrib(ThisBuild, 14); ;
        // Row 13 picks the attack-type text from the hero's role, not from the build, and then
        // appends build attribute 35.
        CenterTrans.FindChild("Right/Attrib/13").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(76) + DescFormat.GetWorldStockDesc(45) + GetAttType(CSV.role_def.Get(hero.ID).home_attack_type)
            + "，" + DescFormat.GetWorldStockDesc(138) + DescFormat.GetWorldStockDesc(45) + BuildGenerate.GetBuildAttrib(ThisBuild, 35);
    }
    //详细信息
    private void InitHintUI()
    {
        // The overlay is filled each time it opens; OnClickHintBtn only hides it again.
        HintUITrans.gameObject.SetActive(true);
        HintUITrans.FindChild("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(145);
        HintUITrans.FindChild("Desc").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(142) + "\n\n" + DescFormat.GetWorldStockDesc(143) + "\n\n" + DescFormat.GetWorldStockDesc(144);
        HintUITrans.FindChild("Button/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(106);
    }
    public void OnClickHintBtn()
    {
        HintUITrans.gameObject.SetActive(false);
    }
    public void OnClickDetailedBtn()
    {
        InitHintUI();
    }
    #region 升级功能

    public void OnClickLvUpMaterial()
    {
        // The same material choice as InitTop, so the list panel shows exactly the requirements
        // checked on the top row.
        CSV.device_def TempDeviceDef = CSV.device_def.Get(ThisBuild.ID);
        int[] Type;
        int[] ID;
        int[] Num;
        if (ThisBuild.IsBuild)
        {
            device_def TempDeviceDef2 = CSV.device_def.Get(TempDeviceDef.upgrade_device_id);
            Type = TempDeviceDef2.upgrade_material_type;
            ID = TempDeviceDef2.upgrade_material_id;
            Num = TempDeviceDef2.upgrade_material_num;
        }
        else
        {
            Type = TempDeviceDef.upgrade_material_type;
            ID = TempDeviceDef.upgrade_material_id;
            Num = TempDeviceDef.upgrade_material_num;
        }
        LoadPanel.AddPanel("MaterialListInfoPanel");
        MaterialListInfoPanel.Me.Init(DescFormat.GetWorldStockDesc(335), Type, ID, Num);
    }
    //点击升级按钮则隐藏材料和按钮，显示进度条
    public void OnClickLvUp()
    {
        CSV.device_def TempDeviceDef = CSV.device_def.Get(ThisBuild.ID);
        // Upgrades go ahead for an unbuilt device, or for a built one with a positive
        // upgrade_device_id. A built device with ID -1 does nothing here, even though InitTop left
        // IsCanLvUp true for it.
        if (TempDeviceDef.upgrade_device_id > 0 || !ThisBuild.IsBuild)
        {
            if (IsCanLvUp)
            {
                // Hiding the material row and the button prevents a second start while the bar
                // runs; fillAmount starts again from 0.
                TopTrans.FindChild("Matrial").gameObject.SetActive(false);
                TopTrans.FindChild("Button").gameObject.SetActive(false);
                LvUpSliderImage.transform.parent.gameObject.SetActive(true);
                LvUpSliderImage.fillAmount = 0f;
            }
            else
            {
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(191));
            }
        }
    }

    public void OnClickRet()
    {
        LoadPanel.ClosePanel(this.name);
    }
    public void OnClickBuildIcon()
    {
        // Opens the repair panel for the same build object while this panel stays open.
        LoadPanel.AddPanel("BuildRepairPanel");
        BuildRepairPanel.Me.Init(ThisBuild);
    }
    private void UpdateLvUpProgress()
    {
        // An active slider parent is the only sign that an upgrade is in progress.
        if (LvUpSliderImage.transform.parent.gameObject.activeSelf)
        {
            if (LvUpSliderImage.fillAmount < 1f)
            {
                // Each frame adds deltaTime/LvUpTime, so the bar fills in about LvUpTime seconds;
                // with an upgrade_time of 5 that is 0.2 per second. The completion branch runs on
                // the first frame after the value reaches 1.
                LvUpSliderImage.fillAmount += Time.deltaTime / LvUpTime;
            }
            else
            {
                // The material arrays are chosen before BuildLvUp, from the same state InitTop
                // used for the stock check, so the deleted amounts match the ones that were shown.
                CSV.device_def TempDeviceDef = CSV.device_def.Get(ThisBuild.ID);
                int[] Type;
                int[] ID;
                int[] Num;
                if (ThisBuild.IsBuild)
                {
                    device_def TempDeviceDef2 = CSV.device_def.Get(TempDeviceDef.upgrade_device_id);
                    Type = TempDeviceDef2.upgrade_material_type;
                    ID = TempDeviceDef2.upgrade_material_id;
                    Num = TempDeviceDef2.upgrade_material_num;
                }
                else
                {
                    Type = TempDeviceDef.upgrade_material_type;
                    ID = TempDeviceDef.upgrade_material_id;
                    Num = TempDeviceDef.upgrade_material_num;
                }
                BuildGenerate.BuildLvUp(ThisBuild);//升级,修改当前建筑
                for (int i = 0; i < Type.Length; i++)//消耗掉材料
                {
                    BackpackModule.DeleteProp(Type[i], ID[i], Num[i]);
                }
                // Running Init again recomputes attributes, caps durability, reads the new upgrade
                // time and hides the bar, so this branch runs only once per upgrade.
                Init(ThisBuild);//使用当前信息
            }
        }
    }

    void Update()
    {
        // Drives the upgrade bar each frame; nothing happens while the bar is hidden.
        UpdateLvUpProgress();
    }


    #endregion
}
