using System.Configuration;
using System.Diagnostics;

namespace YoutubeGrabber.Taf
{
    public class TafManager
    {
        /// <summary>
        /// Opens the tell-a-friend page, appSettings tellAFriendUrl, with the system's default
        /// handler.
        /// </summary>
        public void OpenTafLink()
        {
            Process.Start(ConfigurationManager.AppSettings["tellAFriendUrl"]);
        }
    }
}
