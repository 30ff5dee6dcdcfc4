using UnityEngine;

/// <summary>
/// The Game Center leaderboards of the four ranking kinds that LeaderboardPanel shows.
/// </summary>
public class LeaderboardMoudle : MonoBehaviour
{
    /// <summary>
    /// The leaderboard id of a ranking kind: 1 survival days, 2 animals killed, 3 tools made,
    /// 4 task points. Kind 4 is "score", the board TaskChallengePanel reports to.
    /// </summary>
    public static string GetRankName(int RankType)
    {
        switch (RankType)
        {
            case 1:
                return "days";
            case 2:
                return "killanimal";
            case 3:
                return "makeprop";
            case 4:
                return "score";
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// The board keeps the best score; GameCenterManager drops it while the player is not signed
    /// in, as off iOS.
    /// </summary>
    public static void SubmitKillAnimalScore(int KillAnimal)
    {
        GameCenterManager.GetInstance().ReportScore(GetRankName(2), KillAnimal);
    }

    public static void SubmitDaysScore(int SurvivalDays)
    {
        GameCenterManager.GetInstance().ReportScore(GetRankName(1), SurvivalDays);
    }
}
