using System;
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
            Assert.False(new UpdateManager().CanUpdate());
        }

        [Fact]
        public void InstallUpdates_DownloadsTheUpdateBesideTheProgramAndStartsTheUpdater()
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
                Support.RunUi(() => new UpdateManager().InstallUpdates(null), form =>
                {
                    if (File.Exists(started))
                        form.Close();
                });

                Assert.Equal("the update", File.ReadAllText(download));
                Assert.Equal(Path.GetFullPath(Application.StartupPath), File.ReadAllText(started).Trim());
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
