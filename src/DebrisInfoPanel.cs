/*
 * Shows the name and description of one record_content_def entry and adds its ID to the list from
 * PlayerData.Me.GetVolumeIDList cached in Awake. Init must be called after the panel is added, and
 * clicking the panel's own button closes it.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class DebrisInfoPanel : MonoBehaviour
{
    private static DebrisInfoPanel ms_me;
    private Text TitleText;
    private Text DescText;
    private Text HintText;

    private List<int> DebrisList;
    public static DebrisInfoPanel Me { get { return ms_me; } }

    void Awake()
    {
        ms_me = this;

        TitleText = transform.FindChild("Title").GetComponent<Text>();
        DescText = transform.FindChild("Desc").GetComponent<Text>();
        HintText = transform.FindChild("Hint").GetComponent<Text>();

        DebrisList = PlayerData.Me.GetVolumeIDList();
    }

    void Start()
    {
        transform.GetComponent<Button>().onClick.AddListener(OnClickClose);
    }

    public void Init(int DebrisID)
    {
        CSV.record_content_def tmpRecord = CSV.record_content_def.Get(DebrisID);
        TitleText.text = DescFormat.GetDesc(tmpRecord.record_name);
        DescText.text = DescFormat.GetDesc(tmpRecord.record_desc);
        HintText.text = DescFormat.GetWorldStockDesc(365);//点击关闭

        // The ID is added only once, so repeated Init calls for the same entry leave the list
        // unchanged.
        if (!DebrisList.Contains(DebrisID))
        {
            DebrisList.Add(DebrisID);
        }
    }

    private void OnClickClose()
    {
        LoadPanel.ClosePanel(name);
    }
}
