using System;
using System.IO;
using System.Net;

/// <summary>
/// Sends the zipped save (GameFilePath.GetZipPath) to the game's FTP server and fetches one back,
/// as "&lt;kind&gt;/&lt;name&gt;.zip": "Bug" and "GM_Up" are uploads, "GM_Down" what a GM left there.
/// Runs on the panels' worker threads.
/// </summary>
public class FtpTest
{
    static private FtpTest ms_me = new FtpTest();
    static public FtpTest Me { get { return ms_me; } }

    /// <summary>
    /// The server and its login: settings, which the host points at this machine.
    /// </summary>
    public static string ServerUrl = "ftp://127.0.0.1:2121/";
    public static string User = "anonymous";
    public static string Password = "anonymous@";

    FtpWebRequest Request(string path, string method)
    {
        FtpWebRequest request = (FtpWebRequest)WebRequest.Create(ServerUrl.TrimEnd('/') + "/" + path);
        request.Method = method;
        request.Credentials = new NetworkCredential(User, Password);
        request.UseBinary = true;
        request.UsePassive = true;
        return request;
    }

    public bool UpText(string kind, string name)
    {
        try
        {
            try
            {
                Request(kind, WebRequestMethods.Ftp.MakeDirectory).GetResponse().Close();
            }
            catch (WebException)
            {
                // The folder is there already.
            }
            FtpWebRequest request = Request(kind + "/" + name + ".zip", WebRequestMethods.Ftp.UploadFile);
            using (FileStream file = File.OpenRead(GameFilePath.GetZipPath()))
            using (Stream upload = request.GetRequestStream())
            {
                file.CopyTo(upload);
            }
            request.GetResponse().Close();
            return true;
        }
        catch (Exception ex)
        {
            Log.Error("FTP上传失败：" + ex.Message);
            return false;
        }
    }

    public bool LoadText(string kind, string name)
    {
        try
        {
            FtpWebRequest request = Request(kind + "/" + name + ".zip", WebRequestMethods.Ftp.DownloadFile);
            using (WebResponse response = request.GetResponse())
            using (Stream download = response.GetResponseStream())
            using (FileStream file = File.Create(GameFilePath.GetZipPath()))
            {
                download.CopyTo(file);
            }
            return true;
        }
        catch (Exception ex)
        {
            Log.Error("FTP下载失败：" + ex.Message);
            return false;
        }
    }
}
