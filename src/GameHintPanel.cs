/*
 * Shows two kinds of transient messages through the singleton Me. Floating hints are cloned from a
 * template and stacked 50 units apart, with at most MaxSuspensionNum on screen; extra texts wait
 * in a first-in, first-out queue. A scrolling marquee shows one text at a time and plays any
 * queued texts after it. Hint children are named "1", "2" and so on, and that naming drives both
 * placement and renumbering. When a hint reports removal, the rest are renumbered and the next
 * queued text is shown one frame later.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class GameHintPanel : MonoBehaviour 
{
    void Start()
    {
        
    }

    int SuspensionStartY;
    /// <summary>
    /// Scans names from the max down to 1. The highest-numbered hint present sets the next spot 50
    /// below it, and the start y is used when there is none. For example, with hints "1" and "2" at
    /// 0 and -50, the next goes at -100.
    /// </summary>
    float GetSuspensionPos()
    {
        float tmp_y = SuspensionStartY;

        //-50的间距
        for (int i = MaxSuspensionNum; i > 0; i--)
        {
            Transform TmpTrans = SuspensionListTrans.FindChild(i.ToString());
            if (TmpTrans != null)
            {
                tmp_y = TmpTrans.localPosition.y - 50;
                break;
            }
        }

        return tmp_y;
    }

    List<string> SuspensionDescList = new List<string>();
    int MaxSuspensionNum = 5;

    /// <summary>
    /// A text is shown at once only if nothing is queued and there is a free slot. Otherwise it is
    /// queued, so texts appear in arrival order.
    /// </summary>
    public void InitSuspension(string Desc)
    {
        if (SuspensionDescList.Count == 0)
        {
            if (SuspensionListTrans.childCount < MaxSuspensionNum)
			{
                CloneSuspension(Desc);
			}
			else
			{
				SuspensionDescList.Add(Desc);
			}
        }
        else
        {
            SuspensionDescList.Add(Desc);
        }  
    }

    void CloneSuspension(string Desc)
    {
        if (SuspensionListTrans.childCount < MaxSuspensionNum)
        {
            //定义下标
            int suspensionNum;

            //找到名称最大的，然后将下标名称+1
            if (SuspensionListTrans.childCount > 0)
            {
                Transform TmpTrans = SuspensionListTrans.GetChild(SuspensionListTrans.childCount - 1);
                suspensionNum = int.Parse(TmpTrans.name) + 1;
            }
            else
            {
                suspensionNum = 1;
            }

            float TmpY = GetSuspensionPos();
            // A new hint is never placed above the start y.
            if (TmpY > SuspensionStartY)
            {
                TmpY = SuspensionStartY;
            }

            Transform SuspensionTrans = UnityEngine.Object.Instantiate(this.SuspensionTrans);
            SuspensionTrans.SetParent(SuspensionListTrans);
            SuspensionTrans.gameObject.SetActive(true);
            SuspensionTrans.localScale = Vector3.one;

            SuspensionTrans.name = suspensionNum.ToString();

            SuspensionTrans.FindChild("Text").GetComponent<Text>().text = Desc;

            SuspensionTrans.localPosition = new Vector3(0, TmpY);

            // Registers the callback that renumbers the remaining hints and pulls the next queued
            // text.
            SuspensionTrans.GetComponent<SuspensionMove>().Init(SuspensionDestoryCallBack);
        }
    }

    /// <summary>
    /// Each remaining hint i is renamed i-1. For example, "2" and "3" become "1" and "2", so
    /// GetSuspensionPos and CloneSuspension keep working from the last name.
    /// </summary>
    void SuspensionDestoryCallBack()
    {
        for (int i = 1; i <= MaxSuspensionNum; i++)
        {
            Transform TmpTrans = SuspensionListTrans.FindChild(i.ToString());
            if (TmpTrans != null)
            {
                TmpTrans.name = (i - 1).ToString();
            }
        }

        StartCoroutine(waitCloneSuspension());
    }

    /// <summary>
    /// childCount is checked on the next frame rather than immediately. At most one queued text is
    /// shown per callback.
    /// </summary>
    IEnumerator waitCloneSuspension()
    {
        yield return null;

        if (SuspensionDescList.Count > 0 && SuspensionListTrans.childCount < MaxSuspensionNum)
        {
            CloneSuspension(SuspensionDescList[0]);
            SuspensionDescList.RemoveAt(0);
        }
    }

    #region 跑马灯
    List<string> MarqueeDescList = new List<string>();

    /// <summary>
    /// While a marquee text is running, new texts are queued and shown after it.
    /// </summary>
    public void InitMarquee(string info)
    {
        if (MarqueeTrans.gameObject.activeSelf)
        {
            MarqueeDescList.Add(info);
        }
        else
        {
            MarqueeTrans.gameObject.SetActive(true);

            MarqueeText.text = info;
            MarqueeText.transform.localPosition = new Vector3(StartX, MarqueeText.transform.localPosition.y);
        }
    }

    float StartX = 600;

    void UpdateMarquee()
    {
        if (MarqueeTrans.gameObject.activeSelf)
        {
            // A text ends once x falls below StartX/2 minus 20 per character. For example, a
            // 10-character text ends below x 100, so starting from 600 at 50 units per second it
            // runs for 10 seconds.
            if (MarqueeText.transform.localPosition.x < -MarqueeText.text.ToCharArray().Length * 20 + StartX / 2)
            {
                if (MarqueeDescList.Count > 0)
                {
                    MarqueeTrans.gameObject.SetActive(true);

                    MarqueeText.text = MarqueeDescList[0];
                    MarqueeText.transform.localPosition = new Vector3(StartX, MarqueeText.transform.localPosition.y);

                    MarqueeDescList.RemoveAt(0);
                }
                else
                {
                    MarqueeTrans.gameObject.SetActive(false);
                }
            }
            else
            {
                // The text moves left at 50 units per second.
                MarqueeText.transform.localPosition = new Vector3(MarqueeText.transform.localPosition.x - 50 * Time.deltaTime, MarqueeText.transform.localPosition.y);
            }
        }
    }
    #endregion

    static GameHintPanel ms_me;
    public static GameHintPanel Me
    {
        get { return ms_me; }
    }

    void Awake()
    {
        ms_me = this;

        SuspensionListTrans = transform.FindChild("SuspensionList");
        SuspensionTrans = transform.FindChild("Suspension");
        MarqueeTrans = transform.FindChild("Marquee");

        MarqueeText = MarqueeTrans.FindChild("Scroll View/Viewport/Content/Text").GetComponent<Text>();
    }

    private Transform SuspensionTrans;
    private Transform MarqueeTrans;

    private Transform SuspensionListTrans;

    private Text MarqueeText;


    void Update()
    {
        UpdateMarquee();
    }
}
