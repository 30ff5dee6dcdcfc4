using UnityEngine;

public class SetLanguage : MonoBehaviour
{
    /// <summary>
    /// The language index for the device's language on the first launch: 0 simplified Chinese,
    /// 1 traditional Chinese, 2 English, the three that SystemPanel names. Any other device
    /// language gets English.
    /// </summary>
    public static int GetLanguage()
    {
        switch (Application.systemLanguage)
        {
            case SystemLanguage.Chinese:
            case SystemLanguage.ChineseSimplified:
                return 0;
            case SystemLanguage.ChineseTraditional:
                return 1;
            default:
                return 2;
        }
    }
}
