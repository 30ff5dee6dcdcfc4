/*
 * Shows a yes/no prompt that offers to open the shop. Awake registers the singleton and caches the
 * title, description and three button components. Start wires the buttons and fills the texts
 * once. Confirming adds ShopPanel, initializes it with (5, 0) and closes this panel. Cancel and
 * return only close it.
 */
#region

using CSV;
using UnityEngine;
using UnityEngine.UI;

#endregion

public class GoToShopPanel : MonoBehaviour
{
    /// <summary>
    ///     单例，可用于其他类中，调用其中方法
    /// </summary>
    private static GoToShopPanel ms_me;

    private Text TitleText;
    private Text DescText;
    private Button TrueBtn;
    private Button FalseBtn;
    private Button RetBtn;

    private GameSystem GSystem;
    private ExplorationSchedule ThisExplorationSchedule;

    /// <summary>
    /// 界面单例
    /// </summary>
    public static GoToShopPanel Me
    {
        get { return ms_me; }
    }

    /// <summary>
    /// 界面加载前初始化
    /// </summary>
    void Awake()
    {
        // Each Awake overwrites the static, so Me refers to the most recently awakened instance.
        ms_me = this;

        // FindChild searches direct children by name and returns null if there is no match, so a
        // renamed child makes the chained GetComponent call throw.
        TitleText = transform.FindChild("Title").GetComponent<Text>();
        DescText = transform.FindChild("Desc").GetComponent<Text>();
        TrueBtn = transform.FindChild("True").GetComponent<Button>();
        FalseBtn = transform.FindChild("False").GetComponent<Button>();
        RetBtn = transform.FindChild("Ret").GetComponent<Button>();
    }

    /// <summary>
    /// 界面加载中初始化
    /// </summary>
    void Start()
    {
        GSystem = PlayerData.Me.GetGSystem();
        ThisExplorationSchedule = PlayerData.Me.GetexplorationSchedule();
        //给选择按钮添加监听
        TrueBtn.onClick.AddListener(OnClickTrue);
        FalseBtn.onClick.AddListener(OnClickFalse);
        // Return shares the cancel handler, so both buttons do nothing except close the panel.
        RetBtn.onClick.AddListener(OnClickFalse);
        // Texts are filled here, once per panel start, after the listeners are attached.
        Init();
    }

    /// <summary>
    /// 对界面进行初始化
    /// </summary>
    void Init()
    {
        TitleText.text = DescFormat.GetWorldStockDesc(689);
        DescText.text = "" + DescFormat.GetWorldStockDesc(698);
        //选择按钮文字
        TrueBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
        FalseBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(112);
    }

    /// <summary>
    /// 点击确定事件
    /// </summary>
    void OnClickTrue()
    {
        // The shop panel is added before the next line uses ShopPanel.Me.
        LoadPanel.AddPanel("ShopPanel");
        ShopPanel.Me.Init(5, 0);
        // name is this GameObject's name, which LoadPanel uses to find the panel to close.
        LoadPanel.ClosePanel(name);
    }

    /// <summary>
    /// 点击取消事件
    /// </summary>
    void OnClickFalse()
    {
        LoadPanel.ClosePanel(name);
    }
}
