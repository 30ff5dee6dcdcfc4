/*
 * Shows nine target icons and lets the player place an item from the backpack into a slot that is
 * still empty. When all slots are filled, a short countdown overlay plays. Start caches child
 * objects, reads the list of placed IDs from PlayerData and calls Init, which labels the panel and
 * draws the icons and connecting lines from that list. Clicking an icon opens either the local
 * TargetInfoUI detail or EscapeInfoPanel, and OnClickPutIn records the ID and redraws. The confirm
 * button opens FinishUI, whose Zhedang fill Update drains before OnClickFinshClose will hide it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using CSV;

public class MainTargetPanel : MonoBehaviour {

    private Text TitleText;
    private Button TrueBtn;
    private Button RetBtn;

    private Transform TargetInfoUI;
    private Transform FinishUI;

    /// <summary>
    /// IDs already placed. Membership in this list decides each icon's sprite, the line stage and
    /// which view an icon click opens. OnClickTrueBtn counts its entries.
    /// </summary>
    private List<int> EscapeProps;
    /// <summary>
    /// ID of the last clicked icon, set in OnClickPropItem. InitTargetInfoUI and OnClickPutIn both
    /// read it, so an icon click must come first.
    /// </summary>
    private int ClcikEscapePropsID;

	/// <summary>
	/// The lookups by name expect children called Title, Button, Ret, TargetInfoUI, FinishUI and a
	/// Target group. If FindChild returns null, the GetComponent call after it throws.
	/// </summary>
	void Start () {
        TitleText = transform.FindChild("Title").GetComponent<Text>();
        TrueBtn = transform.FindChild("Button").GetComponent<Button>();
        RetBtn = transform.FindChild("Ret").GetComponent<Button>();

        EscapeProps = PlayerData.Me.GetEscapeProps();

        TargetInfoUI = transform.FindChild("TargetInfoUI");
        FinishUI = transform.FindChild("FinishUI");

        // Both overlays start hidden so only the icon board shows; Update animates FinishUI only
        // while it is active.
        TargetInfoUI.gameObject.SetActive(false);
        FinishUI.gameObject.SetActive(false);

        RetBtn.onClick.AddListener(OnClickClose);
        TrueBtn.onClick.AddListener(OnClickTrueBtn);

        Init();
    }

    private void Init()
    {
        TitleText.text = DescFormat.GetWorldStockDesc(36);
        TrueBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(207);

        InitIconState();
    }

    /// <summary>
    /// Walks IDs 60000 to 60008 and finds each icon by its numeric child name under Target. The
    /// sprite key is the ID minus 59999, so 60003 gives "4" when placed and "4_1" when not.
    /// </summary>
    private void InitIconState()
    {
        for (int i = 60000; i < 60009; ++i)
        {
            if (EscapeProps.Contains(i))
            {
                transform.FindChild("Target/" + i).GetComponent<Image>().sprite = LoadSprite.GetTarget((i - 59999).ToString());
            }
            else
            {
                transform.FindChild("Target/" + i).GetComponent<Image>().sprite = LoadSprite.GetTarget((i - 59999).ToString() + "_1");
            }
        }

        // Lines are refreshed together with the icons, so the InitIconState call in OnClickPutIn
        // updates both.
        InitLine();
    }

    /// <summary>
    /// Picks one stage from the highest placed ID, checking 60008 down to 60001. IDs 60003 and
    /// 60004 share a stage, and 60000 alone shows no line. Example: with 60001 and 60005 placed,
    /// the 60005 branch hides Line_3, sets Line_2 to EvolutionLine_4 and sets Line_1 to
    /// EvolutionLine_3. Hidden lines keep their old sprite.
    /// </summary>
    private void InitLine()
    {
        if (EscapeProps.Contains(60008))
        {
            transform.FindChild("Target/Line_3").gameObject.SetActive(true);
            transform.FindChild("Target/Line_2").gameObject.SetActive(true);
            transform.FindChild("Target/Line_1").gameObject.SetActive(true);

            transform.FindChild("Target/Line_3").GetComponent<Image>().sprite = LoadSprite.GetTarget("EvolutionLine_7");
            transform.FindChild("Target/Line_2").GetComponent<Image>().sprite = LoadSprite.GetTarget("EvolutionLine_5");
            transform.FindChild("Target/Line_1").GetComponent<Image>().sprite = LoadSprite.GetTarget("EvolutionLine_3");
        }
        else if (EscapeProps.Contains(60007))
        {
            transform.FindChild("Target/Line_3").gameObject.SetActive(true);
            transform.FindChild("Target/Line_2").gameObject.SetActive(true);
            transform.FindChild("Target/Line_1").gameObject.SetActive(true);

            transform.FindChild("Target/Line_3").GetComponent<Image>().sprite = LoadSprite.GetTarget("EvolutionLine_6");
            transform.FindChild("Target/Line_2").GetComponent<Image>().sprite = LoadSprite.GetTarget("EvolutionLine_5");
            transform.FindChild("Target/Line_1").GetComponent<Image>().sprite = LoadSprite.GetTarget("EvolutionLine_3");
        }
        else if (EscapeProps.Contains(60006))
        {
            transform.FindChild("Target/Line_3").gameObject.SetActive(false);
            transform.FindChild("Target/Line_2").gameObject.SetActive(true);
            transform.FindChild("Target/Line_1").gameObject.SetActive(true);

            transform.FindChild("Target/Line_2").GetComponent<Image>().sprite = LoadSprite.GetTarget("EvolutionLine_5");
            transform.FindChild("Target/Line_1").GetComponent<Image>().sprite = LoadSprite.GetTarget("EvolutionLine_3");
        }
        else if (EscapeProps.Contains(60005))
        {
            transform.FindChild("Target/Line_3").gameObject.SetActive(false);
            transform.FindChild("Target/Line_2").gameObject.SetActive(true);
            transform.FindChild("Target/Line_1").gameObject.SetActive(true);

            transform.FindChild("Target/Line_2").GetComponent<Image>().sprite = LoadSprite.GetTarget("EvolutionLine_4");
            transform.FindChild("Target/Line_1").GetComponent<Image>().sprite = LoadSprite.GetTarget("EvolutionLine_3");
        }
        else if (EscapeProps.Contains(60004) || EscapeProps.Contains(60003))
        {
            transform.FindChild("Target/Line_3").gameObject.SetActive(false);
            transform.FindChild("Target/Line_2").gameObject.SetActive(false);
            transform.FindChild("Target/Line_1").gameObject.SetActive(true);

            transform.FindChild("Target/Line_1").GetComponent<Image>().sprite = LoadSprite.GetTarget("EvolutionLine_3");
        }
        else if (EscapeProps.Contains(60002))
        {
            transform.FindChild("Target/Line_3").gameObject.SetActive(false);
            transform.FindChild("Target/Line_2").gameObject.SetActive(false);
            transform.FindChild("Target/Line_1").gameObject.SetActive(true);

            transform.FindChild("Target/Line_1").GetComponent<Image>().sprite = LoadSprite.GetTarget("EvolutionLine_2");
        }
        else if (EscapeProps.Contains(60001))
        {
            transform.FindChild("Target/Line_3").gameObject.SetActive(false);
            transform.FindChild("Target/Line_2").gameObject.SetActive(false);
            transform.FindChild("Target/Line_1").gameObject.SetActive(true);

            transform.FindChild("Target/Line_1").GetComponent<Image>().sprite = LoadSprite.GetTarget("EvolutionLine_1");
        }
        else
        {
            transform.FindChild("Target/Line_3").gameObject.SetActive(false);
            transform.FindChild("Target/Line_2").gameObject.SetActive(false);
            transform.FindChild("Target/Line_1").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Fills the detail overlay from the island_left_auxiliary_def row for ClcikEscapePropsID. If
    /// the backpack holds at least one of the row's active auxiliary prop, it shows get_name, the
    /// prop name and 1/1. Otherwise it shows lack_name in both places and 0/1. The description is
    /// lack_desc either way.
    /// </summary>
    private void InitTargetInfoUI()
    {
        TargetInfoUI.gameObject.SetActive(true);

        island_left_auxiliary_def def = island_left_auxiliary_def.Get(ClcikEscapePropsID); 

        if (BackpackModule.GetPropNum(def.active_auxiliary_type, def.active_auxiliary_id) > 0)
        {
            TargetInfoUI.FindChild("Title").GetComponent<Text>().text = DescFormat.GetDesc(def.get_name);
            TargetInfoUI.FindChild("Icon/Name").GetComponent<Text>().text = PropModule.GetPropName(def.active_auxiliary_type, def.active_auxiliary_id);
            TargetInfoUI.FindChild("Icon/Num").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(100) + DescFormat.GetWorldStockDesc(45) + "1/1";
        }
        else
        {
            TargetInfoUI.FindChild("Title").GetComponent<Text>().text = DescFormat.GetDesc(def.lack_name);
            TargetInfoUI.FindChild("Icon/Name").GetComponent<Text>().text = DescFormat.GetDesc(def.lack_name);
            TargetInfoUI.FindChild("Icon/Num").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(100) + DescFormat.GetWorldStockDesc(45) + "0/1";
        }

        TargetInfoUI.FindChild("Desc").GetComponent<Text>().text = DescFormat.GetDesc(def.lack_desc);
        TargetInfoUI.FindChild("PutIn/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(213);
        TargetInfoUI.FindChild("Button/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
    }

    /// <summary>
    /// Setting the fill back to 1 on every open restarts the Update countdown, so the overlay can't
    /// be dismissed until the fill drains again.
    /// </summary>
    private void InitFinishUI()
    {
        FinishUI.gameObject.SetActive(true);

        FinishUI.FindChild("Zhedang").GetComponent<Image>().fillAmount = 1;
        FinishUI.FindChild("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(36);
        FinishUI.FindChild("Desc").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(214) + "\n" + DescFormat.GetWorldStockDesc(215) + "\n" + DescFormat.GetWorldStockDesc(216);
        FinishUI.FindChild("Button/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
    }

    /// <summary>
    /// Uses up one matching prop to fill the selected slot. The Contains check keeps duplicates out
    /// of EscapeProps, whose Count gates OnClickTrueBtn. With no prop held, only a hint appears and
    /// nothing else changes.
    /// </summary>
    public void OnClickPutIn()
    {
        island_left_auxiliary_def def = island_left_auxiliary_def.Get(ClcikEscapePropsID); 

        if (BackpackModule.GetPropNum(def.active_auxiliary_type, def.active_auxiliary_id) > 0)
        {
            if (!EscapeProps.Contains(ClcikEscapePropsID))
            {
                EscapeProps.Add(ClcikEscapePropsID);
            }
            BackpackModule.DeleteProp(def.active_auxiliary_type, def.active_auxiliary_id, 1);

            TargetInfoUI.gameObject.SetActive(false);

            InitIconState();
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(615));
        }
        else
        {
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(191));
        }
    }

    public void OnClickTargetInfoUIBtn()
    {
        TargetInfoUI.gameObject.SetActive(false);
    }

    /// <summary>
    /// Ignores clicks until the Zhedang fill has reached zero, which takes about one second after
    /// InitFinishUI.
    /// </summary>
    public void OnClickFinshClose()
    {
        if (FinishUI.FindChild("Zhedang").GetComponent<Image>().fillAmount <= 0)
        {
            FinishUI.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The clicked object's name must be a numeric ID such as 60002, or int.Parse throws. An ID not
    /// yet placed opens the local detail overlay. A placed one opens EscapeInfoPanel with the row's
    /// put_ui_id, which relies on EscapeInfoPanel.Me being available once AddPanel returns.
    /// </summary>
    public void OnClickPropItem(GameObject btn)
    {
        ClcikEscapePropsID = int.Parse(btn.name);

        if (!EscapeProps.Contains(ClcikEscapePropsID))
        {
            InitTargetInfoUI();
        }
        else
        {
            LoadPanel.AddPanel("EscapeInfoPanel");
            EscapeInfoPanel.Me.Init(island_left_auxiliary_def.Get(ClcikEscapePropsID).put_ui_id);
        }
    }

    /// <summary>
    /// Nine entries matches the nine IDs the icon loop covers; below that, only a hint appears.
    /// </summary>
    private void OnClickTrueBtn()
    {
        if (EscapeProps.Count >= 9)
        {
            InitFinishUI();
        }
        else
        {
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(217));
        }
    }

    private void OnClickClose()
    {
        LoadPanel.ClosePanel(this.name);
    }

	/// <summary>
	/// While FinishUI is shown, takes deltaTime off the fill each frame, so a fill of 1 reaches
	/// zero after about one second.
	/// </summary>
	void Update () {
	    if (FinishUI.gameObject.activeSelf)
        {
            Image img = FinishUI.FindChild("Zhedang").GetComponent<Image>();
            if (img.fillAmount > 0)
            {
                img.fillAmount -= (1*Time.deltaTime);
            }
        }
	}
}
