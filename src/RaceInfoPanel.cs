/*
 * Shows details for one race and lets the player revive it for diamonds once its count has dropped
 * to zero. Awake caches child UI elements by fixed path and publishes the instance through Me.
 * Start wires the four buttons. Init fills every text from the CSV monster tables for info.ID, and
 * it must run before any click because the handlers read ThisRace and GProperty. Reviving goes
 * from ReLiveBtn to the ReLiveHintUI confirm box to OnClickTrueBtn, which spends diamonds, adds
 * the race and calls Init again to redraw.
 */
using UnityEngine;
using UnityEngine.UI;

public class RaceInfoPanel : MonoBehaviour {
    /// <summary>
    /// Set in Awake, so Me returns the most recently awoken panel and is null before any has
    /// awoken.
    /// </summary>
    private static RaceInfoPanel ms_me;

    private Text TitleText;
    private Text DescTitleText;
    private Text RaceInfoTitleText;
    private Text BiologicalChainTitleText;

    private Image MonsterIcon;
    private Text MonsterDesc;
    private Transform RaceInfoTrans;
    private Text BiologicalChain;
    private Text HintDesc;
    private Button Btn;
    private Button ReLiveBtn;
    private Transform ReLiveHintUI;
    private Button ReLiveTrueBtn;
    private Button ReLiveFalseBtn;

    private RaceInfo ThisRace;
    private HeroInfo hero;
    private GameProperty GProperty;


    public static RaceInfoPanel Me {
        get {
            return ms_me;
        }
    }

    void Awake() {
        ms_me = this;
        // If a child is renamed in the prefab, FindChild returns null and the GetComponent call on
        // it throws here.
        MonsterIcon = transform.FindChild("Icon").GetComponent<Image>();
        MonsterDesc = transform.FindChild("Desc/Desc").GetComponent<Text>();
        DescTitleText = transform.FindChild("Desc/Title").GetComponent<Text>();
        RaceInfoTitleText = transform.FindChild("RaceInfo/Title").GetComponent<Text>();
        BiologicalChainTitleText = transform.FindChild("BiologicalChain/Title").GetComponent<Text>();
        RaceInfoTrans = transform.FindChild("RaceInfo");
        BiologicalChain = transform.FindChild("BiologicalChain/Desc").GetComponent<Text>();
        HintDesc = transform.FindChild("Hint").GetComponent<Text>();
        Btn = transform.FindChild("Button").GetComponent<Button>();
        ReLiveBtn = transform.FindChild("ReLiveBtn").GetComponent<Button>();
        TitleText = transform.FindChild("Title").GetComponent<Text>();
        ReLiveHintUI = transform.FindChild("ReLiveHintUI");
        ReLiveTrueBtn = ReLiveHintUI.FindChild("True").GetComponent<Button>();
        ReLiveFalseBtn = ReLiveHintUI.FindChild("False").GetComponent<Button>();

    }
    // Use this for initialization
    void Start() {
        ReLiveBtn.onClick.AddListener(OnClickReLiveBtn);
        Btn.onClick.AddListener(OnClickBtn);
        ReLiveTrueBtn.onClick.AddListener(OnClickTrueBtn);
        ReLiveFalseBtn.onClick.AddListener(OnClickFalseBtn);

    }

    public void Init(RaceInfo info) {
        // Player state is fetched on every Init, so a panel refreshed after revival sees the
        // current diamonds.
        GProperty = PlayerData.Me.GetGProperty();
        hero = PlayerData.Me.GetHero();
        ThisRace = info;
        CSV.monster_def race = CSV.monster_def.Get(info.ID);
        CSV.monster_grow growinfo = CSV.monster_grow.Get(info.ID);

        DescTitleText.text = DescFormat.GetWorldStockDesc(621);
        RaceInfoTitleText.text = DescFormat.GetWorldStockDesc(622);
        BiologicalChainTitleText.text = DescFormat.GetWorldStockDesc(623);
        MonsterIcon.sprite = LoadSprite.GetUnitPicture(race.res_id + "");
        MonsterDesc.text = DescFormat.GetDesc(race.monster_explain);
        TitleText.text = DescFormat.GetDesc(growinfo.monster_name);
        RaceInfoTrans.FindChild("1").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(168) + info.Num + "/" + growinfo.max_unit_num;
        // The season factor is indexed by SeasonID minus 51, so SeasonID 51 uses the first entry
        // of each season array; an ID outside the array's range throws.
        float BreedP = growinfo.breed_probability * growinfo.breed_season_para[PlayerData.Me.GetWorldInfo().SeasonID - 51];
        float DieP = growinfo.die_probability * growinfo.die_season_para[PlayerData.Me.GetWorldInfo().SeasonID - 51];
        // For breed_probability 500 with season factor 2, die_probability 200 with factor 1 and 50
        // members, (1000 - 200) / 10000 * 50 gives 4.00 with two decimals; the value is negative
        // whenever DieP exceeds BreedP.
        float AddNum = (BreedP - DieP) * 1F / 10000 * info.Num;
        RaceInfoTrans.FindChild("2").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(169) + AddNum.ToString("f2");
        RaceInfoTrans.FindChild("3").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(163) + DescFormat.GetDesc(growinfo.drop_desc);

        // Cleared first because the lines below append with +=.
        BiologicalChain.text = string.Empty;
        HintDesc.text = DescFormat.GetWorldStockDesc(171);

        // A "0" in kill_target or be_kill_target means no entry. When both are "0", one stock text
        // replaces the chain; otherwise each present side gets its own line.
        if (growinfo.kill_target == "0" && growinfo.be_kill_target == "0") {
            BiologicalChain.text += DescFormat.GetWorldStockDesc(147);
        } else {
            if (growinfo.kill_target != "0") {
                BiologicalChain.text += DescFormat.GetDesc(growinfo.kill_target) + "\n";
            }
            if (growinfo.be_kill_target != "0") {
                BiologicalChain.text += DescFormat.GetDesc(growinfo.be_kill_target) + "\n";
            }
        }

        Btn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
        ReLiveBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(630);

        // RaceBtn_2 is used while members remain and RaceBtn_1 at zero, matching the check in
        // OnClickReLiveBtn.
        if (ThisRace.Num > 0) {
            ReLiveBtn.transform.GetComponent<Image>().sprite = LoadSprite.GetCommen("RaceBtn_2");
        } else {
            ReLiveBtn.transform.GetComponent<Image>().sprite = LoadSprite.GetCommen("RaceBtn_1");
        }
        ReLiveBtn.transform.GetComponent<Image>().SetNativeSize();
    }

    /// <summary>
    /// Opens the confirm box and passes reborn_cost_diamond into the stock text as its format
    /// argument.
    /// </summary>
    private void InitReLiveUI() {
        CSV.monster_grow growinfo = CSV.monster_grow.Get(ThisRace.ID);
        int Num = growinfo.reborn_cost_diamond;

        ReLiveHintUI.gameObject.SetActive(true);
        ReLiveHintUI.FindChild("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(630);
        ReLiveHintUI.FindChild("Desc").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(632), Num);
        ReLiveTrueBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
        ReLiveFalseBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(112);
    }

    private void OnClickReLiveBtn() {
        // Revival is offered only at a count of zero or less; clicks while members remain do
        // nothing.
        if (ThisRace.Num <= 0) {
            InitReLiveUI();
        }
    }

    /// <summary>
    /// The price is reread from the table. With enough diamonds, the cost is deducted before
    /// Monster.AddRace. Init then reruns on the dictionary entry keyed by the ID as a string, and
    /// that indexer throws if the key is absent. Without enough diamonds, the shop panel opens and
    /// the confirm box stays up.
    /// </summary>
    private void OnClickTrueBtn() {
        CSV.monster_grow growinfo = CSV.monster_grow.Get(ThisRace.ID);
        int Num = growinfo.reborn_cost_diamond;
        if (GProperty.Diamond >= Num) {
            GProperty.Diamond -= Num;
            Monster.AddRace(ThisRace.ID);
            Init(PlayerData.Me.GetRaceDic()[string.Empty + ThisRace.ID]);
            ReLiveHintUI.gameObject.SetActive(false);
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(633));
        } else {
            LoadPanel.AddPanel("GoToShopPanel");
        }
    }

    private void OnClickFalseBtn() {
        ReLiveHintUI.gameObject.SetActive(false);
    }

    private void OnClickBtn() {
        LoadPanel.ClosePanel(name);
    }

    // Update is called once per frame
    void Update() {

    }
}
