/*
 * A reusable yes/no dialog: a caller passes a message and a callback to Init, and clicking either
 * button invokes that callback with true or false, then closes the panel by its GameObject name.
 * Awake caches the child widgets, so Init must run after Awake, while Start wires the two click
 * listeners.
 */
using UnityEngine;
using UnityEngine.UI;
using CSV;


public class SecondaryConfirmationPanel : MonoBehaviour
{
    private static SecondaryConfirmationPanel ms_me;
    public static SecondaryConfirmationPanel Me { get { return ms_me; } }

    private Text TitleText;
    private Text DescText;
    private Button TrueBtn;
    private Button CancelBtn;

    /// <summary>
    /// Holds only the callback from the latest Init, because Init assigns rather than adds; until
    /// Init runs it is null and a click just closes the panel.
    /// </summary>
    private event SecondaryConfirmationDelegate SecondaryConfirmationEvent;

    private void Awake()
    {
        ms_me = this;
        TitleText = transform.FindChild("Title").GetComponent<Text>();
        DescText = transform.FindChild("Desc").GetComponent<Text>();
        TrueBtn = transform.FindChild("True").GetComponent<Button>();
        CancelBtn = transform.FindChild("Cancel").GetComponent<Button>();
    }

    void Start()
    {
        TrueBtn.onClick.AddListener(OnClickTrue);
        CancelBtn.onClick.AddListener(OnClickFalse);
    }

    public void Init(string info, SecondaryConfirmationDelegate callback)
    {
        DescText.text = info;
        SecondaryConfirmationEvent = callback;

        TrueBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
        CancelBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(112);
    }

    private void OnClickTrue()
    {
        if (SecondaryConfirmationEvent != null)
        {
            SecondaryConfirmationEvent(true);
        }
        // The callback runs before closing, so it still sees this panel in place.
        LoadPanel.ClosePanel(name);
    }

    private void OnClickFalse()
    {
        if (SecondaryConfirmationEvent != null)
        {
            SecondaryConfirmationEvent(false);
        }
        LoadPanel.ClosePanel(name);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
