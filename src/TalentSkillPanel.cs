/*
 * Builds a talent-skill screen with two parts. A tips column has one entry for each row of
 * achievement_role_skill_def. A skill list shows the skills of the selected entry, each marked
 * studied or not against the player's talent skill list. Start caches child transforms, the hero
 * and that list, then Init fills every text and both lists. Clicking a tips entry changes
 * ClickTipsID, rebuilds the list and re-highlights the entries. Clicking a study button spends
 * talent points, records the skill and applies its attribute changes. Entries and items are named
 * by their numeric IDs so the click handlers can parse the IDs back.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

public class TalentSkillPanel : MonoBehaviour
{

    Text TitleText;
    Text PointNumText;
    Text HintText;

    Transform tipsTrans;
    Transform SkillListTrans;
    Transform SkillContentTrans;
    Transform TipsContentTrans;
    Transform SkillItemTrans;
    Transform TipsItemTrans;
    HeroInfo hero;
    /// <summary>
    /// Replaced in Start by what PlayerData.Me.GetTalentSkillList returns; OnClickStudy adds to it
    /// and CloneItem reads it to pick each item's look.
    /// </summary>
    List<int> StudySkillList = new List<int>();
    /// <summary>
    /// Starts at 1, so the first skill list shown belongs to the achievement_role_skill_def row
    /// with id 1; UpdateTipsBG matches it against entry names.
    /// </summary>
    int ClickTipsID = 1;

    void Start()
    {
        TitleText = transform.FindChild("Title").GetComponent<Text>();
        tipsTrans = transform.FindChild("Tips");
        SkillListTrans = transform.FindChild("SkillList");
        SkillContentTrans = transform.FindChild("SkillList/Viewport/Content");
        SkillItemTrans = transform.FindChild("SkillItem");
        TipsContentTrans = transform.FindChild("Tips/Scroll View/Viewport/Content");
        TipsItemTrans = tipsTrans.FindChild("TipsItem");

        PointNumText = transform.FindChild("Info/Num").GetComponent<Text>();
        HintText = transform.FindChild("Info/Hint").GetComponent<Text>();

        hero = PlayerData.Me.GetHero();
        transform.FindChild("Ret").GetComponent<Button>().onClick.AddListener(OnClickRet);
        StudySkillList = PlayerData.Me.GetTalentSkillList();
        // Init must come after the lookups above, because it writes into the cached texts and
        // reads hero.TalentPoint.
        Init();
    }
    void Init()
    {
        TitleText.text = DescFormat.GetWorldStockDesc(205);
        InitTips();
        InitTaskList();

        PointNumText.text = DescFormat.GetWorldStockDesc(204) + hero.TalentPoint;
        HintText.text = DescFormat.GetWorldStockDesc(210);
    }
    void InitTips()
    {
        foreach (var variable in CSV.achievement_role_skill_def.ms_table)
        {
            Transform obj = Instantiate(TipsItemTrans) as Transform;
            obj.gameObject.SetActive(true);
            obj.SetParent(TipsContentTrans);
            // The row id becomes the object name; OnClickTips parses it with int.Parse and
            // UpdateTipsBG compares it to ClickTipsID, so it must stay numeric.
            obj.name = "" + variable.Value.id; obj.localScale = Vector2.one;
            obj.FindChild("Text").GetComponent<Text>().text = DescFormat.GetDesc(variable.Value.skill_name);
        }
        // Runs only after every entry exists, so every entry gets a background on the first pass.
        UpdateTipsBG();
    }

    void InitTaskList()
    {
        // Every rebuild, whether from Init, OnClickTips or OnClickStudy, passes through here
        // before new items are cloned into SkillContentTrans.
        DeleteNoUsePanel.DeleteChild(SkillContentTrans, string.Empty);

        // The selected row's skill_id array gives one cloned item per element, in array order.
        int[] tip = CSV.achievement_role_skill_def.Get(ClickTipsID).skill_id;
        for (int i = 0; i < tip.Length; i++)
        {
            CloneItem(tip[i]);
        }
    }

    void UpdateTipsBG()
    {
        for (int i = 0; i < TipsContentTrans.childCount; i++)
        {
            // For example, with ClickTipsID 3 the child named "3" gets AchieveTipsBG_2 and every
            // other child gets AchieveTipsBG_1.
            if (TipsContentTrans.GetChild(i).name == "" + ClickTipsID)
            {
                TipsContentTrans.GetChild(i).GetComponent<Image>().sprite = LoadSprite.GetCommen("AchieveTipsBG_2");
            }
            else
            {
                TipsContentTrans.GetChild(i).GetComponent<Image>().sprite = LoadSprite.GetCommen("AchieveTipsBG_1");
            }
            // Resizes the entry to whichever sprite was just assigned, so each background shows at
            // its own size.
            TipsContentTrans.GetChild(i).GetComponent<Image>().SetNativeSize();
        }
    }

    void CloneItem(int SkillID)
    {
        CSV.achievement_role_skill_content TipsCsv = CSV.achievement_role_skill_content.Get(SkillID);
        Transform obj = Instantiate(SkillItemTrans) as Transform;
        obj.gameObject.SetActive(true);
        obj.SetParent(SkillContentTrans); obj.localScale = Vector3.one;
        // OnClickStudy reads this name from the button's parent, so the button object has to stay
        // a direct child of the item.
        obj.name = "" + SkillID;
        obj.FindChild("Icon/Text").GetComponent<Text>().text = DescFormat.GetDesc(TipsCsv.skill_name);
        obj.FindChild("Text").GetComponent<Text>().text = DescFormat.GetDesc(TipsCsv.skill_desc);
        obj.FindChild("Button/Use").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(212) + TipsCsv.skill_study_point;
        // A studied skill shows Finish, a half-transparent black button and Achievement_2; an
        // unstudied one hides Finish and uses a white button and Achievement_1. Both buttons stay
        // wired, and OnClickStudy ignores studied IDs.
        if (StudySkillList.Contains(SkillID))
        {
            obj.FindChild("Finish").gameObject.SetActive(true);
            obj.FindChild("Button/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(209);
            obj.FindChild("Button").GetComponent<Image>().color = new Color(0, 0, 0, 0.5f);
            obj.GetComponent<Image>().sprite = LoadSprite.GetCommen("Achievement_2");
        }
        else
        {
            obj.FindChild("Finish").gameObject.SetActive(false);
            obj.FindChild("Button/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(208);
            obj.FindChild("Button").GetComponent<Image>().color = new Color(1, 1, 1, 1);
            obj.GetComponent<Image>().sprite = LoadSprite.GetCommen("Achievement_1");
        }
        obj.GetComponent<Image>().SetNativeSize();
    }

    public void OnClickStudy(GameObject btn)
    {
        // Returns without change when the parent's name has no content row; a non-numeric name
        // makes int.Parse throw instead.
        if (CSV.achievement_role_skill_content.Get(int.Parse(btn.transform.parent.name)) == null) return;

        int OnClickCloneID = int.Parse(btn.transform.parent.name);
        if (!StudySkillList.Contains(OnClickCloneID))
        {
            CSV.achievement_role_skill_content TipsCsv = CSV.achievement_role_skill_content.Get(OnClickCloneID);
            // Example: with 5 points and a cost of 3, points drop to 2 and the skill is recorded;
            // with a cost of 6, only the hint appears and nothing changes.
            if (hero.TalentPoint >= TipsCsv.skill_study_point)
            {
                hero.TalentPoint -= TipsCsv.skill_study_point;
                StudySkillList.Add(OnClickCloneID);
                // change_attribute_id and change_attribute_value are paired by index; slots whose
                // id is 0 or less are skipped. The value array is indexed up to the id array's
                // length.
                for (int i = 0; i < TipsCsv.change_attribute_id.Length; i++)
                {
                    if (TipsCsv.change_attribute_id[i] > 0)
                    {
                        Hero.ChangeAttrib(TipsCsv.change_attribute_id[i], TipsCsv.change_attribute_value[i]);
                    }
                }
                // Rebuilding the whole list switches the studied item to its finished look; the
                // point text is refreshed after the deduction.
                InitTaskList();
                PointNumText.text = DescFormat.GetWorldStockDesc(204) + hero.TalentPoint;
            }
            else
            {
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(211));
            }
        }
    }

    public void OnClickTips(GameObject btn)
    {
        // The clicked object must be the entry itself, since its name is the parsed row id.
        ClickTipsID = int.Parse(btn.name);
        InitTaskList();
        UpdateTipsBG();
    }

    void OnClickRet()
    {
        LoadPanel.ClosePanel(gameObject.name);
    }

    void Update()
    {

    }
}
