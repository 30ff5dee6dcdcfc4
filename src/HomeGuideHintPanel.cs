/*
 * Shows a guide hint whose text comes from the current guide step's desc, with one button that
 * closes this panel by its GameObject name once clicks are allowed.
 */
using UnityEngine;
using UnityEngine.UI;

public class HomeGuideHintPanel : MonoBehaviour {
    Text DescText;
    Button TrueBtn;
    void Start()
    {
        DescText = transform.FindChild("Desc").GetComponent<Text>();
        TrueBtn = transform.FindChild("Button").GetComponent<Button>();
        TrueBtn.onClick.AddListener(OnClickBtn);
        DescText.text = DescFormat.GetDesc(CSV.game_guide_def.Get(PlayerData.Me.GetexplorationSchedule().GuideID).desc);
        TrueBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
    }

    public Vector2 GetGuidePosition( int GuideID )
    {
        if (TrueBtn != null)
            return TrueBtn.transform.position;
        // Returned before Start has found the button.
        return new Vector2(-20000, -1000);
    }
    void OnClickBtn() 
    {
        if (ListenMouseClick.Me.GetButtonIsCanClick())
        {
            LoadPanel.ClosePanel(name);
        }
    }

    void Update()
    {

    }
}
