/*
 * Fades an image and its child image in and out together, then destroys the object after a set
 * number of cycles.
 */
using UnityEngine;
using UnityEngine.UI;

public class WarningPanel : MonoBehaviour {

    Image BigImage, SmallImage;

    bool IsFlicker;//是否闪烁

    int num;//当前闪烁次数

    int FlickerTimes = 3;//闪烁次数
    float FlickerSpeed = 1.5f;//闪烁速度

	void Start () {
        BigImage = this.transform.GetComponent<Image>();

        SmallImage = this.transform.FindChild("Image").GetComponent<Image>();
	}
    /// <summary>
    /// 闪烁
    /// </summary>
    void Flicker()
    {
        if (IsFlicker == false)
        {
            BigImage.color = new Color(BigImage.color.r, BigImage.color.g, BigImage.color.b, BigImage.color.a + FlickerSpeed * Time.deltaTime);
            SmallImage.color = BigImage.color;

            if (BigImage.color.a >= 1)
            {
                IsFlicker = true;
            }
        }
        else
        {
            BigImage.color = new Color(BigImage.color.r, BigImage.color.g, BigImage.color.b, BigImage.color.a - FlickerSpeed * Time.deltaTime);
            SmallImage.color = BigImage.color;

            if (BigImage.color.a <= 0)
            {
                num++;
                IsFlicker = false;

                // A cycle ends when alpha falls to 0. At speed 1.5 each half takes about two
                // thirds of a second, so three cycles last about four seconds. A FlickerTimes of 0
                // or less never destroys the object.
                if (num >= FlickerTimes && FlickerTimes > 0)
                {
                    num = 0;
                    Destroy(this.gameObject);
                }
            }
        }
    }
    void Update()
    {
        Flicker();

    }
}
