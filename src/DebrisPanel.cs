/*
 * Shows a grid of record pieces grouped into units from record_def and lets the player open the
 * description of a collected piece. Start caches the UI, hooks both close buttons and fills the
 * grid. OnClickUnit chooses between DebrisInfoPanel and a hint by checking the player's volume ID
 * list.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class DebrisPanel : MonoBehaviour
{
    private Text TitleText;
    private Text SecondTitleText;
    private Button TrueBtn;
    private Transform ContentTrans;
    // Use this for initialization
    void Start()
    {
        TitleText = transform.FindChild("Title").GetComponent<Text>();
        SecondTitleText = transform.FindChild("SecondTitle/Text").GetComponent<Text>();
        TrueBtn = transform.FindChild("Button").GetComponent<Button>();
        ContentTrans = transform.FindChild("Scroll View/Viewport/Content");
        TrueBtn.onClick.AddListener(OnClickTrue);
        transform.FindChild("Ret").GetComponent<Button>().onClick.AddListener(OnCclickRet);
        Init();
    }

    private void Init()
    {
        TitleText.text = DescFormat.GetWorldStockDesc(33);
        TrueBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
        SecondTitleText.text = DescFormat.GetDesc(CSV.record_def.Get(1).record_unit_name);
        // Assumes record_def IDs run from 1 to its row count. A unit without a child named by its
        // index is skipped, but every record ID listed for a present unit must have a matching
        // child under it.
        for (int i = 1; i <= CSV.record_def.ms_table.Count; i++)
        {
            Transform tmpUnitChildTrans = ContentTrans.FindChild(i.ToString());
            if (tmpUnitChildTrans != null)
            {
                int[] tmpRecordIDList = CSV.record_def.Get(i).record_unit_include;
                List<int> tmpDebrisList =  PlayerData.Me.GetVolumeIDList();
                for (int j = 0; j < tmpRecordIDList.Length; j++)
                {
                    // A collected piece uses the sprite named by its ID, and an uncollected one
                    // uses the same name with _1 appended; for example, 12 and 12_1.
                    if (tmpDebrisList.Contains(tmpRecordIDList[j]))
                    {
                        tmpUnitChildTrans.FindChild(tmpRecordIDList[j].ToString()).GetComponent<Image>().sprite = LoadSprite.GetStoryDebris(tmpRecordIDList[j].ToString());
                    }
                    else
                    {
                        tmpUnitChildTrans.FindChild(tmpRecordIDList[j].ToString()).GetComponent<Image>().sprite = LoadSprite.GetStoryDebris(tmpRecordIDList[j] + "_1");
                    }
                }
            }
        }
    }

    private void OnClickTrue()
    {
        LoadPanel.ClosePanel(name);
    }

    private void OnCclickRet()
    {
        LoadPanel.ClosePanel(name);
    }

    public void OnClickUnit(GameObject btn)
    {
        // The clicked object's name is used as the record ID, so a non-numeric name throws
        // FormatException.
        int tmpID = int.Parse(btn.name);
        List<int> tmpDebrisList = PlayerData.Me.GetVolumeIDList();
        if (tmpDebrisList.Contains(tmpID))
        {
            LoadPanel.AddPanel("DebrisInfoPanel");
            DebrisInfoPanel.Me.Init(tmpID);
        }
        else
        {
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(203));//你还没有获得该碎片的描述内容
        }
    }
}
