/*
 * Shows the outcome of the challenge stage with the given tipsID. It lists the stage name, whether
 * it finished within the allowed time, the current and previous scores, and whether the current
 * score beats the stored best. Awake registers the instance as Me and caches player data and
 * texts; a caller then calls Init. Init evaluates IsNewRecord before UpdateHistoricalRecord copies
 * the current score into GAchievement, so the new-record text is decided against the old best. On
 * iPhone the sum of all four stored bests is then reported to Game Center.
 */
using UnityEngine;
using UnityEngine.UI;

public class TaskChallengePanel : MonoBehaviour
{
    static TaskChallengePanel ms_me;
    public static TaskChallengePanel Me
    {
        get { return ms_me; }
    }

    HomeInvasionInfo hInvasion;
    ExplorationSchedule ThisExplorationSchedule;
    GameAchievement GAchievement;
    Text TitleText, TipsNameText, TipsStateText, NowIntegral, OldIntegral;
    Button InfoBtn, TrueBtn;

    int TipsID;



    /// <summary>
    /// Caching here, not in Start, lets Init read these fields even when it is called before Start
    /// has run.
    /// </summary>
    void Awake()
    {
        ms_me = this;
        ThisExplorationSchedule = PlayerData.Me.GetexplorationSchedule();
        GAchievement = PlayerData.Me.GetGAchievement();
        hInvasion = PlayerData.Me.GethomeInvasion();
        TitleText = transform.FindChild("Title").GetComponent<Text>();
        TipsNameText = transform.FindChild("1").GetComponent<Text>();
        TipsStateText = transform.FindChild("2").GetComponent<Text>();
        NowIntegral = transform.FindChild("3").GetComponent<Text>();
        OldIntegral = transform.FindChild("4").GetComponent<Text>();
        InfoBtn = transform.FindChild("InfoBtn").GetComponent<Button>();
        TrueBtn = transform.FindChild("True").GetComponent<Button>();
    }

    void Start()
    {
        TrueBtn.onClick.AddListener(OnClickTrue);
        InfoBtn.onClick.AddListener(OnClickInfoBtn);
    }

    public void Init(int tipsID)
    {
        // IsChallengeSuccess, IsNewRecord and UpdateHistoricalRecord branch on 1, 2 and 3 and
        // treat any other value like 4.
        TipsID = tipsID;
        CSV.achievement_role_def csv = CSV.achievement_role_def.Get(tipsID);
        //标题
        TitleText.text = DescFormat.GetWorldStockDesc(634);
        //挑战关卡名称
        TipsNameText.text = DescFormat.GetWorldStockDesc(635) + DescFormat.GetDesc(csv.stage_name);
        //挑战状态
        if (IsChallengeSuccess())
        {
            TipsStateText.text = DescFormat.GetWorldStockDesc(636) + DescFormat.GetWorldStockDesc(637);
        }
        else
        {
            TipsStateText.text = DescFormat.GetWorldStockDesc(636) + DescFormat.GetWorldStockDesc(638);
        }
        //新纪录
        if (IsNewRecord())
        {
            // In the new-record case, further stock text is appended after the current score;
            // otherwise only the score follows the label.
            NowIntegral.text = DescFormat.GetWorldStockDesc(639) + TaskbarModule.GetNowIntegral(tipsID) + DescFormat.GetWorldStockDesc(49) + DescFormat.GetWorldStockDesc(641) + DescFormat.GetWorldStockDesc(50);
        }
        else
        {
            NowIntegral.text = DescFormat.GetWorldStockDesc(639) + TaskbarModule.GetNowIntegral(tipsID);
        }
        OldIntegral.text = DescFormat.GetWorldStockDesc(640) + TaskbarModule.GetOldIntegral(tipsID);
        TrueBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
        InfoBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(654);
        UpdateHistoricalRecord();
    }
    /// <summary>
    /// 是否挑战成功
    /// </summary>
    bool IsChallengeSuccess()
    {
        CSV.animal_attack_def csv = CSV.animal_attack_def.Get(1);
        // Elapsed world time since LastTipsEndTime; both values are stored as strings, and
        // long.Parse throws if either is not numeric.
        long WorldTime = long.Parse(PlayerData.Me.GetWorldInfo().WorldTime) - long.Parse(hInvasion.LastTipsEndTime);
        long CanChallengeTime = 0;
        if (TipsID == 1) { CanChallengeTime = csv.first_happen_time; }
        else if (TipsID == 2) { CanChallengeTime = csv.second_happen_time; }
        else if (TipsID == 3) { CanChallengeTime = csv.third_happen_time; }
        else { CanChallengeTime = csv.forth_happen_time; }
        // Example: first_happen_time 2 and LastBequeathTime 600 give a limit of 2 * 3600 + 600 =
        // 7800, so an elapsed value of 7800 or less counts as success.
        CanChallengeTime = CanChallengeTime * 3600 + long.Parse(hInvasion.LastBequeathTime);
        if (WorldTime <= CanChallengeTime)
            return true;
        else
            return false;
    }
    /// <summary>
    /// 是否创造新纪录
    /// </summary>
    bool IsNewRecord()
    {
        if (TipsID == 1)
        {
            // Strict less-than, so a current score equal to the stored best is not a new record.
            if (GAchievement.TaskTips1Integral < ThisExplorationSchedule.TaskTips1Integral)
                return true;
        }
        else if (TipsID == 2)
        {
            if (GAchievement.TaskTips2Integral < ThisExplorationSchedule.TaskTips2Integral)
                return true;
        }
        else if (TipsID == 3)
        {
            if (GAchievement.TaskTips3Integral < ThisExplorationSchedule.TaskTips3Integral)
                return true;
        }
        else
        {
            if (GAchievement.TaskTips4Integral < ThisExplorationSchedule.TaskTips4Integral)
                return true;
        }
        return false;
    }
    /// <summary>
    /// 更新历史记录
    /// </summary>
    void UpdateHistoricalRecord()
    {
        // Raises the stored best for this slot to the current score and never lowers it.
        if (TipsID == 1)
        {
            if (GAchievement.TaskTips1Integral < ThisExplorationSchedule.TaskTips1Integral)
            {
                GAchievement.TaskTips1Integral = ThisExplorationSchedule.TaskTips1Integral;
            }
        }
        else if (TipsID == 2)
        {
            if (GAchievement.TaskTips2Integral < ThisExplorationSchedule.TaskTips2Integral)
            {
                GAchievement.TaskTips2Integral = ThisExplorationSchedule.TaskTips2Integral;
            }
        }
        else if (TipsID == 3)
        {
            if (GAchievement.TaskTips3Integral < ThisExplorationSchedule.TaskTips3Integral)
            {
                GAchievement.TaskTips3Integral = ThisExplorationSchedule.TaskTips3Integral;
            }
        }
        else
        {
            if (GAchievement.TaskTips4Integral < ThisExplorationSchedule.TaskTips4Integral)
            {
                GAchievement.TaskTips4Integral = ThisExplorationSchedule.TaskTips4Integral;
            }
        }

        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // The reported value is the sum of all four slots, not just the one updated; for
            // example 10 + 0 + 5 + 0 reports 15.
            GameCenterManager.GetInstance().ReportScore("score", GAchievement.TaskTips1Integral + GAchievement.TaskTips2Integral + GAchievement.TaskTips3Integral + GAchievement.TaskTips4Integral);
        }
    }

    void OnClickTrue()
    {
        LoadPanel.ClosePanel(gameObject.name);
    }

    void OnClickInfoBtn()
    {
        // Opens MyIntegralPanel while this panel stays open.
        LoadPanel.AddPanel("MyIntegralPanel");
    }

    void Update()
    {

    }
}
