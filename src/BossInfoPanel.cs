/*
 * A dialog showing a boss's details. Init looks up the boss definition by id and shows its name,
 * description and picture. The hero's StartPlaceID is compared with the negated boss id, both to
 * label the button and to decide what the button does. At that place the button opens a fight with
 * a newly created boss monster; anywhere else it sends the hero toward that place. Both paths
 * close this panel.
 */
using UnityEngine;
using UnityEngine.UI;
using CSV;

public class BossInfoPanel : MonoBehaviour {

    /// <summary>
    /// 实例
    /// </summary>
    private static BossInfoPanel ms_me;
    public static BossInfoPanel Me
    {
        get
        {
            return BossInfoPanel.ms_me;
        }
    }

    //英雄属性
    private ExplorationSchedule ThisExplorationSchedule;
    private WorldBaseInfo winfo;
    private HeroInfo hero;

    private Text titleText;
    private Text DescText;
    private Image BossIcon;
    private Button TrueBtn;
    private Button RetBtn;

    private int ThisBossID;

    /// <summary>
    /// 初始化
    /// </summary>
    void Awake()
    {
        // Set in Awake, so Me is null until a panel has awakened.
        ms_me = this;

        // The hero reference is taken once, when the panel awakes; Init and OnClickBtn read its
        // MoveState at the moment they run.
        hero = PlayerData.Me.GetHero();
        winfo = PlayerData.Me.GetWorldInfo();
        ThisExplorationSchedule = PlayerData.Me.GetexplorationSchedule();

        titleText = this.transform.FindChild("Title").GetComponent<Text>();
        DescText = this.transform.FindChild("Desc").GetComponent<Text>();
        BossIcon = this.transform.FindChild("Icon").GetComponent<Image>();
        RetBtn = this.transform.FindChild("Ret").GetComponent<Button>();
        TrueBtn = this.transform.FindChild("Button").GetComponent<Button>();
    }

    void Start()
    {
        TrueBtn.onClick.AddListener(OnClickBtn);
        RetBtn.onClick.AddListener(OnClickRet);
    }

    public void Init(int BossID)
    {
        // Stored for OnClickBtn, which relies on Init having run first.
        ThisBossID = BossID;

        monster_riddle_def def = monster_riddle_def.Get(BossID);

        titleText.text = DescFormat.GetDesc(def.monster_name);
        DescText.text = DescFormat.GetDesc(def.monster_desc);
        BossIcon.sprite = LoadSprite.GetBossPicture(def.res_id);
        //图片原始大小
        BossIcon.SetNativeSize();

        //BOSS是否在该点
        if (hero.MoveState.StartPlaceID == -BossID)
            TrueBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(268);
        else
            TrueBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(167);
    }

    void OnClickBtn()
    {
        //BOSS是否在该点
        if (hero.MoveState.StartPlaceID == -ThisBossID)
        {
            //获取怪物信息
            MonsterInfo Binfo = Monster.CreateMonster(ThisBossID, 0, true);
            // The monster is flagged as a boss before it goes to the fight panel, which is added
            // and then initialised in that order.
            Binfo.IsBoss = true;
            LoadPanel.AddPanel("FightEventPanel");
            FightEventPanel.Me.Init(0, Binfo);

            LoadPanel.ClosePanel(this.name);
        }
        else
        {
            //可以探索
            Hero.SetPlayerState(PlayerState.None);
            Hero.SetMoveDestination(-ThisBossID);

            LoadPanel.ClosePanel(this.name);
        }
    }

    void OnClickRet()
    {
        LoadPanel.ClosePanel(this.name);
    }
}
