/*
 * Returns a scale factor for a 1024x768 design resolution, the geometric mean of the width and
 * height ratios.
 */
using UnityEngine;

public class ScreenFit : MonoBehaviour
{
    /*
     要图形支持等比缩放.
    分辨率缩放比=屏幕分辨率/开发分辨率.
    借鉴照片缩放算法.
    1:16:09比例的手机纵轴缩放比和横轴比例是一样的.可参考为支撑比例
     2:横轴=横轴比e^ln(支撑比)*0.5
     3:纵轴=纵轴比e^ln(支撑比)*0.5
     4:最终按照横纵的综合比进行缩放
     */
    private static int InitialWight = 1024;
    private static int InitialHight = 768;
    public static float GetScaleFactor()
    {
        float wight = Screen.width * 1.0f / InitialWight;
        float hight = Screen.height * 1.0f / InitialHight;
        float wightlog = Mathf.Log(wight, 2);
        float hightlog = Mathf.Log(hight, 2);
        // Averaging the base-2 logs and raising 2 to the result gives sqrt(w*h), so 2048x768 gives
        // ratios 2 and 1 and a factor of about 1.414.
        float halflog = Mathf.Lerp(wightlog, hightlog, 0.5f);
        return Mathf.Pow(2, halflog);//文字大小调整
    }
}
