/*
 * Formats second counts as calendar-style strings and reads the current time from a web server's
 * HTTP Date header. Both formatters use 30-day months and 360-day years, and after each field they
 * append either the caller's separator or a localized unit word from DescFormat.GetWorldStockDesc.
 * GetTimeFormat_1 takes each field modulo the next larger unit, while GetTimeFormat_2 subtracts
 * each field as it goes, so unselected larger units fold into the next selected one.
 * GetBeijingTime installs the certificate callback, sends a HEAD request and passes the Date
 * header to GMTStrParse.
 */
using UnityEngine;
using System;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System.Globalization;

/// <summary>
/// 时间处理
/// </summary>
public class TimeFormat : MonoBehaviour
{
    /// <summary>
    /// 时间小于10则加到前面个0
    /// </summary>
    /// <returns>The double digit.</returns>
    /// <param name="time">Time.</param>
    static string SetDoubleDigit(long time)
    {
        // Pads single digits: 7 becomes "07", 12 stays "12", and values of 100 or more keep every
        // digit.
        if (time >= 10)
            return string.Empty + time;
        else
            return "0" + time;
    }

    /// <summary>
    /// 得到时间格式 Format : 年/月/日/时/分/秒  Separator 分隔符 个数固定与Format匹配
    /// </summary>
    /// <returns>The time format.</returns>
    /// <param name="time">Time.</param>
    /// <param name="Format">Format.</param>
    /// <param name="Separator">Separator.</param>
    public static string GetTimeFormat_1(long time, string Format, string Separator = "")
    {
        // Fields always come out in the order year, month, day, hour, minute, second, whatever
        // their order in Format, which is only searched for each unit character.
        string T = string.Empty;

        if (Format.Contains("年"))
        {
            //得到年数

            T += time / 31104000;
            // With no separator each number is followed by its unit word from the word stock; with
            // a separator the numbers are joined by it instead.
            if (Separator == string.Empty)
            {
                T += DescFormat.GetWorldStockDesc(683);
            }
            else
                T += Separator;
        }

        if (Format.Contains("月"))
        {
            //得到月数

            T += SetDoubleDigit(time % 31104000 / 2592000);
            if (Separator == string.Empty)
            {
                T += DescFormat.GetWorldStockDesc(684);
            }
            else
                T += Separator;
        }

        if (Format.Contains("日"))
        {
            //得到天数

            T += SetDoubleDigit(time % 2592000 / 86400);
            if (Separator == string.Empty)
            {
                T += DescFormat.GetWorldStockDesc(685);
            }
            else
                T += Separator;
        }

        // Each field is independent of the others: time 90061 with "时分秒" and ":" gives "01:01:01",
        // because the modulo drops the full day.
        if (Format.Contains("时"))
        {
            //得到小时数
            T += SetDoubleDigit(time % 86400 / 3600);
            if (Separator == string.Empty)
            {
                T += DescFormat.GetWorldStockDesc(687);
            }
            else
                T += Separator;
        }

        if (Format.Contains("分"))
        {
            //得到分钟
            T += SetDoubleDigit(time % 3600 / 60);
            if (Separator == string.Empty)
            {
                T += DescFormat.GetWorldStockDesc(688);
            }
            else
                T += Separator;
        }

        if (Format.Contains("秒"))
        {
            //得到秒
            T += SetDoubleDigit(time % 60);
            if (Separator == string.Empty)
            {
                // The seconds unit is a fixed literal rather than a word-stock entry.
                T += "秒";
            }
            else
                T += Separator;
        }

        // Removes one character, the trailing separator left after the last field.
        if (Separator != string.Empty)
        {
            //去除最后一个分隔符
            T = T.Substring(0, T.Length - 1);
        }

        return T;
    }


    /// <summary>
    /// 得到时间格式 Format : 年/月/日/时/分/秒  Separator 分隔符 个数固定与Format匹配
    /// </summary>
    /// <returns>The time format.</returns>
    /// <param name="time">Time.</param>
    /// <param name="Format">Format.</param>
    /// <param name="Separator">Separator.</param>
    public static string GetTimeFormat_2(long time, string Format, string Separator = "")
    {
        string T = string.Empty;

        if (Format.Contains("年"))
        {
            //得到年数
            long num = time / 31104000;

            // Subtracting what was consumed leaves only the remainder for the smaller fields, so
            // the unit blocks must run largest first.
            time = time - 31104000 * num;

            T += num;
            if (Separator == string.Empty)
            {
                T += DescFormat.GetWorldStockDesc(683);
            }
            else
                T += Separator;
        }

        if (Format.Contains("月"))
        {
            //得到月数
            long num = time / 2592000;

            time = time - 2592000 * num;

            T += SetDoubleDigit(num);
            if (Separator == string.Empty)
            {
                T += DescFormat.GetWorldStockDesc(684);
            }
            else
                T += Separator;
        }

        if (Format.Contains("日"))
        {
            //得到天数
            long num = time / 86400;

            time = time - 86400 * num;

            T += SetDoubleDigit(num);
            if (Separator == string.Empty)
            {
                T += DescFormat.GetWorldStockDesc(686);
            }
            else
                T += Separator;
        }

        // Larger units are removed only when selected, so time 90061 with "时分秒" and ":" gives
        // "25:01:01" here, where GetTimeFormat_1 shows "01" hours.
        if (Format.Contains("时"))
        {
            //得到小时数
            long num = time / 3600;

            time = time - 3600 * num;

            T += SetDoubleDigit(num);
            if (Separator == string.Empty)
            {
                T += DescFormat.GetWorldStockDesc(687);
            }
            else
                T += Separator;
        }

        if (Format.Contains("分"))
        {
            //得到分钟
            long num = time / 60;

            time = time - 60 * num;

            T += SetDoubleDigit(num);
            if (Separator == string.Empty)
            {
                T += DescFormat.GetWorldStockDesc(688);
            }
            else
                T += Separator;
        }

        // Whatever the selected larger units left is printed as is, so without minutes 125 seconds
        // prints "125".
        if (Format.Contains("秒"))
        {
            //得到秒
            T += SetDoubleDigit(time);
            if (Separator == string.Empty)
            {
                T += "秒";
            }
            else
                T += Separator;
        }

        if (Separator != string.Empty)
        {
            //去除最后一个分隔符
            T = T.Substring(0, T.Length - 1);
        }

        return T;
    }



    #region Http获取网络时间方式

    /// <summary>
    /// The web server whose Date header gives the time: a setting, which the host points at this
    /// machine.
    /// </summary>
    public static string TimeServerUrl = "https://www.baidu.com";

    /// <summary>
    /// HTTP网络获取时间
    /// </summary>
    public static DateTime GetBeijingTime()
    {
        try
        {

            // Assigns the process-wide ServicePointManager callback, so it also governs later
            // HTTPS requests made through ServicePointManager.
            ServicePointManager.ServerCertificateValidationCallback = MyRemoteCertificateValidationCallback;
            HttpWebRequest webRequestObject = (HttpWebRequest)WebRequest.Create(TimeServerUrl);
            webRequestObject.Method = "HEAD";
            // Redirects are not followed, so the Date header comes from the first server response.
            webRequestObject.AllowAutoRedirect = false;
            HttpWebResponse webResponseObject = (HttpWebResponse)webRequestObject.GetResponse();
            string networkDateTime = webResponseObject.GetResponseHeader("date");

            webResponseObject.Close();
            DateTime hk;
            bool sucess = GMTStrParse(networkDateTime, out hk);

            // The Date header is in GMT; adding eight hours gives UTC+8 wall-clock time, e.g.
            // 04:00 GMT becomes 12:00.
            return hk.AddHours(8);
        }
        catch
        {
            // Any exception along the request path returns this fixed fallback date instead of
            // propagating.
            return DateTime.Parse("2011-1-1");
        }
    }

    public static bool MyRemoteCertificateValidationCallback(System.Object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
    {
        bool isOk = true;
        // A name mismatch or a missing certificate rejects the connection at once, before any
        // chain checks.
        if ((sslPolicyErrors & (SslPolicyErrors.RemoteCertificateNameMismatch | SslPolicyErrors.RemoteCertificateNotAvailable)) != SslPolicyErrors.None)
        {
            return false;
        }
        // If there are errors in the certificate chain, look at each error to determine the cause.
        if (sslPolicyErrors != SslPolicyErrors.None)
        {
            // Every chain status entry triggers a rebuild except RevocationStatusUnknown, which is
            // skipped; if all entries are that status, isOk stays true.
            for (int i = 0; i < chain.ChainStatus.Length; i++)
            {
                if (chain.ChainStatus[i].Status == X509ChainStatusFlags.RevocationStatusUnknown)
                {
                    continue;
                }
                // Reconfigures the chain to check revocation online for every certificate, waiting
                // up to one minute for revocation data and allowing no verification exemptions.
                chain.ChainPolicy.RevocationFlag = X509RevocationFlag.EntireChain;
                chain.ChainPolicy.RevocationMode = X509RevocationMode.Online;
                chain.ChainPolicy.UrlRetrievalTimeout = new TimeSpan(0, 1, 0);
                chain.ChainPolicy.VerificationFlags = X509VerificationFlags.NoFlag;
                // The first failed rebuild marks the certificate invalid and ends the loop.
                bool chainIsValid = chain.Build((X509Certificate2)certificate);
                if (!chainIsValid)
                {
                    isOk = false;
                    break;
                }
            }
        }
        return isOk;
    }

    /**
     * 转换一个 GMT 格式的字符串到 DateTime
     * @param   string  gmtStr  GMT 格式的日期字符串
     * @param   out DateTime    gmtTime 转换成功后的时间{new DateTime() if fails}        
     * @return  bool    返回是否转换成功
     */

    public static Boolean GMTStrParse(String gmtStr, out DateTime gmtTime)
    {
        // A fixed en-US culture lets the English day and month names in the header parse whatever
        // the device culture is.
        CultureInfo provider = new CultureInfo("en-US");
        // The "r" pattern is the RFC 1123 form; on failure gmtTime is default(DateTime) and false
        // is returned.
        bool TryParseExacted = DateTime.TryParseExact(gmtStr, "r", provider, DateTimeStyles.None, out gmtTime);

        return TryParseExacted;
    }
    #endregion
}
