using UnityEngine;

/// <summary>
/// 数字处理格式

/// </summary>
public class NumFormat : MonoBehaviour
{
    /// <summary>
    /// 数值限制
    /// </summary>
    /// <returns>The limit.</returns>
    /// <param name="num">Number.</param>
    public static int NumLimit(int num)
    {
        return num;
    }


    /// <summary>
    /// 将数字转为字符 >9999 转为X.XXk 格式类型,小于9999就按照正常的数字显示就好了
    /// </summary>
    /// <returns>The string format.</returns>
    public static string NumStringFormat(int num)
    {
        // Values above 9999 show in thousands with two decimals, so 15000 gives "15.00k"; 9999 and
        // below print as they are.
        if (num > 9999)
        {
            //转为小数
            return ((float)num * 1f / (float)1000).ToString("F2") + "k";
        }
        else
        {
            return string.Empty + num;
        }
    }



    /// <summary>
    /// 2个值相加

    /// 主要防止属性值突破Int范围问题
    /// </summary>
    /// <returns>The sum.</returns>
    /// <param name="A">First value.</param>
    /// <param name="B">Second value.</param>
    public static float DataSum(float A, float B)
    {
        // An addend above 100000 is dropped, and the sum is capped at 2100000000 to stay within
        // int range.
        if (B > 100000)
            B = 0;

        float ResultData = A + B;

        if (ResultData > 2100000000)
            ResultData = 2100000000;

        return ResultData;
    }
}
