/*
 * Grants and reports the drop of stone table entry 1. Start finds the labels and buttons, wires
 * both buttons to close the panel, and calls Init. Init fills the texts, rolls the entry's drop,
 * adds it to the player and sets the exploration schedule's IsSearchStone flag. The rewards are
 * therefore granted as soon as the panel starts, whichever button is pressed afterwards.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
public class StoneDropPanel : MonoBehaviour
{
    Text TitleText;
    Text DescText;
    Text HintText;
    ExplorationSchedule ThisExplorationSchedule;
    Button TrueBtn;
    Button RetBtn;
    // Use this for initialization
    void Start()
    {
        TitleText = transform.FindChild("Title").GetComponent<Text>();
        DescText = transform.FindChild("Desc").GetComponent<Text>();
        HintText = transform.FindChild("Hint").GetComponent<Text>();
        RetBtn = transform.FindChild("Ret").GetComponent<Button>();
        TrueBtn = transform.FindChild("Button").GetComponent<Button>();
        ThisExplorationSchedule = PlayerData.Me.GetexplorationSchedule();
        TrueBtn.onClick.AddListener(OnClickBtn);
        RetBtn.onClick.AddListener(OnClickRet);
        Init();
    }

    void Init()
    {
        CSV.stone_table_def ThisStoneTableDef = CSV.stone_table_def.Get(1);
        TitleText.text = DescFormat.GetDesc(ThisStoneTableDef.name);
        DescText.text = DescFormat.GetWorldStockDesc(329);
        HintText.text = DescFormat.GetWorldStockDesc(330);
        TrueBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
        // AnalysisDrop turns the entry's drop id into a list of drop strings, and AddDropProp then
        // grants them.
        List<string> CurrentDrops = DropModule.AnalysisDrop(ThisStoneTableDef.stone_table_drop_id);
        DropModule.AddDropProp(CurrentDrops);
        ThisExplorationSchedule.IsSearchStone = true;
    }

    void OnClickBtn()
    {
        LoadPanel.ClosePanel(this.name);
    }

    void OnClickRet()
    {
        LoadPanel.ClosePanel(this.name);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
