/*
 * Shows one entry of the exploration schedule's TurtlesList, chosen by a 1-based index. It shows
 * the entry's monster text and picture, talk and drop lines from toraton_def, and one action
 * button. Awake sets Me and caches the UI and player data; Init fills the panel for a given index.
 * The hero's place for entry n is the StartPlaceID value -5 - n. When the hero is already there,
 * the button starts a fight with a monster built from the entry. Otherwise it sets that place as
 * the move destination and closes.
 */
using UnityEngine;
using UnityEngine.UI;

public class TurtlesPanel : MonoBehaviour
{
    static TurtlesPanel ms_me;
    public static TurtlesPanel Me
    {
        get { return ms_me; }
    }
    Text TitleText, DescText, InfoText, DropDescText, TalkText, HintText;
    Image IconImage;
    Transform ColorInfoTrans;
    Button RetBtn, TrueBtn;
    ExplorationSchedule ThisExplorationSchedule;
    HeroInfo hero;
    int ThisTurtlesIndex;

    void Awake()
    {
        ms_me = this;
        TitleText = transform.FindChild("Title").GetComponent<Text>();
        DescText = transform.FindChild("Desc").GetComponent<Text>();
        InfoText = transform.FindChild("Info").GetComponent<Text>();
        DropDescText = transform.FindChild("DropDesc").GetComponent<Text>();
        TalkText = transform.FindChild("Talk").GetComponent<Text>();
        HintText = transform.FindChild("Hint").GetComponent<Text>();
        IconImage = transform.FindChild("Icon").GetComponent<Image>();
        ColorInfoTrans = transform.FindChild("ColorInfo");
        RetBtn = transform.FindChild("Ret").GetComponent<Button>();
        TrueBtn = transform.FindChild("Button").GetComponent<Button>();

        ThisExplorationSchedule = PlayerData.Me.GetexplorationSchedule();
        hero = PlayerData.Me.GetHero();
    }
    void Start()
    {
        RetBtn.onClick.AddListener(OnClickRet);
        TrueBtn.onClick.AddListener(OnClickBtn);
    }

    public void Init(int TurtlesIndex)
    {
        ThisTurtlesIndex = TurtlesIndex;
        // The index is 1-based: index 1 reads TurtlesList[0] and toraton_def row 1.
        TurtlesInfo TInfo = ThisExplorationSchedule.TurtlesList[TurtlesIndex - 1];
        CSV.toraton_def csv1 = CSV.toraton_def.Get(TurtlesIndex);
        CSV.monster_riddle_def csv2 = CSV.monster_riddle_def.Get(TInfo.Turtles_ID);
        // When no monster_riddle_def row exists, the title, description and icon keep whatever
        // they showed before.
        if (csv2 != null)
        {
            TitleText.text = DescFormat.GetDesc(csv2.monster_name);
            DescText.text = DescFormat.GetDesc(csv2.monster_desc);
            IconImage.sprite = LoadSprite.GetBossPicture(csv2.res_id);
        }
        // Turtles_TalkIndex and Turtles_ColorIndex select elements of speak_tips and drop_tips, so
        // they have to fall inside those arrays.
        TalkText.text = DescFormat.GetWorldStockDesc(568) + DescFormat.GetDesc(csv1.speak_tips[TInfo.Turtles_TalkIndex]) + DescFormat.GetWorldStockDesc(569);
        DropDescText.text = DescFormat.GetWorldStockDesc(163) + DescFormat.GetDesc(csv1.drop_tips[TInfo.Turtles_ColorIndex]);

        InfoText.text = DescFormat.GetWorldStockDesc(570);
        for (int i = 1; i <= 5; i++)
        {
            // Children "1" to "5" get stock descriptions 314 to 318, one each.
            ColorInfoTrans.FindChild("" + i).GetComponent<Text>().text = DescFormat.GetWorldStockDesc(314 + i - 1);
        }
        HintText.text = DescFormat.GetWorldStockDesc(319);
        // Example: for index 2 the place value is -7; a hero with StartPlaceID -7 sees the fight
        // label, and any other hero sees the move label.
        if (hero.MoveState.StartPlaceID == -5 - TurtlesIndex)
        {
            TrueBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(268);
        }
        else
        {
            TrueBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(167);
        }
    }
    void OnClickBtn()
    {
        if (hero.MoveState.StartPlaceID == -5 - ThisTurtlesIndex)
        {
            MonsterInfo mInfo = Monster.CreateMonster(ThisExplorationSchedule.TurtlesList[ThisTurtlesIndex - 1].Turtles_ID, 0, true);
            mInfo.IsTurtles = true;
            // The fight's monster carries the 0-based list position, one less than
            // ThisTurtlesIndex.
            mInfo.TurtlesIndex = ThisTurtlesIndex - 1;
            // The fight panel is added before FightEventPanel.Me.Init is called on it.
            LoadPanel.AddPanel("FightEventPanel");
            FightEventPanel.Me.Init(0, mInfo);
            LoadPanel.ClosePanel(gameObject.name);
        }
        else
        {
            Hero.SetPlayerState(PlayerState.None);
            // Uses the same -5 - index value that Init and the branch above compare StartPlaceID
            // against.
            Hero.SetMoveDestination(-5 - ThisTurtlesIndex);
            LoadPanel.ClosePanel(gameObject.name);
        }
    }
    void OnClickRet()
    {
        LoadPanel.ClosePanel(gameObject.name);
    }

    void Update()
    {

    }
}
