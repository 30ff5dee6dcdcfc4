/*
 * Shows a fixed description panel. Awake caches the title, description and button components and
 * publishes the instance through Me. Start then wires the button to close the panel by its object
 * name and fills the texts from werewolf row 1 and the shared description lookup.
 */
using UnityEngine;
using UnityEngine.UI;

public class FullMoonDescPanel : MonoBehaviour
{
    void Start()
    {
        m_btn.onClick.AddListener(OnClickBtn);

        Init();
    }

    void Init()
    {
        CSV.werewolf tmp_werewolf = CSV.werewolf.Get(1);

        m_titleText.text = DescFormat.GetWorldStockDesc(190);
        m_descText.text = DescFormat.GetDesc(tmp_werewolf.desc);
        
        Text tmp_text = m_btn.transform.FindChild("Text").GetComponent<Text>();
        tmp_text.text = DescFormat.GetWorldStockDesc(111);
    }

    void OnClickBtn()
    {
        LoadPanel.ClosePanel(this.name);
    }

    static FullMoonDescPanel ms_me;
    public static FullMoonDescPanel Me
    {
        get { return ms_me; }
    }

    void Awake()
    {
        ms_me = this;

        // Children are found by name, so renaming Title, Desc or Button in the prefab leaves these
        // fields null and Start fails.
        m_titleText = transform.FindChild("Title").GetComponent<Text>();
        m_descText = transform.FindChild("Desc").GetComponent<Text>();

        m_btn = transform.FindChild("Button").GetComponent<Button>();
    }

    private Text m_titleText;
    private Text m_descText;

    private Button m_btn;

    void Update()
    {

    }
}
