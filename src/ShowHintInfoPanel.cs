/*
 * Shows a title and a description with a confirm button and an optional return button, and both
 * buttons close the panel through LoadPanel using this GameObject's name. Awake caches the child
 * widgets and publishes the instance through Me, so a caller opens the panel and then calls Init
 * on Me. Start wires the button listeners.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowHintInfoPanel : MonoBehaviour {

	private static ShowHintInfoPanel ms_me;
	private Text TitleText;
	private Text DescText;
	private Button TrueBtn;
	private Button RetBtn;	
	public static ShowHintInfoPanel Me
	{
		get{return ms_me;}
	}
	
	void Awake()
	{
		ms_me=this;
		TitleText=transform.FindChild("Title").GetComponent<Text>();
		DescText=transform.FindChild("Desc").GetComponent<Text>();
		TrueBtn=transform.FindChild("Button").GetComponent<Button>();
        RetBtn=transform.FindChild("Ret").GetComponent<Button>();	
	}
	// Use this for initialization
	void Start () {
		TrueBtn.onClick.AddListener(OnClickTrue);
        RetBtn.onClick.AddListener(OnClickFalse);
	}

	/// <summary>
	/// Passing IsHaveRet false hides the return button and leaves only the confirm button. The
	/// confirm label is fetched again from the text table on every call.
	/// </summary>
	public void Init(string title, string desc, bool IsHaveRet = true)
	{
		TitleText.text = title;
		DescText.text = desc;
        TrueBtn.transform.FindChild("Text").GetComponent<Text>().text=DescFormat.GetWorldStockDesc(111);
        if (IsHaveRet)
        {
            RetBtn.gameObject.SetActive(true);
        }
        else
        {
            RetBtn.gameObject.SetActive(false);
        }
	}

	void OnClickTrue()
	{	
        LoadPanel.ClosePanel(name);
	}
	void OnClickFalse()
	{	
        LoadPanel.ClosePanel(name);
	}

    void ShowEvaluatePanel()
    {
        if (LoadPanel.PanelIsActive("AchievementPanel") && AchievementPanel.Me.GetTipsID()==1 && TaskbarModule.TaskTipsGetRewardProgress(1))
        {
            LoadPanel.AddPanel("EvaluatePanel");
        }
    }

}
