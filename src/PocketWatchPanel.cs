/*
 * Shows the exploration pocket-watch time from the player's exploration schedule. The time appears
 * as rotated clock hands, an HH:MM:SS label and an AM/PM tag. Start caches the child widgets,
 * reads the schedule once and then fills the panel. Both buttons only close it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class PocketWatchPanel : MonoBehaviour
{

    //标题文字
    private Text TitleText;
    //描述文字
    private Text DescText;
    //时针
    private Transform HourHandTrans;
    //分针
    private Transform MinuteHandTrans;
    //秒针
    private Transform SecondHandTrans;
    //AM还是PM
    private Text TimeSlotText;
    //探索秘境时的时间
    private ExplorationSchedule ThisExplorationSchedule;
    //确认按钮
    private Button TrueBtn;
    //返回按钮
    private Button RetBtn;


    /// <summary>
    /// The child lookups must finish before Init, which writes into every cached widget and reads
    /// ThisExplorationSchedule. The schedule is read only here, so later changes are not shown
    /// while this instance stays alive.
    /// </summary>
    void Start()
    {
        TitleText = transform.FindChild("Title").GetComponent<Text>();
        RetBtn = transform.FindChild("Ret").GetComponent<Button>();
        TrueBtn = transform.FindChild("Button").GetComponent<Button>();
        HourHandTrans = transform.FindChild("HourHand");
        MinuteHandTrans = transform.FindChild("MinuteHand");
        SecondHandTrans = transform.FindChild("SecondHand");
        DescText = transform.FindChild("Desc").GetComponent<Text>();
        TimeSlotText = transform.FindChild("TimeSlot/Text").GetComponent<Text>();
        ThisExplorationSchedule = PlayerData.Me.GetexplorationSchedule();
        TrueBtn.onClick.AddListener(OnClickBtn);
        RetBtn.onClick.AddListener(OnClickRet);
        Init();
    }

    /// <summary>
    /// 得到时间字符串
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    private string GetTimeDEsc(int time)
    {
        // Pads single digits to two characters so the label keeps a fixed width: 7 gives "07", 12
        // gives "12".
        if (time < 10)
        {
            return "0" + time;
        }
        else
        {
            return string.Empty + time;
        }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    private void Init()
    {
        //CSV_riddle_def
        TitleText.text = DescFormat.GetDesc(CSV.riddle_def.Get(3).riddle_name);
        //CSV_role_string_def 确认
        TrueBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
        //CSV_role_string_def 指针停止了...
        DescText.text = DescFormat.GetWorldStockDesc(385); ;
        // Each hour turns the hand 30 degrees (360/12), and each minute or second turns it 6
        // degrees (360/60). The angle is negated because a positive z rotation turns
        // counterclockwise, so 3 hours gives -90, a clockwise quarter turn. The hour hand does not
        // move with the minutes.
        HourHandTrans.localEulerAngles = new Vector3(0f, 0f, 0-ThisExplorationSchedule.PocketWatch_Hour * 30);
        MinuteHandTrans.localEulerAngles = new Vector3(0f, 0f, 0-ThisExplorationSchedule.PocketWatch_Minutes * 6);
        SecondHandTrans.localEulerAngles = new Vector3(0f, 0f, 0-ThisExplorationSchedule.PocketWatch_Seconds * 6);
        transform.FindChild("Time/Text").GetComponent<Text>().text = GetTimeDEsc(ThisExplorationSchedule.PocketWatch_Hour) + ":" + GetTimeDEsc(ThisExplorationSchedule.PocketWatch_Minutes) + ":" + GetTimeDEsc(ThisExplorationSchedule.PocketWatch_Seconds);
        // Only hours above 12 show PM; hour 12 and below show AM.
        if (ThisExplorationSchedule.PocketWatch_Hour > 12)
        {
            TimeSlotText.text = "PM";
        }
        else
        {
            TimeSlotText.text = "AM";
        }
    }

    /// <summary>
    /// 点击确认
    /// </summary>
    private void OnClickBtn()
    {
        // Confirm and return both close the panel by this GameObject's name.
        LoadPanel.ClosePanel(name);
    }

    /// <summary>
    /// 关闭面板
    /// </summary>
    private void OnClickRet()
    {
        LoadPanel.ClosePanel(name);
    }
    
	void Update()
    {
        
	}
}
