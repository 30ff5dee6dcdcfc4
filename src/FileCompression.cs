using System;
using System.IO;
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;

/// <summary>
/// Packs the save folder into one zip for the FTP and iCloud transfers and unpacks one back.
/// The panels run it on worker threads, so a failure is logged and returned as false, never thrown.
/// </summary>
public class FileCompression
{
    // The saves that go to the player's iCloud are locked against editing by hand; the bug and GM
    // uploads stay plain so that they can be read.
    private const string Password = "FileSave#2017";

    /// <summary>
    /// Zips the folder with its own name as the root of every entry, so unpacking into an empty
    /// folder gives back that folder inside it. An existing zip is replaced.
    /// </summary>
    public bool Zip(string folderPath, string zipPath, bool IsEncrypt)
    {
        try
        {
            folderPath = Path.GetFullPath(folderPath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            zipPath = Path.GetFullPath(zipPath);
            if (!Directory.Exists(folderPath))
            {
                Log.Error("压缩失败，文件夹不存在：{0}", folderPath);
                return false;
            }
            string zipFolder = Path.GetDirectoryName(zipPath);
            if (!string.IsNullOrEmpty(zipFolder))
            {
                Directory.CreateDirectory(zipFolder);
            }

            string rootName = Path.GetFileName(folderPath);
            using (ZipOutputStream zipStream = new ZipOutputStream(File.Create(zipPath)))
            {
                zipStream.SetLevel(6);
                if (IsEncrypt)
                {
                    zipStream.Password = Password;
                }
                AddFolder(zipStream, folderPath, rootName, zipPath);
            }
            return true;
        }
        catch (Exception ex)
        {
            Log.Error("压缩失败：{0}", ex.Message);
            return false;
        }
    }

    private void AddFolder(ZipOutputStream zipStream, string folderPath, string entryPath, string zipPath)
    {
        // Folders get their own entries so that empty save slots come back too.
        ZipEntry folderEntry = new ZipEntry(ZipEntry.CleanName(entryPath + "/"));
        folderEntry.DateTime = Directory.GetLastWriteTime(folderPath);
        zipStream.PutNextEntry(folderEntry);
        zipStream.CloseEntry();

        byte[] buffer = new byte[4096];
        foreach (string file in Directory.GetFiles(folderPath))
        {
            // The zip may be written inside the folder it packs; it must not pack itself.
            if (string.Equals(Path.GetFullPath(file), zipPath, StringComparison.OrdinalIgnoreCase))
            {
                continue;
            }
            FileInfo info = new FileInfo(file);
            ZipEntry entry = new ZipEntry(ZipEntry.CleanName(entryPath + "/" + info.Name));
            entry.DateTime = info.LastWriteTime;
            entry.Size = info.Length;
            zipStream.PutNextEntry(entry);
            using (FileStream source = File.OpenRead(file))
            {
                StreamUtils.Copy(source, zipStream, buffer);
            }
            zipStream.CloseEntry();
        }
        foreach (string folder in Directory.GetDirectories(folderPath))
        {
            AddFolder(zipStream, folder, entryPath + "/" + Path.GetFileName(folder), zipPath);
        }
    }

    /// <summary>
    /// Unpacks every entry into the folder, made if missing; files already there are overwritten.
    /// IsEncrypt must be what the zip was made with.
    /// </summary>
    public bool UnZip(string zipPath, string unZipPath, bool IsEncrypt)
    {
        try
        {
            if (!File.Exists(zipPath))
            {
                Log.Error("解压失败，文件不存在：{0}", zipPath);
                return false;
            }
            unZipPath = Path.GetFullPath(unZipPath);
            Directory.CreateDirectory(unZipPath);
            string rootPrefix = unZipPath.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;

            using (ZipFile zipFile = new ZipFile(zipPath))
            {
                if (IsEncrypt)
                {
                    zipFile.Password = Password;
                }
                byte[] buffer = new byte[4096];
                foreach (ZipEntry entry in zipFile)
                {
                    string target = Path.GetFullPath(Path.Combine(unZipPath, entry.Name));
                    // An entry naming a place outside the folder ("../x") is refused, as a zip
                    // fetched from a server could carry one.
                    if (!target.StartsWith(rootPrefix, StringComparison.Ordinal) && target.TrimEnd(Path.DirectorySeparatorChar) != unZipPath)
                    {
                        Log.Error("解压失败，路径越界：{0}", entry.Name);
                        return false;
                    }
                    if (entry.IsDirectory)
                    {
                        Directory.CreateDirectory(target);
                        continue;
                    }
                    if (!entry.IsFile)
                    {
                        continue;
                    }
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    using (Stream source = zipFile.GetInputStream(entry))
                    using (FileStream output = File.Create(target))
                    {
                        StreamUtils.Copy(source, output, buffer);
                    }
                    File.SetLastWriteTime(target, entry.DateTime);
                }
            }
            return true;
        }
        catch (Exception ex)
        {
            Log.Error("解压失败：{0}", ex.Message);
            return false;
        }
    }

    /// <summary>
    /// Moves everything in the source folder into the target folder, replacing files of the same
    /// name, then removes the source folder. Files only the target has are kept. It moves file by
    /// file rather than swapping whole folders, so it also works when the source (the unpacking
    /// folder) lies inside the target (the save folder).
    /// </summary>
    public bool MoveFolder(string sourcePath, string targetPath)
    {
        try
        {
            sourcePath = Path.GetFullPath(sourcePath).TrimEnd(Path.DirectorySeparatorChar);
            targetPath = Path.GetFullPath(targetPath).TrimEnd(Path.DirectorySeparatorChar);
            if (!Directory.Exists(sourcePath))
            {
                Log.Error("移动失败，文件夹不存在：{0}", sourcePath);
                return false;
            }
            if (sourcePath == targetPath)
            {
                return true;
            }
            MoveContent(sourcePath, targetPath);
            Directory.Delete(sourcePath, true);
            return true;
        }
        catch (Exception ex)
        {
            Log.Error("移动失败：{0}", ex.Message);
            return false;
        }
    }

    private void MoveContent(string sourcePath, string targetPath)
    {
        Directory.CreateDirectory(targetPath);
        foreach (string file in Directory.GetFiles(sourcePath))
        {
            string target = Path.Combine(targetPath, Path.GetFileName(file));
            if (File.Exists(target))
            {
                File.Delete(target);
            }
            File.Move(file, target);
        }
        foreach (string folder in Directory.GetDirectories(sourcePath))
        {
            MoveContent(folder, Path.Combine(targetPath, Path.GetFileName(folder)));
        }
    }
}
