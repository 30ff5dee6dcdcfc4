/*
 * General tip dialog. The caller passes a title and a description to Init, which also sets the
 * confirm button's label from a stock text. Awake caches the components and registers Me, and
 * Start wires both the confirm and return buttons to close the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayTipsPanel : MonoBehaviour
{
    static PlayTipsPanel ms_me;


    public static PlayTipsPanel Me
    {
        get
        {
            return ms_me;
        }
    }

    HeroInfo hero;

    private Text titleText;        //标题
    private Text DescText;         //描述

    private Button TrueBtn;        //确定
    private Button RetBtn;         //返回

    void Awake()
    {
        ms_me = this;
        hero = PlayerData.Me.GetHero();
        titleText = transform.FindChild("Title").GetComponent<Text>();
        DescText = transform.FindChild("Desc").GetComponent<Text>();

        RetBtn = transform.FindChild("Ret").GetComponent<Button>();
        TrueBtn = transform.FindChild("Button").GetComponent<Button>();
    }

    // Use this for initialization
    void Start()
    {
        TrueBtn.onClick.AddListener(OnClickBtn);
        RetBtn.onClick.AddListener(OnClickRet);


    }

    /// <summary>
    /// The text fields are assigned in Awake, so this works only after Awake has run.
    /// </summary>
    public void Init(string titleName, string Desc)
    {
        titleText.text = titleName;
        DescText.text = Desc;
        transform.FindChild("Button").FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
    }


    /// <summary>
    /// Both buttons give the same result. Neither tells the caller which one was pressed; each just
    /// closes the panel by name.
    /// </summary>
    void OnClickBtn()
    {
        LoadPanel.ClosePanel(gameObject.name);
    }

    void OnClickRet()
    {
        LoadPanel.ClosePanel(gameObject.name);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
