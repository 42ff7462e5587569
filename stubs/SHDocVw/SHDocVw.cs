// Stand-in for SHDocVw, the shell-windows interface of Internet Explorer, there being no browser
// host here. ShellWindows lists the browser windows that a caller has added: none by default.
using System.Collections;
using System.Collections.Generic;

namespace SHDocVw
{
    public class InternetExplorer
    {
        /// <summary>
        /// Path of the program that shows the window.
        /// </summary>
        public string FullName { get; set; }
        public string LocationURL { get; set; }
    }

    public class ShellWindows : IEnumerable
    {
        private static List<InternetExplorer> windows = new List<InternetExplorer>();

        public static void Add(InternetExplorer window)
        {
            windows.Add(window);
        }

        public IEnumerator GetEnumerator()
        {
            return windows.GetEnumerator();
        }
    }
}
