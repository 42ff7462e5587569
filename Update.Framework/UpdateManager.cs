using System;
using System.Reflection;
using Update.Framework.UpdateService;

namespace Update.Framework
{
    public class UpdateManager
    {
        /// <summary>
        /// Checks to see if the current version running is the same as the one the web service reports.
        /// If not, an update is available and it should be installed.
        /// 
        /// In case of any error returns false.
        /// </summary>
        /// <returns></returns>
        public bool CanUpdate()
        {
            var assembly = Assembly.GetEntryAssembly();
            var currentVersion = assembly.GetName().Version.ToString();

            try
            {
                using (var updateService = new UpdateService.UpdateService())
                    return updateService.CanUpdate(currentVersion);
            }
            catch
            {
                return false;
            }
        }

        public void InstallUpdates(System.Windows.Forms.IWin32Window owner)
        {
            new UpdateDialog().ShowDialog(owner);
        }
    }
}
