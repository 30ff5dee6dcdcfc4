/*
 * A modal confirmation for leaving a fight event. It freezes game time when it starts, shows a
 * message chosen by the event's type, and restores time when either button is pressed.
 */
using UnityEngine;
using UnityEngine.UI;
using CSV;



public class EndFightPanel : MonoBehaviour
{
    static EndFightPanel ms_me;
    Text TitleText, DescText;
    Button TrueBtn, CancelBtn;
    public static EndFightPanel Me
    {
        get { return ms_me; }
    }

    void Awake()
    {
        ms_me = this;
        TitleText = transform.FindChild("Title").GetComponent<Text>();
        DescText = transform.FindChild("Desc").GetComponent<Text>();
        TrueBtn = transform.FindChild("True").GetComponent<Button>();
        CancelBtn = transform.FindChild("Cancel").GetComponent<Button>();

    }
    void Start()
    {
        // A timeScale of 0 stops scaled-time gameplay while the panel is open, which is why both
        // handlers set it back to 1.
        Time.timeScale = 0;
        TrueBtn.onClick.AddListener(OnClickTrueBtn);
        CancelBtn.onClick.AddListener(OnClickCancelBtn);
    }

    public void Init(int EventID)
    {
        // Defaults to type 1 when EventID is 0 or has no record. Types outside 1 to 5 leave
        // DescText unchanged.
        int eventType = 1;
        if (EventID != 0)
        {
            instance_event_def eventData = instance_event_def.Get(EventID);
            if (eventData != null)
                eventType = eventData.event_type;
        }
        if (eventType == 1)
            DescText.text = DescFormat.GetWorldStockDesc(173);
        else if (eventType == 2)
            DescText.text = DescFormat.GetWorldStockDesc(174);
        else if (eventType == 3)
            DescText.text = DescFormat.GetWorldStockDesc(175);
        else if (eventType == 4)
            DescText.text = DescFormat.GetWorldStockDesc(176);
        else if (eventType == 5)
            DescText.text = DescFormat.GetWorldStockDesc(177);
        TrueBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
        CancelBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(112);
    }

    /// <summary>
    /// Confirming also closes both event panels, while cancelling closes only this one.
    /// </summary>
    void OnClickTrueBtn()
    {
        Time.timeScale = 1;
        LoadPanel.ClosePanel("FightEventPanel");
        LoadPanel.ClosePanel("OtherEventPanel");
        LoadPanel.ClosePanel(this.name);
    }

    void OnClickCancelBtn()
    {
        Time.timeScale = 1;
        LoadPanel.ClosePanel(this.name);
    }
}
