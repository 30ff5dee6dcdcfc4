/*
 * Lets the player drag a UI image that is larger than the canvas, clamped so the image edges can't
 * be pulled inside the canvas. A press on the image starts a drag through OnPointerDown. Update
 * then moves the image by the pointer's offset from the press point. Releasing all touches or the
 * mouse button ends the drag and stores the new resting position. While the guide panel is
 * showing, dragging serves one guide step only, and HomePanel is told whether the press still
 * counts as a click.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MapMove : MonoBehaviour,IPointerDownHandler
{
    private Vector2 OldPosition;
    private float wight;
    private float hight;
    private float ImageHight;
    private float ImageWight;
    private float fingerBeginX = 0;
    private float fingerBeginY = 0;
    private float fingerCurrentX = 0;
    private float fingerCurrentY = 0;
    private float fingerSegmentX = 0;
    private float fingerSegmentY = 0;
    private int FINGER_STATE_NULL = 0;
    private int FINGER_STATE_TOUCH = 1;
    private int fingerTouchState = 0;
    private float SleepTime = 0;
    //主界面按钮
    private Transform MainTrans;
    ExplorationSchedule ThisExplorationSchedule;
    void Start()
    {
        ThisExplorationSchedule = PlayerData.Me.GetexplorationSchedule();
        OldPosition = new Vector2(transform.localPosition.x, transform.localPosition.y);
        wight = LoadPanel.GetCanvasTrans().GetComponent<RectTransform>().sizeDelta.x;
        hight = LoadPanel.GetCanvasTrans().GetComponent<RectTransform>().sizeDelta.y;
        // Slack is image size minus canvas size, and the position is later clamped to plus or
        // minus half of it; for an image 2000 wide on a 1000-wide canvas, x stays within -500 to
        // 500.
        ImageHight = (int)transform.GetComponent<RectTransform>().sizeDelta.y - hight;
        ImageWight = (int)transform.GetComponent<RectTransform>().sizeDelta.x - wight;
        MainTrans = LoadPanel.GetPanelTrans("MainPanel");
    }
    //UGUI点击接口
    public void OnPointerDown(PointerEventData eventData)
    {
        MoveStart();
    }
    public void MoveStart()
    {
        // A press is ignored within one second of MoveSleep or while a drag is already under way.
        if ((Time.time - SleepTime) > 1 && fingerTouchState == FINGER_STATE_NULL)
        {
            fingerTouchState = FINGER_STATE_TOUCH;
            fingerBeginX = Input.mousePosition.x;
            fingerBeginY = Input.mousePosition.y;
            if (LoadPanel.PanelIsActive("HomePanel"))
            {
                HomePanel.Me.SetIsClick(true);
            }
        }
    }
    public void MoveSleep()
    {
        SleepTime = Time.time;
    }
    public void MoveEnd()
    {
        fingerTouchState = FINGER_STATE_NULL;
        OldPosition = new Vector2(transform.localPosition.x, transform.localPosition.y); ;
    }
    void Update()
    {
        // Runs every frame, drag or not: once the pointer differs from the press point,
        // HomePanel's click flag is cleared, so a press that moves is treated as a drag and not a
        // click.
        if (Input.mousePosition.x != fingerBeginX || Input.mousePosition.y != fingerBeginY)
        {
            if (LoadPanel.PanelIsActive("HomePanel"))
            {
                HomePanel.Me.SetIsClick(false);
            }
        }

        if (fingerTouchState == FINGER_STATE_TOUCH)
        {
            bool ismove = true;

            if (LoadPanel.PanelIsActive("GuidePanel"))
            {
                if (ThisExplorationSchedule.GuideID == 105)
                {
                    //进入家园教学 -- 引导点击家园按钮
                    if (LoadPanel.PanelIsActive("HomePanel"))
                    { 
                        // At guide step 105 the image stops moving for the frame once it sits
                        // within 80 units of (-250, 380) on both axes, and the guide advances to
                        // step 106.
                        if(Mathf.Abs(transform.localPosition.x - (-250)) < 80 && Mathf.Abs(transform.localPosition.y - 380) < 80)
                        {
                            ismove = false;
                            ThisExplorationSchedule.GuideID = 106;
                            GuidePanel.Me.UpdateTextPosition();
                        }
                    }
                }
                else if (ThisExplorationSchedule.GuideID > 105)
                {
                    // From step 106 onward the image can't be dragged while the guide panel is
                    // active.
                    ismove = false;
                }
            }

            if (ismove)
            {
                fingerCurrentX = Input.mousePosition.x;
                fingerCurrentY = Input.mousePosition.y;
                fingerSegmentX = fingerCurrentX - fingerBeginX;
                fingerSegmentY = fingerCurrentY - fingerBeginY;
                // Screen pixels are scaled to canvas units: on a 2160-pixel-wide screen with a
                // 1080-wide canvas, a 200-pixel drag moves the image 100 units from where the last
                // drag ended.
                float x = OldPosition.x + (fingerSegmentX / Screen.width) * wight;
                float y = OldPosition.y + (fingerSegmentY / Screen.height) * hight;

                if (x > ImageWight / 2)
                {
                    x = ImageWight / 2;
                }
                else if (x < -(ImageWight / 2))
                {
                    x = -(ImageWight / 2);
                }

                if (y > ImageHight / 2)
                {
                    y = ImageHight / 2;
                }
                else if (y < -(ImageHight / 2))
                {
                    y = -(ImageHight / 2);
                }
                transform.localPosition = new Vector3(x, y);
            }
        }

        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // On mobile the drag ends whenever no finger is down, so MoveEnd also runs on every
            // idle frame and keeps OldPosition matched to the transform.
            if (Input.touchCount == 0)
            {
                MoveEnd();
            }
        }
        else
        {
            if (Input.GetKeyUp(KeyCode.Mouse0) || Input.GetKeyUp(KeyCode.Mouse1))
            {
                MoveEnd();
            }
        }
    }
}
