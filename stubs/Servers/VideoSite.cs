// Stand-in for the video site, which can't be had. From a folder of videos (ID.flv, with an
// optional ID.txt holding the title on its first line and the description on its second) it serves
// a home page listing them, the watch page that MovieFinder reads, /watch?v=ID, and the video it
// names, /get_video?video_id=ID.
// The program reaches it as a proxy (http_proxy), since Finder's addresses name the site's own host.
using System;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;

namespace Servers
{
    public static class VideoSite
    {
        public const int DefaultPort = 8643;

        public static HttpServer Create(int port, string videosFolder)
        {
            return new HttpServer(port, delegate (HttpRequest request)
            {
                if (request.Path == "/")
                {
                    string links = "";
                    foreach (string file in Directory.GetFiles(videosFolder, "*.flv"))
                        links += "<a href=\"/watch?v=" + Path.GetFileNameWithoutExtension(file) + "\">" + Path.GetFileNameWithoutExtension(file) + "</a>\n";
                    return HttpReply.Text("text/html; charset=utf-8", "<html><body>\n" + links + "</body></html>");
                }
                Match watch = Regex.Match(request.Path, "^/watch\\?(?:.*&)?v=([\\w-]+)");
                Match video = Regex.Match(request.Path, "^/get_video\\?(?:.*&)?video_id=([\\w-]+)");
                string id = watch.Success ? watch.Groups[1].Value : video.Groups[1].Value;
                string movieFile = Path.Combine(videosFolder, id + ".flv");
                if (id == "" || !File.Exists(movieFile))
                    return HttpReply.NotFound();
                if (video.Success)
                    return new HttpReply { ContentType = "video/x-flv", Body = File.ReadAllBytes(movieFile) };

                string infoFile = Path.Combine(videosFolder, id + ".txt");
                string[] info = File.Exists(infoFile) ? File.ReadAllLines(infoFile) : new string[0];
                string title = info.Length > 0 ? info[0] : id;
                string description = info.Length > 1 ? info[1] : "";
                return HttpReply.Text("text/html; charset=utf-8", "<html><head><title>" + WebUtility.HtmlEncode(title) + "</title>\n"
                    + "<meta name=\"description\" content=\"" + WebUtility.HtmlEncode(description) + "\">\n</head><body>\n"
                    + "<a href=\"#\" onclick=\"window.open('/watch_fullscreen?video_id=" + id + "&title=" + Uri.EscapeDataString(title) + "'); return false;\">Full screen</a>\n"
                    + "</body></html>");
            });
        }
    }
}
