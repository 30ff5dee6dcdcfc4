using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Loads every table class of the CSV namespace from Resources/&lt;dir&gt;/&lt;table&gt;.csv: one header
/// line of column names, then one record a line, read by the class's own ReadFromStream.
/// </summary>
public class CSVManager
{
    static private CSVManager ms_me = new CSVManager();
    static public CSVManager Me { get { return ms_me; } }

    public void LoadAll(string dir)
    {
        foreach (Type type in typeof(CSVManager).Assembly.GetTypes())
        {
            if (type.Namespace == "CSV" && type.IsSubclassOf(typeof(CSVRecord)))
            {
                Load(dir, type);
            }
        }
    }

    private void Load(string dir, Type type)
    {
        TextAsset asset = Resources.Load<TextAsset>(dir + "/" + type.Name);
        if (asset == null)
        {
            Log.Error("no table file {0}.csv", type.Name);
            return;
        }
        MethodInfo create = type.GetMethod("create", BindingFlags.Public | BindingFlags.Static);
        // Loading again replaces what an earlier load held.
        ((System.Collections.IDictionary)type.GetField("ms_table").GetValue(null)).Clear();
        string[] lines = asset.text.Split('\n');
        // The first line holds the column names.
        for (int i = 1; i < lines.Length; i++)
        {
            if (lines[i].Trim().Length == 0)
            {
                continue;
            }
            CSVRecord rec = (CSVRecord)create.Invoke(null, null);
            if (!rec.ReadFromStream(new BinaryStream(lines[i])))
            {
                Log.Error("bad record at line {0} of {1}.csv", i + 1, type.Name);
            }
        }
    }
}
