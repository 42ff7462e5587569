/*
 * Fetches a URL over HTTP, following redirects, and returns the body as text.
 */
using System.Net;
using System.IO;

namespace MovieFinder.Web
{
    class SoftHttpClient
    {
        public HttpWebResponse GetResponse(string url)
        {
            var request = WebRequest.Create(url) as HttpWebRequest;
            request.AllowAutoRedirect = true;

            var response = request.GetResponse() as HttpWebResponse;
            return response;
        }

        public string GetHtmlResponse(string url)
        {
            var response = this.GetResponse(url);
            using (StreamReader rd = new StreamReader(response.GetResponseStream()))
            {
                // Decoding uses StreamReader's default, UTF-8 unless a byte order mark says
                // otherwise.
                return rd.ReadToEnd();
            }
        }
    }
}
