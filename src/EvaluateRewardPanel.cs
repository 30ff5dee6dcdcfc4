/*
 * Shows the review reward and grants it at most once per save. Start caches player data, wires
 * both buttons to close the panel and calls Init. Init checks the schedule flag to decide between
 * granting the item and showing a plain message.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using CSV;

/// <summary>
/// 评价奖励
/// </summary>
public class EvaluateRewardPanel : MonoBehaviour
{
    private static EvaluateRewardPanel ms_me;                                                       //单例  
    public static EvaluateRewardPanel Me
    {
        get { return ms_me; }
    }

    private Text TitleText;            //标题
    private Text DescText;             //介绍
    private Button TrueBtn;            //确认按钮
    private Button RetBtn;             //返回按钮

    private GameSystem GSystem;
    private ExplorationSchedule ThisExplorationSchedule; //行进表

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
        GSystem = PlayerData.Me.GetGSystem();

        ThisExplorationSchedule = PlayerData.Me.GetexplorationSchedule();

        TrueBtn.onClick.AddListener(OnClickTrue);
        RetBtn.onClick.AddListener(OnClickFalse);

        Init();
    }

    void Init()
    {
        TitleText.text = DescFormat.GetWorldStockDesc(691);

        // The flag is set before the item is added, so reopening the panel shows the
        // already-claimed text instead of granting again. The first opening adds two units of item
        // type 1, ID 10081, and names them with "*2".
        if (!ThisExplorationSchedule.IsGetEvaluateReward)
        {
            ThisExplorationSchedule.IsGetEvaluateReward = true;

            String itemName = PropModule.GetPropName(1,10081) + "*2";
            DescText.text = string.Format(DescFormat.GetWorldStockDesc(693),itemName);

            DropModule.AddDropProp(1,10081,2);
        }
        else
        {
            DescText.text = string.Empty + DescFormat.GetWorldStockDesc(696);
        }
        // Both branches end with the same two appended lines, separated from the main message by a
        // blank line.
        DescText.text += "\n\n" + DescFormat.GetWorldStockDesc(694) + "\n" + DescFormat.GetWorldStockDesc(695);

        TrueBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);


    }

    /// <summary>
    /// 确定按钮
    /// </summary>
    void OnClickTrue()
    {
        LoadPanel.ClosePanel(transform.name);
    }

    /// <summary>
    /// 取消按钮
    /// </summary>
    void OnClickFalse()
    {
        LoadPanel.ClosePanel(transform.name);
    }



}
