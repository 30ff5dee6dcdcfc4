using UnityEngine;

/// <summary>
/// Where the saves lie. Everything the player keeps is in one folder under
/// Application.persistentDataPath: FileSave.txt, the save-result file and a folder for each save
/// slot's file index. The bug, GM and iCloud transfers zip that one folder and unpack it back.
/// </summary>
public class GameFilePath
{
    /// <summary>
    /// The save folder: FileSave.txt and the slot folders "n" and "n+10".
    /// </summary>
    public static string GetFileParPath()
    {
        return Application.persistentDataPath + "/FileSave";
    }

    /// <summary>
    /// A file directly in the save folder, e.g. "FileSave.txt".
    /// </summary>
    public static string GetfilePath(string name)
    {
        return GetFileParPath() + "/" + name;
    }

    /// <summary>
    /// The zip of the save folder that is uploaded or was downloaded. It lies beside the save
    /// folder, not in it, so that it never packs itself.
    /// </summary>
    public static string GetZipPath()
    {
        return Application.persistentDataPath + "/FileSave.zip";
    }

    /// <summary>
    /// The folder a downloaded zip is unpacked into before it replaces the save folder.
    /// </summary>
    public static string GetUnZipPath()
    {
        return Application.persistentDataPath + "/UnZipDic";
    }

    /// <summary>
    /// The save folder as it comes out of the zip: the zip holds the folder under its own name, so
    /// unpacking gives it inside the unpacking folder. Its content is moved onto the save folder.
    /// </summary>
    public static string GetMoveFloderPath()
    {
        return GetUnZipPath() + "/FileSave";
    }
}
