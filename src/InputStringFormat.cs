/*
 * Converts quantity text from Unity input fields into bounded integers and writes the adjusted
 * values back. GetInputNum is the shared parser: each stepping, clamping and fill-to-max helper
 * reads the field through it, applies its limits, then rewrites input.text so the field and the
 * returned number agree.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 输入字符格式

/// </summary>
public class InputStringFormat : MonoBehaviour
{
    /// <summary>
    /// 从输入框中获取数值

    /// </summary>
    /// <returns>The input number.</returns>
    /// <param name="InputString">Input string.</param>
    public static int GetInputNum(string InputString)
    {
        // Empty text or any minus sign yields 0, so negative entries never reach Parse.
        if (InputString == string.Empty || InputString.Contains("-"))
            return 0;

        // More than nine characters clamps to 999999999, the largest nine-digit value, which fits
        // in an int; "1234567890" returns 999999999.
        if (InputString.Length > 9)
            return 999999999;

        return int.Parse(InputString);
    }

    public static long GetInputNum_long(string InputString)
    {
        if (InputString == string.Empty || InputString.Contains("-"))
            return 0;

        return long.Parse(InputString);
    }

    /// <summary>
    /// 输入框

    /// 点击Plus
    /// </summary>
    /// <returns>The add.</returns>
    /// <param name="input">Input.</param>
    public static int Input_Add(InputField input, int MaxNum)
    {
        // A negative MaxNum is read as no limit and replaced by 1000000.
        if (MaxNum < 0)
            MaxNum = 1000000;

        int inputnum = GetInputNum(input.text);

        // At the limit the text is left alone and the current value is returned; with text "5" and
        // MaxNum 5 the result stays 5.
        if (inputnum + 1 <= MaxNum)
        {
            inputnum += 1;
            input.text = string.Empty + inputnum;
        }

        return inputnum;
    }

    /// <summary>
    /// 点击Delete
    /// </summary>
    /// <returns>The delete.</returns>
    /// <param name="input">Input.</param>
    public static int Input_Delete(InputField input, int MinNum)
    {
        int inputnum = GetInputNum(input.text);

        if (inputnum - 1 >= MinNum)
        {
            inputnum -= 1;
            input.text = string.Empty + inputnum;
        }

        return inputnum;
    }

    /// <summary>
    /// 当输入框发生金额改变时
    /// </summary>
    /// <returns>The change.</returns>
    /// <param name="input">Input.</param>
    /// <param name="MaxNum">Max number.</param>
    public static int Input_Change(InputField input, int MaxNum, int MinNum)
    {
        // Raising MaxNum to MinNum keeps the range from being inverted: MaxNum 3 with MinNum 5
        // yields 5.
        if (MaxNum < 0)
            MaxNum = 1000000;
        else if (MaxNum < MinNum)
            MaxNum = MinNum;

        int Changenum = GetInputNum(input.text);

        if (Changenum > MaxNum)
            Changenum = MaxNum;
        else if (Changenum < MinNum)
            Changenum = MinNum;

        // Rewriting even in-range input normalises the text, e.g. "007" becomes "7".
        input.text = string.Empty + Changenum;

        return Changenum;
    }

    /// <summary>
    /// 输入数量至最大数量
    /// </summary>
    /// <returns>The all.</returns>
    /// <param name="input">Input.</param>
    /// <param name="MaxNum">Max number.</param>
    public static int Input_All(InputField input, int MaxNum)
    {
        if (MaxNum < 0)
            MaxNum = 0;

        input.text = string.Empty + MaxNum;

        return MaxNum;
    }
}
