using System;
using System.IO;
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;

/// <summary>
/// Packs the save folder into one zip for the FTP and iCloud transfers and unpacks one back.
/// The panels run it on worker threads and read a failure from the result.
/// </summary>
public class FileCompression
{
    // The saves that go to the player's iCloud are locked against editing by hand; the bug and GM
    // uploads stay plain so that they can be read.
    private const string Password = "FileSave#2017";

    /// <summary>
    /// Zips the folder with its own name as the root of every entry, so unpacking it gives back
    /// that folder inside the target (GameFilePath.GetMoveFloderPath).
    /// </summary>
    public bool Zip(string folderPath, string zipPath, bool IsEncrypt)
    {
        try
        {
            folderPath = Path.GetFullPath(folderPath).TrimEnd(Path.DirectorySeparatorChar);
            using (ZipOutputStream zipStream = new ZipOutputStream(File.Create(zipPath)))
            {
                if (IsEncrypt)
                {
                    zipStream.Password = Password;
                }
                foreach (string file in Directory.GetFiles(folderPath, "*", SearchOption.AllDirectories))
                {
                    zipStream.PutNextEntry(new ZipEntry(ZipEntry.CleanName(Path.GetFileName(folderPath) + file.Substring(folderPath.Length))));
                    using (FileStream source = File.OpenRead(file))
                    {
                        StreamUtils.Copy(source, zipStream, new byte[4096]);
                    }
                }
            }
            return true;
        }
        catch (Exception ex)
        {
            Log.Error("压缩失败：{0}", ex.Message);
            return false;
        }
    }

    /// <summary>
    /// Unpacks every entry into the folder; IsEncrypt must be what the zip was made with.
    /// </summary>
    public bool UnZip(string zipPath, string unZipPath, bool IsEncrypt)
    {
        try
        {
            FastZip zip = new FastZip();
            if (IsEncrypt)
            {
                zip.Password = Password;
            }
            zip.ExtractZip(zipPath, unZipPath, null);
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
    /// name, then removes the source folder.
    /// </summary>
    public bool MoveFolder(string sourcePath, string targetPath)
    {
        try
        {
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
            File.Delete(target);
            File.Move(file, target);
        }
        foreach (string folder in Directory.GetDirectories(sourcePath))
        {
            MoveContent(folder, Path.Combine(targetPath, Path.GetFileName(folder)));
        }
    }
}
