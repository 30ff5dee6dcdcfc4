/*
 * Plays a chapter's story text in one or two steps before the chapter opens. Init looks up the
 * chapter before the given one; if it has an ending text, that is shown first, and the button then
 * switches to the new chapter's opening text. The click after the opening text advances the hero's
 * NowOpenChapterID and raises the achievement's OpenChapterNum to match if it is lower. It then
 * tells WorldMapPanel to open the chapter and closes the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using CSV;

public class ChapterScenarioPanel : MonoBehaviour
{

    private static ChapterScenarioPanel ms_me;//唯一实例

    private Text TitleText;//标题
    private Text DescText;//介绍内容
    private Button Btn;//确认按钮
    private int OpenChapterID = 0;//开始的章节ID
    /// <summary>
    /// True once the opening text is on screen, so the next click finishes.
    /// </summary>
    private bool IsShowAllDesc = false;//是否显示全部信息

    public static ChapterScenarioPanel Me { get { return ms_me; } }

    void Awake()
    {
        //保存自身实例
        ms_me = this;
        TitleText = transform.FindChild("Title").GetComponent<Text>();
        DescText = transform.FindChild("Desc").GetComponent<Text>();
        Btn = transform.FindChild("Button").GetComponent<Button>();
    }

    void Start()
    {
        //添加按钮点击事件
        Btn.onClick.AddListener(() => OnClickBtn());
    }
    //初始化
    public void Init(int chapterID)
    {
        IsShowAllDesc = false;
        OpenChapterID = chapterID;
        instance_chapter_def def = instance_chapter_def.Get(OpenChapterID - 1);
        // A missing previous chapter, or an out text of "0", skips straight to the opening text.
        if (def == null || def.chapter_out_desc == "0")
        {
            InitStartDesc();
        }
        else
        {
            InitEndDesc();
        }
    }

    //章节结束剧情
    void InitEndDesc()
    {
        instance_chapter_def def = instance_chapter_def.Get(OpenChapterID - 1);
        TitleText.text = DescFormat.GetDesc(def.chapter_name);
        DescText.text = DescFormat.GetDesc(def.chapter_out_desc);
        Btn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
    }
    //章节开始剧情
    void InitStartDesc()
    {
        IsShowAllDesc = true;
        instance_chapter_def def = instance_chapter_def.Get(OpenChapterID);
        TitleText.text = DescFormat.GetDesc(def.chapter_name);
        DescText.text = DescFormat.GetDesc(def.chapter_in_desc);
        Btn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
    }

    //点击按钮
    void OnClickBtn()
    {
        if (IsShowAllDesc == false)
        {
            InitStartDesc();
        }
        else
        {
            // ChapterOpenPanel passes NowOpenChapterID + 1, so after this increment
            // NowOpenChapterID equals OpenChapterID.
            PlayerData.Me.GetHero().NowOpenChapterID++;
            // OpenChapterNum only grows, so it keeps the highest chapter ever opened.
            if (PlayerData.Me.GetGAchievement().OpenChapterNum < PlayerData.Me.GetHero().NowOpenChapterID)
            {
                PlayerData.Me.GetGAchievement().OpenChapterNum = PlayerData.Me.GetHero().NowOpenChapterID;
            }
            WorldMapPanel.Me.OpenChapter();
            LoadPanel.ClosePanel(this.name);
        }
    }
    void Update()
    {

    }
}
