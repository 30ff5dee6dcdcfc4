using System.Globalization;

/// <summary>
/// Reads one table record's fields in column order: a row of Resources/tab/&lt;table&gt;.csv split at
/// tabs. Array fields hold their items separated by ','; an empty field is an empty array. Reading
/// past the last field gives an empty field, so a short row fails its record mark.
/// </summary>
public class BinaryStream
{
    private string[] fields_;
    private int pos_;

    public BinaryStream(string line)
    {
        fields_ = line.TrimEnd('\r').Split('\t');
        pos_ = 0;
    }

    private string Next()
    {
        return pos_ < fields_.Length ? fields_[pos_++].Trim() : "";
    }

    private static int ToInt(string s)
    {
        int v;
        int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out v);
        return v;
    }

    private static float ToFloat(string s)
    {
        float v;
        float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out v);
        return v;
    }

    private string[] Items()
    {
        string s = Next();
        return s.Length == 0 ? new string[0] : s.Split(',');
    }

    public int ReadInt32()
    {
        return ToInt(Next());
    }

    public float ReadFloat()
    {
        return ToFloat(Next());
    }

    public string ReadString()
    {
        return pos_ < fields_.Length ? fields_[pos_++] : "";
    }

    public int[] ReadInt32Array()
    {
        string[] items = Items();
        int[] result = new int[items.Length];
        for (int i = 0; i < items.Length; i++)
        {
            result[i] = ToInt(items[i].Trim());
        }
        return result;
    }

    public float[] ReadFloatArray()
    {
        string[] items = Items();
        float[] result = new float[items.Length];
        for (int i = 0; i < items.Length; i++)
        {
            result[i] = ToFloat(items[i].Trim());
        }
        return result;
    }

    public string[] ReadStringArray()
    {
        return Items();
    }
}
