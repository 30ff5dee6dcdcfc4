/*
 * Drives a bed panel. The top area shows the building's durability and its build or upgrade
 * materials. The content area switches between four child groups named 1 to 4: choosing a sleep
 * length, sleeping, showing gains, and waiting out a cooldown. Init picks the starting group from
 * the hero's sleep state and the time since the last sleep ended, then fills the top area. Update
 * advances the sleep bar, the cooldown text and the upgrade bar each frame, and switches groups
 * when they run out. Sleep state is written to the hero record fetched from PlayerData.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using CSV;

public class SleepPanel : MonoBehaviour
{

    private static SleepPanel ms_me;
    private Transform BuildHintTrans; //建造物耐久度低提示
    private Transform ContentTrans;
    private Transform TopTrans;
    private HeroInfo hero;
    private WorldBaseInfo WorldInfo;
    private GameProperty GProperty;
    private Image SleepSlider;
    private FunctionBuild build;
    private Transform RetBtn;
    private Transform NoBuildUI;
    private Image LvUpSliderImage;
    private Transform LvUpTrans;
    /// <summary>
    /// Set from upgrade_time in Init. UpdateLvUpProgress divides frame time by it, so the upgrade
    /// bar fills in about this many seconds.
    /// </summary>
    private int LvUpTime = 1; //指定时间内完成升级
    /// <summary>
    /// InitTop resets this to true and clears it when any required material is short. OnClickLvUp
    /// only starts an upgrade while it is true.
    /// </summary>
    [SerializeField]
    bool IsCanLvUp = true;
    public static SleepPanel Me
    {
        get { return ms_me; }
    }

    /// <summary>
    /// Caches child transforms and the player's hero, world and property records once. Init and the
    /// click handlers use them, so Awake must run before Init.
    /// </summary>
    void Awake()
    {
        ms_me = this;
        TopTrans = transform.FindChild("Top");
        BuildHintTrans = TopTrans.FindChild("BuildIcon/Hint");
        ContentTrans = transform.FindChild("Content");
        LvUpSliderImage = TopTrans.FindChild("LvUpSlider/Image").GetComponent<Image>();
        LvUpTrans = TopTrans.FindChild("LvUpSlider");
        NoBuildUI = transform.FindChild("NoBuild");
        SleepSlider = ContentTrans.FindChild("2/Slider/Image").GetComponent<Image>();
        RetBtn = transform.FindChild("Ret");
        hero = PlayerData.Me.GetHero();
        WorldInfo = PlayerData.Me.GetWorldInfo();
        GProperty = PlayerData.Me.GetGProperty();
    }
    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Can be called again, as UpdateLvUpProgress does after an upgrade, to rebuild the whole
    /// panel. The title comes from the hero's bed record, and the upgrade time comes from the
    /// passed building's record.
    /// </summary>
    public void Init(FunctionBuild info)
    {
        build = info;
        transform.FindChild("Title").GetComponent<Text>().text = DescFormat.GetDesc(device_def.Get(hero.heroState.bedID).device_name);
        LvUpTime = device_def.Get(info.ID).upgrade_time;
        if (hero.heroState.IsSleep)
        {
            InitSleepState_2();
        }
        else
        {
            // Remaining cooldown is SleepCDTime times 3600, minus the time elapsed since
            // SleepEndTime. For example, with SleepCDTime 4 and 1000 elapsed, t1 = 14400 - 1000 =
            // 13400, which is positive, so group 4 is shown. Once the elapsed time reaches 14400,
            // group 1 is shown instead.
            long t1 = hero.heroState.SleepCDTime * 3600 - (long.Parse(WorldInfo.WorldTime) - long.Parse(hero.heroState.SleepEndTime));
            if (t1 > 0)
            {
                InitSleepState_4();
            }
            else
            {
                InitSleepState_1();
            }
        }
        // Hides the upgrade bar so that a repeated Init after an upgrade leaves the panel idle.
        // InitTop then shows the material and button areas again.
        LvUpTrans.gameObject.SetActive(false);
        InitTop();
        if (build.IsBuild)
        {
            NoBuildUI.gameObject.SetActive(false);
        }
        else
        {
            InitNoBuild();
        }
    }


    /// <summary>
    /// Runs every frame from Update, so the hint follows build.Durable as it changes.
    /// </summary>
    void SetBuildHint()
    {
        if (build.Durable <= 0)
        {
            BuildHintTrans.gameObject.SetActive(true);
        }
        else
        {
            BuildHintTrans.gameObject.SetActive(false);
        }
    }

    void InitNoBuild()
    {
        NoBuildUI.gameObject.SetActive(true);
        NoBuildUI.FindChild("Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(588);
        NoBuildUI.FindChild("Button/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
    }

    /// <summary>
    /// 初始化升级界面
    /// </summary>
    public void InitTop()
    {
        IsCanLvUp = true;
        device_def info = device_def.Get(build.ID);
        TopTrans.FindChild("BuildIcon").GetComponent<Image>().sprite = LoadSprite.GetDeviceIcon(info.res_id);
        // Durability is shown as a truncated percent. For example, Durable 45 with base_abrasion
        // 60 gives 0.75 and the text "75%".
        float a = (build.Durable * 1.0f) / info.base_abrasion;
        TopTrans.FindChild("BuildIcon/Text").GetComponent<Text>().text = ((int)(a * 100)) + "%";
        //已建造且无法再升级
        if (build.IsBuild && info.upgrade_device_id == -1)
        {
            TopTrans.FindChild("Matrial").gameObject.SetActive(false);
            TopTrans.FindChild("Button").gameObject.SetActive(true);
            TopTrans.FindChild("Button/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(546);
            TopTrans.FindChild("Text").GetComponent<Text>().text = DescFormat.GetDesc(info.device_desc);
        }
        //维修或升级
        else
        {
            TopTrans.FindChild("Text").GetComponent<Text>().text = string.Empty;
            TopTrans.FindChild("Matrial").gameObject.SetActive(true);
            TopTrans.FindChild("Button").gameObject.SetActive(true);
            int[] type;
            int[] id;
            int[] num;
            // A built device upgrades with the materials of the device it upgrades into, while an
            // unbuilt one is built with its own listed materials. OnClickLvUpMaterial and
            // UpdateLvUpProgress choose materials by the same rule, so all three must change
            // together.
            if (build.IsBuild)
            {
                device_def upInfo = device_def.Get(info.upgrade_device_id);
                type = upInfo.upgrade_material_type;
                id = upInfo.upgrade_material_id;
                num = upInfo.upgrade_material_num;
                TopTrans.FindChild("Button/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(132);
            }
            else
            {
                type = info.upgrade_material_type;
                id = info.upgrade_material_id;
                num = info.upgrade_material_num;
                TopTrans.FindChild("Button/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(370);
            }
            for (int i = 0; i < type.Length; i++)
            {
                TopTrans.FindChild("Matrial/" + (i + 1)).gameObject.SetActive(true);
                TopTrans.FindChild("Matrial/" + (i + 1)).GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(type[i], id[i]);
                int property = BackpackModule.GetPropNum(type[i], id[i]);
                // With enough stock the text shows owned/required plainly. Otherwise it is shown
                // in red and blocks the upgrade; for example, 3 owned of 5 required shows 3/5 in
                // red.
                if (num[i] <= property)
                {
                    TopTrans.FindChild("Matrial/" + (i + 1) + "/Text").GetComponent<Text>().text = property + "/" + num[i];
                }
                else
                {
                    IsCanLvUp = false;
                    TopTrans.FindChild("Matrial/" + (i + 1) + "/Text").GetComponent<Text>().text = "<color=#ab0e0e>" + property + "/" + num[i] + "</color>";
                }
            }
            // Material slots are children named 1 to 6. Slots past the material count are hidden
            // so that slots from a previous device do not stay visible.
            for (int i = type.Length; i < 6; i++)
            {
                TopTrans.FindChild("Matrial/" + (i + 1)).gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Group 1 labels the children named 2, 4, 8 and 12 with one format text filled with that
    /// number. OnClickSleepBtn reads the clicked object's name as the sleep length.
    /// </summary>
    void InitSleepState_1()
    {
        ContentTrans.FindChild("1").gameObject.SetActive(true);
        ContentTrans.FindChild("2").gameObject.SetActive(false);
        ContentTrans.FindChild("3").gameObject.SetActive(false);
        ContentTrans.FindChild("4").gameObject.SetActive(false);
        RetBtn.gameObject.SetActive(true);
        ContentTrans.FindChild("1/2/Text").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(125), 2);
        ContentTrans.FindChild("1/4/Text").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(125), 4);
        ContentTrans.FindChild("1/8/Text").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(125), 8);
        ContentTrans.FindChild("1/12/Text").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(125), 12);
        ContentTrans.FindChild("1/Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(133);
    }

    /// <summary>
    /// Group 2 is the sleeping state. The return button is hidden here, and Update keeps the
    /// progress bar current until the sleep ends.
    /// </summary>
    void InitSleepState_2()
    {
        ContentTrans.FindChild("1").gameObject.SetActive(false);
        ContentTrans.FindChild("2").gameObject.SetActive(true);
        ContentTrans.FindChild("3").gameObject.SetActive(false);
        ContentTrans.FindChild("4").gameObject.SetActive(false);
        RetBtn.gameObject.SetActive(false);
        ContentTrans.FindChild("2/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(134);
        ContentTrans.FindChild("2/Slider/Image").GetComponent<Image>().fillAmount = (float)((long.Parse(WorldInfo.WorldTime) - long.Parse(hero.heroState.SleepStartTime)) / 3600 / hero.heroState.SleepContinueTime);
    }

    /// <summary>
    /// Group 3 lists the gains. It scans every role_attribute_relation row for the hero's ID and
    /// takes sleep[1] for attribute IDs 1 to 6. Each non-zero value is then multiplied by the sleep
    /// length and a bonus factor.
    /// </summary>
    void InitSleepState_3()
    {
        ContentTrans.FindChild("1").gameObject.SetActive(false);
        ContentTrans.FindChild("2").gameObject.SetActive(false);
        ContentTrans.FindChild("3").gameObject.SetActive(true);
        ContentTrans.FindChild("4").gameObject.SetActive(false);
        RetBtn.gameObject.SetActive(true);
        HeroInfo heroInfo = PlayerData.Me.GetHero();
        int mo = 0;
        int dex = 0;
        int wis = 0;
        int att = 0;
        int matt = 0;
        int hp = 0;
        foreach (KeyValuePair<int, role_attribute_relation> kv in role_attribute_relation.ms_table)
        {
            if (kv.Value.attri_rela_id == heroInfo.ID)
            {
                if (kv.Value.attri_id == 1)
                    mo = (int)kv.Value.sleep[1];
                else if (kv.Value.attri_id == 2)
                    dex = (int)kv.Value.sleep[1];
                else if (kv.Value.attri_id == 3)
                    wis = (int)kv.Value.sleep[1];
                else if (kv.Value.attri_id == 4)
                    att = (int)kv.Value.sleep[1];
                else if (kv.Value.attri_id == 5)
                    matt = (int)kv.Value.sleep[1];
                else if (kv.Value.attri_id == 6)
                    hp = (int)kv.Value.sleep[1];
            }
        }
        // The bonus factor is 1 plus the device's device_para plus SleepPara. For example, a value
        // of 2 with 8 hours of sleep and a factor of 1.25 gives (int)(2 * 8 * 1.25) = 20.
        float a = 1f + device_def.Get(build.ID).device_para + (float)GProperty.functionAccess.SleepPara;
        string str = string.Empty;
        if (mo != 0)
        {
            str = str + DescFormat.GetDesc(role_attribute_def.Get(1).attribute_name) + "+" + (int)(mo * heroInfo.heroState.SleepContinueTime * a);
        }
        if (dex != 0)
        {
            // A newline is added only once the string already holds an entry, so the text never
            // starts with a blank line.
            if (str != string.Empty)
            {
                str += "\n";
            }
            str = str + DescFormat.GetDesc(role_attribute_def.Get(2).attribute_name) + "+" + (int)(dex * heroInfo.heroState.SleepContinueTime * a);

        }
        if (wis != 0)
        {
            if (str != string.Empty)
            {
                str += "\n";
            }
            str = str + DescFormat.GetDesc(role_attribute_def.Get(3).attribute_name) + "+" + (int)(wis * heroInfo.heroState.SleepContinueTime * a);
        }
        if (att != 0)
        {
            if (str != string.Empty)
            {
                str += "\n";
            }
            str = str + DescFormat.GetDesc(role_attribute_def.Get(32).attribute_name) + (int)(att * heroInfo.heroState.SleepContinueTime * a);
        }
        if (matt != 0)
        {
            if (str != string.Empty)
            {
                str += "\n";
            }
            str = str + DescFormat.GetDesc(role_attribute_def.Get(33).attribute_name) + (int)(matt * heroInfo.heroState.SleepContinueTime * a);
        }
        if (hp != 0)
        {
            if (str != string.Empty)
            {
                str += "\n";
            }
            str = str + DescFormat.GetDesc(role_attribute_def.Get(29).attribute_name) + "+" + (int)(hp * heroInfo.heroState.SleepContinueTime * a);
        }
        ContentTrans.FindChild("3/Text").GetComponent<Text>().text = str;
        ContentTrans.FindChild("3/Button/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
    }

    /// <summary>
    /// Group 4 shows the cooldown with the return button available. The remaining time is formatted
    /// by TimeFormat and inserted into a text-table string.
    /// </summary>
    void InitSleepState_4()
    {
        ContentTrans.FindChild("1").gameObject.SetActive(false);
        ContentTrans.FindChild("2").gameObject.SetActive(false);
        ContentTrans.FindChild("3").gameObject.SetActive(false);
        ContentTrans.FindChild("4").gameObject.SetActive(true);
        RetBtn.gameObject.SetActive(true);
        long t1 = hero.heroState.SleepCDTime * 3600 - (long.Parse(WorldInfo.WorldTime) - long.Parse(hero.heroState.SleepStartTime));
        string str = TimeFormat.GetTimeFormat_1(t1, "时分", string.Empty);
        ContentTrans.FindChild("4/Text").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(126), str);
    }

    /// <summary>
    /// 点击升级建造物材料列表
    /// </summary>
    public void OnClickLvUpMaterial()
    {
        // Ignored while the upgrade bar runs, while the hero sleeps, or when ListenMouseClick
        // reports that clicks are blocked.
        if (!LvUpTrans.gameObject.activeSelf && !hero.heroState.IsSleep && ListenMouseClick.Me.GetButtonIsCanClick())
        {
            device_def info = device_def.Get(build.ID);
            int[] type;
            int[] id;
            int[] num;
            if (build.IsBuild)
            {
                device_def upInfo = device_def.Get(info.upgrade_device_id);
                type = upInfo.upgrade_material_type;
                id = upInfo.upgrade_material_id;
                num = upInfo.upgrade_material_num;
            }
            else
            {
                type = info.upgrade_material_type;
                id = info.upgrade_material_id;
                num = info.upgrade_material_num;
            }
            LoadPanel.AddPanel("MaterialListInfoPanel");
            MaterialListInfoPanel.Me.Init(DescFormat.GetWorldStockDesc(335), type, id, num);
        }
    }

    /// <summary>
    /// 点击升级
    /// </summary>
    public void OnClickLvUp() {
        if (!hero.heroState.IsSleep )
        {
            device_def info = device_def.Get(build.ID);
            // Allowed only if the device has an upgrade target or is not built yet. Starting hides
            // the materials and the button and shows the progress bar at zero, which
            // UpdateLvUpProgress then advances.
            if ((info.upgrade_device_id > 0 || !build.IsBuild)&& ListenMouseClick.Me.GetButtonIsCanClick())
            {
                if (IsCanLvUp)
                {
                    TopTrans.FindChild("Matrial").gameObject.SetActive(false);
                    TopTrans.FindChild("Button").gameObject.SetActive(false);
                    LvUpTrans.gameObject.SetActive(true);
                    LvUpSliderImage.fillAmount = 0;
                }
                else
                {
                    GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(191));
                }
            }
        }
    }

    /// <summary>
    /// 点击睡眠按钮
    /// </summary>
    /// <param name="btn"></param>
    public void OnClickSleepBtn(GameObject btn)
    {
        if (!LvUpTrans.gameObject.activeSelf && ListenMouseClick.Me.GetButtonIsCanClick())
        {
            if (build.IsBuild)
            {
                // The clicked object's name becomes both the sleep length and the cooldown, and
                // the start stamp is the current world time. For example, a button named 8 gives
                // an 8-hour sleep and, after waking, a cooldown of 8 × 3600.
                int num = int.Parse(btn.name);
                hero.heroState.IsSleep = true;
                hero.heroState.SleepContinueTime = num;
                hero.heroState.SleepCDTime = num;
                hero.heroState.SleepStartTime = WorldInfo.WorldTime;
                SleepSlider.fillAmount = 0;
                InitSleepState_2();
            }
            else
            {
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(371));
            }
        }
    }

    /// <summary>
    /// 点击领取奖励按钮
    /// </summary>
    public void OnClickRewardBtn()
    {
        InitSleepState_4();
    }

    /// <summary>
    /// 点击返回按钮
    /// </summary>
    public void OnClickRet()
    {
        // Closing is blocked while the upgrade bar is running.
        if (!LvUpTrans.gameObject.activeSelf && ListenMouseClick.Me.GetButtonIsCanClick())
        {
            LoadPanel.ClosePanel(name);
        }
    }

    /// <summary>
    /// 点击建造物图标
    /// </summary>
    public void OnClickBuildIcon()
    {
        if (!LvUpTrans.gameObject.activeSelf && !hero.heroState.IsSleep && ListenMouseClick.Me.GetButtonIsCanClick())
        {
            LoadPanel.AddPanel("BuildRepairPanel");
            BuildRepairPanel.Me.Init(build);
        }
    }
    /// <summary>
    /// Adds frame time divided by LvUpTime to the bar, so with LvUpTime 3 it fills in about three
    /// seconds. When the bar is full, it upgrades the building, removes the required materials from
    /// the backpack and re-runs Init, which also hides the bar again.
    /// </summary>
    void UpdateLvUpProgress()
    {
        if (LvUpTrans.gameObject.activeSelf)
        {
            if (LvUpSliderImage.fillAmount < 1)
            {
                LvUpSliderImage.fillAmount += Time.deltaTime / LvUpTime;
            }
            else
            {
                // Materials are picked by the same rule as InitTop, so the amounts removed match
                // the amounts that were checked.
                device_def info = device_def.Get(build.ID);
                int[] type;
                int[] id;
                int[] num;
                if (build.IsBuild)
                {
                    device_def upInfo = device_def.Get(info.upgrade_device_id);
                    type = upInfo.upgrade_material_type;
                    id = upInfo.upgrade_material_id;
                    num = upInfo.upgrade_material_num;
                }
                else
                {
                    type = info.upgrade_material_type;
                    id = info.upgrade_material_id;
                    num = info.upgrade_material_num;
                }
                BuildGenerate.BuildLvUp(build);
                for (int i = 0; i < type.Length; i++)
                {
                    BackpackModule.DeleteProp(type[i], id[i], num[i]);
                }
                Init(build);
            }
        }
    }

    /// <summary>
    /// Returns the top button's position for guide 27, or the return button's position for guide 28
    /// when the building is built. In any other case it returns the fixed point (-20000, -1000).
    /// </summary>
    public Vector3 GetGuidePosition(int GuideID)
    {  
        Transform t = null;
        if(GuideID==27)
        {
            t=TopTrans.FindChild("Button");
        }
        else if(GuideID==28 && build.IsBuild)
        {
             t=transform.FindChild("Ret");
        }
        if(t!=null)
        {
            return t.position;
        }
        return new Vector3(-20000,-1000);
    }

    /// <summary>
    /// Runs the upgrade bar and the durability hint every frame, then updates whichever of group 2
    /// or group 4 is active.
    /// </summary>
    void Update()
    {
        UpdateLvUpProgress();
        SetBuildHint();
        if (ContentTrans.FindChild("2").gameObject.activeSelf)
        {
            // Progress is the time elapsed since SleepStartTime over SleepContinueTime times 3600.
            // For example, 7200 elapsed in a 4-hour sleep gives 7200 / 14400 = 0.5. At 1 or more
            // the sleep ends: the end stamp is set, IsSleep is cleared and the gains group is
            // shown.
            SleepSlider.fillAmount = (((long.Parse(WorldInfo.WorldTime) - long.Parse(hero.heroState.SleepStartTime))) * 1.0f / (hero.heroState.SleepContinueTime * 3600));
            if (SleepSlider.fillAmount >= 1)
            {
                hero.heroState.SleepEndTime = WorldInfo.WorldTime;
                hero.heroState.IsSleep = false;
                InitSleepState_3();
            }
        }
        else if (ContentTrans.FindChild("4").gameObject.activeSelf)
        {
            // Uses the same cooldown formula as Init. At zero or below, the panel goes back to
            // choosing a sleep length.
            long t1 = hero.heroState.SleepCDTime * 3600 - (long.Parse(WorldInfo.WorldTime) - long.Parse(hero.heroState.SleepEndTime));
            if (t1 > 0)
            {
                string str = TimeFormat.GetTimeFormat_1(t1, "时分", string.Empty);
                ContentTrans.FindChild("4/Text").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(126), str);
            }
            else
            {
                InitSleepState_1();
            }

        }
    }
}
