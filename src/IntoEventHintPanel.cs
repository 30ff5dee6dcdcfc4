/*
 * Shows a confirm-or-cancel prompt before an event starts. Init stores the event ID and monster
 * and fills all three labels from the description table. Confirming opens FightEventPanel, passes
 * the stored values on, and closes this panel. Cancelling only closes it. Init must run before
 * either button is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class IntoEventHintPanel : MonoBehaviour {

    private Text DescText;
    private Button TrueBtn;
    private Button FalseBtn;
    private int ThisEventID;
    private MonsterInfo EventMonster;

    /// <summary>
    /// Holds the most recently awakened instance, which Me exposes to other panels.
    /// </summary>
    private static IntoEventHintPanel ms_me;

    public static IntoEventHintPanel Me
    {
        get { return ms_me; }
    }

    private void Awake()
    {
        ms_me = this;
        DescText = transform.FindChild("Text").GetComponent<Text>();
        TrueBtn = transform.FindChild("True").GetComponent<Button>();
        FalseBtn = transform.FindChild("False").GetComponent<Button>();
    }

	// Use this for initialization
	void Start () {
        TrueBtn.onClick.AddListener(OnClickTrue);
        FalseBtn.onClick.AddListener(OnClickFalse);
    }

    public void Init(int EventID, MonsterInfo info)
    {
        ThisEventID = EventID;
        EventMonster = info;
        DescText.text = DescFormat.GetWorldStockDesc(620);
        TrueBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
        FalseBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(112);
    }

    private void OnClickTrue()
    {
        LoadPanel.AddPanel("FightEventPanel");
        // FightEventPanel.Me is read straight after AddPanel, so that panel's static instance must
        // already be set by then.
        FightEventPanel.Me.Init(ThisEventID, EventMonster);
        LoadPanel.ClosePanel(name);
    }

    private void OnClickFalse()
    {
        LoadPanel.ClosePanel(name);
    }
    // Update is called once per frame
    void Update()
    {
	
	}
}
