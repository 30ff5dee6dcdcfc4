using UnityEngine;

/// <summary>
/// 描述格式

/// </summary>
public class DescFormat : MonoBehaviour
{
    /// <summary>
    /// 获得文本内容
    /// </summary>
    /// <returns>The desc.</returns>
    /// <param name="info">Info.</param>
    public static string GetDesc(string info)
    {
        // The string "0" stands for no text and yields an empty string.
        if (info == "0")
            return string.Empty;
        // info holds one entry per language joined by '#'; language picks the index, so "a#b" with
        // language 1 gives "b".
        return info.Split('#')[PlayerData.Me.GetGSystem().language];
    }

    /// <summary>
    /// 世界描述中的获取
    /// </summary>
    /// <returns>The desc.</returns>
    /// <param name="ID">ID.</param>
    public static string GetWorldStockDesc(int ID)
    {
        string[] info = CSV.word_stock.Get(ID).desc.Split('#');

        return info[PlayerData.Me.GetGSystem().language];
    }
}
