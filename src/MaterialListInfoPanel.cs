/*
 * Shows a titled list of required materials, each next to the amount the backpack holds, with any
 * material the player is short of shown in red. Awake caches the child widgets and publishes the
 * instance through Me, and Start wires both buttons. Init is called by whoever opens the panel,
 * after Awake, to fill the text. Both buttons only close the panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CSV;
using System.IO.Ports;
using ICSharpCode.SharpZipLib.Zip;

/// <summary>
/// 材料清单信息界面
/// </summary>
public class MaterialListInfoPanel : MonoBehaviour
{
    //myself
    private static MaterialListInfoPanel ms_me;
    private Text titleText;
    private Text DescText;

    //button List
    private Button TrueBtn;
    private Button RetBtn;

    //Getter
    public static MaterialListInfoPanel Me
    {
        // Returns the instance whose Awake ran most recently; it is null until one has run.
        get { return ms_me; }
    }
    void Awake()
    {
        ms_me = this;
        
        // The child names must match the prefab, or GetComponent is called on a missing child and
        // throws.
        titleText = transform.FindChild("Title").GetComponent<Text>();
        DescText = transform.FindChild("Desc").GetComponent<Text>();
        RetBtn = transform.FindChild("Ret").GetComponent<Button>();
        TrueBtn = transform.FindChild("Button").GetComponent<Button>();
        
    }
    void Start()
    {
        TrueBtn.onClick.AddListener(OnClickBtn);
        RetBtn.onClick.AddListener(OnClickRet);
    }
    /// <summary>
    /// 初始化
    /// </summary>
    public void Init(string titleName,int[] MaterialType, int[] MaterialID, int[] MaterialNum)
    {
        
        // The three arrays are parallel and indexed together; MaterialType sets the count, so a
        // shorter MaterialID or MaterialNum array throws.
        titleText.text = titleName;
        TrueBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);

        string str = string.Empty;
        for (int i = 0; i < MaterialType.Length; i++)
        {
            // A newline is added only between entries, so the text has no leading or trailing
            // blank line.
            if (str != string.Empty)
                str += "\n";
            int num = BackpackModule.GetPropNum(MaterialType[i], MaterialID[i]);
            // Holding 5 of 5 prints "5/5" in plain text; holding 3 of 5 wraps "3/5" in the red
            // color tag.
            if (num >= MaterialNum[i])
            {
                str += PropModule.GetPropName(MaterialType[i], MaterialID[i]) + DescFormat.GetWorldStockDesc(45) + num
                    + "/" + MaterialNum[i];
            }
            else
            {
                str += PropModule.GetPropName(MaterialType[i], MaterialID[i]) + DescFormat.GetWorldStockDesc(45) + "<color=#ab0e0e>" + num
                    + "/" + MaterialNum[i] + "</color>";
            }
        }
        DescText.text = str;
    }
    //按键点击
    private void OnClickBtn()
    {
        // ClosePanel is given this GameObject's name, so the panel object's name must be the one
        // LoadPanel opened it under.
        LoadPanel.ClosePanel(name);
    }
    private void OnClickRet()
    {
        LoadPanel.ClosePanel(name);
    }
    void Update()
    {
    }
}
