/*
 * Fills the panel's title, name and ID texts once on Start and closes the panel through LoadPanel
 * when the Ret button is clicked; the ID text shows the platform user's id only if that user is
 * authenticated at that moment.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;

public class AccountInformationPanel : MonoBehaviour
{

    Text TitleText, NameText, IDText;
    Button RetBtn;

    void Start()
    {
        RetBtn = transform.FindChild("Ret").GetComponent<Button>();
        TitleText = transform.FindChild("Title").GetComponent<Text>();
        NameText = transform.FindChild("Name").GetComponent<Text>();
        IDText = transform.FindChild("IDBG/ID").GetComponent<Text>();

        // Init runs once here, so a login after the panel opens does not update the ID text.
        RetBtn.onClick.AddListener(OnClose);

        Init();
    }

    void Init()
    {
        TitleText.text = DescFormat.GetWorldStockDesc(526);
        NameText.text = DescFormat.GetWorldStockDesc(527);

        if (Social.localUser.authenticated)
        {
            IDText.text = "" + Social.localUser.id;
        }
        else
        {
            IDText.text = DescFormat.GetWorldStockDesc(528);
        }
    }

    void OnClose()
    {
        // Closing by this GameObject's name works because LoadPanel.AddPanel renames each instance
        // to its panel name.
        LoadPanel.ClosePanel(name);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
