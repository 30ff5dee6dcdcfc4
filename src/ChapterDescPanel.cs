/*
 * Shows a chapter's name and description from instance_chapter_def in a dialog whose only button
 * closes it.
 */
using UnityEngine;
using UnityEngine.UI;
using CSV;

public class ChapterDescPanel : MonoBehaviour {

    private static ChapterDescPanel ms_me;//唯一实例

    private Text TitleText;//标题
    private Text DescText;//介绍内容
    private Button Btn;//确认按钮

    /// <summary>
    /// Returns the instance stored in Awake; callers use it to reach Init after the panel is
    /// loaded.
    /// </summary>
    public static ChapterDescPanel Me { get { return ms_me; } }

    void Awake()
    {
        //保存自身实例
        ms_me = this;
        TitleText = transform.FindChild("Title").GetComponent<Text>();
        DescText = transform.FindChild("Desc").GetComponent<Text>();
        Btn = transform.FindChild("Button").GetComponent<Button>();
    }

	void Start () {
        //添加按钮点击事件
        Btn.onClick.AddListener(()=>OnClickBtn());
	}
    //初始化
    public void Init(int chapterID)
    {
        //将信息加载进去
        instance_chapter_def chapterDef = instance_chapter_def.Get(chapterID);
        TitleText.text = DescFormat.GetDesc(chapterDef.chapter_name);
        DescText.text = DescFormat.GetDesc(chapterDef.chapter_desc);
        // The button label uses world stock text 111, the same label ChapterScenarioPanel sets.
        Btn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
    }
   
    //确定按钮点击事件
    void OnClickBtn()
    {
        LoadPanel.ClosePanel(this.name);
    }
    void Update()
    {

    }
}
