using System;
using System.Net;
using System.IO;
using System.Collections;
using System.Text;
using System.Web;

namespace Update.Framework.Communication
{
    /// <summary>
    /// Class to communicate with a web server.
    /// </summary>
    public class ServerCommunicator
    {
        /// <summary>
        /// Used to communicate with the server
        /// </summary>
        /// <param name="items">Items to send to the server</param>
        /// <param name="requestType">Type of request</param>
        /// <param name="serverAddress">Address of the server</param>
        /// <param name="proxy">Proxy authentication information</param>
        /// <returns>The stream from the server</returns>
        public Stream OpenStream(Hashtable items, string requestType, string serverAddress, ProxyData proxy)
        {
            if (serverAddress == null || serverAddress == "") return null;
            HttpWebRequest LoginRequest = (HttpWebRequest)WebRequest.Create(serverAddress);
            LoginRequest.UserAgent = "Mozilla/5.0 (Windows; U; Windows NT 5.1; en-US; rv:1.7) Gecko/20040707 Firefox/0.9.2";
            LoginRequest.Method = "POST";
            LoginRequest.Accept = "text/xml,application/xml,application/xhtml+xml,text/html;q=0.9,text/plain;q=0.8,image/png,*/*;q=0.5";
            LoginRequest.KeepAlive = true;
            LoginRequest.ContentType = "application/x-www-form-urlencoded";
            LoginRequest.Timeout = 15000;
            if (proxy != null)
            {
                LoginRequest.Proxy = new System.Net.WebProxy(proxy.Name + ":" + proxy.Port.ToString(), true);

                if (proxy.User.Length > 0)
                {
                    LoginRequest.Proxy.Credentials = new System.Net.NetworkCredential(proxy.User, proxy.Password);
                }
            }
            else
            {
                LoginRequest.Proxy = WebProxy.GetDefaultProxy();
            }

            Encoding encoding = Encoding.GetEncoding(1252);
            StringBuilder sb = new StringBuilder(string.Format("&{0}={1}", "RequestType", requestType));
            foreach (object str in items.Keys)
            {
                sb.Append(string.Format("&{0}={1}", HttpUtility.UrlEncode(str.ToString(), encoding), HttpUtility.UrlEncode(Convert.ToString(items[str]), encoding)));
            }
            LoginRequest.Method = "POST";
            Byte[] buffer = encoding.GetBytes(sb.ToString());
            LoginRequest.ContentLength = buffer.Length;
            Stream PostData = LoginRequest.GetRequestStream();
            PostData.Write(buffer, 0, buffer.Length);
            PostData.Close();
            HttpWebResponse response = (HttpWebResponse)LoginRequest.GetResponse();
            return response.GetResponseStream();
        }

        /// <summary>
        /// Used to communicate with the server
        /// </summary>
        /// <param name="items">Items to send to the server</param>
        /// <param name="requestType">Type of request</param>
        /// <param name="serverAddress">Address of the server</param>
        /// <param name="proxy">Proxy authentication information</param>
        /// <returns>The server's response; null without a server address</returns>
        public string Post(Hashtable items, string requestType, string serverAddress, ProxyData proxy)
        {
            Stream stream = OpenStream(items, requestType, serverAddress, proxy);
            if (stream == null) return null;
            using (StreamReader readStream = new StreamReader(stream, Encoding.UTF8, true))
            {
                return readStream.ReadToEnd();
            }
        }
    }
}
