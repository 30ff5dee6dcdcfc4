/*
 * Shows the player's score for each of four chapters, plus their total, and offers a button that
 * opens a leaderboard. Awake takes the exploration schedule and achievement objects from
 * PlayerData and caches the child widgets. Start wires the buttons and calls Init, so the text is
 * filled once when the panel starts, with no caller needed, and is not refreshed afterward.
 * Chapter names come from achievement_role_def rows 1 to 4. Scores come from the four
 * TaskTipsNIntegral fields, matched to chapters by position.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CSV;
using System.IO.Ports;
using LitJson;
using ICSharpCode.SharpZipLib.Zip;

/// <summary>
/// 我的积分
/// </summary>
public class MyIntegralPanel : MonoBehaviour
{
    private static MyIntegralPanel ms_me;
    //talbe List
    private ExplorationSchedule ThisExplorationSchedule;
    /// <summary>
    /// Cached once in Awake; Init reads all four chapter scores and the total from it.
    /// </summary>
    private GameAchievement GAchievement;

    //button List
    private Button LookLeaderboadBtn;
    private Button TrueBtn;

    //text List
    private Text TitleText;
    private Text AllNumText;
    private Text HintText;

    //Transform List
    private Transform TipsTrans;
    /// <summary>
    /// Each chapter transform must have "Name" and "Num" text children, which Init fills.
    /// </summary>
    private Transform Chapter_1_Trans;
    private Transform Chapter_2_Trans;
    private Transform Chapter_3_Trans;
    private Transform Chapter_4_Trans;

    //getter
    public static MyIntegralPanel Me
    {
        get { return ms_me; }
    }
    void Awake()
    {
        ms_me = this;
        // PlayerData.Me must already exist when this panel wakes, or these lookups throw.
        ThisExplorationSchedule = PlayerData.Me.GetexplorationSchedule();
        GAchievement = PlayerData.Me.GetGAchievement();

        TitleText = transform.FindChild("Title").GetComponent<Text>();
        AllNumText = transform.FindChild("AllNum").GetComponent<Text>();
        HintText = transform.FindChild("Hint").GetComponent<Text>();

        Chapter_1_Trans = transform.FindChild("Chapter1");
        Chapter_2_Trans = transform.FindChild("Chapter2");
        Chapter_3_Trans = transform.FindChild("Chapter3");
        Chapter_4_Trans = transform.FindChild("Chapter4");
        TipsTrans = transform.FindChild("Tips");


        LookLeaderboadBtn = transform.FindChild("LookLeaderboad").GetComponent<Button>();
        TrueBtn = transform.FindChild("True").GetComponent<Button>();
    }
    void Start()
    {
        TrueBtn.onClick.AddListener(OnClickTrueBtn);
        LookLeaderboadBtn.onClick.AddListener(OnClickLookLeaderboadBtn);
        // Init runs after Awake has cached every widget reference, so it cannot hit an unset
        // field.
        Init();
    }
    /// <summary>
    /// 初始化消息
    /// </summary>
    private void Init()
    {
        //标题
        TitleText.text = DescFormat.GetWorldStockDesc(642);
        //积分
        TipsTrans.FindChild("1").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(643);
        TipsTrans.FindChild("2").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(644);
        // Row ids 1 to 4 pair with Chapter1 to Chapter4 in order; a missing row breaks Init here.
        Chapter_1_Trans.FindChild("Name").GetComponent<Text>().text = DescFormat.GetDesc(CSV.achievement_role_def.Get(1).stage_name);
        Chapter_2_Trans.FindChild("Name").GetComponent<Text>().text = DescFormat.GetDesc(CSV.achievement_role_def.Get(2).stage_name);
        Chapter_3_Trans.FindChild("Name").GetComponent<Text>().text = DescFormat.GetDesc(CSV.achievement_role_def.Get(3).stage_name);
        Chapter_4_Trans.FindChild("Name").GetComponent<Text>().text = DescFormat.GetDesc(CSV.achievement_role_def.Get(4).stage_name);

        // A score of 0 is shown as "???" instead of a number. For example 0 shows "???" and 120
        // shows "120".
        if (GAchievement.TaskTips1Integral == 0)
        {
            Chapter_1_Trans.FindChild("Num").GetComponent<Text>().text = "???";
        }
        else
        {
            Chapter_1_Trans.FindChild("Num").GetComponent<Text>().text = "" + GAchievement.TaskTips1Integral;
        }
        if (GAchievement.TaskTips2Integral == 0)
        {
            Chapter_2_Trans.FindChild("Num").GetComponent<Text>().text = "???";
        }
        else
        {
            Chapter_2_Trans.FindChild("Num").GetComponent<Text>().text = "" + GAchievement.TaskTips2Integral;
        }
        if (GAchievement.TaskTips3Integral == 0)
        {
            Chapter_3_Trans.FindChild("Num").GetComponent<Text>().text = "???";
        }
        else
        {
            Chapter_3_Trans.FindChild("Num").GetComponent<Text>().text = "" + GAchievement.TaskTips3Integral;
        }
        if (GAchievement.TaskTips4Integral == 0)
        {
            Chapter_4_Trans.FindChild("Num").GetComponent<Text>().text = "???";
        }
        else
        {
            Chapter_4_Trans.FindChild("Num").GetComponent<Text>().text = "" + GAchievement.TaskTips4Integral;
        }

        // The total adds the four raw fields, so chapters shown as "???" add nothing. Scores of 0,
        // 120, 0 and 30 give 150, appended after the label text.
        AllNumText.text = DescFormat.GetWorldStockDesc(655) + (GAchievement.TaskTips1Integral + GAchievement.TaskTips2Integral + GAchievement.TaskTips3Integral + GAchievement.TaskTips4Integral);
        HintText.text = DescFormat.GetWorldStockDesc(645);

        // 查看排行榜
        LookLeaderboadBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(646);

        // 确定
        TrueBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
    }

    /// <summary>
    /// 查看排行榜
    /// </summary>
    private void OnClickLookLeaderboadBtn()
    {
        // The leaderboard opens on top of this panel, which stays open. Init is called through Me
        // right after AddPanel, so this relies on that panel's instance being reachable by then.
        LoadPanel.AddPanel("LeaderboardPanel");
        LeaderboardPanel.Me.Init(4);
    }
    /// <summary>
    /// 确定点击关闭
    /// </summary>
    private void OnClickTrueBtn()
    {
        // Closes by this GameObject's name, the same way the other panels do.
        LoadPanel.ClosePanel(name);
    }

    void Update()
    {


    }


}
