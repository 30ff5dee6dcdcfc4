using UnityEngine;

/// <summary>
/// The game's log: errors go where a Unity game logs them, the console of Debug.LogError.
/// </summary>
public class Log
{
    public static void Error(string format, params object[] args)
    {
        Debug.LogError(args != null && args.Length > 0 ? string.Format(format, args) : format);
    }
}
