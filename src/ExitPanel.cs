/*
 * Confirmation panel for leaving the game. Start looks up its children, binds confirm to a map
 * jump with ID 100 followed by closing, binds both the return and cancel buttons to closing, then
 * fills the texts. Every click is ignored while ListenMouseClick reports buttons as not clickable.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using CSV;

public class ExitPanel : MonoBehaviour
{
    private Text titleText;            //标题
    private Text DescText;             //介绍
    private Button TrueBtn;            //确认按钮
    private Button RetBtn;             //返回按钮
    private Button CancelBtn;                   //返回

    void Start()
    {
        titleText = transform.FindChild("Title").GetComponent<Text>();
        DescText = transform.FindChild("Desc").GetComponent<Text>();
        RetBtn = transform.FindChild("Ret").GetComponent<Button>();
        TrueBtn = transform.FindChild("True").GetComponent<Button>();
        CancelBtn = transform.FindChild("Cancel").GetComponent<Button>();

        TrueBtn.onClick.AddListener(OnClickBtn);
        RetBtn.onClick.AddListener(OnClickRet);
        CancelBtn.onClick.AddListener(OnClickRet);

        Init();
    }

    /// <summary>
    /// 初始化
    /// </summary>
    void Init()
    {
        titleText.text = DescFormat.GetWorldStockDesc(337);
        DescText.text = DescFormat.GetWorldStockDesc(338);


        TrueBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
        CancelBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(112);
    }


    /// <summary>
    /// Gives a guide a position to point at: the confirm button's position once Start has found it,
    /// otherwise the fixed far-off point (-20000, -1000).
    /// </summary>
    public Vector3 GetGuidePosition(int GuideID)
    {
        if (TrueBtn != null)
        {
            return TrueBtn.transform.position;
        }
        else
        {
            return new Vector3(-20000, -1000);
        }
    }

    /// <summary>
    /// 确认按钮
    /// </summary>
    void OnClickBtn()
    {
        // The jump happens before the panel closes, and nothing happens at all while clicks are
        // blocked.
        if (ListenMouseClick.Me.GetButtonIsCanClick())
        {
            //退出游戏
            MapJumpModule.MapJump(100);

            //关闭菜单
            LoadPanel.ClosePanel(transform.name);
        }

    }

    /// <summary>
    /// 取消按钮
    /// </summary>
    void OnClickRet()
    {
        // Return and cancel share this handler, so both close the panel under the same click gate.
        if (ListenMouseClick.Me.GetButtonIsCanClick())
        {
            //关闭菜单
            LoadPanel.ClosePanel(transform.name);
        }
    }


    void Update()
    {

    }



}
