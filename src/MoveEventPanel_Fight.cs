/*
 * Presents a monster encounter before it starts and routes the player's choice. Init stores the
 * event id and fills the title, the description, a random opening hint and the monster's icon from
 * the event and monster tables. Confirm reads the event again by the stored id and opens one of
 * three follow-up panels, giving it a newly created monster, then closes itself. Cancel and the
 * return button both restore the hero's move state and close. Init must run before confirm,
 * because ThisEventID is only set there.
 */
using UnityEngine;
using UnityEngine.UI;
using CSV;
using System.IO.Ports;
using ICSharpCode.SharpZipLib.Zip;

/// <summary>
/// 战斗移动界面
/// </summary>
public class MoveEventPanel_Fight : MonoBehaviour
{
    //myself
    private static MoveEventPanel_Fight ms_me;
    private Text TitleText;
    private Text DescText;
    private Text HintText;
    private Button TrueBtn;
    private Button CancelBtn;
    private Button RetBtn;
    /// <summary>
    /// Set in Init and read again in OnClickTrueBtn to look up the same event row.
    /// </summary>
    private int ThisEventID;

    //Getter
    public static MoveEventPanel_Fight Me
    {
        get { return ms_me; }
    }

    void Awake()
    {
        ms_me = this;

        TitleText = transform.FindChild("Title").GetComponent<Text>();
        DescText = transform.FindChild("Desc").GetComponent<Text>();
        HintText = transform.FindChild("Hint").GetComponent<Text>();

        TrueBtn = transform.FindChild("True").GetComponent<Button>();
        CancelBtn = transform.FindChild("Cancel").GetComponent<Button>();
        RetBtn = transform.FindChild("Ret").GetComponent<Button>();

    }
    void Start()
    {
        TrueBtn.onClick.AddListener(OnClickTrueBtn);
        CancelBtn.onClick.AddListener(OnClickCancelBtn);

        RetBtn.onClick.AddListener(OnClickCancelBtn);
    }
    /// <summary>
    /// 初始化
    /// </summary>
    public void Init(int EventID)
    {
        this.ThisEventID = EventID;

        CSV.instance_event_def instance_event = CSV.instance_event_def.Get(EventID);
        // event_target is used as a monster id, both for the icon here and for
        // Monster.CreateMonster on confirm.
        monster_def monster = CSV.monster_def.Get(instance_event.event_target);

        TitleText.text =DescFormat.GetWorldStockDesc(331);
        DescText.text = DescFormat.GetDesc(instance_event.event_ui_desc);
        HintText.text = DescFormat.GetDesc(instance_event.begin_ui_disp[Random.Range(0, instance_event.begin_ui_disp.Length)]);

        // The unit picture is looked up by the monster's res_id, passed as a string.
        transform.FindChild("Icon").GetComponent<Image>().sprite = LoadSprite.GetUnitPicture(monster.res_id.ToString());

        TrueBtn.transform.FindChild("Text").GetComponent<Text>().text =DescFormat.GetWorldStockDesc(111);
        CancelBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(112);
    }
    //按键点击
    private void OnClickTrueBtn()
    {
        CSV.instance_event_def instance_event = CSV.instance_event_def.Get(ThisEventID);

        // Event type 1 takes the fight route; any other type goes to OtherEventPanel.
        if (instance_event.event_type == 1)
        {
            HeroInfo hero = PlayerData.Me.GetHero();
            // A hero whose pet has a nonzero ID and food of 0 or less gets IntoEventHintPanel
            // first. With no pet (ID 0) or a fed pet, the hero goes straight to FightEventPanel.
            if (hero.pet.ID != 0 && hero.pet.FoodValue <= 0)
            {
                LoadPanel.AddPanel("IntoEventHintPanel");
                // Init is called through Me right after AddPanel, so this relies on the new
                // panel's instance being reachable by then.
                IntoEventHintPanel.Me.Init(ThisEventID, Monster.CreateMonster(instance_event.event_target));
            }
            else
            {
                LoadPanel.AddPanel("FightEventPanel");
                FightEventPanel.Me.Init(ThisEventID, Monster.CreateMonster(instance_event.event_target));
            }
        }
        else
        {
            LoadPanel.AddPanel("OtherEventPanel");
            OtherEventPanel.Me.Init(ThisEventID, Monster.CreateMonster(instance_event.event_target));
        }
        // This panel closes only after the follow-up panel has been opened and set up.
        LoadPanel.ClosePanel(name);
    }
    private void OnClickCancelBtn()
    {
        // Backing out of the encounter puts the hero back into the move state before the panel
        // closes.
        Hero.SetMoveState();
        LoadPanel.ClosePanel(name);
    }
}
