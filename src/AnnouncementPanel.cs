/*
 * Fills the announcement screen from the notice table. Row 1 is the main title and row 2 the
 * subtitle; rows from 100 up build the closing text, and all other rows build the body. Rows are
 * appended in the table's enumeration order.
 */
using UnityEngine.EventSystems;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 游戏公告界面
/// </summary>
public class AnnouncementPanel : MonoBehaviour
{

    private Transform TipsTrans = null; //提示父节点


    private Text TitleText = null; //游戏主标题文本
    private Text HeadText = null; //游戏子标题文本
    private Text DescText = null; //游戏描述头文本
    private Text EndText = null; //游戏描述尾部文本

    private Button RetBtn = null; //返回按钮

    // Use this for initialization
    void Start()
    {
        TipsTrans = transform.FindChild("Tips"); //提示文本
        TipsTrans.FindChild("1/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(533);

        TitleText = transform.FindChild("1/Title").GetComponent<Text>();
        HeadText = transform.FindChild("1/Head").GetComponent<Text>();
        DescText = transform.FindChild("1/Desc").GetComponent<Text>();
        EndText = transform.FindChild("1/End").GetComponent<Text>();

        RetBtn = transform.FindChild("Ret").GetComponent<Button>();
        RetBtn.onClick.AddListener(OnClose);

        Init();
    }

    //初始化数据
    private void Init()
    {
        // Both texts are cleared first because the loop appends to them line by line.
        DescText.text = ""; //描述文本
        EndText.text = ""; //描述结尾文本

        foreach (KeyValuePair<int, CSV.notice_def> kvp in CSV.notice_def.ms_table)
        {
            if (kvp.Value.id == 1) //主标题
            {
                TitleText.text = DescFormat.GetDesc(kvp.Value.desc); //标题文本
            }
            else if (kvp.Value.id == 2) //子标题
            {
                HeadText.text = DescFormat.GetDesc(kvp.Value.desc); //子标题文本
            }
            else if (kvp.Value.id >= 100) //结尾描述
            {
                // A desc of "0" adds an empty line instead of looked-up text.
                if (kvp.Value.desc == "0")
                {
                    EndText.text += "\n";
                }
                else
                {
                    EndText.text += DescFormat.GetDesc(kvp.Value.desc) + "\n";
                }
            }
            else //其他描述
            {
                if (kvp.Value.desc == "0")
                {
                    DescText.text += "\n";
                }
                else
                {
                    string val =DescFormat.GetDesc(kvp.Value.desc);
                    // Only body lines swap spaces for non-breaking spaces, so wrapping never
                    // splits there; closing lines keep plain spaces.
                    if (val.Contains(" "))
                    {
                        val = val.Replace(" ", "\u00A0");
                    }
                    DescText.text += val + "\n"; //描述文本
                }
                
            }
        }
    }

    //关闭界面
    private void OnClose()
    {
        LoadPanel.ClosePanel(name);
    }

    // Update is called once per frame

    //更新
    void Update()
    {

    }
}
