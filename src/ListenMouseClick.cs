/*
 * Plays the click sound when the left mouse button or a touch lands on a UI Button. It also lets
 * other code ask whether a button press is allowed while the guide panel is open. The single
 * instance is published through Me in Awake.
 */
using UnityEngine;
using UnityEngine.UI;


public class ListenMouseClick : MonoBehaviour {

    static ListenMouseClick ms_me = null;

    public static ListenMouseClick Me
    {
        get
        {
            return ms_me;
        }
    }

	// Use this for initialization
    void Awake()
    {
        ms_me = this;
    }

	void Start () {
	
	}

    public bool GetButtonIsCanClick()
    {
        // Outside the guide every press is allowed. During it, only a Button whose parent isn't
        // HomePanel, at a position GuidePanel.Me accepts, passes; anything else returns false.
        if (LoadPanel.PanelIsActive("GuidePanel"))
        {
            // On Android and iPhone the selected object is used directly; elsewhere it is used
            // only while the pointer is over UI.
            GameObject CurSelect = null;
            //有物体被点击
            if (Application.platform == RuntimePlatform.Android ||
                Application.platform == RuntimePlatform.IPhonePlayer)
            {
                CurSelect = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject;
            }
            else
            {
                if (UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject())
                    CurSelect = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject;
            }
            
            if(CurSelect != null && CurSelect.GetComponent<Button>() != null && CurSelect.transform.parent.name != "HomePanel" )
            {
                return GuidePanel.Me.IsClickPosition(CurSelect.transform.position);
            }
            return false;
        }
        return true;
    }

	// Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            //物体被点击
            RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
            // On mobile the pointer-over-UI test uses the first touch's fingerId.
            if (Application.platform == RuntimePlatform.Android ||
                Application.platform == RuntimePlatform.IPhonePlayer)
            {
                //有物体被点击
                if (UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
                {
                    GameObject obj = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject;
                    // Buttons directly under HomePanel are left out of the click sound, matching
                    // the guide check in GetButtonIsCanClick.
                    if (obj != null && obj.GetComponent<Button>() != null && obj.transform.parent.name != "HomePanel" )
                    {

                        AudioPanel.Me.SetClickBtnAudio();
                    }
                }
            }
            else
            {
                if (UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject())
                {
                    GameObject obj = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject;
                    if (obj != null && obj.GetComponent<Button>() != null && obj.transform.parent.name != "HomePanel" )
                    {
                        AudioPanel.Me.SetClickBtnAudio();
                    }
                }
            }
        }
    }
}
