/*
 * Shows a chain of table-driven info pages from island_left_auxiliary_event_def. Init loads the
 * row for an ID and fills the title, description, button label and illustration, and records the
 * row's picture drop in the player's volume list. TabID keeps the current row so the next and back
 * buttons can follow its go_id or back_id. Each button either re-runs Init on that row or closes
 * the panel when the ID is 0. Update hides the content every frame while any of three named panels
 * is open.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using CSV;

/// <summary>
/// 逃亡时期珍藏室左方界面相关信息界面
/// </summary>
public class EscapeInfoPanel : MonoBehaviour
{
    static EscapeInfoPanel ms_me;                            //单例
    public static EscapeInfoPanel Me
    {
        get
        {
            return ms_me;
        }
    }

    private Text TitleText;            //标题
    private Transform DescType_1;      //没图
    private Transform DescType_2;      //有图
    private Image storyImage;          //图片
    private Button NextBtn;            //下一个界面按钮    
    private Button RetBtn;             //返回按钮

    /// <summary>
    /// ID of the row currently shown; set by Init and read by both button handlers.
    /// </summary>
    private int TabID;

    void Awake()
    {
        ms_me = this;

        TitleText = transform.FindChild("Content/Title").GetComponent<Text>();
        DescType_1 = transform.FindChild("Content/1");
        DescType_2 = transform.FindChild("Content/2");
        NextBtn = transform.FindChild("Content/Button").GetComponent<Button>();
        RetBtn = transform.FindChild("Content/Ret").GetComponent<Button>();
        storyImage = transform.FindChild("Content/Icon").GetComponent<Image>();

        NextBtn.onClick.AddListener(OnClickNextID);
        RetBtn.onClick.AddListener(OnClickRet);
    }

    void Start()
    {

    }

    //InfoID编号
    public void Init(int InfoID)
    {
        TabID = InfoID;

        var ThisEvent = island_left_auxiliary_event_def.Get(InfoID);

        TitleText.text = DescFormat.GetDesc(ThisEvent.ui_name);

        // ui_type 1 uses the layout without a picture and any other value uses the picture layout;
        // only the active layout's Desc text is written.
        if (ThisEvent.ui_type == 1)
        {
            DescType_2.gameObject.SetActive(false);
            DescType_1.gameObject.SetActive(true);
            DescType_1.FindChild("Desc").GetComponent<Text>().text = DescFormat.GetDesc(ThisEvent.ui_desc);
        }
        else
        {
            DescType_2.gameObject.SetActive(true);
            DescType_1.gameObject.SetActive(false);
            DescType_2.FindChild("Desc").GetComponent<Text>().text = DescFormat.GetDesc(ThisEvent.ui_desc);        
        }

        NextBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetDesc(ThisEvent.ui_button);

        // A drop ID of 0 means no drop. The Contains check keeps the list free of duplicates when
        // a page is revisited through the back or next chain.
        if (ThisEvent.drop_pic_id != 0 && (!PlayerData.Me.GetVolumeIDList().Contains(ThisEvent.drop_pic_id)))
        {
            PlayerData.Me.GetVolumeIDList().Add(ThisEvent.drop_pic_id);
        }

        string MapKey = string.Empty + ThisEvent.ui_picture;
        // Only pictures 2 and 5 have language variants. With language 0 the key stays the plain
        // number; otherwise it gets a suffix, e.g. picture 5 with language 3 gives key "5_3".
        if (ThisEvent.ui_picture == 2 || ThisEvent.ui_picture == 5)
        {
            int mLanguage = PlayerData.Me.GetGSystem().language;
            if (mLanguage == 0)
            {
                MapKey = string.Empty + ThisEvent.ui_picture;
            }
            else
            {

                MapKey = string.Empty + ThisEvent.ui_picture + "_" + mLanguage;

            }

        }

        storyImage.sprite = LoadSprite.GetIllustration(MapKey);
    }

    /// <summary>
    /// 返回按钮
    /// </summary>
    void OnClickRet()
    {
        var ThisEvent = island_left_auxiliary_event_def.Get(TabID);

        if (ThisEvent.back_id == 0)
        {
            //关闭菜单
            LoadPanel.ClosePanel(transform.name);
        }
        else
        {
            Init(ThisEvent.back_id);
        }
    }

    /// <summary>
    /// 事件跳转按钮
    /// </summary>
    void OnClickNextID()
    {
        var ThisEvent = island_left_auxiliary_event_def.Get(TabID);

        if (ThisEvent.go_id == 0)
        {
            //关闭菜单
            LoadPanel.ClosePanel(transform.name);
        }
        else
        {
            Init(ThisEvent.go_id);
        }
    }
   



    /// <summary>
    /// Checked every frame, so the content reappears as soon as none of the covering panels is
    /// active.
    /// </summary>
    void Update()
    {
        //监听主界面是否已经激活
        //遮挡时隐藏界面
        if (LoadPanel.PanelIsActive("StoneDropPanel") || LoadPanel.PanelIsActive("DebrisInfoPanel") || LoadPanel.PanelIsActive("SolvingPuzzlesInfoPanel"))
        {
            //界面全体
            transform.FindChild("Content").gameObject.SetActive(false);

        }
        else
        {
            //界面全体
            transform.FindChild("Content").gameObject.SetActive(true);
        }

    }

}
