/*
 * Classifies a pointer press on its object as a click, long press or drag, and fires
 * ButtonDownEvent on each press. Callers poll Getstate and GetIsDown.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class OnButtonPressed : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler {

    private float delay = 0.2f;
    private int state =0;   //0 表示标准按下与抬起  // 1表示点击  //2 表示长按  //3 表示拖动
    private bool isDown = false;
    private float lastIsDownTime =0;
    private Vector3 lastMousePosition;

    public event ButtonDownDelegate ButtonDownEvent;

	void Update () {
        // After 0.2 s held, state becomes 2 and the timer restarts, so it stays 2 while held.
        if (isDown && Time.time - lastIsDownTime > delay)
        {
               state = 2;
               lastIsDownTime = Time.time;
        }
	}
    public void OnPointerDown(PointerEventData eventData)
    {
        isDown = true;
        lastIsDownTime = Time.time;
        state = 0;
        lastMousePosition = Input.mousePosition;

        if (ButtonDownEvent != null)
        {
            ButtonDownEvent();
        }
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        // Any mouse movement since the press means a drag. Otherwise a quick release is a click,
        // and releasing a long press resets the state to 0.
        if (lastMousePosition != Input.mousePosition)
        {
            state = 3;
            isDown = false;
        }
        else
        {
            isDown = false;
            if (state == 0)
            {
                state = 1;
            }
            else
            {
                state = 0;
            }
        }
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        isDown = false;
    }

    public int Getstate()
    {
        int i = state;
        // Click and drag are reported once and then cleared, while a long press is left for
        // release to reset.
        if (state == 1 || state == 3)
        {
            state = 0;
        }
        return i;
    }
    public bool GetIsDown()
    {

        return isDown;
    }
}
