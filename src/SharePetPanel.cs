/*
 * Entry dialog for sharing: it shows a title and description and, on confirm, opens the reward
 * panel if this week's share was already recorded or the share panel if it was not. The week test
 * matches SharePanel: whole weeks since 1970-01-01 compared with the stored share week.
 */
using UnityEngine;
using UnityEngine.UI;
using CSV;

public class SharePetPanel : MonoBehaviour
{
    private static SharePetPanel ms_me;
    public static SharePetPanel Me { get { return ms_me; } }

    private Text TitleText;
    private Text DescText;
    private Button TrueBtn;
    private Button RetBtn;

    private GameSystem GSystem;
    private ExplorationSchedule ThisExplorationSchedule;

    private void Awake()
    {
        ms_me = this;
        TitleText = transform.FindChild("Title").GetComponent<Text>();
        DescText = transform.FindChild("Desc").GetComponent<Text>();
        TrueBtn = transform.FindChild("Button").GetComponent<Button>();
        RetBtn = transform.FindChild("Ret").GetComponent<Button>();
    }

    void Start()
    {
        GSystem = PlayerData.Me.GetGSystem();
        ThisExplorationSchedule = PlayerData.Me.GetexplorationSchedule();
        TrueBtn.onClick.AddListener(OnClickTrue);
        RetBtn.onClick.AddListener(OnClickFalse);
        Init();
    }


    private void Init()
    {
        TitleText.text = DescFormat.GetWorldStockDesc(706);

        DescText.text = string.Empty + DescFormat.GetWorldStockDesc(705);
        if (DescText.text.Contains("<br>")) DescText.text = DescText.text.Replace("<br>", "\n");

        TrueBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(167);
    }


    private void OnClickTrue()
    {
        var bjTime = TimeFormat.GetBeijingTime();
        var s1970 = new System.DateTime(1970, 1, 1);
        var ts = new System.TimeSpan(bjTime.Ticks - s1970.Ticks);
        var betweenWeek = (int)(ts.TotalSeconds / (float)604800);
        var exp = PlayerData.Me.GetexplorationSchedule();
        // At or below the stored week means the reward for this week has already been taken, so
        // the reward panel just shows its already-claimed text.
        if (betweenWeek <= int.Parse(exp.GetShareTime))
        {
            LoadPanel.AddPanel("ShareRewardPanel");
        }
        else
        {
            LoadPanel.AddPanel("SharePanel");
        }
        // This dialog closes after the next panel is added, whichever branch ran.
        LoadPanel.ClosePanel(name);
    }

    private void OnClickFalse()
    {
        LoadPanel.ClosePanel(name);
    }
}
