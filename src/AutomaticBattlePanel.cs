/*
 * A dialog for picking a count for an event. Init stores an event id, a race model and a callback,
 * then fills the labels from text tables. SetNum holds the chosen count and stays in step with the
 * input field through the add, delete, change and max handlers. The add, change and max handlers
 * pass ThisRaceModel.Num to InputStringFormat. Confirming hands SetNum to the callback and closes
 * the panel; cancel and return only close it. Init must run after Awake, since it uses the UI
 * references found there.
 */
using UnityEngine;
using UnityEngine.UI;
using CSV;


public class AutomaticBattlePanel : MonoBehaviour {

    /// <summary>
    /// 实例
    /// </summary>
    private static AutomaticBattlePanel ms_me;
    /// <summary>
    /// Points at the most recently awakened panel; it stays null until a panel has run Awake.
    /// </summary>
    public static AutomaticBattlePanel Me
    {
        get
        {
            return AutomaticBattlePanel.ms_me;
        }
    }

    //回调
    private event AutomaticBattleDelegate AutomaticBattleCallback;

    private RaceModelInfo ThisRaceModel;
    private Text TitleText;
    private Text NumText;
    private Text ChooseTitleText;
    private Button TrueBtn;
    private Button CancelBtn;
    private Button MaxBtn;
    private InputField NumInput;
    private int ThisEventID;
    /// <summary>
    /// Starts at 1 and is not reset by Init, so reopening the same instance shows the last chosen
    /// count.
    /// </summary>
    private int SetNum = 1;

    /// <summary>
    /// 初始化
    /// </summary>
    void Awake()
    {
        ms_me = this;

        TitleText = this.transform.FindChild("Title").GetComponent<Text>();
        NumText = this.transform.FindChild("Num").GetComponent<Text>();
        ChooseTitleText = this.transform.FindChild("ChooseNum/Title").GetComponent<Text>();
        TrueBtn = this.transform.FindChild("True").GetComponent<Button>();
        CancelBtn = this.transform.FindChild("Cancel").GetComponent<Button>();
        NumInput = this.transform.FindChild("ChooseNum/InputField").GetComponent<InputField>();
        MaxBtn = this.transform.FindChild("Max").GetComponent<Button>();
    }

    void Start()
    {
        TrueBtn.onClick.AddListener(OnClickTrue);
        CancelBtn.onClick.AddListener(OnClickCancel);
        MaxBtn.onClick.AddListener(OnClickMax);
    }

    public void Init(int EventID,RaceModelInfo info, AutomaticBattleDelegate callback)
    {
        ThisEventID = EventID;
        ThisRaceModel = info;
        AutomaticBattleCallback = callback;
        InitUIInfo();
    }

    private void InitUIInfo()
    {
        NumInput.text = "" + SetNum;

        instance_event_def thisevent = instance_event_def.Get(ThisEventID);
        // Event types 1 to 5 each pick their own title text; any other type leaves the title as it
        // was.
        if (thisevent.event_type == 1)
            TitleText.text = DescFormat.GetWorldStockDesc(152);
        else if (thisevent.event_type == 2)
            TitleText.text = DescFormat.GetWorldStockDesc(155);
        else if (thisevent.event_type == 3)
            TitleText.text = DescFormat.GetWorldStockDesc(156);
        else if (thisevent.event_type == 4)
            TitleText.text = DescFormat.GetWorldStockDesc(157);
        else if (thisevent.event_type == 5)
            TitleText.text = DescFormat.GetWorldStockDesc(158);

        // Shows the available count from the race model, the same value the add, change and max
        // handlers receive.
        NumText.text = DescFormat.GetWorldStockDesc(153) + ThisRaceModel.Num;
        ChooseTitleText.text = DescFormat.GetWorldStockDesc(154);

        TrueBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
        CancelBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(112);
    }

    //输入框增加
    public void SellAdd()
    {
        SetNum = InputStringFormat.Input_Add(this.NumInput, ThisRaceModel.Num);
    }
    //输入框减少
    public void SellDelete()
    {
        SetNum = InputStringFormat.Input_Delete(this.NumInput, 1);
    }
    //输入框变化
    public void SellChange()
    {
        SetNum = InputStringFormat.Input_Change(this.NumInput, ThisRaceModel.Num, 1);
    }

    //点击最大数量按钮
    void OnClickMax()
    {
        SetNum = InputStringFormat.Input_All(this.NumInput, ThisRaceModel.Num);
    }

    void OnClickTrue()
    {
        // The count is sent before the panel closes; with no callback set, the click only closes
        // the panel.
        if (AutomaticBattleCallback != null)
            AutomaticBattleCallback(SetNum);
        LoadPanel.ClosePanel(this.name);
    }

    void OnClickCancel()
    {
        LoadPanel.ClosePanel(this.name);
    }

    public void OnClickRet()
    {
        LoadPanel.ClosePanel(this.name);
    }

    void Update()
    {

    }
}
