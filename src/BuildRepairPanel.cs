/*
 * Shows a repair dialog for one FunctionBuild. Init fills the title, icon, description and
 * durability line from its device_def, then SetMaterial lists each repair material with owned and
 * needed counts and records in IsCanRepair whether every one is covered. Clicking repair checks
 * durability and that flag, and InitRepairProgressTrans then hides the buttons and shows a
 * progress bar. Update advances the bar each frame over RepairTime seconds; when it fills,
 * durability is set to base_abrasion, the scaled materials are removed from the backpack, and Init
 * runs again to redraw the panel. Storehouses take their maximum from BuildGenerate.GetBuildAttrib
 * and show no material list.
 */
using UnityEngine;
using UnityEngine.UI;
using CSV;

public class BuildRepairPanel : MonoBehaviour {

    /// <summary>
    /// Set in Awake, so Me returns whichever instance woke last; other code reaches the panel only
    /// through Me.
    /// </summary>
    private static BuildRepairPanel ms_me;//唯一实例
    private GameProperty GProperty;//玩家属性
    private FunctionBuild RepairBuild;//当前修理的建筑

    private Text TitleText;//标题
    private Image BuildIcon;//建筑图标Icon
    private Text DescText; //建筑简介
    private Text HintDescText;//耐久提示信息
    private Transform MaterialTrans;//维修材料
    private Button RepairBtn; //修理按钮
    private Button RetBtn;//返回按钮
    private Transform RepairProgressTrans;//修理进度

    /// <summary>
    /// Written only by SetMaterial; it stays true only when every listed material is owned in at
    /// least the scaled amount.
    /// </summary>
    private bool IsCanRepair;//是否可以修理
    /// <summary>
    /// Seconds the progress bar takes to fill, copied from repair_time on each Init.
    /// </summary>
    private int RepairTime;//修理时间

    public static BuildRepairPanel Me { get { return ms_me; } }

    void Awake()
    {
        //保存自身实例
        ms_me = this;
        TitleText = transform.FindChild("Title").GetComponent<Text>();
        BuildIcon = transform.FindChild("Icon").GetComponent<Image>();
        DescText = transform.FindChild("Desc/Desc").GetComponent<Text>();
        HintDescText = transform.FindChild("Desc/Text").GetComponent<Text>();
        MaterialTrans = transform.FindChild("Material");
        RepairBtn = transform.FindChild("Button").GetComponent<Button>();
        RetBtn = transform.FindChild("Ret").GetComponent<Button>();
        RepairProgressTrans = transform.FindChild("RepairProgress");
        GProperty = PlayerData.Me.GetGProperty();
    }

	void Start () {
        //添加按钮点击事件
        RepairBtn.onClick.AddListener(() => OnClickRepair());
	}

    //初始化信息
    public void Init(FunctionBuild build)
    {
        RepairBuild = build;
        // Hides any bar left from an earlier repair; this matters when Init is re-run from
        // UpdateLvUpProgress after a repair ends.
        RepairProgressTrans.gameObject.SetActive(false);
        //标题
        device_def BuildDef = device_def.Get(RepairBuild.ID);
        BuildIcon.sprite = LoadSprite.GetDeviceIcon(BuildDef.res_id);
        TitleText.text = DescFormat.GetDesc(BuildDef.device_name);
        RepairTime = BuildDef.repair_time;
     
        //描述
        DescText.text = DescFormat.GetDesc(BuildDef.device_desc);
        //耐久提示
        if (BuildDef.device_type != DeviceType.Storehouse)
        {
            // Durability as a fraction of the maximum: Durable 30 of base_abrasion 100 gives 0.3,
            // shown as 30%; the (int) cast truncates, so 0.999 shows 99.
            float repairPer = RepairBuild.Durable * 1.0f / BuildDef.base_abrasion;
            HintDescText.text = DescFormat.GetWorldStockDesc(534) + RepairBuild.Durable + "/" + BuildDef.base_abrasion + DescFormat.GetWorldStockDesc(49) + (int)(repairPer * 100) + "%" + DescFormat.GetWorldStockDesc(50) + "\n" +
                                     DescFormat.GetWorldStockDesc(129);
            // The Effect text is cleared first, so among non-storehouse builds only a bunk with a
            // positive SleepPara shows a bonus.
            transform.FindChild("Effect").GetComponent<Text>().text = string.Empty;

            if (BuildDef.device_type == DeviceType.Bunk)
            {
                if (GProperty.functionAccess.SleepPara > 0)
                {
                    transform.FindChild("Effect").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(590) + GProperty.functionAccess.SleepPara;
                }
                else
                {
                    transform.FindChild("Effect").GetComponent<Text>().text = string.Empty;
                }
            }
        }
        else//仓库
        {
            // Storehouses take their maximum durability from attribute 1 of
            // BuildGenerate.GetBuildAttrib instead of base_abrasion.
            float repairPer = RepairBuild.Durable * 1.0f / BuildGenerate.GetBuildAttrib(build, 1);
            HintDescText.text = DescFormat.GetWorldStockDesc(534) + RepairBuild.Durable + "/" + BuildGenerate.GetBuildAttrib(build, 1) + DescFormat.GetWorldStockDesc(49) + (int)(repairPer * 100) + "%" + DescFormat.GetWorldStockDesc(50) + "\n" +
                                     DescFormat.GetWorldStockDesc(607);
            if(GProperty.functionAccess.CrystalPara > 0)
            {
                transform.FindChild("Effect").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(590) + GProperty.functionAccess.CrystalPara;
            }
            else
            {
                transform.FindChild("Effect").GetComponent<Text>().text = string.Empty;
            }
        }
        transform.FindChild("Button/Text").GetComponent<Text>().text =DescFormat.GetWorldStockDesc(127);
        // Only non-storehouse builds list materials. A storehouse hides the list and shows the
        // NoRepairs text, so Init never calls SetMaterial for a storehouse.
        if (RepairBuild.Type != DeviceType.Storehouse)
        {
            MaterialTrans.gameObject.SetActive(true);
            SetMaterial();
            transform.FindChild("NoRepairs").GetComponent<Text>().text = string.Empty;
        }
        else
        {
 
            MaterialTrans.gameObject.SetActive(false);
            transform.FindChild("NoRepairs").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(130);
        }
    }

    //修理材料
    void SetMaterial()
    {
        // Starts true and is cleared by any material that falls short below.
        IsCanRepair = true;
        device_def BuildDef = device_def.Get(RepairBuild.ID);
        MaterialTrans.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(131) + DescFormat.GetWorldStockDesc(45);
        float repairPer;
        if (BuildDef.device_type != DeviceType.Storehouse)
        {
            repairPer = RepairBuild.Durable * 1.0f / BuildDef.base_abrasion;
        }
        else
        {
            repairPer = RepairBuild.Durable * 1.0f / BuildGenerate.GetBuildAttrib(RepairBuild, 1);
        }
        // This is an exact float comparison, so only Durable equal to the maximum counts as full.
        // In that case the header gets the coloured notice and every needed count becomes 0.
        if (repairPer == 1)
        {
            MaterialTrans.FindChild("Text").GetComponent<Text>().text += "<color=#ab0e0e>" + DescFormat.GetWorldStockDesc(130) + "</color>"; 
        }
        int[] TypesArry = BuildDef.repair_material_type;
        int[] IDArry = BuildDef.repair_material_id;
        int[] NumArry = BuildDef.repair_material_num;
        for (int nIndex = 0; nIndex < BuildDef.repair_material_type.Length; nIndex++)
        {

            // Material slots are children named "1" to "6"; slot nIndex+1 shows material nIndex.
            MaterialTrans.FindChild("" + (nIndex + 1)).gameObject.SetActive(true);
            int propNum = BackpackModule.GetPropNum(TypesArry[nIndex], IDArry[nIndex]);
            MaterialTrans.FindChild("" + (nIndex + 1)).GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(TypesArry[nIndex], IDArry[nIndex]);
            int repairNum;
            if(repairPer == 1)
            {
                repairNum = 0;
            }
            else
            {
                // Cost grows as durability falls: base num times (2 - fraction). For example, num
                // 10 at 30% durability gives (int)(10*1.7)=17, and at 0 durability it gives 20.
                repairNum = (int)(BuildDef.repair_material_num[nIndex] * (2 - repairPer));
            }
            
            // Text reads owned/needed; a shortfall is coloured and blocks repair.
            if (repairNum <= propNum)
            {
                MaterialTrans.FindChild("" + (nIndex + 1) + "/Text").GetComponent<Text>().text = propNum + "/" + repairNum;
            }
            else
            {
                IsCanRepair = false;
                MaterialTrans.FindChild("" + (nIndex + 1) + "/Text").GetComponent<Text>().text = "<color=#ab0e0e>" + propNum + "/" + repairNum + "</color>";
            }
        }
        //其他设为空
        for (int nindex = BuildDef.repair_material_type.Length; nindex < 6; nindex++)
        {
            // Hides the slots after the listed materials, up to the sixth.
            MaterialTrans.FindChild("" + (nindex + 1)).gameObject.SetActive(false);
        }
    }

    //初始化修理进度
    void InitRepairProgressTrans()
    {
        // Both buttons and the material list are hidden while the bar runs, so no second repair or
        // close can start mid-repair; UpdateLvUpProgress shows them again.
        RepairBtn.gameObject.SetActive(false);
        RetBtn.gameObject.SetActive(false);
        MaterialTrans.gameObject.SetActive(false);
        RepairProgressTrans.gameObject.SetActive(true);
        RepairProgressTrans.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(369);
        // Resetting fillAmount to 0 starts the timer, because UpdateLvUpProgress fills the bar
        // whenever this object is active.
        RepairProgressTrans.FindChild("Image").GetComponent<Image>().fillAmount = 0;
    }

    //修理
    public void OnClickRepair()
    {
        device_def BuildDef = device_def.Get(RepairBuild.ID);
        float repairPer = RepairBuild.Durable * 1.0f / BuildDef.base_abrasion;
        // Repair starts only below full durability and with IsCanRepair as last set by
        // SetMaterial; otherwise a hint is shown instead.
        if (repairPer < 1)
        {
            if (IsCanRepair == true)
            {
                InitRepairProgressTrans();
            }
            else
            {
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(191));
            }
        }
        else
        {
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(130));
        }
        
    }

    //维修材料信息
    public void OnClickMaterial()
    {
        device_def BuildDef = device_def.Get(RepairBuild.ID);
        int[] TypesArry = BuildDef.repair_material_type;
        int[] IDArry = BuildDef.repair_material_id;
        // The copy is needed because the loop below scales the counts in place; without it, the
        // device_def's own repair_material_num would change for every later use.
        int[] NumArry = (int[])BuildDef.repair_material_num.Clone();
        float repairPer;
        if (BuildDef.device_type != DeviceType.Storehouse)
        {
            repairPer = RepairBuild.Durable * 1.0f / BuildDef.base_abrasion;
        }
        else
        {
            repairPer = RepairBuild.Durable * 1.0f / BuildGenerate.GetBuildAttrib(RepairBuild, 1);
        }
        for (int nIndex = 0; nIndex < NumArry.Length; nIndex++)
        {
            // Uses the same (2 - fraction) scaling as SetMaterial, so 8 at 50% durability becomes
            // 12.
            NumArry[nIndex] = (int)(NumArry[nIndex] * (2 - repairPer));
        }
        LoadPanel.AddPanel("MaterialListInfoPanel");
        // This relies on AddPanel having created the panel so that Me is set by the time this line
        // runs.
        MaterialListInfoPanel.Me.Init(DescFormat.GetWorldStockDesc(336), TypesArry, IDArry, NumArry);
    }

    //返回
    public void OnClickRet()
    {
        LoadPanel.ClosePanel(this.name);
    }

    //修理进度 动态读取
    void UpdateLvUpProgress()
    {
        // Runs every frame from Update but acts only while the progress bar is shown, that is,
        // after InitRepairProgressTrans.
        if (RepairProgressTrans.gameObject.activeSelf)
        {
            Image proImg = RepairProgressTrans.FindChild("Image").GetComponent<Image>();
            if (proImg.fillAmount < 1)
            {
                // Adds this frame's share of RepairTime, so the bar fills in about RepairTime
                // seconds. For example, RepairTime 4 at 0.02 s per frame adds 0.005 per frame.
                proImg.fillAmount += Time.deltaTime / RepairTime;
            }
            else
            {
                device_def BuildDef = device_def.Get(RepairBuild.ID);
                // The fraction is taken before Durable is reset below, so costs use the pre-repair
                // durability. Resetting first would drop every cost to the base amount for builds
                // measured against base_abrasion.
                float repairPer;
                if (BuildDef.device_type != DeviceType.Storehouse)
                {
                    repairPer = RepairBuild.Durable * 1.0f / BuildDef.base_abrasion;
                }
                else
                {
                    repairPer = RepairBuild.Durable * 1.0f / BuildGenerate.GetBuildAttrib(RepairBuild, 1);
                }

                RepairBtn.gameObject.SetActive(true);
                RetBtn.gameObject.SetActive(true);
                MaterialTrans.gameObject.SetActive(true);
                RepairBuild.Durable = BuildDef.base_abrasion;
                //减少维修材料
                int[] TypesArry = BuildDef.repair_material_type;
                int[] IDArry = BuildDef.repair_material_id;
                int[] NumArry = BuildDef.repair_material_num;
                for (int nIndex = 0; nIndex < BuildDef.repair_material_type.Length; nIndex++)
                {
                    // Removes the same (int)(num * (2 - fraction)) amounts that SetMaterial showed
                    // for a damaged build.
                    BackpackModule.DeleteProp(TypesArry[nIndex], IDArry[nIndex], (int)(NumArry[nIndex] * (2 - repairPer)));
                }
                // Re-running Init hides the progress bar, which stops this method from acting, and
                // redraws the panel with the new durability.
                Init(RepairBuild);
            }

        }
    }
    void Update()
    {
        UpdateLvUpProgress();
    }
}
