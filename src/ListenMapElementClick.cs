/*
 * Turns a press on this element into a map-drag signal. OnPointerDown stores the mouse position,
 * and Update reports movement once per press to whichever of HomePanel or SceneMapPanel is active.
 * Releasing the left button clears the press and the moving state.
 */
using UnityEngine.EventSystems;
using UnityEngine;

public class ListenMapElementClick : MonoBehaviour,IPointerDownHandler {

    private float fingerBeginX;
    private float fingerBeginY;
    private int fingerTouchState;
    private int FINGER_STATE_NULL;
    private int FINGER_STATE_TOUCH = 1;
    bool IsMove;

    // Use this for initialization
    void Start()
    {

    }

    public void OnPointerDown(PointerEventData eventData)
    {
        IsMove = false;
        fingerTouchState = FINGER_STATE_TOUCH;
        fingerBeginX = Input.mousePosition.x;
        fingerBeginY = Input.mousePosition.y;
    }

    // Update is called once per frame
    void Update()
    {
        if(fingerTouchState == FINGER_STATE_TOUCH)
        {
            // IsMove limits SetIsMoveMap(true) to the first frame in which the pointer leaves its
            // start point. If neither panel is active, IsMove stays false and the check repeats on
            // every frame.
            if (!IsMove)
            {
                if (Input.mousePosition.x != fingerBeginX || Input.mousePosition.y != fingerBeginY)
                {
                    if (LoadPanel.PanelIsActive("HomePanel"))
                    {
                        HomePanel.Me.SetIsMoveMap(true);
                        IsMove = true;
                    }
                    else if(LoadPanel.PanelIsActive("SceneMapPanel"))
                    {
                        SceneMapPanel.Me.SetIsMoveMap(true);
                        IsMove = true;
                    }
                }
            }
        }

        if (Input.GetKeyUp(KeyCode.Mouse0))
        {
            // FINGER_STATE_NULL is never assigned, so it holds 0.
            fingerTouchState = FINGER_STATE_NULL;
            if (LoadPanel.PanelIsActive("HomePanel"))
                HomePanel.Me.SetIsMoveMap(false);
            else if(LoadPanel.PanelIsActive("SceneMapPanel"))
                SceneMapPanel.Me.SetIsMoveMap(false);
        }
    }
}
