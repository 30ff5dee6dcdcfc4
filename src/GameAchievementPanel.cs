/*
 * Shows four achievement categories, each with its current target achievement, and a second
 * overlay listing every achievement of a clicked category. Start caches children by name and reads
 * the player's achievement counters. Init first picks one achievement id per category with
 * GetAchievementProgress, then fills the four rows. InitAchievementItem fills both the fixed rows
 * and the cloned list rows from the table entry and the matching counter.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

public class GameAchievementPanel : MonoBehaviour 
{
    private Text TitleText;

    private Button TrueBtn;
    private Button SecondTrueBtn;
    private Button RetBtn;
    private Button SecondRetBtn;

    private Transform AchievementListTrans;
    private Transform AchievementTypeListTrans;
    private Transform ContentTrans;
    private Transform AchievementItemTrans;

    /// <summary>
    /// The id shown for each category. 0 means not picked yet. GetAchievementProgress only fills
    /// ids that are still 0, and Init runs once per Start.
    /// </summary>
    private int AchievementType_1_ID;
    private int AchievementType_2_ID;
    private int AchievementType_3_ID;
    private int AchievementType_4_ID;

    private GameAchievement GAchievement;

    private ScrollRect AchieveListScrollRect;

    void Start()
    {
        TitleText = transform.FindChild("Title").GetComponent<Text>();

        TrueBtn = transform.FindChild("Button").GetComponent<Button>();
        RetBtn = transform.FindChild("Ret").GetComponent<Button>();

        AchievementListTrans = transform.FindChild("AchievementList/Viewport/Content");
        AchievementTypeListTrans = transform.FindChild("AchievementTypeList");

        SecondTrueBtn = AchievementTypeListTrans.FindChild("True").GetComponent<Button>();
        SecondRetBtn = AchievementTypeListTrans.FindChild("Ret").GetComponent<Button>();

        ContentTrans = AchievementTypeListTrans.FindChild("List/Viewport/Content");
        AchieveListScrollRect = AchievementTypeListTrans.FindChild("List").GetComponent<ScrollRect>();
        AchievementItemTrans = AchievementTypeListTrans.FindChild("AchievementItem");

        GAchievement = PlayerData.Me.GetGAchievement();

        // ItemBtn is declared inside the loop, so each lambda captures its own button. The button
        // names "1" to "4" double as the category type.
        for (int i = 1; i <= 4; i++)
        {
            Button ItemBtn = AchievementListTrans.FindChild(i.ToString()).GetComponent<Button>();

            ItemBtn.onClick.AddListener(() =>
                { OnClickItem(ItemBtn.name); });
        }

        TrueBtn.onClick.AddListener(OnClickBtn);
        SecondTrueBtn.onClick.AddListener(OnSecondBtn);

        RetBtn.onClick.AddListener(OnClickBtn);
        SecondRetBtn.onClick.AddListener(OnSecondBtn);

        Init();
    }

    /// <summary>
    /// For each type it keeps the first table entry, in dictionary iteration order, whose para_1
    /// the player's counter has not reached. For example, with SurvivalDays 5 and type-1 thresholds
    /// 3, 7 and 15 iterated in that order, 3 is passed and 7 is chosen. The == 0 check stops later
    /// entries from replacing it.
    /// </summary>
    void GetAchievementProgress()
    {
        foreach (var item in CSV.achievement_start_game_def.ms_table)
        {
            if(item.Value.type == 1 && GAchievement.SurvivalDays < item.Value.para_1)
            {
                if(AchievementType_1_ID == 0)
                {
                    AchievementType_1_ID = item.Value.id;
                }
            }
            else if(item.Value.type == 2 && GAchievement.OpenChapterNum < item.Value.para_1)
            {
                if (AchievementType_2_ID == 0)
                {
                    AchievementType_2_ID = item.Value.id;
                }
            }
            else if(item.Value.type == 3 && GAchievement.KillAnimal < item.Value.para_1)
            {
                if (AchievementType_3_ID == 0)
                {
                    AchievementType_3_ID = item.Value.id;
                }
            }
            else if(item.Value.type == 4 && GAchievement.Cumulative < item.Value.para_1)
            {
                if (AchievementType_4_ID == 0)
                {
                    AchievementType_4_ID = item.Value.id;
                }
            }
        }

        // When every entry of a type is already reached, nothing was picked and these fixed ids
        // are used.
        if(AchievementType_1_ID == 0)
        {
            AchievementType_1_ID = 3;
        }

        if (AchievementType_2_ID == 0)
        {
            AchievementType_2_ID = 6;
        }

        if (AchievementType_3_ID == 0)
        {
            AchievementType_3_ID = 9;
        }

        if (AchievementType_4_ID == 0)
        {
            AchievementType_4_ID = 12;
        }
    }

    void InitAchievementInfo()
    {
        for (int i = 1; i <= 4; i++)
        {
            Transform TmpTrans = AchievementListTrans.FindChild(i.ToString());

            int tmp_id = 0;

            if (i == 1)
            {
                tmp_id = AchievementType_1_ID;
            }
            else if(i == 2)
            {
                tmp_id = AchievementType_2_ID;
            }
            else if (i == 3)
            {
                tmp_id = AchievementType_3_ID;
            }
            else if(i == 4)
            {
                tmp_id = AchievementType_4_ID;
            }

            InitAchievementItem(TmpTrans, tmp_id);
        }
    }

    /// <summary>
    /// An id that is missing from the table leaves the row unchanged. An unknown type keeps the
    /// counter at 0.
    /// </summary>
    void InitAchievementItem(Transform AchievementTrans, int AchievementID)
    {
        CSV.achievement_start_game_def tmp_achievement = CSV.achievement_start_game_def.Get(AchievementID);
        if (tmp_achievement == null)
        {
            return;
        }

        int tmp_para_1 = 0;
 
        if(tmp_achievement.type == 1)
        {
            tmp_para_1 = GAchievement.SurvivalDays;
        }
        else if(tmp_achievement.type == 2)
        {
            tmp_para_1 = GAchievement.OpenChapterNum;
        }
        else if(tmp_achievement.type == 3)
        {
            tmp_para_1 = GAchievement.KillAnimal;
        }
        else if(tmp_achievement.type == 4)
        {
            tmp_para_1 = GAchievement.Cumulative;
        }

        if (tmp_achievement != null)
        {
            // Ratio of counter to target. For example, 5/7 gives about 0.71. A counter above the
            // target gives a value over 1, which shows the finished tag, and the fill image clamps
            // it to 1.
            float tmp_progress = ((float)tmp_para_1) / tmp_achievement.para_1;

            // The icon sprite name is built from the achievement type, so each type needs a
            // matching sprite.
            AchievementTrans.FindChild("Icon").GetComponent<Image>().sprite = LoadSprite.GetCommen("AchievementType_" + tmp_achievement.type);
            AchievementTrans.FindChild("Icon").GetComponent<Image>().SetNativeSize();
            AchievementTrans.FindChild("Name").GetComponent<Text>().text = DescFormat.GetDesc(tmp_achievement.name) + DescFormat.GetWorldStockDesc(45);
            AchievementTrans.FindChild("Progress").GetComponent<Text>().text = tmp_para_1 + "/" + tmp_achievement.para_1 ;
            AchievementTrans.FindChild("Desc").GetComponent<Text>().text = DescFormat.GetDesc(tmp_achievement.desc);
            AchievementTrans.FindChild("Reward").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(580) + DescFormat.GetDesc(tmp_achievement.award_desc);
            AchievementTrans.FindChild("Slider/Image").GetComponent<Image>().fillAmount = tmp_progress;

            if (tmp_progress >= 1)
            {
                AchievementTrans.FindChild("FinishTags").gameObject.SetActive(true);
            }
            else
            {
                AchievementTrans.FindChild("FinishTags").gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// The ids must be picked before InitAchievementInfo reads them to fill the rows.
    /// </summary>
    void Init()
    {
        GetAchievementProgress();
        InitAchievementInfo();

        AchievementTypeListTrans.gameObject.SetActive(false);

        TitleText.text = DescFormat.GetWorldStockDesc(388);

        Text tmp_btn_text = TrueBtn.transform.FindChild("Text").GetComponent<Text>();
        tmp_btn_text.text = DescFormat.GetWorldStockDesc(111);

        Text tmp_Second_btn_text = SecondTrueBtn.transform.FindChild("Text").GetComponent<Text>();
        tmp_Second_btn_text.text = DescFormat.GetWorldStockDesc(111);
    }

    void InitAchievementTypeListTrans(int ClickType)
    {
        AchievementTypeListTrans.gameObject.SetActive(true);

        AchievementTypeListTrans.FindChild("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(387);

        // Old clones are cleared first so that reopening a category does not stack duplicate rows.
        DeleteNoUsePanel.DeleteChild(ContentTrans, string.Empty);

        foreach(var item in CSV.achievement_start_game_def.ms_table)
        {
            if(item.Value.type == ClickType)
            {
                //克隆物体AchievementItem
                Transform AchievementItemClone = UnityEngine.Object.Instantiate(AchievementItemTrans);
                AchievementItemClone.gameObject.SetActive(true);

                // Reparenting can change the clone's scale, so it is reset to one afterwards.
                AchievementItemClone.SetParent(ContentTrans);
                AchievementItemClone.transform.localScale = Vector3.one;
                AchievementItemClone.name = item.Value.id.ToString();

                InitAchievementItem(AchievementItemClone, item.Value.id);
            }
        }

        // A value of 1 scrolls the list back to its top each time it opens.
        AchieveListScrollRect.verticalNormalizedPosition = 1;
    }

    void OnClickBtn()
    {
        LoadPanel.ClosePanel(this.name);
    }

    void OnClickItem(string btnName)
    {
        // Button names must parse as integers, or this throws.
        InitAchievementTypeListTrans(int.Parse(btnName));
    }

    void OnSecondBtn()
    {
        AchievementTypeListTrans.gameObject.SetActive(false);
    }

    void Update()
    {

    }
}
