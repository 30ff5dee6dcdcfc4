/*
 * Snaps a horizontal ScrollRect to evenly spaced pages and reports the page index through the
 * getScrollItemTips callback. Update eases horizontalNormalizedPosition toward targethorizontal
 * while no drag is in progress. A drag end picks the nearest page as the new target, and ClickLift
 * and ClickRight move it by one page. The page positions are built the first time Update finds
 * childNum at zero, from the child count of Viewport/Content.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class NowScrollItemTips : MonoBehaviour, IBeginDragHandler, IEndDragHandler
{
    private bool isDrag;
    private ScrollRect rect;
    private float[] page;
    private Transform ItemParent;
    /// <summary>
    /// Zero means not yet counted; a nonzero value set earlier, for example in the Inspector, is
    /// kept and also sets the page spacing.
    /// </summary>
    public int childNum;

    public delegate void GetScrollItemTips(int Tips);
    public GetScrollItemTips getScrollItemTips;

    private float targethorizontal;
    public float smooting = 4f;

    // Use this for initialization
    void Start()
    {
        rect = transform.GetComponent<ScrollRect>();
        ItemParent = transform.FindChild("Viewport/Content");
    }
    //初始化页面
    private void InitPage()
    {
        if (childNum > 0)
        {
            float[] temp = new float[childNum];
            // Pages sit at i/(childNum-1), so 5 children give 0, 0.25, 0.5, 0.75 and 1.
            float dis = 1f / (childNum - 1);
            temp[0] = 0;
            for (int i = 1; i < childNum; ++i)
            {
                temp[i] = temp[i - 1] + dis;
            }
            page = temp;
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        isDrag = true;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        //滑动结束时重置状态,判断当前滚动窗停留在哪个位置上.
        isDrag = false;
        // page is null until InitPage runs with at least one child, so an earlier drag end does nothing.
        if (page == null)
            return;
        float posx = rect.horizontalNormalizedPosition;
        int index = 0;
        // Linear search for the page nearest the release point; on a tie the lower index wins,
        // because only a strictly smaller offset replaces it.
        float offset = Mathf.Abs(page[index] - posx);
        for (int i = 1; i < page.Length; i++)
        {
            float temp = Mathf.Abs(page[i] - posx);
            if (temp < offset)
            {
                index = i;
                offset = temp;
            }
        }

        targethorizontal = page[index];

        //这里判断目标在之后可以做其他操作
        if (getScrollItemTips != null)
        {
            getScrollItemTips(index);
        }



    }
    /// <summary>
    /// Same nearest-page search as OnEndDrag, applied to the target instead of the current
    /// position.
    /// </summary>
    private int GetIndex(float posX)
    {
        if (page == null)
            return 0;
        int index = 0;
        float offset = Mathf.Abs(page[index] - posX);
        for (int i = 1; i < page.Length; i++)
        {
            float temp = Mathf.Abs(page[i] - posX);
            if (temp < offset)
            {
                index = i;
                offset = temp;
            }
        }
        return index;
    }

    #region  按钮左右滑动
    //点击向左滑动
    public void ClickLift()
    {
        // A step is taken only after the view has settled within 0.01 of the target, so clicks
        // during the glide do not add up; the callback still reports the current target's page.
        if (Mathf.Abs(rect.horizontalNormalizedPosition - targethorizontal) < 0.01f)
        {
            // Half-step bounds keep the target from stepping past the first or last page.
            if (rect.horizontalNormalizedPosition > 0.5f / (childNum - 1))
                targethorizontal -= (1f / (childNum - 1));
        }
        if (getScrollItemTips != null)
        {
            getScrollItemTips(GetIndex(targethorizontal));
        }

    }

    //点击向右滑动
    public void ClickRight()
    {
        if (Mathf.Abs(rect.horizontalNormalizedPosition - targethorizontal) < 0.01f)
        {
            if (rect.horizontalNormalizedPosition < 1f - 0.5f / (childNum - 1))
                targethorizontal += (1f / (childNum - 1));
        }
        if (getScrollItemTips != null)
        {
            getScrollItemTips(GetIndex(targethorizontal));
        }
    }
    #endregion

    public void Inittargethorizontal()
    {
        targethorizontal = 0;
    }

    public void Settargethorizontal(float value)
    {
        targethorizontal = value;
    }

    void Update()
    {
        //当没有拖拽时 完成自动滚动
        if (!isDrag)
        {
            // Each frame moves a deltaTime*smooting share of the remaining gap, so the motion
            // slows as it nears the target.
            rect.horizontalNormalizedPosition = Mathf.Lerp(rect.horizontalNormalizedPosition, targethorizontal, Time.deltaTime * smooting);

            if (childNum == 0)
            {
                childNum = ItemParent.childCount;
                InitPage();
            }

        }

    }

}
