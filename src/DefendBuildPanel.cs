/*
 * Shows the stats of one defensive building and lets the player destroy it for gold or repair it
 * with gold. Awake caches the UI and the hero, and Start hooks the buttons and labels. Init must
 * be called with the building before its texts are filled. The destroy refund scales with the
 * remaining HP fraction, and the repair cost scales with the missing fraction. Destroying also
 * closes the panel and has HomePanel rebuild its defence building list.
 */
using UnityEngine.UI;
using UnityEngine;

public class DefendBuildPanel : MonoBehaviour
{
    private static DefendBuildPanel ms_me;
    private DefenseBuild ThisBuild;
    private Text TitleText;
    private Transform DescTrans;
    private Transform DesctoryTrans;
    private Transform RepairTrans;
    private Button DestoryBtn;
    private Button RepairBtn;
    private Button RetBtn;
    private HeroInfo hero;
    public static DefendBuildPanel Me { get { return ms_me; } }

    void Awake()
    {
        ms_me = this;
        TitleText = transform.FindChild("Title").GetComponent<Text>();
        DescTrans = transform.FindChild("Desc");
        DesctoryTrans = transform.FindChild("Destory");
        RepairTrans = transform.FindChild("Repair");
        DestoryBtn = DesctoryTrans.FindChild("Button").GetComponent<Button>();
        RepairBtn = RepairTrans.FindChild("Button").GetComponent<Button>();
        RetBtn = transform.FindChild("Ret").GetComponent<Button>();

        hero = PlayerData.Me.GetHero();
    }

    // Use this for initialization
    void Start()
    {
        DestoryBtn.onClick.AddListener(OnClickDesctory);
        RepairBtn.onClick.AddListener(OnClickRepair);
        RetBtn.onClick.AddListener(OnClickRet);

        DestoryBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(357);
        RepairBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(127);
    }

    /// <summary>
    /// Attack types 1 and 2 map to their own labels; any other value, including 0, gets the third.
    /// </summary>
    private string GetAttType(int ID)
    {
        if (ID == 1)
            return DescFormat.GetWorldStockDesc(86);
        else if (ID == 2)
            return DescFormat.GetWorldStockDesc(87);
        return DescFormat.GetWorldStockDesc(88);
    }

    /// <summary>
    /// Stores the building first, because all three fill steps read ThisBuild.
    /// </summary>
    public void Init(DefenseBuild DefendBuild)
    {
        ThisBuild = DefendBuild;

        InitBuildInfoDesc();
        InitDestoryInfo();
        InitRepairInfo();
    }

    private void InitBuildInfoDesc()
    {
        TitleText.text = DescFormat.GetDesc(CSV.building_def.Get(ThisBuild.ID).building_name);

        // Rows use attribute IDs out of order (row 2 is attribute 4, row 3 is 9, row 8 is 10), so
        // each row's name and value must keep the same ID.
        DescTrans.FindChild("1").GetComponent<Text>().text = DescFormat.GetDesc(CSV.role_attribute_def.Get(1).attribute_name) + DescFormat.GetWorldStockDesc(45) + DefendBuildModule.GetDefendBuildAttrib(ThisBuild.ID, 1);
        DescTrans.FindChild("2").GetComponent<Text>().text = DescFormat.GetDesc(CSV.role_attribute_def.Get(4).attribute_name) + DescFormat.GetWorldStockDesc(45) + DefendBuildModule.GetDefendBuildAttrib(ThisBuild.ID, 4);
        DescTrans.FindChild("3").GetComponent<Text>().text = DescFormat.GetDesc(CSV.role_attribute_def.Get(9).attribute_name) + DescFormat.GetWorldStockDesc(45) + DefendBuildModule.GetDefendBuildAttrib(ThisBuild.ID, 9);
        DescTrans.FindChild("4").GetComponent<Text>().text = DescFormat.GetDesc(CSV.role_attribute_def.Get(5).attribute_name) + DescFormat.GetWorldStockDesc(45) + DefendBuildModule.GetDefendBuildAttrib(ThisBuild.ID, 5);
        DescTrans.FindChild("5").GetComponent<Text>().text = DescFormat.GetDesc(CSV.role_attribute_def.Get(6).attribute_name) + DescFormat.GetWorldStockDesc(45) + DefendBuildModule.GetDefendBuildAttrib(ThisBuild.ID, 6);
        DescTrans.FindChild("6").GetComponent<Text>().text = DescFormat.GetDesc(CSV.role_attribute_def.Get(7).attribute_name) + DescFormat.GetWorldStockDesc(45) + DefendBuildModule.GetDefendBuildAttrib(ThisBuild.ID, 7);
        DescTrans.FindChild("7").GetComponent<Text>().text = DescFormat.GetDesc(CSV.role_attribute_def.Get(8).attribute_name) + DescFormat.GetWorldStockDesc(45) + DefendBuildModule.GetDefendBuildAttrib(ThisBuild.ID, 8);
        DescTrans.FindChild("8").GetComponent<Text>().text = DescFormat.GetDesc(CSV.role_attribute_def.Get(10).attribute_name) + DescFormat.GetWorldStockDesc(45) + DefendBuildModule.GetDefendBuildAttrib(ThisBuild.ID, 10);
        DescTrans.FindChild("9").GetComponent<Text>().text = DescFormat.GetDesc(CSV.role_attribute_def.Get(11).attribute_name) + DescFormat.GetWorldStockDesc(45) + DefendBuildModule.GetDefendBuildAttrib(ThisBuild.ID, 11);
        DescTrans.FindChild("10").GetComponent<Text>().text = DescFormat.GetDesc(CSV.role_attribute_def.Get(12).attribute_name) + DescFormat.GetWorldStockDesc(45) + DefendBuildModule.GetDefendBuildAttrib(ThisBuild.ID, 12);
        DescTrans.FindChild("11").GetComponent<Text>().text = DescFormat.GetDesc(CSV.role_attribute_def.Get(13).attribute_name) + DescFormat.GetWorldStockDesc(45) + DefendBuildModule.GetDefendBuildAttrib(ThisBuild.ID, 13);
        DescTrans.FindChild("12").GetComponent<Text>().text = DescFormat.GetDesc(CSV.role_attribute_def.Get(14).attribute_name) + DescFormat.GetWorldStockDesc(45) + DefendBuildModule.GetDefendBuildAttrib(ThisBuild.ID, 14);
        // Row 13 joins the attack type from building_def with attribute 35 and ends with a
        // newline.
        DescTrans.FindChild("13").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(76) + DescFormat.GetWorldStockDesc(45) + GetAttType(CSV.building_def.Get(ThisBuild.ID).home_attack_type) + "，" + DescFormat.GetWorldStockDesc(138) + DescFormat.GetWorldStockDesc(45) + DefendBuildModule.GetDefendBuildAttrib(ThisBuild.ID, 35) +"\n";
        DescTrans.FindChild("Characteristic").GetComponent<Text>().text = DescFormat.GetDesc(CSV.building_def.Get(ThisBuild.ID).function_desc);
    }

    private void InitDestoryInfo()
    {
        DesctoryTrans.FindChild("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(358);
        // Shows the refund with two decimals. For destroy_to_gold 201 at Hp 30 of 120, that is 201
        // x 0.25 = 50.25, while OnClickDesctory truncates the same product and pays 50. MaxHp must
        // be non-zero.
        DesctoryTrans.FindChild("Num").GetComponent<Text>().text = string.Empty + (CSV.building_def.Get(ThisBuild.ID).destroy_to_gold * (ThisBuild.Hp * 1f / ThisBuild.MaxHp)).ToString("F2") + DescFormat.GetWorldStockDesc(360);
    }

    private void InitRepairInfo()
    {
        RepairTrans.FindChild("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(359);
        // The cost is repair_to_gold times the missing fraction, truncated. With repair_to_gold
        // 100, Hp 60 of 120 gives 50. Hp 119 gives 0.83, which truncates to 0 and is raised to 1
        // because the building is damaged. At full Hp the cost stays 0.
        int tmpMoney = (int)(CSV.building_def.Get(ThisBuild.ID).repair_to_gold * (1 - ThisBuild.Hp * 1f / ThisBuild.MaxHp));
        if (tmpMoney < 1 && ThisBuild.Hp != ThisBuild.MaxHp)
        {
            tmpMoney = 1;
        }
        RepairTrans.FindChild("Num").GetComponent<Text>().text = string.Empty + tmpMoney + DescFormat.GetWorldStockDesc(360);
        // Percentage of HP left, shown with two decimals; 60 of 120 gives 50.00.
        float tmpIntact = ThisBuild.Hp * 1f / ThisBuild.MaxHp * 100f;
        RepairTrans.FindChild("Intact").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(361) + ThisBuild.Hp + "/" + ThisBuild.MaxHp + DescFormat.GetWorldStockDesc(49) + tmpIntact.ToString("F2") + "%" + DescFormat.GetWorldStockDesc(50);
    }

    private void OnClickRet()
    {
        LoadPanel.ClosePanel(name);
    }

    private void OnClickDesctory()
    {
        // The refund is computed before Hp is zeroed because it depends on the current Hp. After
        // closing, HomePanel rebuilds its list to show the destroyed building.
        int tmpMoney = (int)(CSV.building_def.Get(ThisBuild.ID).destroy_to_gold * (ThisBuild.Hp * 1f / ThisBuild.MaxHp));
        ThisBuild.Hp = 0;
        hero.Gold += tmpMoney;
        GameHintPanel.Me.InitSuspension(string.Format(DescFormat.GetWorldStockDesc(362), tmpMoney));
        LoadPanel.ClosePanel(name);
        HomePanel.Me.InitDefendBuildList();
    }

    private void OnClickRepair()
    {
        // A building at full Hp only gets hint 130. Otherwise the cost uses the same formula as
        // InitRepairInfo with a minimum of 1. Hp is restored to MaxHp only when the hero has at
        // least that much gold; if not, hint 457 is shown and nothing changes.
        if (ThisBuild.Hp < ThisBuild.MaxHp)
        {
            int tmpMoney = (int)(CSV.building_def.Get(ThisBuild.ID).repair_to_gold * (1 - ThisBuild.Hp * 1f / ThisBuild.MaxHp));
            if (tmpMoney < 1)
            {
                tmpMoney = 1;
            }

            if (hero.Gold >= tmpMoney)
            {
                hero.Gold -= tmpMoney;
                ThisBuild.Hp = ThisBuild.MaxHp;
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(363));
            }
            else
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(457));
        }
        else
        {
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(130));
        }
    }
}
