/*
 * Lists reward entries as cloned rows inside a scroll view and opens a detail panel for a clicked
 * row. Init parses each entry string, clones the hidden Item template under the content transform,
 * and keeps the list so OnClickMaterial can parse the same entry again from the row's index. Awake
 * must run before Init, because it caches the child widgets and sets Me.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using CSV;
public class ShowRewardPanel : MonoBehaviour
{
    private static ShowRewardPanel ms_me;
    private Text TitleText;
    private Button RetBtn;
    private Button TrueBtn;
    private Transform ItemTrans;
    private Transform ContentTrans;
    private List<string> ThisDropList;

    public static ShowRewardPanel Me
    {
        get { return ms_me; }
    }

    void Awake()
    {
        ms_me=this;
        TitleText=transform.FindChild("Title").GetComponent<Text>();
        RetBtn = transform.FindChild("Ret").GetComponent<Button>();
        TrueBtn = transform.FindChild("Button").GetComponent<Button>();
        ItemTrans = transform.FindChild("Item");
        ContentTrans = transform.FindChild("Scroll View/Viewport/Content");
    }
    // Use this for initialization
    void Start()
    {
        TrueBtn.onClick.AddListener(OnClose);
        RetBtn.onClick.AddListener(OnClose);
    }

    /// <summary>
    /// Each entry is split on '|' into at least three parts, and the value after '=' in each part
    /// is read in order as type, prop ID and count. For example, "a=1|b=20|c=3" gives type 1, ID 20
    /// and count 3. A null list adds no rows, but the title and button text are still set.
    /// </summary>
    public void Init(List<string> DropInfoList)
    {
        TitleText.text = DescFormat.GetWorldStockDesc(605);
        ThisDropList = DropInfoList;
        if (DropInfoList != null)
        {
            for (int i = 0; i < DropInfoList.Count; i++)
            {
                string[] str = DropInfoList[i].Split('|');
                int type = int.Parse(str[0].Split('=')[1]);
                int propID = int.Parse(str[1].Split('=')[1]);
                int NUM = int.Parse(str[2].Split('=')[1]);
                Transform tbj = GameObject.Instantiate<Transform>(ItemTrans);
                tbj.gameObject.SetActive(true);
                tbj.SetParent(ContentTrans);
                tbj.localScale = Vector3.one;
                tbj.FindChild("Image").GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(type, propID);
                tbj.FindChild("Name").GetComponent<Text>().text = PropModule.GetPropName(type, propID);
                tbj.FindChild("Num").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(413) + NUM;
                // The row is named after its list index, and OnClickMaterial parses that name back
                // to find the entry.
                tbj.name=string.Empty+i;
            }
        }
        TrueBtn.transform.FindChild("Text").GetComponent<Text>().text=DescFormat.GetWorldStockDesc(111);
    }

    void OnClose()
    {
        LoadPanel.ClosePanel(name);
    }

    /// <summary>
    /// btn must be a row created by Init, because its name is read as the index into ThisDropList.
    /// </summary>
    public void OnClickMaterial(GameObject btn)
    {
        int num = int.Parse(btn.transform.name);
        string[] str = ThisDropList[num].Split('|');
        int type = int.Parse(str[0].Split('=')[1]);
        int propID = int.Parse(str[1].Split('=')[1]);
        int NUM = int.Parse(str[2].Split('=')[1]);
        LoadPanel.AddPanel("PropInfoPanel");
        PropInfoPanel.Me.Init(type, propID, NUM, false, null, null, false);
    }


    void Update()
    {

    }
}
