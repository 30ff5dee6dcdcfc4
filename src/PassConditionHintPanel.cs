/*
 * Shows the pass conditions for one scene. Init looks up the scene's row by ID, sets the title,
 * and lists each required event as a numbered line marked by whether the player has already passed
 * it. Awake registers the instance as Me and caches the child Text and Button components, so Init
 * must run after Awake. The button closes the panel through LoadPanel using this object's name.
 */
using UnityEngine;
using UnityEngine.UI;

public class PassConditionHintPanel : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the panel that woke last replaces any earlier one.
    /// </summary>
    static PassConditionHintPanel ms_me;

    public static PassConditionHintPanel Me
    {
        get { return ms_me; }
    }

    private Text TitleText;
    private Text DescText;
    private Text NullText;
    private Button Btn;
    void Awake()
    {
        ms_me = this;
        TitleText = transform.FindChild("Title").GetComponent<Text>();
        DescText = transform.FindChild("Desc").GetComponent<Text>();
        NullText = transform.FindChild("Null").GetComponent<Text>();
        Btn = transform.FindChild("Button").GetComponent<Button>();
    }

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Example: with mark_event {3, 7} and 3 in PassEventID, DescText gets "1、" plus desc plus
    /// stock text 544, a blank line, then "2、" plus desc plus stock text 545 inside the colour tag.
    /// </summary>
    public void Init(int SceneID)
    {
        ExplorationSchedule PlayerEx = PlayerData.Me.GetexplorationSchedule();
        CSV.instance_def TmpCSVFrist = CSV.instance_def.Get(SceneID);
        TitleText.text = DescFormat.GetDesc(TmpCSVFrist.instance_name);
        transform.FindChild("Button").FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);

        Btn.onClick.AddListener(OnClickBtn);
        // A first mark_event of 0 means the scene has no conditions. Only the first description is
        // shown, in NullText, and the list is cleared.
        if (TmpCSVFrist.mark_event[0] == 0)
        {
            NullText.text = DescFormat.GetDesc(TmpCSVFrist.mark_event_desc[0]);
            DescText.text = string.Empty;
        }
        else
        {
            NullText.text = string.Empty;
            string TmpString = string.Empty;
            for (int i = 0; i < TmpCSVFrist.mark_event.Length; i++)
            {
                if (PlayerEx.PassEventID.Contains(TmpCSVFrist.mark_event[i]))
                {
                    TmpString += (i + 1) + "、" + DescFormat.GetDesc(TmpCSVFrist.mark_event_desc[i]) + DescFormat.GetWorldStockDesc(544);
                }
                else
                {
                    TmpString += "<color=#ab0e0e>" + (i + 1) + "、" + DescFormat.GetDesc(TmpCSVFrist.mark_event_desc[i]) + DescFormat.GetWorldStockDesc(545) + "</color>";
                }
                // Blank lines go only between entries, not after the last one.
                if (i < TmpCSVFrist.mark_event.Length - 1)
                {
                    TmpString += "\n\n";
                }
            }
            DescText.text = TmpString;
        }

    }

    void OnClickBtn()
    {
        LoadPanel.ClosePanel(gameObject.name);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
