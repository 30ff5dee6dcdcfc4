/*
 * Share screen that shows the share text and a hint on whether this week's share reward is still
 * open, then opens a store page and, half a second later, the reward panel. Whether the reward is
 * open is decided by comparing the current week number with the week stored in the exploration
 * schedule, the same test SharePetPanel and ShareRewardPanel use.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CSV;

public class SharePanel : MonoBehaviour
{
    private static SharePanel ms_me;
    public static SharePanel Me { get { return ms_me; } }

    private Text TitleText;
    private Text DescText;
    private Text HintText;
    private Button TrueBtn;
    private Button RetBtn;

    private bool IsClickTrue;


    private void Awake()
    {
        ms_me = this;
        TitleText = transform.FindChild("Title").GetComponent<Text>();
        DescText = transform.FindChild("Desc").GetComponent<Text>();
        HintText = transform.FindChild("Hint").GetComponent<Text>();

        TrueBtn = transform.FindChild("Button").GetComponent<Button>();
        RetBtn = transform.FindChild("Ret").GetComponent<Button>();
    }

    void Start()
    {
        TrueBtn.onClick.AddListener(OnClickTrue);
        RetBtn.onClick.AddListener(OnClickFalse);
        Init();
    }

    private void Init()
    {
        TitleText.text = DescFormat.GetWorldStockDesc(699);
        DescText.text = DescFormat.GetWorldStockDesc(700);
        if (DescText.text.Contains("<br>")) DescText.text = DescText.text.Replace("<br>", "\n");

        HintText.text = DescFormat.GetWorldStockDesc(701);
        // Weeks since 1970-01-01 by the returned clock: 1,209,600 seconds divided by 604800
        // (seconds in a week) gives 2, and the int cast truncates partial weeks.
        var bjTime = TimeFormat.GetBeijingTime();
        var s1970 = new System.DateTime(1970, 1, 1);
        var ts = new System.TimeSpan(bjTime.Ticks - s1970.Ticks);
        var betweenWeek = (int)(ts.TotalSeconds / (float)604800);

        // A current week greater than the stored week means the reward has not been claimed yet;
        // int.Parse throws if the stored value is not a number.
        if (betweenWeek > int.Parse(PlayerData.Me.GetexplorationSchedule().GetShareTime))
        {
            HintText.text += DescFormat.GetWorldStockDesc(703);
        }
        else
        {
            HintText.text += DescFormat.GetWorldStockDesc(702);
        }

        TrueBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(167);
    }

    private void OnClickTrue()
    {
        Application.OpenURL("https://apps.apple.com/cn/app/idYOUR_APP_ID");
        // The flag keeps repeated clicks during the half-second wait from queuing more than one
        // reward panel, and it is cleared once that panel is added.
        if (!IsClickTrue)
        {
            IsClickTrue = true;
            StartCoroutine(WaitShowReward());
        }
    }

    private IEnumerator WaitShowReward()
    {
        yield return new WaitForSeconds(0.5f);

        LoadPanel.AddPanel("ShareRewardPanel");
        IsClickTrue = false;
    }

    private void OnClickFalse()
    {
        LoadPanel.ClosePanel(name);
    }
}
