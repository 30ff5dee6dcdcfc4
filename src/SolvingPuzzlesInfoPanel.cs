/*
 * Shows an info popup for a riddle item: Awake caches the child controls, Init fills the title,
 * hint, button text and picture from the riddle_def row for the given id, and both the confirm and
 * return buttons close the panel.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SolvingPuzzlesInfoPanel : MonoBehaviour
{
    private static SolvingPuzzlesInfoPanel ms_me;

    public static SolvingPuzzlesInfoPanel Me { get { return ms_me; } }

    private Text TitleText;
    private Text DescText, HintText;
    private Image DebrisIcon;
    private Button TrueBtn, RetBtn;

    void Awake()
    {
        ms_me = this;
        TitleText = transform.FindChild("Title").GetComponent<Text>();
        DescText = transform.FindChild("Desc").GetComponent<Text>();
        HintText = transform.FindChild("Hint").GetComponent<Text>();
        TrueBtn = transform.FindChild("Button").GetComponent<Button>();
        RetBtn = transform.FindChild("Ret").GetComponent<Button>();
        DebrisIcon = transform.FindChild("Icon").GetComponent<Image>();
    }

    // Use this for initialization
    void Start()
    {
        TrueBtn.onClick.AddListener(OnClickClose);
        RetBtn.onClick.AddListener(OnClickClose);
    }

    /// <summary>
    /// propID is used both as the riddle_def key and as the picture id.
    /// </summary>
    public void Init(int propID)
    {
        CSV.riddle_def RiddleInfo = CSV.riddle_def.Get(propID);
        TitleText.text = DescFormat.GetDesc(RiddleInfo.riddle_name);
        HintText.text = DescFormat.GetWorldStockDesc(252);
        DebrisIcon.sprite = LoadSprite.GetRiddlePic(propID);
        // Resizes the icon to the sprite's own pixel size, so pictures of different sizes are not
        // stretched.
        DebrisIcon.SetNativeSize();

        TrueBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
    }


    /// <summary>
    /// Closes by the object's name, which must match the name LoadPanel opened it under.
    /// </summary>
    void OnClickClose()
    {
        LoadPanel.ClosePanel(name);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
