using System;
using System.IO;
using System.Net;
using System.Net.Cache;
using System.Text;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace MetaCleanForOutlook.Utils
{
    /// <summary>
    /// Network, log and mail helpers of the add-in. The HTTP calls honour the proxy settings and
    /// timeoutConexionHTTP of ThisAddIn, as the other HTTP callers do.
    /// </summary>
    public static class Tools
    {
        public static string computerName = Environment.MachineName;

        private static void SetProxy(HttpWebRequest request)
        {
            if (ThisAddIn.proxyURL.Trim().Length > 0)
            {
                WebProxy proxy = new WebProxy(new Uri(ThisAddIn.proxyURL.Trim()));
                proxy.Credentials = new NetworkCredential(ThisAddIn.proxyUser.Trim(), ThisAddIn.proxyPasswd.Trim());
                request.Proxy = proxy;
            }
        }

        /// <summary>
        /// True when the server answers at all, even with an HTTP error status; false when it cannot
        /// be reached in timeoutConexionHTTP. noCache asks every cache on the way to let it through.
        /// </summary>
        public static bool IsReachableUri(string url, bool noCache)
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Timeout = ThisAddIn.timeoutConexionHTTP;
                request.KeepAlive = false;
                if (noCache) request.CachePolicy = new HttpRequestCachePolicy(HttpRequestCacheLevel.NoCacheNoStore);
                SetProxy(request);
                using (request.GetResponse()) { }
                return true;
            }
            catch (WebException ex)
            {
                if (ex.Response != null)
                {
                    ex.Response.Close();
                    return true;
                }
                ThisAddIn.Log.Warn("URL no accesible :::: " + url + " :::: " + ex.Message);
                return false;
            }
            catch (Exception ex)
            {
                ThisAddIn.Log.Warn("URL no accesible :::: " + url + " :::: " + ex.Message);
                return false;
            }
        }

        /// <summary>Posts the file as multipart/form-data field paramName; returns the server's answer or the error text.</summary>
        public static string HttpUploadFile(string url, string file, string paramName, string contentType)
        {
            string boundary = "---------------------------" + DateTime.Now.Ticks.ToString("x");
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = "POST";
                request.ContentType = "multipart/form-data; boundary=" + boundary;
                request.Timeout = ThisAddIn.timeoutConexionHTTP;
                request.KeepAlive = false;
                SetProxy(request);

                byte[] head = Encoding.UTF8.GetBytes("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + paramName + "\"; filename=\"" + Path.GetFileName(file) + "\"\r\nContent-Type: " + contentType + "\r\n\r\n");
                byte[] tail = Encoding.ASCII.GetBytes("\r\n--" + boundary + "--\r\n");
                byte[] content = File.ReadAllBytes(file);
                using (Stream stream = request.GetRequestStream())
                {
                    stream.Write(head, 0, head.Length);
                    stream.Write(content, 0, content.Length);
                    stream.Write(tail, 0, tail.Length);
                }
                using (WebResponse response = request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                {
                    return reader.ReadToEnd();
                }
            }
            catch (Exception ex)
            {
                return "Error al enviar el fichero " + file + " :::: " + ex.Message;
            }
        }

        /// <summary>Moves the metadata log into MetaCleanSendLogFiles under the root, where the upload task looks.</summary>
        public static void forceMetadataLogRotate()
        {
            try
            {
                string folder = Path.Combine(ThisAddIn.rootPathAppCore, "MetaCleanSendLogFiles");
                Directory.CreateDirectory(folder);
                string target = Path.Combine(folder, computerName + "_" + DateTime.Now.ToString("yyyyMMddHHmmssfff") + "_" + Path.GetFileName(ThisAddIn.prevMetadataLogFile));
                File.Move(ThisAddIn.prevMetadataLogFile, target);
            }
            catch (Exception ex)
            {
                ThisAddIn.Log.Error("Error al rotar el fichero de Log de metadatos :::: " + ex.Message + " :::: Result :::: Fail");
            }
        }

        /// <summary>Sends an HTML mail through Outlook's own session: the code holds no SMTP settings.</summary>
        public static void enviarEmail(string to, string from, string subject, string html)
        {
            try
            {
                Outlook.MailItem mail = (Outlook.MailItem)Globals.ThisAddIn.Application.CreateItem(Outlook.OlItemType.olMailItem);
                mail.To = to;
                mail.SentOnBehalfOfName = from;
                mail.Subject = subject;
                mail.HTMLBody = html;
                mail.Send();
            }
            catch (Exception ex)
            {
                ThisAddIn.Log.Error("Error al enviar el email a " + to + " :::: " + ex.Message + " :::: Result :::: Fail");
            }
        }
    }
}
