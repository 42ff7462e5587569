// Stand-in for the update server, which can't be had: the UpdateService SOAP service, whose
// CanUpdate is true only when the version offered is newer than the caller's, and the update
// files of a folder, under /updates/.
using System;
using System.IO;
using System.Text.RegularExpressions;

namespace Servers
{
    public static class UpdateServer
    {
        public const int DefaultPort = 8642;

        public static HttpServer Create(int port, string offeredVersion, string updatesFolder)
        {
            return new HttpServer(port, delegate (HttpRequest request)
            {
                if (request.Method == "POST")
                {
                    Match version = Regex.Match(request.Body, "<currentVersion>([^<]*)</currentVersion>");
                    if (!version.Success)
                        return HttpReply.NotFound();
                    bool newer = new Version(offeredVersion) > new Version(version.Groups[1].Value);
                    return HttpReply.Soap("CanUpdate", "<CanUpdateResult>" + (newer ? "true" : "false") + "</CanUpdateResult>");
                }
                string file = Path.Combine(updatesFolder, Path.GetFileName(request.Path));
                if (!request.Path.StartsWith("/updates/") || !File.Exists(file))
                    return HttpReply.NotFound();
                return new HttpReply { ContentType = "application/octet-stream", Body = File.ReadAllBytes(file) };
            });
        }
    }
}
