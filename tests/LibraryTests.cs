/*
 * Tests the movie finder, the updater program, the file browser's event args and the form-post
 * communicator against servers and files the tests create themselves. The movie finder reads a
 * watch page served from a temporary folder. The updater unpacks a zip and restarts the program.
 * The communicator posts to an echo server, both directly and through it as a proxy. Every test
 * that starts a server or makes a folder stops or deletes it in a finally block, so a failed
 * assertion leaves no listener or files behind. Servers start on port 0, and their Port is read
 * back to build each address.
 */
using System;
using System.Collections;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;
using FileBrowser;
using MovieFinder;
using Servers;
using ShellDll;
using Update.Framework.Communication;
using Xunit;

namespace Tests
{
    public class MovieFinderTests
    {
        [Fact]
        public void FindByUrl_FillsTheMovieFromItsWatchPageAndRaisesMovieFound()
        {
            // The site lists clip1.flv, and clip1.txt gives its title on the first line and its
            // description on the second; the quotes in the description test HTML encoding.
            string videos = Support.NewFolder();
            File.WriteAllBytes(Path.Combine(videos, "clip1.flv"), new byte[] { 1, 2, 3 });
            File.WriteAllLines(Path.Combine(videos, "clip1.txt"), new[] { "My clip", "A short \"test\" clip" });
            HttpServer site = Support.Start(VideoSite.Create(0, videos));
            try
            {
                Finder finder = new Finder();
                Movie found = null;
                // Result is captured when MovieFound fires. The Assert.Same below therefore shows
                // that the event fired and that Result was already set then and not replaced
                // afterwards.
                finder.MovieFound += delegate { found = finder.Result; };
                finder.FindByUrl("http://127.0.0.1:" + site.Port + "/watch?v=clip1");

                Assert.Same(finder.Result, found);
                // The page's title tag holds the title unescaped. The full-screen link carries it
                // through Uri.EscapeDataString, which turns "My clip" into "My%20clip", and that
                // escaped form is the one the finder keeps.
                Assert.Equal("My%20clip", found.Name);
                // WebUtility.HtmlEncode turned each double quote in the description into &quot;,
                // and the finder keeps the description encoded.
                Assert.Equal("A short &quot;test&quot; clip", found.Description);
                // Both addresses use a fixed host, not the test server's. The movie address reuses
                // the full-screen link's query (video_id and the escaped title), and the image
                // address is built from the id alone.
                Assert.Equal("http://youtube.com/get_video?video_id=clip1&title=My%20clip", found.MovieUrl);
                Assert.Equal("http://img.youtube.com/vi/clip1/default.jpg", found.ImageUrl);
            }
            finally
            {
                // Stopped before the folder is deleted, so the server is no longer serving the
                // files being removed.
                site.Stop();
                Directory.Delete(videos, true);
            }
        }

        [Fact]
        public void FindByUrl_WithoutAnIdOrWithoutTheMovieOnThePage_Throws()
        {
            // Every request gets the same page, which has a description but no full-screen link.
            // Both calls below therefore reach a page and differ only in their query.
            HttpServer page = Support.Start(new HttpServer(0, delegate { return HttpReply.Text("text/html", "<html><meta name=\"description\" content=\"none\"></html>"); }));
            try
            {
                string address = "http://127.0.0.1:" + page.Port + "/watch";
                // Without a v parameter the finder fails on the id. With v=1 the id is found but
                // the page names no movie. Both exceptions are compared by type name.
                Assert.Equal("MovieIdNotFoundException", Assert.ThrowsAny<Exception>(() => new Finder().FindByUrl(address + "?x=1")).GetType().Name);
                Assert.Equal("MovieNotFoundException", Assert.ThrowsAny<Exception>(() => new Finder().FindByUrl(address + "?v=1")).GetType().Name);
            }
            finally
            {
                page.Stop();
            }
        }
    }

    public class UpdateProgramTests
    {
        [Fact]
        public void UpdateExe_UnpacksUpdateZipWithItsFoldersInItsFolderSkippingEscapingEntriesAndRestartsTheProgram()
        {
            // The app folder sits inside root, so an entry that climbs one level out of it would
            // land in root, where the assertion on outside.txt looks.
            string root = Support.NewFolder();
            string folder = Path.Combine(root, "app");
            Directory.CreateDirectory(folder);
            try
            {
                // Update.exe and every dll beside it are copied, so the updater runs from the app
                // folder with its libraries.
                File.Copy(Path.Combine(Support.BinFolder, "Update.exe"), Path.Combine(folder, "Update.exe"));
                foreach (string library in Directory.GetFiles(Support.BinFolder, "*.dll"))
                    File.Copy(library, Path.Combine(folder, Path.GetFileName(library)));
                // The program restarted: a script that leaves a mark in the folder it runs in.
                Support.WriteScript(Path.Combine(folder, "ClipExtractor.exe"), "touch restarted\n");
                // The zip holds an explicit directory entry, a file in that directory, and one
                // entry whose name climbs out with "..\\". Each file's content is its own name, so
                // the checks below show which entry landed where.
                using (ZipArchive zip = ZipFile.Open(Path.Combine(folder, "update.zip"), ZipArchiveMode.Create))
                {
                    zip.CreateEntry("docs/");
                    foreach (string name in new[] { "one.txt", "docs/two.txt", "..\\outside.txt" })
                        using (StreamWriter writer = new StreamWriter(zip.CreateEntry(name).Open()))
                            writer.Write(name);
                }

                // The app folder is the working directory. The files are checked right after this
                // call returns, while the restart is waited for separately.
                Support.RunProgram(Path.Combine(folder, "Update.exe"), "", folder);

                Assert.Equal("one.txt", File.ReadAllText(Path.Combine(folder, "one.txt")));
                Assert.Equal("docs/two.txt", File.ReadAllText(Path.Combine(folder, "docs", "two.txt")));
                // The escaping entry is skipped, not written outside the app folder.
                Assert.False(File.Exists(Path.Combine(root, "outside.txt")));
                Support.WaitFor(() => File.Exists(Path.Combine(folder, "restarted")), 10);
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }
    }

    public class FileBrowserTests
    {
        [Fact]
        public void SelectedFolderChangedEventArgs_GivesTheSelectedFoldersPath()
        {
            TreeNode node = new TreeNode("videos");
            // The args read the folder path from the node's Tag through ShellItem.
            node.Tag = new ShellItem("/home/user/videos");

            Assert.Equal("/home/user/videos", new SelectedFolderChangedEventArgs(node).Path);
            // When Tag is not a ShellItem, the constructor fails with InvalidCastException rather
            // than giving a null path.
            Assert.Throws<InvalidCastException>(() => new SelectedFolderChangedEventArgs(new TreeNode { Tag = "no item" }));
        }
    }

    public class ServerCommunicatorTests
    {
        [Fact]
        public void Post_SendsTheRequestAsAFormPostDirectlyAndThroughAProxy()
        {
            // The reply echoes the method, path, content type and body on one line, so one string
            // comparison checks the whole request.
            HttpServer server = Support.Start(new HttpServer(0, delegate (HttpRequest request)
            {
                return HttpReply.Text("text/plain", request.Method + " " + request.Path + " " + request.Headers["Content-Type"] + " " + request.Body);
            }));
            try
            {
                Hashtable items = new Hashtable();
                // The value covers each case the encoding must handle. Space becomes +, & becomes
                // %26, = becomes %3d and + becomes %2b. é becomes the single byte %e9, with
                // lowercase hex. The request type comes first, after a leading &.
                items["user"] = "ann & bob=1+\u00e9";
                ServerCommunicator communicator = new ServerCommunicator();

                Assert.Equal("POST /check application/x-www-form-urlencoded &RequestType=login&user=ann+%26+bob%3d1%2b%e9",
                    communicator.Post(items, "login", "http://127.0.0.1:" + server.Port + "/check", null));
                // The address names a host that only the proxy knows.
                ProxyData proxy = new ProxyData { Name = "127.0.0.1", Port = server.Port, User = "", Password = "" };
                // Through the proxy the request line carries the whole address, and the server
                // reduces it to its path and query, so the echo still shows /check.
                Assert.Equal("POST /check application/x-www-form-urlencoded &RequestType=login&user=ann+%26+bob%3d1%2b%e9",
                    communicator.Post(items, "login", "http://updates.example/check", proxy));
                // An empty address gives null here rather than an exception.
                Assert.Null(communicator.OpenStream(items, "login", "", null));
            }
            finally
            {
                server.Stop();
            }
        }
    }
}
