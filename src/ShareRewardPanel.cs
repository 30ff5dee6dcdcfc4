/*
 * Grants the weekly share reward when it opens: if the current week number is past the stored
 * share week, it stores the current week and adds 400 of prop 201; otherwise it shows an
 * already-claimed message. Both buttons only close the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using CSV;

public class ShareRewardPanel : MonoBehaviour
{
    private static ShareRewardPanel ms_me;
    public static ShareRewardPanel Me { get { return ms_me; } }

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
        TitleText.text = DescFormat.GetWorldStockDesc(699);
        var bjTime = TimeFormat.GetBeijingTime();
        var s1970 = new System.DateTime(1970, 1, 1);
        var ts = new System.TimeSpan(bjTime.Ticks - s1970.Ticks);
        var betweenWeek = (int)(ts.TotalSeconds / (float)604800);
        // ThisExplorationSchedule is set in Start before Init is called, so it is available here.
        if (betweenWeek > int.Parse(ThisExplorationSchedule.GetShareTime))
        {
            // The week is stored before the prop is added, so reopening in the same week takes the
            // else branch; e.g. stored "2", current week 3 grants once and stores "3".
            ThisExplorationSchedule.GetShareTime = string.Empty + betweenWeek;
            var dropProp = PropModule.GetPropName(201, 0) + "*400";
            DescText.text = string.Format(DescFormat.GetWorldStockDesc(693), dropProp);
            DropModule.AddDropProp(201, 1, 400);
        }
        else
        {
            DescText.text = string.Empty + DescFormat.GetWorldStockDesc(704);
        }
        // The two extra lines are appended in both branches.
        DescText.text += "\n\n" + DescFormat.GetWorldStockDesc(694) + "\n" + DescFormat.GetWorldStockDesc(695);

        TrueBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
    }

    private void OnClickTrue()
    {
        LoadPanel.ClosePanel(name);
    }

    private void OnClickFalse()
    {
        LoadPanel.ClosePanel(name);
    }
}
