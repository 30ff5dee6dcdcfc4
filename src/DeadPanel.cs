/*
 * Presents the hero's death screen: name, day, attribute buffs, displayable buffs, killer, HP
 * penalty and revival buttons. Awake caches the child UI, the hero and GProperty, and sets the
 * static Me. Start fills the texts through Init, clears panels through LoadPanel, hooks the
 * buttons and sets TimeSchedule's timeout flag. Each revival handler edits the shared hero object
 * in place, refreshes MainPanel if it is active, calls EnterGameModule.ContinueGame, clears the
 * timeout flag and closes the panel. Which revival buttons appear depends on
 * GProperty.functionAccess.NondestructiveResurrection.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class DeadPanel : MonoBehaviour
{
    private static DeadPanel ms_me;
    private Image heroIcon;
    private Text NameText;
    private Text DescText;
    private Transform AttribTrans;
    private Transform StateTrans;
    private Transform PunishmentDesc;
    private Button NormalResurgence;
    private Button PropResurgence;
    private Button NondestructiveResurgence;
    private HeroInfo hero;

    private GameProperty GProperty;
    private Transform DeadHintPanelTrans;

    public static DeadPanel Me { get { return ms_me; } }

    void Awake()
    {
        ms_me = this;

        NameText = transform.FindChild("Name").GetComponent<Text>();
        DescText = transform.FindChild("Desc").GetComponent<Text>();
        heroIcon = transform.FindChild("Icon").GetComponent<Image>();
        AttribTrans = transform.FindChild("Attrib");
        StateTrans = transform.FindChild("State");
        PunishmentDesc = transform.FindChild("PunishmentDesc");
        DeadHintPanelTrans = transform.FindChild("DeadHintUI");

        NormalResurgence = transform.FindChild("NormalResurgence").GetComponent<Button>();
        PropResurgence = transform.FindChild("PropResurgence").GetComponent<Button>();
        NondestructiveResurgence = transform.FindChild("NondestructiveResurgence").GetComponent<Button>();
        hero = PlayerData.Me.GetHero();

        GProperty = PlayerData.Me.GetGProperty();
    }

    void Start()
    {
        Init();

        LoadPanel.ClearPanel();

        NormalResurgence.onClick.AddListener(OnClickNormalResurgence);
        PropResurgence.onClick.AddListener(OnClickPropResurgence);
        NondestructiveResurgence.onClick.AddListener(OnClickNondestructiveResurgence);

        // Stays true while the panel is open; every successful revival sets it back to false just
        // before closing.
        TimeSchedule.Me.SetIsTimeOut(true);

        DeadHintPanelTrans.FindChild("ShopBtn").GetComponent<Button>().onClick.AddListener(OnClickGoToShop);
        DeadHintPanelTrans.FindChild("Cancel").GetComponent<Button>().onClick.AddListener(CloseDeadHintPanelTrans);
        // The hint shown when the prop is missing starts hidden; InitDeadHintPanelTrans shows it
        // and fills its texts.
        DeadHintPanelTrans.gameObject.SetActive(false);
    }

    private void Init()
    {
        heroIcon.sprite = LoadSprite.GetRoleHeadRound(hero.ID);
        heroIcon.SetNativeSize();

        NameText.text = string.Format(DescFormat.GetWorldStockDesc(194),hero.Name);
        DescText.text = string.Format(DescFormat.GetWorldStockDesc(195),PlayerData.Me.GetTimeUpadteInfo().LastUpdateDay);

        AttribTrans.FindChild("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(196);
        // The first attribute row always shows 0. Rows 2 and 3 show the name of the buff looked up
        // from the hero's VigorState and FoodState.
        AttribTrans.FindChild("1").GetComponent<Text>().text = DescFormat.GetDesc(CSV.role_attribute_def.Get(1).attribute_name) + DescFormat.GetWorldStockDesc(45) + 0;
        AttribTrans.FindChild("2").GetComponent<Text>().text = DescFormat.GetDesc(CSV.role_attribute_def.Get(2).attribute_name) + DescFormat.GetWorldStockDesc(45) + DescFormat.GetDesc(CSV.role_attribute_buff.Get(hero.lifeAttribState.VigorState).attri_buff_name);
        AttribTrans.FindChild("3").GetComponent<Text>().text = DescFormat.GetDesc(CSV.role_attribute_def.Get(3).attribute_name) + DescFormat.GetWorldStockDesc(45) + DescFormat.GetDesc(CSV.role_attribute_buff.Get(hero.lifeAttribState.FoodState).attri_buff_name);

        StateTrans.FindChild("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(197);
        string tmpDesc = string.Empty;
        // Keys are copied into a list so they can be indexed. Each key is a numeric string that
        // int.Parse turns into a role_attribute_buff ID, so a non-numeric key throws
        // FormatException.
        List<string> keys = new List<string>(hero.BuffDic.Keys);
        for (int i = 0; i < keys.Count;i++ )
        {
            CSV.role_attribute_buff tmpAttBuff = CSV.role_attribute_buff.Get(int.Parse(keys[i]));
            // Only buffs with is_disp equal to 1 are listed, and the separator goes before every
            // name but the first. Displayable keys 3 and 5 give name3, separator, name5. No
            // displayable buff leaves the format argument empty.
            if (tmpAttBuff.is_disp == 1)
            {
                if(tmpDesc != string.Empty)
                    tmpDesc += "、";
                tmpDesc += DescFormat.GetDesc(tmpAttBuff.attri_buff_name);
            }
        }
        StateTrans.FindChild("1").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(201), tmpDesc);
        // A MonsterID of 0 appends no killer text. Otherwise IsBoss picks monster_riddle_def or
        // monster_def for the name, and a null lookup appends nothing.
        if(hero.DeadInfo.MonsterID != 0)
        {
            if (!hero.DeadInfo.IsBoss)
            {
                CSV.monster_def tmpMonDef = CSV.monster_def.Get(hero.DeadInfo.MonsterID);
                if (tmpMonDef != null)
                {
                    // The joining text 606 is added only when buff names already precede the
                    // killer text.
                    if (tmpDesc != string.Empty)
                    {
                        StateTrans.FindChild("1").GetComponent<Text>().text += DescFormat.GetWorldStockDesc(606);
                    }
                    StateTrans.FindChild("1").GetComponent<Text>().text += string.Format(DescFormat.GetWorldStockDesc(202), DescFormat.GetDesc(tmpMonDef.monster_name));
                }
            }
            else
            {
                CSV.monster_riddle_def tmpMonDef = CSV.monster_riddle_def.Get(hero.DeadInfo.MonsterID);
                if (tmpMonDef != null)
                {
                    if (tmpDesc != string.Empty)
                    {
                        StateTrans.FindChild("1").GetComponent<Text>().text += DescFormat.GetWorldStockDesc(606);
                    }
                    StateTrans.FindChild("1").GetComponent<Text>().text += string.Format(DescFormat.GetWorldStockDesc(202), DescFormat.GetDesc(tmpMonDef.monster_name));
                }
            }
        }
        
        PunishmentDesc.FindChild("1").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(198) + hero.DeadInfo.DeleteHp;
        PunishmentDesc.FindChild("2").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(199);

        // With NondestructiveResurrection set, only the lossless button is shown. Otherwise the
        // normal and prop buttons are shown, with the HP cost from revival_def 1 and the backpack
        // count of prop 10081.
        if (GProperty.functionAccess.NondestructiveResurrection)
        {
            NondestructiveResurgence.gameObject.SetActive(true);
            NormalResurgence.gameObject.SetActive(false);
            PropResurgence.gameObject.SetActive(false);
            NondestructiveResurgence.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(376);
        }
        else
        {
            NondestructiveResurgence.gameObject.SetActive(false);
            NormalResurgence.gameObject.SetActive(true);
            PropResurgence.gameObject.SetActive(true);
            NormalResurgence.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(225);
            CSV.revival_def tmpRevival = CSV.revival_def.Get(1);
            NormalResurgence.transform.FindChild("Hint").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(200),tmpRevival.reduce_hp);
            PropResurgence.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(226);
            PropResurgence.transform.FindChild("Hint").GetComponent<Text>().text = PropModule.GetPropName(1, 10081) + DescFormat.GetWorldStockDesc(45) + BackpackModule.GetPropNum(1, 10081);
        }
    }

    private void InitDeadHintPanelTrans()
    {
        // Activated before its texts are written; it is reached from OnClickPropResurgence when
        // the backpack holds none of the prop.
        DeadHintPanelTrans.gameObject.SetActive(true);
        DeadHintPanelTrans.FindChild("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(624);
        DeadHintPanelTrans.FindChild("Desc").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(625);
        DeadHintPanelTrans.FindChild("ShopBtn/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
        DeadHintPanelTrans.FindChild("Cancel/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(112);
    }

    private void OnClickGoToShop()
    {
        // ShopPanel.Me is read right after AddPanel, so the added panel must already have set it.
        LoadPanel.AddPanel("ShopPanel");
        ShopPanel.Me.Init(3, 4);
        DeadHintPanelTrans.gameObject.SetActive(false);
    }

    private void CloseDeadHintPanelTrans()
    {
        DeadHintPanelTrans.gameObject.SetActive(false);
    }

    private void OnClickNormalResurgence()
    {
        // Every revival clears the killer and restores Hp, Vigor and Food from Hero.GetHeroAttrib,
        // with both injuries zeroed. This one also adds revival_def 1's reduce_hp to DeleteHp.
        hero.DeadInfo.MonsterID = 0;
        CSV.revival_def tmpRevival = CSV.revival_def.Get(1);
        hero.DeadInfo.DeleteHp += tmpRevival.reduce_hp;
        // DeleteHp is capped so that max HP minus DeleteHp never falls below limit_hp. With max
        // 100, DeleteHp 20, reduce_hp 30 and limit_hp 60, DeleteHp becomes 50. Since 100 - 50 = 50
        // is under 60, it is set to 100 - 60 = 40.
        if (Hero.GetHeroMaxHp() - hero.DeadInfo.DeleteHp < tmpRevival.limit_hp)
        {
            hero.DeadInfo.DeleteHp = (int)Hero.GetHeroMaxHp() - tmpRevival.limit_hp;
        }
        hero.Hp = (int)Hero.GetHeroAttrib(1);
        hero.Vigor = (int)Hero.GetHeroAttrib(2);
        hero.Food = (int)Hero.GetHeroAttrib(3);
        hero.inner_injury = 0;
        hero.outer_injury = 0;

        // MainPanel's bars are refreshed only when that panel is active. Then play resumes, the
        // timeout flag set in Start is cleared, and this panel closes by its GameObject name.
        if (LoadPanel.PanelIsActive("MainPanel"))
        {
            MainPanel.Me.UpdateAttrib_Food();
            MainPanel.Me.UpdateAttrib_Hp();
            MainPanel.Me.UpdateAttrib_Vigor();
        }
        EnterGameModule.ContinueGame();

        TimeSchedule.Me.SetIsTimeOut(false);
        LoadPanel.ClosePanel(name);
    }

    private void OnClickPropResurgence()
    {
        // Consumes one prop and revives with DeleteHp reset to 0. With none left it opens the hint
        // panel instead, and the hero's state is left untouched.
        int tmpNum = BackpackModule.GetPropNum(1, 10081);
        if (tmpNum > 0)
        {
            BackpackModule.DeleteProp(1, 10081, 1);

            hero.DeadInfo.MonsterID = 0;
            hero.DeadInfo.DeleteHp = 0;
            hero.Hp = (int)Hero.GetHeroAttrib(1);
            hero.Vigor = (int)Hero.GetHeroAttrib(2);
            hero.Food = (int)Hero.GetHeroAttrib(3);
            hero.inner_injury = 0;
            hero.outer_injury = 0;

            if (LoadPanel.PanelIsActive("MainPanel"))
            {
                MainPanel.Me.UpdateAttrib_Food();
                MainPanel.Me.UpdateAttrib_Hp();
                MainPanel.Me.UpdateAttrib_Vigor();
            }
            EnterGameModule.ContinueGame();

            TimeSchedule.Me.SetIsTimeOut(false);
            LoadPanel.ClosePanel(name);
        }
        else
            InitDeadHintPanelTrans();
    }

    /// <summary>
    /// Same reset as the prop revival but without any cost, including DeleteHp back to 0. It is
    /// reachable only when Init showed this button.
    /// </summary>
    private void OnClickNondestructiveResurgence()
    {
        hero.DeadInfo.MonsterID = 0;
        hero.DeadInfo.DeleteHp = 0;
        hero.Hp = (int)Hero.GetHeroAttrib(1);
        hero.Vigor = (int)Hero.GetHeroAttrib(2);
        hero.Food = (int)Hero.GetHeroAttrib(3);
        hero.inner_injury = 0;
        hero.outer_injury = 0;

        if (LoadPanel.PanelIsActive("MainPanel"))
        {
            MainPanel.Me.UpdateAttrib_Food();
            MainPanel.Me.UpdateAttrib_Hp();
            MainPanel.Me.UpdateAttrib_Vigor();
        }
        EnterGameModule.ContinueGame();

        TimeSchedule.Me.SetIsTimeOut(false);
        LoadPanel.ClosePanel(name);
    }

    void Update()
    {
        // Rewritten every frame, even while the button is hidden, so the count follows any
        // backpack change for as long as the panel stays open.
        PropResurgence.transform.FindChild("Hint").GetComponent<Text>().text = PropModule.GetPropName(1, 10081) + DescFormat.GetWorldStockDesc(45) + BackpackModule.GetPropNum(1, 10081);
    }
}
