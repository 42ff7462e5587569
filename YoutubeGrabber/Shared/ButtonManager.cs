using System.Configuration;
using System.Windows.Forms;
using Microsoft.Win32;

namespace ClipExtractor.Shared.IEtoolbar
{
    /// <summary>
    /// Adds this program's button to the Internet Explorer toolbar, or removes it: an extension key
    /// under Internet Explorer\Extensions of the current user, which Internet Explorer reads at start.
    /// </summary>
    public class ButtonManager
    {
        public const string ExtensionKey = @"Software\Microsoft\Internet Explorer\Extensions\{5C4B8E21-7A6F-4D3E-9B12-C0E8F7A3D594}";
        /// <summary>
        /// The class Internet Explorer runs a toolbar button's Exec through.
        /// </summary>
        const string ToolbarButtonClsid = "{1FBA04EE-3024-11D2-8F1F-0000F87ABD16}";

        public void InstallButton()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(ExtensionKey))
            {
                key.SetValue("ButtonText", ConfigurationManager.AppSettings["appName"]);
                key.SetValue("Exec", Application.ExecutablePath);
                key.SetValue("Icon", Application.ExecutablePath);
                key.SetValue("HotIcon", Application.ExecutablePath);
                key.SetValue("CLSID", ToolbarButtonClsid);
                key.SetValue("Default Visible", "Yes");
            }
        }

        public void UninstallButton()
        {
            Registry.CurrentUser.DeleteSubKeyTree(ExtensionKey, false);
        }
    }
}
