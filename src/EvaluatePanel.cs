/*
 * Asks the player to leave a review. Start wires the buttons and fills the texts. Confirm opens an
 * external review page and, half a second later, opens the reward panel and marks the player as
 * having evaluated. Cancel only closes the panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using CSV;

/// <summary>
/// 评价
/// </summary>
public class EvaluatePanel : MonoBehaviour
{
    private static EvaluatePanel ms_me;                                                       //单例  
    public static EvaluatePanel Me
    {
        get { return ms_me; }
    }

    private Text TitleText;            //标题
    private Text DescText;             //介绍
    private Button TrueBtn;            //确认按钮
    private Button RetBtn;             //返回按钮

    private bool IsClickTrue;  //是否已点击确定按钮，进行延时打开界面

    void Awake()
    {
        ms_me = this;

        TitleText = transform.FindChild("Title").GetComponent<Text>();
        DescText = transform.FindChild("Desc").GetComponent<Text>();
        TrueBtn = transform.FindChild("Button").GetComponent<Button>();
        RetBtn = transform.FindChild("Ret").GetComponent<Button>();
    }

    void Start()
    {
        TrueBtn.onClick.AddListener(OnClickTrue);
        RetBtn.onClick.AddListener(OnClickFalse);

        Init();
    }

    void Init()
    {
        TitleText.text = DescFormat.GetWorldStockDesc(697);
        DescText.text = DescFormat.GetWorldStockDesc(692);
        // Table text marks line breaks with <br>, which UI Text would show literally, so they are
        // turned into newlines.
        if (DescText.text.Contains("<br>"))
        {
            DescText.text = DescText.text.Replace("<br>", "\n");
        }
        TrueBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(167);
    }

    /// <summary>
    /// 确定按钮
    /// </summary>
    void OnClickTrue()
    {
        Application.OpenURL("https://itunes.apple.com/cn/app/idYOUR_APP_ID?action=write-review");

        // The URL opens on every click, but the flag lets only one delayed reward coroutine run at
        // a time; the coroutine clears it when it finishes.
        if (!IsClickTrue)
        {
            IsClickTrue = true;
            StartCoroutine(WaitShowReward());
        }
    }

    IEnumerator WaitShowReward()
    {
        // The delay runs in scaled time, so the reward panel waits half a second of game time
        // after the click.
        yield return new WaitForSeconds(0.5f);

        LoadPanel.AddPanel("EvaluateRewardPanel");

        PlayerData.Me.GetGSystem().IsHaveEvaluate = true;

        IsClickTrue = false;
    }

    /// <summary>
    /// 取消按钮
    /// </summary>
    void OnClickFalse()
    {
        LoadPanel.ClosePanel(transform.name);
    }

}
