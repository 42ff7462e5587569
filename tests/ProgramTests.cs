/*
 * Tests the program end to end. The toolbar button is installed and removed from the command line
 * in the current user's registry. The start page is prefilled from the shell windows. The main
 * window runs on its own STA thread against the update server and the video site. MainWindow is an
 * xUnit class fixture, so every MainWindowTests test shares one window, one pair of servers, one
 * folder and one Messages list. Messages[0] is the startup update prompt, and the error test
 * expects its boxes at 1 and 2, so the other tests must raise none. Control access goes through
 * Ui, and private fields and handlers through Support.Field and Support.Call.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using ClipExtractor.Shared.IEtoolbar;
using ClipExtractor.Shared.Utilities;
using Microsoft.Win32;
using Servers;
using SHDocVw;
using Xunit;
using YoutubeGrabber;
using YoutubeGrabber.Multimedia;

namespace Tests
{
    public class ToolbarButtonTests
    {
        [Fact]
        public void Instbut_WritesTheButtonEntryAndUninstbut_RemovesIt()
        {
            string program = Path.Combine(Support.BinFolder, "ClipExtractor.exe");
            try
            {
                // instbut runs with the bin folder as working directory and must exit with 0.
                Assert.Equal(0, Support.RunProgram(program, "instbut", Support.BinFolder).ExitCode);
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(ButtonManager.ExtensionKey))
                {
                    Assert.Equal("Clip Extractor", key.GetValue("ButtonText"));
                    // Exec holds the full path of the program that was run, so the button launches
                    // this executable.
                    Assert.Equal(program, key.GetValue("Exec"));
                    Assert.Equal("{1FBA04EE-3024-11D2-8F1F-0000F87ABD16}", key.GetValue("CLSID"));
                    Assert.Equal("Yes", key.GetValue("Default Visible"));
                }

                Assert.Equal(0, Support.RunProgram(program, "uninstbut", Support.BinFolder).ExitCode);
                // uninstbut removes the whole key, not only its values, since opening it gives
                // null.
                Assert.Null(Registry.CurrentUser.OpenSubKey(ButtonManager.ExtensionKey));
            }
            finally
            {
                // With false, DeleteSubKeyTree does not throw when the key is absent, so cleanup
                // works whether or not uninstbut ran.
                Registry.CurrentUser.DeleteSubKeyTree(ButtonManager.ExtensionKey, false);
            }
        }
    }

    public class StartPageTests
    {
        [Fact]
        public void Start_PrefillsTheAddressOfTheInternetExplorerWindow()
        {
            // With no shell windows added, the active address is the empty string.
            Assert.Equal("", IEutilities.GetActiveIEUrl());
            // The explorer window is added first, yet the start page must show the browser
            // window's address, not the folder address.
            ShellWindows.Add(new InternetExplorer { FullName = @"C:\Windows\explorer.exe", LocationURL = @"file:///C:/Videos" });
            ShellWindows.Add(new InternetExplorer { FullName = @"C:\Program Files\Internet Explorer\IEXPLORE.EXE", LocationURL = "http://www.youtube.com/watch?v=clip1" });

            Assert.Equal("http://www.youtube.com/watch?v=clip1", Support.Field<TextBox>(new Start(), "url").Text);
        }
    }

    /// <summary>
    /// The main window, run as Program runs it behind the licence check, on a UI thread of its own,
    /// with the update and video-site stand-ins; message boxes are answered No and kept.
    /// </summary>
    public class MainWindow : IDisposable
    {
        /// <summary>
        /// Text of every message box the watcher has closed, in the order seen. It is locked on
        /// because timer callbacks run on pool threads while tests read it from theirs.
        /// </summary>
        public readonly List<string> Messages = new List<string>();
        /// <summary>
        /// Holds the site's videos under "site", serves as the update server's file folder and
        /// receives the tests' output files.
        /// </summary>
        public readonly string Folder = Support.NewFolder();
        private HttpServer updateServer, videoSite;
        private System.Threading.Timer watcher;
        private Thread thread;

        public MainWindow()
        {
            string videos = Path.Combine(Folder, "site");
            Directory.CreateDirectory(videos);
            // ffmpeg writes a one-second 64x48 test pattern with a sine tone as clip1.flv, so the
            // site serves a movie that can really be converted. WaitForExit makes the file exist
            // before the site starts.
            Process.Start("ffmpeg", "-loglevel error -f lavfi -i testsrc=duration=1:size=64x48:rate=10 -f lavfi -i sine=duration=1 \"" + Path.Combine(videos, "clip1.flv") + "\"").WaitForExit();
            // Version 99.0 is offered, and the update server answers CanUpdate true when that is
            // newer than the caller's version. That true answer leads to the prompt that
            // WhenFirstShown checks.
            updateServer = Support.Start(UpdateServer.Create(Support.UpdatePort, "99.0", Folder));
            videoSite = Support.Start(VideoSite.Create(Support.VideoPort, videos));
            // As http_proxy does for the program.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + Support.VideoPort);

            // About every 200 ms the watcher looks at the open forms. A visible form with message
            // text is recorded and closed, and closing it is how the box gets answered.
            watcher = Support.WatchWindows(200, delegate (Form form)
            {
                string message = Support.MessageText(form);
                // Forms without message text are left alone, and so is a box not yet visible; it
                // is recorded once it shows.
                if (message == null || !form.Visible)
                    return;
                lock (Messages) Messages.Add(message);
                form.Close();
            });
            // FormsContainer.Instance runs its message loop on this thread. STA is required for
            // the Windows Forms controls, and IsBackground keeps a hung window from holding the
            // test process open.
            thread = new Thread(() => Application.Run(FormsContainer.Instance));
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            // The constructor returns only once the first message box, the update prompt, has been
            // recorded. By then the window is up and the update check is done.
            Support.WaitFor(() => Messages.Count > 0, 30);
        }

        /// <summary>
        /// Invoke runs the delegate on the window's thread, waits for it and returns its result.
        /// Controls may only be touched from that thread.
        /// </summary>
        public T Ui<T>(Func<T> action)
        {
            return (T)FormsContainer.Instance.Invoke(action);
        }

        /// <summary>
        /// The current page is the last visible one in the container's private pages list. If
        /// several are visible the latest in the list wins, and if none is visible the result is
        /// null.
        /// </summary>
        public Control CurrentPage()
        {
            return Ui(() => Support.Field<List<Control>>(FormsContainer.Instance, "pages").FindLast(page => page.Visible));
        }

        /// <summary>
        /// The watcher is stopped first so it no longer touches forms while they close. Closing the
        /// container on its own thread ends Application.Run, and the join waits up to 10 seconds.
        /// Resetting the default proxy keeps later tests from sending through the stopped site.
        /// </summary>
        public void Dispose()
        {
            watcher.Dispose();
            FormsContainer.Instance.Invoke(new MethodInvoker(FormsContainer.Instance.Close));
            thread.Join(10000);
            updateServer.Stop();
            videoSite.Stop();
            WebRequest.DefaultWebProxy = null;
            Directory.Delete(Folder, true);
        }
    }

    public class MainWindowTests : IClassFixture<MainWindow>
    {
        private MainWindow window;

        public MainWindowTests(MainWindow window)
        {
            this.window = window;
        }

        [Fact]
        public void WhenFirstShown_AsksWhetherToInstallTheNewerVersion()
        {
            // The first message seen is the update prompt caused by the offered 99.0.
            Assert.Equal("A new version is available. Would you like to install it now?", window.Messages[0]);
            Assert.Equal("Clip Extractor", window.Ui(() => FormsContainer.Instance.Text));
        }

        [Fact]
        public void StartPage_OffersTheSizesAndExtensionOfEachFormat()
        {
            Start start = (Start)window.CurrentPage();
            ComboBox formats = Support.Field<ComboBox>(start, "formatCombo");
            ComboBox sizes = Support.Field<ComboBox>(start, "comboBoxResolution");
            TextBox file = Support.Field<TextBox>(start, "textBoxFolder");

            // The format combo offers 7 formats.
            Assert.Equal(7, window.Ui(() => formats.Items.Count));
            // 3GP, Flash video, MP3, AVI
            foreach (int format in new[] { 4, 5, 6, 0 })
            {
                window.Ui(() => formats.SelectedIndex = format);
                // 3GP offers 3 sizes, AVI 9, and Flash video and MP3 one each.
                Assert.Equal(format == 4 ? 3 : format == 0 ? 9 : 1, window.Ui(() => sizes.Items.Count));
                // 3GP preselects its first size, 128x96 px; the other formats preselect "Default
                // settings".
                Assert.Equal(format == 4 ? "128x96 px" : "Default settings", window.Ui(() => sizes.SelectedItem.ToString()));
                // Choosing a format rewrites the file box, so that it ends with that format's
                // extension.
                Assert.EndsWith(((Format)window.Ui(() => formats.Items[format])).Extension, window.Ui(() => file.Text));
            }
        }

        [Fact]
        public void StartPage_BlinksTheLabelOfTheFirstMissingInput()
        {
            Start start = (Start)window.CurrentPage();
            // With no address, the address label blinks even though the destination folder exists.
            // With an address but a destination in the folder "none", which doesn't exist, the
            // destination label blinks.
            Assert.Same(Support.Field<Label>(start, "urlLabel"), StartWith(start, "", Path.Combine(window.Folder, "clip.avi")));
            Assert.Same(Support.Field<Label>(start, "destinationLabel"), StartWith(start, "www.youtube.com/watch?v=clip1", Path.Combine(window.Folder, "none", "clip.avi")));
            // Neither attempt leaves the start page.
            Assert.Same(start, window.CurrentPage());
        }

        [Fact]
        public void StartWithAServedVideo_FindsDownloadsAndConvertsIt_ThenCompleteGoesBackToStart()
        {
            Start start = (Start)window.CurrentPage();
            string movie = Path.Combine(window.Folder, "clip.flv");
            // AVI, then Flash video, which is kept as downloaded.
            foreach (int format in new[] { 0, 5 })
            {
                // The AVI run writes clip.avi. The Flash run writes clip.flv, the same name a
                // download would take.
                string output = Path.Combine(window.Folder, "clip" + (format == 0 ? ".avi" : ".flv"));
                window.Ui(() => Support.Field<ComboBox>(start, "formatCombo").SelectedIndex = format);
                StartWith(start, "www.youtube.com/watch?v=clip1", output);
                Support.WaitFor(() => window.CurrentPage() is Complete, 60);

                Assert.True(new FileInfo(output).Length > 0);
                // After the AVI conversion no clip.flv is left beside it. For Flash the output is
                // clip.flv itself, so the file exists.
                Assert.Equal(format == 5, File.Exists(movie));
                Assert.Equal(output, Support.Field<string>(window.CurrentPage(), "outputFile"));
                Control complete = window.CurrentPage();
                // Ui needs a result, hence the 0. The click on the Complete page must return to
                // the same Start instance.
                window.Ui(() => { Support.Call(complete, "startNewPicture_Click"); return 0; });
                Assert.Same(start, window.CurrentPage());
            }
        }

        [Fact]
        public void StartWithAnAddressWithoutAVideoOrAFailedConversion_ShowsTheErrorAndGoesBackToStart()
        {
            Start start = (Start)window.CurrentPage();
            // The site has no missing.flv, so its watch page answers 404, and the message box must
            // show that code.
            StartWith(start, "http://www.youtube.com/watch?v=missing", Path.Combine(window.Folder, "missing.avi"));
            // Messages[0] is the startup prompt, so the error is the second message.
            Support.WaitFor(() => window.Messages.Count > 1, 30);

            Assert.Contains("404", window.Messages[1]);
            Support.WaitFor(() => window.CurrentPage() == start, 10);

            // MP4 for iPod names libfaac, which this ffmpeg lacks: the download is kept.
            window.Ui(() => Support.Field<ComboBox>(start, "formatCombo").SelectedIndex = 2);
            StartWith(start, "www.youtube.com/watch?v=clip1", Path.Combine(window.Folder, "ipod.mp4"));
            Support.WaitFor(() => window.Messages.Count > 2, 60);

            Assert.Contains("could not be converted", window.Messages[2]);
            // The kept download takes the output's name with .flv.
            Assert.True(File.Exists(Path.Combine(window.Folder, "ipod.flv")));
            Support.WaitFor(() => window.CurrentPage() == start, 10);
        }

        /// <summary>
        /// Clicks Start with the address and file given, and returns the label that blinks, if any.
        /// </summary>
        private Label StartWith(Start start, string address, string file)
        {
            // All of this is done in one call on the window's thread: fill both boxes, click Start
            // and read the private timer. A non-null timer's Control property is the label being
            // blinked, and when no timer is set the result is null.
            Label blinking = window.Ui(() =>
            {
                Support.Field<TextBox>(start, "url").Text = address;
                Support.Field<TextBox>(start, "textBoxFolder").Text = file;
                Support.Call(start, "StartPicture_Click");
                object timer = Support.Field<object>(start, "timer");
                return timer == null ? null : (Label)timer.GetType().GetProperty("Control").GetValue(timer);
            });
            // The helper waits until the blink ends and the timer is cleared, so the next call
            // starts with no timer and can't read a stale one.
            Support.WaitFor(() => window.Ui(() => Support.Field<object>(start, "timer") == null), 10);
            return blinking;
        }
    }
}
