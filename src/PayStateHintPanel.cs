/*
 * Hint shown while a payment is pending. Until a failure is set, Update cycles trailing dots after
 * a stock text every 0.2 seconds. Once SetIsPayFail stores a reason, Update shows the failure text
 * with that reason, and a click on the panel's own Button hides it. Clicks before a failure do
 * nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class PayStateHintPanel : MonoBehaviour
{
    static PayStateHintPanel ms_me;
    public static PayStateHintPanel Me
    {
        get { return ms_me; }
    }

    private Text HintText;
    private Button BGbtn;
    /// <summary>
    /// Time.time of the last dot change. It starts at 0, so the first step happens as soon as 0.2
    /// seconds of game time have passed.
    /// </summary>
    private float ST;
    private string DianString = "...";
    private string FailResion = string.Empty;
    private bool IsPayFail = false;
    // Use this for initialization
    void Awake()
    {
        ms_me = this;
    }
    void Start()
    {
        HintText = transform.Find("Text").GetComponent<Text>();
        BGbtn = transform.GetComponent<Button>();
        BGbtn.onClick.AddListener(OnClickBG);
        SetTable();
    }

    private void SetTable()
    {
        HintText.text = DescFormat.GetWorldStockDesc(628) + DianString;
    }

    /// <summary>
    /// 支付失败
    /// </summary>
    /// <param name="FailInfor"></param>
    public void SetIsPayFail(string FailInfor)
    {
        // Update switches to the failure text on the next frame, and the dot animation stops.
        IsPayFail = true;
        FailResion = FailInfor;
    }

    private void SEtFileTable()
    {
        HintText.text = DescFormat.GetWorldStockDesc(629) + FailResion;
    }

    /// <summary>
    /// 失败后 的点击 关闭UI
    /// </summary>
    public void OnClickBG()
    {
        //关闭
        if (IsPayFail == true)
        {
            gameObject.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (IsPayFail==false)
        {
            if (Time.time - ST > 0.2f )
            {
                // The dots start at three, grow to five, reset to one, and then grow to five
                // again, for example "...", "....", ".....", ".", "..".
                if (DianString.ToCharArray().Length < 5)
                {
                    DianString+=".";
                }
                else
                {
                    DianString = ".";
                }
                SetTable();
                ST = Time.time; 
            }
        }
        else
        {
            // The failure text is rewritten every frame while the flag stays set.
            SEtFileTable();
        }
    }
}
