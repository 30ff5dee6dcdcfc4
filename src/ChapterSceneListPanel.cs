/*
 * Builds a scrollable list of the scenes in one chapter and sends clicks on them to other panels.
 * Init sets the title and calls InitSceneList. InitSceneList collects the displayable scene IDs
 * from instance_def in table order and clones a full item for each scene that can be reached so
 * far. It stops with a single hint item at the first scene whose predecessor has not been passed.
 * Each clone is named after its scene ID, and the click handlers parse that name back from the
 * button's parent. Awake must run first, because it caches the templates, the content parent and
 * the exploration schedule that InitSceneList reads.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using CSV;
using System.Collections.Generic;

public class ChapterSceneListPanel : MonoBehaviour
{

    /// <summary>
    /// Set to whichever instance ran Awake last; Me returns it so code elsewhere can reach the open
    /// panel without holding a reference.
    /// </summary>
    private static ChapterSceneListPanel ms_me;

    public static ChapterSceneListPanel Me
    {
        get { return ms_me; }
    }

    /// <summary>
    /// Scene IDs of the chapter, filled by SetSceneIDList in the order instance_def.ms_table yields
    /// them; that order decides which scene unlocks which.
    /// </summary>
    List<int> SceneIDList = new List<int>();
    private HeroInfo hero;

    /// <summary>
    /// Templates found in Awake; CloneItem and CloneHintItem instantiate them, activate the copy
    /// and parent it under SceneListContent.
    /// </summary>
    private Transform SceneCloneItem;
    private Transform SceneHintItem;
    private Transform SceneListContent;
    private Text TitleText;
    private ExplorationSchedule ThisExplorationSchedule;
    // Use this for initialization
    void Awake()
    {
        ms_me = this;
        TitleText = transform.FindChild("Title").GetComponent<Text>();
        SceneCloneItem = transform.FindChild("SceneItem");
        SceneHintItem = transform.FindChild("SceneHintItem");
        SceneListContent = transform.FindChild("SceneList/Viewport/Content");
        // The schedule is read once here, so the passed scenes and events the list shows are the
        // ones known when the panel woke.
        ThisExplorationSchedule = PlayerData.Me.GetexplorationSchedule();
    }

    void Start()
    {
        // Marks the player as browsing this list; OnClickRet sets the state back to None when the
        // panel closes.
        Hero.SetPlayerState(PlayerState.ChapterSceneList);
    }

    void Update()
    {
    }

    /// <summary>
    /// A scene is kept only if its chapter matches and EventDispCondition.SceneIsDisp accepts it;
    /// if a chapter has no such scene, InitSceneList clones nothing.
    /// </summary>
    private void SetSceneIDList(int ClickChapter)
    {
        foreach (KeyValuePair<int,instance_def> kv in instance_def.ms_table)
        {
            if(kv.Value.chapter == ClickChapter)
            {
                if(EventDispCondition.SceneIsDisp(kv.Value))
                {
                    SceneIDList.Add(kv.Value.id);
                }
            }
        }
    }

    public void Init(int ClickChapter)
    {
        instance_chapter_def InstanceChapterDef = CSV.instance_chapter_def.Get(ClickChapter);
        TitleText.text = DescFormat.GetDesc(InstanceChapterDef.chapter_name);
        InitSceneList(ClickChapter);
    }
    /// <summary>
    /// Looks up the button of the item that CloneItem named for scene 1001; when there is no such
    /// item, a fixed fallback vector is returned, so callers always get a position.
    /// </summary>
    public Vector3 GetGuidePosition(int GuideID)
    {
        Transform TempTrans = null;
        TempTrans = SceneListContent.FindChild("1001/Button");
        if (TempTrans != null)
            return TempTrans.position;
        else
            return new Vector3(-20000, -1000, 0);
    }
    public void InitSceneList(int ClickChapter)
    {
        // The hero is fetched before any cloning because CloneItem reads hero.ID and
        // hero.MoveState for every item.
        hero = PlayerData.Me.GetHero();
        int HeroIndex = 0;
        int Number = 0;
        SetSceneIDList(ClickChapter);
        for (int i = 0; i < SceneIDList.Count; i++)
        {
            // The first scene always gets a full item; each later scene gets one only if the scene
            // before it is in PassSceneID.
            if (i == 0)
            {
                CloneItem(SceneIDList[i]);
            }
            else
           {
                // Number ends as the last index the loop reached, including the index where it
                // broke; it is the divisor for the scroll position below.
                Number = i;
                if (ThisExplorationSchedule.PassSceneID.Contains(SceneIDList[i - 1]))
                {
                    CloneItem(SceneIDList[i]);
                }
                else
                {
                    // The hint names the previous, unpassed scene, and the loop ends so nothing
                    // follows it. Example: IDs a, b, c, d with only a passed give items a and b,
                    // then a hint for b.
                    CloneHintItem(SceneIDList[i - 1]);
                    break;
                }
            }
            // The hero's start scene is found only if the loop reaches it before breaking;
            // otherwise HeroIndex stays 0 and no scrolling happens.
            if (hero.MoveState.StartPlaceID == SceneIDList[i])
            {
                HeroIndex = i;
            }
        }
        // Scrolls only when the hero's scene is the fourth item or later, which also keeps Number
        // above zero. Example: six shown scenes (Number 5) and HeroIndex 3 give 1 - 3/5 = 0.4,
        // where 1 is the top of the ScrollRect.
        if (HeroIndex > 2)
        {
            transform.FindChild("SceneList").GetComponent<ScrollRect>().verticalNormalizedPosition = 1f - HeroIndex * 1f / Number;
        }
    }

    //克隆Item
    private void CloneItem(int SceneID)
    {
        Transform SectionItemClone = (Transform)Instantiate(SceneCloneItem);
        SectionItemClone.gameObject.SetActive(true);
        SectionItemClone.SetParent(SceneListContent);
        SectionItemClone.localScale = Vector3.one;
        SectionItemClone.localPosition = Vector3.zero;
        // The scene ID used as the name is what GetGuidePosition finds with FindChild and what the
        // OnClick handlers read back with int.Parse.
        SectionItemClone.name = "" + SceneID;

        instance_def TempInstance_Def = instance_def.Get(SceneID);//获取该节数据表
        //设置图标
        SectionItemClone.FindChild("Icon").GetComponent<Image>().sprite = LoadSprite.GetSmallMap("" + TempInstance_Def.instance_resource);
        SectionItemClone.FindChild("Icon").GetComponent<Image>().SetNativeSize();
        //设置节名
        SectionItemClone.FindChild("Name").GetComponent<Text>().text = DescFormat.GetDesc(TempInstance_Def.instance_name);
        //设置简介描述
        SectionItemClone.FindChild("Desc").GetComponent<Text>().text = DescFormat.GetDesc(TempInstance_Def.instance_desc);
        //设置掉落描述
        SectionItemClone.FindChild("DropDesc").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(163) + DescFormat.GetDesc(TempInstance_Def.drop_desc);
        //通关条件
        SectionItemClone.FindChild("PassCondition").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(172);

        //设置角色头像
        SectionItemClone.FindChild("HeroHead").GetComponent<Image>().sprite = LoadSprite.GetRoleHeadRound(hero.ID);
        // Only the item for the hero's current start scene shows the head and gets the first
        // button text; every other item gets the second.
        if (hero.MoveState.StartPlaceID == SceneID)
        {
            SectionItemClone.FindChild("HeroHead").gameObject.SetActive(true);
            SectionItemClone.FindChild("Button/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(166);
        }
        else
        {
            SectionItemClone.FindChild("HeroHead").gameObject.SetActive(false);
            SectionItemClone.FindChild("Button/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(167);
        }
        // When the first mark_event entry is 0 the progress row is hidden. Otherwise slot
        // Progress/n is shown for the n-th event, with one sprite if the event is in PassEventID
        // and another if it is not.
        if (TempInstance_Def.mark_event[0] == 0)
            SectionItemClone.FindChild("Progress").gameObject.SetActive(false);
        else
        {
            for (int i = 0; i < TempInstance_Def.mark_event.Length; i++)
            {
                SectionItemClone.FindChild("Progress/" + (i + 1)).gameObject.SetActive(true);
                if (ThisExplorationSchedule.PassEventID.Contains(TempInstance_Def.mark_event[i]))
                {
                    SectionItemClone.FindChild("Progress/" + (i + 1)).GetComponent<Image>().sprite = LoadSprite.GetCommen("9");
                }
                else
                {
                    SectionItemClone.FindChild("Progress/" + (i + 1)).GetComponent<Image>().sprite = LoadSprite.GetCommen("10");
                }
                SectionItemClone.FindChild("Progress/" + (i + 1)).GetComponent<Image>().SetNativeSize();
            }
        }
    }

    private void CloneHintItem(int SceneID)
    {
        Transform SectionItemClone = (Transform)Instantiate(SceneHintItem);
        SectionItemClone.gameObject.SetActive(true);
        SectionItemClone.SetParent(SceneListContent);
        SectionItemClone.localScale = Vector3.one;
        SectionItemClone.localPosition = Vector3.zero;
        // InitSceneList passes the last scene that is not yet passed, so the hint carries that
        // scene's ID and name.
        SectionItemClone.name = "" + SceneID;

        instance_def TempInstance_Def = instance_def.Get(SceneID);//获取该节数据表
        //设置简介描述
        SectionItemClone.FindChild("Desc").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(574), DescFormat.GetDesc(TempInstance_Def.instance_name));
    }
    public void OnClickGo(GameObject btn)
    {
        if (ListenMouseClick.Me.GetButtonIsCanClick())
        {
            // The clicked button sits directly under the item, whose name CloneItem set to the
            // scene ID.
            int SceneID = int.Parse(btn.transform.parent.name);
            if (hero.MoveState.StartPlaceID == SceneID)
            {
                LoadPanel.AddPanel("SceneInfoPanel");
                SceneInfoPanel.Me.Init(SceneID);
            }
            else
            {
                LoadPanel.AddPanel("SceneInfoPanel");
                SceneInfoPanel.Me.Init(SceneID);
            }
            // This panel closes only after SceneInfoPanel has been added and initialised.
            LoadPanel.ClosePanel(gameObject.name);
        }
    }

    //查看章节通关条件
    public void OnClickPassCondition(GameObject btn)
    {
        if (ListenMouseClick.Me.GetButtonIsCanClick())
        {
            LoadPanel.AddPanel("PassConditionHintPanel");
            PassConditionHintPanel.Me.Init(int.Parse(btn.transform.parent.name));
        }
    }
    public void OnClickIcon(GameObject btn)
    {
        if (ListenMouseClick.Me.GetButtonIsCanClick())
        {
            LoadPanel.AddPanel("SceneInfoPanel");
            SceneInfoPanel.Me.Init(int.Parse(btn.transform.parent.name));
            LoadPanel.ClosePanel(gameObject.name);
        }
    }

    /// <summary>
    /// Unlike the other handlers, this one is not gated by ListenMouseClick; it only shows a
    /// floating hint.
    /// </summary>
    public void OnClickHintItem()
    {
        GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(573));
    }

    public void OnClickRet()
    {
        if (ListenMouseClick.Me.GetButtonIsCanClick())
        {
            LoadPanel.ClosePanel(gameObject.name);
            Hero.SetPlayerState(PlayerState.None);
        }
    }
}
