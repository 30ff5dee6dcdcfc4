// A stand-in for the iOS native iCloud bridge: the cloud drive is a folder on this machine (a
// setting), and a file is sent to it or fetched from it under a name.
using System.IO;

public static class CloudDrive
{
    public static string Folder = Path.Combine(Path.GetTempPath(), "icloud-drive");

    public static bool Upload(string localFile, string name)
    {
        if (!File.Exists(localFile)) return false;
        Directory.CreateDirectory(Folder);
        File.Copy(localFile, Path.Combine(Folder, name), true);
        return true;
    }

    public static bool Download(string name, string localFile)
    {
        string stored = Path.Combine(Folder, name);
        if (!File.Exists(stored)) return false;
        File.Copy(stored, localFile, true);
        return true;
    }
}
