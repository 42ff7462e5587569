namespace ClipExtractor.Shared.Utilities
{
    public class IEutilities
    {
        /// <summary>
        /// The address in the first Internet Explorer window among the shell windows; "" when
        /// there is none.
        /// </summary>
        public static string GetActiveIEUrl()
        {
            foreach (SHDocVw.InternetExplorer window in new SHDocVw.ShellWindows())
            {
                if (window.FullName.ToLower().EndsWith("iexplore.exe"))
                    return window.LocationURL;
            }
            return "";
        }
    }
}
