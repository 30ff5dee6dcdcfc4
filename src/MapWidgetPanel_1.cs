/*
 * Runs a map event through three views. State 1 shows the description and any prop cost, state 2
 * plays a timed progress bar, and state 3 shows the result and grants drops or attribute bonuses.
 * Init stores WidgetID and opens state 1, and each state method reads the part_respond_event_def
 * row for that ID again. OnClickBtn leaves state 1 after charging any cost, and Update moves the
 * slider into state 3. Once state 1 is gone, the main button closes the panel. Awake sets the
 * static Me so other code can reach this instance.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using CSV;

public class MapWidgetPanel_1 : MonoBehaviour {
    private static MapWidgetPanel_1 ms_me;

    private Text TitleText;
    private Text ConsumeText;
    private Button Btn;
    private Button RetBtn;
    private Transform State_1_Trans;
    private Transform State_2_Trans;
    private Transform State_3_Trans;
    private Transform RewardItem;
    private Transform RewardContentTrans;
    private Image IconImage;

    /// <summary>
    /// Row ID from Init; every state method and click handler looks it up again.
    /// </summary>
    private int WidgetID;

    public static MapWidgetPanel_1 Me
    {
        get { return ms_me;}
    }

    /// <summary>
    /// Caching in Awake rather than Start means the fields are already set when an Init call
    /// arrives before Start has run.
    /// </summary>
    void Awake()
    {
        ms_me = this;

        TitleText = transform.FindChild("Title").GetComponent<Text>();
        ConsumeText = transform.FindChild("Consume").GetComponent<Text>();
        Btn = transform.FindChild("Button").GetComponent<Button>();
        RetBtn = transform.FindChild("Ret").GetComponent<Button>();
        IconImage = transform.FindChild("Icon").GetComponent<Image>();

        State_1_Trans = transform.FindChild("1");
        State_2_Trans = transform.FindChild("2");
        State_3_Trans = transform.FindChild("3");

        RewardItem = transform.FindChild("3/1/RewardItem");
        RewardContentTrans = transform.FindChild("3/1/Scroll View/Viewport/Content");
    }

	void Start () {
        Btn.onClick.AddListener(OnClickBtn);
        RetBtn.onClick.AddListener(OnClickRet);
	}

    public void Init(int ID)
    {
        WidgetID = ID;

        part_respond_event_def ped_def = part_respond_event_def.Get(ID);

        IconImage.sprite = LoadSprite.GetPartRespond(ped_def.resource_id + "");

        TitleText.text = DescFormat.GetDesc(ped_def.name);

        Btn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetDesc(ped_def.button_begin);

        InitState_1();
    }

    /// <summary>
    /// When open_auxiliary_id is -1 the button shows button_end, and OnClickBtn then just closes
    /// the panel. When it is 0 no prop is needed. A positive ID adds a cost line, shown in red when
    /// the player has too few. For example, 3 needed with 1 held shows 1/3 in red.
    /// </summary>
    private void InitState_1()
    {
        IconImage.gameObject.SetActive(true);
        State_1_Trans.gameObject.SetActive(true);
        State_2_Trans.gameObject.SetActive(false);
        State_3_Trans.gameObject.SetActive(false);

        part_respond_event_def ped_def = part_respond_event_def.Get(WidgetID);
        State_1_Trans.FindChild("Desc").GetComponent<Text>().text = DescFormat.GetDesc(ped_def.desc_begin);

        if (ped_def.open_auxiliary_id == -1)
        {
            Btn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetDesc(ped_def.button_end);
        }
        else
        {
            Btn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetDesc(ped_def.button_begin);
        }

        if (ped_def.open_auxiliary_id > 0)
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

    /// <summary>
    /// If open_time is zero or less, the progress view is skipped and the result shows at once.
    /// Otherwise the slider is reset to empty for UpdateSlider to fill.
    /// </summary>
    private void InitState_2()
    {
        IconImage.gameObject.SetActive(true);
        State_1_Trans.gameObject.SetActive(false);
        State_2_Trans.gameObject.SetActive(true);
        State_3_Trans.gameObject.SetActive(false);

        part_respond_event_def ped_def = part_respond_event_def.Get(WidgetID);

        if (ped_def.open_time > 0)
        {
            Btn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetDesc(ped_def.button_process) ;

            State_2_Trans.FindChild("Desc").GetComponent<Text>().text = DescFormat.GetDesc(ped_def.desc_process);
            State_2_Trans.FindChild("Slider/Image").GetComponent<Image>().fillAmount = 0;

            ConsumeText.text = string.Empty;
        }
        else
        {
            InitState_3();
        }
    }

    /// <summary>
    /// Adds deltaTime/open_time each frame, so an open_time of 5 fills the bar in about 5 seconds.
    /// On the first frame the fill is at or above 1, InitState_3 runs and hides state 2, which
    /// stops later frames from reaching the result again.
    /// </summary>
    private void UpdateSlider()
    {
        if (State_2_Trans.gameObject.activeSelf)
        {
            part_respond_event_def ped_def = part_respond_event_def.Get(WidgetID);

            Image img = State_2_Trans.FindChild("Slider/Image").GetComponent<Image>();

            if (img.fillAmount < 1)
            {
                img.fillAmount += (Time.deltaTime/(float)ped_def.open_time);
            }
            else
            {
                InitState_3();
            }
        }
    }

    /// <summary>
    /// Shows the result and applies it. Type 1 grants a drop list built from type_para1. Any other
    /// type applies attribute bonuses from the matching arrays type_para4 and type_para5.
    /// </summary>
    private void InitState_3()
    {
        part_respond_event_def ped_def = part_respond_event_def.Get(WidgetID);

        IconImage.gameObject.SetActive(false);

        ConsumeText.text = string.Empty;
        State_1_Trans.gameObject.SetActive(false);
        State_2_Trans.gameObject.SetActive(false);

        State_3_Trans.gameObject.SetActive(true);
        Btn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetDesc(ped_def.button_end);

        if (ped_def.type == 1)
        {
            State_3_Trans.FindChild("1").gameObject.SetActive(true);
            State_3_Trans.FindChild("2").gameObject.SetActive(false);

            State_3_Trans.FindChild("1/Desc").GetComponent<Text>().text = DescFormat.GetDesc(ped_def.desc_end);

            List<string> dropList = DropModule.AnalysisDrop((int)ped_def.type_para1);

            if (dropList != null)
            {
                for (int i = 0; i < dropList.Count; ++i)
                {
                    // Each drop string holds three '|'-separated key=value pairs, read by position
                    // as type, ID and count. For example, "a=2|b=1001|c=5" gives type 2, ID 1001
                    // and count 5.
                    string[] strArr = dropList[i].Split('|');
                    int propType = int.Parse(strArr[0].Split('=')[1]);
                    int propID = int.Parse(strArr[1].Split('=')[1]);
                    int propNum = int.Parse(strArr[2].Split('=')[1]);
                    CloneItem(propType, propID, propNum);
                }
                // Each entry is cloned for display first, then the whole list is granted in one
                // call.
                DropModule.AddDropProp(dropList);
            }
        }
        else
        {
            State_3_Trans.FindChild("1").gameObject.SetActive(false);
            State_3_Trans.FindChild("2").gameObject.SetActive(true);

            State_3_Trans.FindChild("2/Desc").GetComponent<Text>().text = DescFormat.GetDesc(ped_def.desc_end);

            // A first entry of 0 means there are no bonuses. Otherwise each attribute ID that has
            // a role_attribute_def adds a line and applies its amount, and IDs without one are
            // skipped. For example, IDs {3,7} with amounts {10,2} give two lines ending in +10 and
            // +2.
            if (ped_def.type_para4[0] != 0)
            {
                string info = string.Empty;
                for (int i = 0; i < ped_def.type_para4.Length; ++i)
                {
                    role_attribute_def rad_def = role_attribute_def.Get(ped_def.type_para4[i]);
                    if (rad_def != null)
                    {
                        if (info != string.Empty)
                        {
                            info += "\n";
                        }
                        info += DescFormat.GetDesc(rad_def.attribute_name) + "<color=#ab0e0e>+" + ped_def.type_para5[i] + "</color>";
                        Hero.ChangeAttrib(ped_def.type_para4[i], ped_def.type_para5[i]);
                    }
                }

                State_3_Trans.FindChild("2/Drop").GetComponent<Text>().text = info;
            }
        }

        // If renew_time is anything but -1, the widget's record on the current map is marked used
        // and stamped with the world time. Both dictionaries are indexed by string keys, so a
        // missing map or widget entry throws.
        if (ped_def.renew_time != -1)
        {
            MapWidgetNature mwn = PlayerData.Me.GetMapWidgetDic()[PlayerData.Me.GetHero().MoveState.MapID + ""][WidgetID + ""];
            mwn.IsUse = true;
            mwn.UseTime = PlayerData.Me.GetWorldInfo().WorldTime;
        }
    }

    /// <summary>
    /// Copies the RewardItem template into the scroll content and resets localScale, because
    /// SetParent keeps the world scale by default. The name encodes type_ID_count, such as
    /// "2_1001_5", which OnClickRewardItem parses back.
    /// </summary>
    private void CloneItem(int pType, int pID, int pNum)
    {
        Transform tf = GameObject.Instantiate(RewardItem) as Transform;
        tf.gameObject.SetActive(true);
        tf.SetParent(RewardContentTrans);
        tf.localScale = Vector3.one;

        tf.name = pType + "_" + pID + "_" + pNum;
        tf.GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(pType, pID);

        tf.FindChild("Name").GetComponent<Text>().text = PropModule.GetPropName(pType, pID);
        tf.FindChild("Num").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(100) + DescFormat.GetWorldStockDesc(45) +pNum;
    }

    /// <summary>
    /// Reads the three numbers back from the name CloneItem gave the item, then opens PropInfoPanel
    /// for it.
    /// </summary>
    public void OnClickRewardItem(GameObject btn)
    {
        int propType = int.Parse(btn.name.Split('_')[0]);
        int propID = int.Parse(btn.name.Split('_')[1]);
        int propNum = int.Parse(btn.name.Split('_')[2]);

        LoadPanel.AddPanel("PropInfoPanel");
        PropInfoPanel.Me.Init(propType, propID, propNum, false, null, null, false);
    }

    /// <summary>
    /// In state 1, open_auxiliary_id 0 moves straight on and -1 closes the panel. Any other ID
    /// needs open_auxiliary_num of that prop, and the props are removed only when the player holds
    /// enough. Outside state 1 the button simply closes the panel.
    /// </summary>
    public void OnClickBtn()
    {
        if (State_1_Trans.gameObject.activeSelf)
        {
            part_respond_event_def ped_def = part_respond_event_def.Get(WidgetID);

            if (ped_def.open_auxiliary_id != 0)
            {
                if (ped_def.open_auxiliary_id == -1)
                {
                    LoadPanel.ClosePanel(this.name);
                }
                else
                {
                    int currentNum = BackpackModule.GetPropNum(ped_def.open_auxiliary_type, ped_def.open_auxiliary_id);

                    int needNum = ped_def.open_auxiliary_num;
                    if (needNum > currentNum)
                    {
                        GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(191));
                    }
                    else
                    {  
                        // InitState_2 can jump straight to state 3 when open_time is not positive,
                        // so the result is granted in this same call before DeleteProp removes the
                        // cost.
                        InitState_2();
                        BackpackModule.DeleteProp(ped_def.open_auxiliary_type, ped_def.open_auxiliary_id, needNum);
                    }
                }
            }
            else
            {
                InitState_2();
            }
        }
        else
        {
            LoadPanel.ClosePanel(this.name);
        }
    }

    public void OnClickRet()
    {
        LoadPanel.ClosePanel(this.name);
    }

	/// <summary>
	/// The slider moves only while state 2 is active; see UpdateSlider.
	/// </summary>
	void Update () {
        UpdateSlider();
	}
}
