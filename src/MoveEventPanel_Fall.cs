/*
 * Shows the outcome of a drop event and applies it. Init reads the event row and picks one random
 * closing description. It then resolves the event's drop list, writes each drop as an attribute
 * name with an amount, and hands the list to DropModule. When the drop list is null or empty, an
 * extra line is added to the description instead. Init writes into the widgets cached by Awake, so
 * it must run after Awake. Every button here closes the panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CSV;
using System.IO.Ports;
using ICSharpCode.SharpZipLib.Zip;

/// <summary>
/// 掉落事件界面1
/// </summary>
public class MoveEventPanel_Fall : MonoBehaviour
{
    //myself
    private static MoveEventPanel_Fall ms_me;
    private Text TitleText;
    private Text DescText;
    private Text LossText;
    private Button TrueBtn;
    private Button RetBtn;

    //Getter
    public static MoveEventPanel_Fall Me
    {
        get { return ms_me; }
    }

    void Awake()
    {
        ms_me = this;

        TitleText = transform.FindChild("Title").GetComponent<Text>();
        DescText = transform.FindChild("Desc").GetComponent<Text>();
        TrueBtn = transform.FindChild("True").GetComponent<Button>();
        RetBtn = transform.FindChild("Ret").GetComponent<Button>();
        LossText = transform.FindChild("Loss").GetComponent<Text>();
    }
    void Start()
    {
        TrueBtn.onClick.AddListener(OnClickTrueBtn);
        RetBtn.onClick.AddListener(OnClickRetBtn);
        this.transform.FindChild("Ret").GetComponent<Button>().onClick.AddListener(OnClickTrueBtn);
    }
    /// <summary>
    /// 初始化
    /// </summary>
    public void Init(int EventID)
    {
        CSV.instance_event_def instance_event = CSV.instance_event_def.Get(EventID);
        TitleText.text = DescFormat.GetWorldStockDesc(558);
        // Random.Range with int bounds excludes the upper bound, so the index runs from 0 to
        // Length-1; end_ui_disp must not be empty.
        DescText.text = DescFormat.GetDesc(instance_event.end_ui_disp[Random.Range(0, instance_event.end_ui_disp.Length)]);
        List<string> drop = DropModule.AnalysisDrop(instance_event.drop_id);
        LossText.text = DescFormat.GetWorldStockDesc(559);
        if (drop != null && drop.Count > 0)
        {
            string attr = string.Empty;
            for (int i = 0; i < drop.Count; i++)
            {
                // Each drop string is split on '|' into key=value fields, and only the value after
                // '=' in each of the first three is used. For example "a=1|b=7|c=-3" gives type 1,
                // attribute id 7, amount -3.
                string[] strs = drop[i].Split('|');
                int type = int.Parse(strs[0].Split('=')[1]);
                int attrID = int.Parse(strs[1].Split('=')[1]);
                int num = int.Parse(strs[2].Split('=')[1]);
                // A negative amount already carries its own minus sign, so it is appended as is; a
                // non-negative amount gets a "-" in front. Both -3 and 3 therefore display as
                // "-3".
                if (num < 0)
                {
                    attr += DescFormat.GetDesc(role_attribute_def.Get(attrID).attribute_name) + num;
                }
                else
                {
                    attr += DescFormat.GetDesc(role_attribute_def.Get(attrID).attribute_name) + "-" + num;
                }
            }
            // The drop lines go after the heading text already put into LossText, on a new line.
            this.LossText.text += ("\n" +attr);
            // The drops are applied only after the text is built, and only when the list is not
            // empty.
            DropModule.AddDropProp(drop);
        }
        else
        {
            this.DescText.text +="\n"+ DescFormat.GetWorldStockDesc(347);
        }
        TrueBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
    }
    //按键点击
    private void OnClickTrueBtn()
    {
        LoadPanel.ClosePanel(name);
    }
    private void OnClickRetBtn()
    {
        LoadPanel.ClosePanel(name);
    }
}
