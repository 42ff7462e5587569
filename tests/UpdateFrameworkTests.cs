using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Servers;
using Update.Framework;
using Xunit;

namespace Tests
{
    public class UpdateFrameworkTests
    {
        [Fact]
        public void CanUpdate_IsTrueOnlyWhenTheServiceOffersANewerVersion()
        {
            Version current = Assembly.GetEntryAssembly().GetName().Version;
            // Three cases: one major version ahead, the same version, and "0.9", which is older.
            // Only the first counts as an update.
            foreach (string offered in new[] { new Version(current.Major + 1, 0).ToString(), current.ToString(), "0.9" })
            {
                HttpServer server = Support.Start(UpdateServer.Create(Support.UpdatePort, offered, "."));
                try
                {
                    Assert.Equal(offered != current.ToString() && offered != "0.9", new UpdateManager().CanUpdate());
                }
                finally
                {
                    server.Stop();
                }
            }
            // Once the server has stopped, nothing answers on the port, so no update is reported.
            Assert.False(new UpdateManager().CanUpdate());
        }

        [Fact]
        public void InstallUpdates_DownloadsTheUpdateBesideTheProgramAndStartsTheUpdaterOrTellsWhyNot()
        {
            string updates = Support.NewFolder();
            File.WriteAllText(Path.Combine(updates, "update.zip"), "the update");
            string started = Path.Combine(updates, "started");
            // The updater that the tests' config names: it tells the folder it was started in.
            string updater = Path.Combine(Environment.CurrentDirectory, "update-probe.sh");
            Support.WriteScript(updater, "pwd > \"" + started + "\"\n");
            string download = Application.StartupPath + "\\update.zip";
            HttpServer server = Support.Start(UpdateServer.Create(Support.UpdatePort, "99.0", updates));
            try
            {
                // The dialog closes by itself once the updater has started, or once it has told why not.
                List<string> messages = new List<string>();
                // Any message box is recorded and then closed, which lets InstallUpdates return
                // and RunUi finish.
                Action<Form> answer = form =>
                {
                    if (Support.MessageText(form) != null)
                    {
                        messages.Add(Support.MessageText(form));
                        form.Close();
                    }
                };
                Support.RunUi(() => new UpdateManager().InstallUpdates(null), answer);

                Assert.Equal("the update", File.ReadAllText(download));
                // The updater runs as its own process, so the test waits up to 10 seconds for it
                // to write the folder.
                Support.WaitFor(() => File.Exists(started) && new FileInfo(started).Length > 0, 10);
                Assert.Equal(Path.GetFullPath(Application.StartupPath), File.ReadAllText(started).Trim());
                Assert.Empty(messages);

                // Without the package, the server answers 404, so the second run must give exactly
                // one message and start no updater.
                File.Delete(Path.Combine(updates, "update.zip"));
                File.Delete(started);
                Support.RunUi(() => new UpdateManager().InstallUpdates(null), answer);
                Assert.Contains("404", Assert.Single(messages));
                Assert.False(File.Exists(started));
            }
            finally
            {
                server.Stop();
                File.Delete(updater);
                File.Delete(download);
                Directory.Delete(updates, true);
            }
        }
    }
}
