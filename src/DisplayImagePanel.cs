/*
 * Shows a sprite with a return button, reachable as a singleton through Me, which Awake sets.
 * Start positions the button against the canvas size, Init sets the image, and the button closes
 * the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using CSV;

public class DisplayImagePanel : MonoBehaviour
{
    private static DisplayImagePanel ms_me;

    private Image DisPlayImage;
    private Button Ret;

    public static DisplayImagePanel Me { get { return ms_me; } }

    void Awake()
    {
        ms_me = this;

        DisPlayImage = this.transform.GetComponent<Image>();
        Ret = this.transform.FindChild("Ret").GetComponent<Button>();
    }

    // Use this for initialization
    void Start()
    {
        Ret.onClick.AddListener(OnClickRet);

        //画布的宽高
        float canvas_Width = LoadPanel.GetCanvasTrans().GetComponent<RectTransform>().sizeDelta.x;
        float canvas_Height = LoadPanel.GetCanvasTrans().GetComponent<RectTransform>().sizeDelta.y;

        //RetBtn
        Ret.transform.localPosition = new Vector3((canvas_Width / 2) - (512 - Ret.transform.localPosition.x), (canvas_Height / 2) - (384 - Ret.transform.localPosition.y));
    }

    public void Init(Sprite info)
    {
        this.DisPlayImage.sprite = info;

        if (LoadPanel.PanelIsActive("GuidePanel"))
        {
            // Placed just below GuidePanel in sibling order so the guide draws over it.
            this.transform.SetSiblingIndex(GameObject.Find("Canvas/GuidePanel").transform.GetSiblingIndex() - 1);
        }
    }


    public Vector3 GetGuidePosition(int GuideID)
    {
        // GuideID is unused; without a button a far-off fallback point is returned.
        if (Ret != null)
        {
            return Ret.transform.position;
        }
        else
        {
            return new Vector3(-20000, -1000);
        }
    }



    void OnClickRet()
    {
        // Closing is skipped while GetButtonIsCanClick returns false.
        if (ListenMouseClick.Me.GetButtonIsCanClick())
        {
            LoadPanel.ClosePanel(this.name);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

}
