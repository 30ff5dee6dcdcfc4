/*
 * Shows the sacrifice dialog for altar row 1, comparing for each of five material slots how many
 * items the backpack holds with how many the exploration schedule requires. Init runs once from
 * Start and records in IsCanSummon whether every slot is covered. The confirm button either
 * consumes the materials and flags the summon or, when the hero's start place is not -10, sets -10
 * as the move destination and closes. Clicking a slot opens item info for that slot's material.
 */
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.UI;

public class AltarsPanel : MonoBehaviour
{

    private ExplorationSchedule ThisExplorationSchedule = null; //探索进度UI
    private WorldBaseInfo winfo = null; //世界
    private HeroInfo hero = null; //玩家

    private Text TitleText = null; //标题
    private Text HintText = null; //提示
    private Button RetBtn = null; //返回按钮
    private Button TrueBtn = null; //确认按钮

    private Transform SacrificeInfoTrans = null; //献祭信息父节点

    /// <summary>
    /// Set once in Init and not rechecked on click, so it reflects the backpack as it was when the
    /// panel started.
    /// </summary>
    private bool IsCanSummon = false; //是否满足献祭条件

    // Use this for initialization
    void Start()
    {
        ThisExplorationSchedule = PlayerData.Me.GetexplorationSchedule();
        winfo = PlayerData.Me.GetWorldInfo();
        hero = PlayerData.Me.GetHero();

        TitleText = transform.FindChild("Title").GetComponent<Text>();
        HintText = transform.FindChild("Hint").GetComponent<Text>();
        RetBtn = transform.FindChild("Ret").GetComponent<Button>();
        TrueBtn = transform.FindChild("Button").GetComponent<Button>();
        SacrificeInfoTrans = transform.FindChild("SacrificeInfo");

        RetBtn.onClick.AddListener(OnClickRet);
        TrueBtn.onClick.AddListener(OnClickTrueBtn); //点击确认按钮

        Init();
    }

    //初始化
    private void Init()
    {
        IsCanSummon = true; //是否满足条件

        CSV.altar_def Info = CSV.altar_def.Get(1);

        TitleText.text = DescFormat.GetDesc(Info.name); //标题
        HintText.text = DescFormat.GetWorldStockDesc(320); //提示

        //确认按钮
        if (hero.MoveState.StartPlaceID == -10)
        {
            TrueBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(386);

        }
        else
        {
            TrueBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(167);

        }



        //显示需求献祭的1材料
        int val1 = BackpackModule.GetPropNum(Info.position_1_material_type, Info.position_1_material_id);
        int val2 = ThisExplorationSchedule.SummonMaterial_1_num;
        SacrificeInfoTrans.FindChild("1/Text").GetComponent<Text>().text = "" + val1 + "/" + val2;
        if (val1 < val2)
        {
            IsCanSummon = false;
        }

        //显示需求献祭的2材料
        val1 = BackpackModule.GetPropNum(Info.position_2_material_type, Info.position_2_material_id);
        val2 = ThisExplorationSchedule.SummonMaterial_2_num;
        SacrificeInfoTrans.FindChild("2/Text").GetComponent<Text>().text = "" + val1 + "/" + val2;
        if (val1 < val2)
        {
            IsCanSummon = false;
        }


        //显示需求献祭的3材料
        val1 = BackpackModule.GetPropNum(Info.position_3_material_type, Info.position_3_material_id);
        val2 = ThisExplorationSchedule.SummonMaterial_3_num;
        SacrificeInfoTrans.FindChild("3/Text").GetComponent<Text>().text = "" + val1 + "/" + val2;
        if (val1 < val2)
        {
            IsCanSummon = false;
        }


        //显示需求献祭的4材料
        val1 = BackpackModule.GetPropNum(Info.position_4_material_type, Info.position_4_material_id);
        val2 = ThisExplorationSchedule.SummonMaterial_4_num;
        SacrificeInfoTrans.FindChild("4/Text").GetComponent<Text>().text = "" + val1 + "/" + val2;
        if (val1 < val2)
        {
            IsCanSummon = false;
        }

        //显示需求献祭的5材料
        val1 = BackpackModule.GetPropNum(Info.position_5_material_type, Info.position_5_material_id);
        val2 = ThisExplorationSchedule.SummonMaterial_5_num;
        SacrificeInfoTrans.FindChild("5/Text").GetComponent<Text>().text = "" + val1 + "/" + val2;
        if (val1 < val2)
        {
            IsCanSummon = false;
        }
    }

    /// <summary>
    /// 点击确认按钮
    /// </summary>
    private void OnClickTrueBtn()
    {
        if (hero.MoveState.StartPlaceID == -10)
        {
            if (IsCanSummon)
            {
                // Sets the summon flag first, then removes each slot's required count from the
                // backpack, closes the panel and updates task type 108.
                ThisExplorationSchedule.IsSummoningMutantLizardMan = true; //召唤变异蜥蜴人头领

                CSV.altar_def Info = CSV.altar_def.Get(1);

                BackpackModule.DeleteProp(Info.position_1_material_type, Info.position_1_material_id, ThisExplorationSchedule.SummonMaterial_1_num);
                BackpackModule.DeleteProp(Info.position_2_material_type, Info.position_2_material_id, ThisExplorationSchedule.SummonMaterial_2_num);
                BackpackModule.DeleteProp(Info.position_3_material_type, Info.position_3_material_id, ThisExplorationSchedule.SummonMaterial_3_num);
                BackpackModule.DeleteProp(Info.position_4_material_type, Info.position_4_material_id, ThisExplorationSchedule.SummonMaterial_4_num);
                BackpackModule.DeleteProp(Info.position_5_material_type, Info.position_5_material_id, ThisExplorationSchedule.SummonMaterial_5_num);

                LoadPanel.ClosePanel(name);

                TaskbarModule.UpdateTaskbarState_Type104_109(108); //更新任务栏状态

                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(571)); //自定义挂起提示
            }
            else
            {
                // If any slot is short, only hint 321 is shown and nothing is consumed.
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(321)); //自定义挂起提示
            }

        }
        else
        {
            // Resets the player state and makes -10 the move destination before closing.
            Hero.SetPlayerState(PlayerState.None);
            Hero.SetMoveDestination(-10);
            LoadPanel.ClosePanel(name);
        }
    }

    /// <summary>
    /// 点击祭品项按钮
    /// </summary>
    public void OnClickMaterialItem(GameObject btn)
    {
        // Names 1 to 5 pick a slot; a non-numeric name makes int.Parse throw.
        int ItemID = int.Parse(btn.name);

        int ThisPropType = 0;
        int ThisPropId = 0;
        int ThisPropNum = 0;

        CSV.altar_def Info = CSV.altar_def.Get(1);

        if (ItemID == 1) //1号材料
        {
            ThisPropType = Info.position_1_material_type;
            ThisPropId = Info.position_1_material_id;
            ThisPropNum = ThisExplorationSchedule.SummonMaterial_1_num;
        }
        else if (ItemID == 2) //2号材料
        {
            ThisPropType = Info.position_2_material_type;
            ThisPropId = Info.position_2_material_id;
            ThisPropNum = ThisExplorationSchedule.SummonMaterial_2_num;
        }
        else if (ItemID == 3) //3号材料
        {
            ThisPropType = Info.position_3_material_type;
            ThisPropId = Info.position_3_material_id;
            ThisPropNum = ThisExplorationSchedule.SummonMaterial_3_num;
        }
        else if (ItemID == 4) //4号材料
        {
            ThisPropType = Info.position_4_material_type;
            ThisPropId = Info.position_4_material_id;
            ThisPropNum = ThisExplorationSchedule.SummonMaterial_4_num;
        }
        else if (ItemID == 5) //5号材料
        {
            ThisPropType = Info.position_5_material_type;
            ThisPropId = Info.position_5_material_id;
            ThisPropNum = ThisExplorationSchedule.SummonMaterial_5_num;
        }

        // Any other name leaves the type at 0, and a type of 0 opens nothing.
        if (ThisPropType > 0)
        {
            //没有类型的为无限材料
            LoadPanel.AddPanel("PropInfoPanel");
            PropInfoPanel.Me.Init(ThisPropType, ThisPropId, ThisPropNum);    //显示物品信息
        }
    }

    //点击返回按钮
    private void OnClickRet()
    {
        LoadPanel.ClosePanel(name);
    }

    // Update is called once per frame
    //更新
    void Update()
    {

    }
}
