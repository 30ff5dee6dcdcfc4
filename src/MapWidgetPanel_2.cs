/*
 * Shows a map event in child "1" when its type is 3 and in child "2" for any other type. Type 3
 * shows a destination and an optional prop cost; its button charges the cost and jumps to the map
 * given by type_para1. Other types show two tips. Their button opens MysteriousOldManPanel for
 * type 4 or WalkerBusinessmanPanel for type 5, passing the widget's saved record. Init must run
 * before either button, because both read WidgetID.
 */
using UnityEngine;
using UnityEngine.UI;
using CSV;

public class MapWidgetPanel_2 : MonoBehaviour
{
    private static MapWidgetPanel_2 ms_me;

    private Text TitleText;
    private Button RetBtn;
    private Transform Type_3_Trans;
    private Transform Type_4_5_Trans;

    private int WidgetID;

    public static MapWidgetPanel_2 Me
    {
        get { return ms_me; }
    }

    void Awake()
    {
        ms_me = this;

        TitleText = transform.FindChild("Title").GetComponent<Text>();
        RetBtn = transform.FindChild("Ret").GetComponent<Button>();

        Type_3_Trans = transform.FindChild("1");
        Type_4_5_Trans = transform.FindChild("2");
    }

    void Start()
    {
        RetBtn.onClick.AddListener(OnClickRet);
    }

    public void Init(int ID)
    {
        WidgetID = ID;
        part_respond_event_def ped_def = part_respond_event_def.Get(ID);

        TitleText.text = DescFormat.GetDesc(ped_def.name);

        if (ped_def.type == 3)
        {
            InitType_3();
        }
        else
        {
            InitType_4_5();
        }
    }

    /// <summary>
    /// Fills the type 3 view with the description, button label, destination tip and icon from the
    /// row.
    /// </summary>
    private void InitType_3()
    {
        Type_3_Trans.gameObject.SetActive(true);
        Type_4_5_Trans.gameObject.SetActive(false);

        part_respond_event_def ped_def = part_respond_event_def.Get(WidgetID);

        Type_3_Trans.FindChild("Desc").GetComponent<Text>().text = DescFormat.GetDesc(ped_def.desc_begin);
        Type_3_Trans.FindChild("Button/Text").GetComponent<Text>().text = DescFormat.GetDesc(ped_def.button_begin);
        Type_3_Trans.FindChild("Destination").GetComponent<Text>().text = DescFormat.GetDesc(ped_def.tips1);
        Type_3_Trans.FindChild("Icon").GetComponent<Image>().sprite = LoadSprite.GetPartRespond(ped_def.resource_id + "");

        Text ConsumeText = Type_3_Trans.FindChild("Consume").GetComponent<Text>();
        // Any nonzero open_auxiliary_id adds a cost line, shown in red when the backpack holds
        // fewer than open_auxiliary_num. For example, 2 needed with 0 held shows 0/2 in red.
        if (ped_def.open_auxiliary_id != 0)
        {
            int currentNum = BackpackModule.GetPropNum(ped_def.open_auxiliary_type, ped_def.open_auxiliary_id);
            int needNum = ped_def.open_auxiliary_num;
            if (needNum > currentNum)
            {
                ConsumeText.text = "<color=#ab0e0e>" + DescFormat.GetWorldStockDesc(218) + PropModule.GetPropName(ped_def.open_auxiliary_type, ped_def.open_auxiliary_id) + DescFormat.GetWorldStockDesc(49) + currentNum + "/" + needNum + DescFormat.GetWorldStockDesc(50) + "</color>";
            }
            else
            {
                ConsumeText.text = DescFormat.GetWorldStockDesc(218) + PropModule.GetPropName(ped_def.open_auxiliary_type, ped_def.open_auxiliary_id) + DescFormat.GetWorldStockDesc(49) + currentNum + "/" + needNum + DescFormat.GetWorldStockDesc(50);
            }
        }
        else
        {
            ConsumeText.text = string.Empty;
        }
    }

    private void InitType_4_5()
    {
        Type_3_Trans.gameObject.SetActive(false);
        Type_4_5_Trans.gameObject.SetActive(true);
        part_respond_event_def ped_def = part_respond_event_def.Get(WidgetID);

        Type_4_5_Trans.FindChild("Desc").GetComponent<Text>().text = DescFormat.GetDesc(ped_def.desc_begin);
        Type_4_5_Trans.FindChild("Button/Text").GetComponent<Text>().text = DescFormat.GetDesc(ped_def.button_begin);
        Type_4_5_Trans.FindChild("Icon/1").GetComponent<Text>().text = DescFormat.GetDesc(ped_def.tips2);
        Type_4_5_Trans.FindChild("Icon/2").GetComponent<Text>().text = DescFormat.GetDesc(ped_def.tips3);
        Type_4_5_Trans.FindChild("Icon").GetComponent<Image>().sprite = LoadSprite.GetPartRespond(ped_def.resource_id + "");
    }

    /// <summary>
    /// Does nothing unless the row is type 3. When a cost is set, it is removed before MapJump, and
    /// the panel closes only after a jump. With too few props the panel stays open and shows a
    /// hint.
    /// </summary>
    public void OnClickType3Btn()
    {
        part_respond_event_def ped_def = part_respond_event_def.Get(WidgetID);

        if (ped_def.type == 3)
        {
            
            if (ped_def.open_auxiliary_id != 0)
            {
                int currentNum = BackpackModule.GetPropNum(ped_def.open_auxiliary_type, ped_def.open_auxiliary_id);

                int needNum = ped_def.open_auxiliary_num;
                if (needNum > currentNum)
                {
                    GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(191));
                }
                else
                {
                    BackpackModule.DeleteProp(ped_def.open_auxiliary_type, ped_def.open_auxiliary_id, needNum);
                    MapJumpModule.MapJump((int)ped_def.type_para1);
                    LoadPanel.ClosePanel(this.name);
                }
            }
            else
            {
                MapJumpModule.MapJump((int)ped_def.type_para1);
                LoadPanel.ClosePanel(this.name);
            }
        }
    }

    /// <summary>
    /// The widget record comes from the current map's dictionary by string keys and throws if
    /// missing. Types other than 4 and 5 open no panel, yet this panel still closes.
    /// </summary>
    public void OnClickotherTypeBtn()
    {
        part_respond_event_def ped_def = part_respond_event_def.Get(WidgetID);

        MapWidgetNature mwn =  PlayerData.Me.GetMapWidgetDic()[PlayerData.Me.GetHero().MoveState.MapID + ""][WidgetID + ""];

        if (ped_def.type == 4)
        {
            LoadPanel.AddPanel("MysteriousOldManPanel");
            MysteriousOldManPanel.Me.Init(mwn);
        }
        else if (ped_def.type == 5)
        {
            LoadPanel.AddPanel("WalkerBusinessmanPanel");
            WalkerBusinessmanPanel.Me.Init(mwn);
        }

        LoadPanel.ClosePanel(this.name);
    }

    private void OnClickRet()
    {
        LoadPanel.ClosePanel(this.name);
    }

    void Update()
    {

    }
}
