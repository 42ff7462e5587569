// Stand-in for ShellDll, the Windows shell layer of the file-browser control, which can't be had
// here. It holds only what the FileBrowser event args use: a ShellItem that knows its folder's
// path, and the mouse-key flags a drop carries.
using System;

namespace ShellDll
{
    public class ShellItem
    {
        private string path;

        public ShellItem(string path)
        {
            this.path = path;
        }

        public static string GetRealPath(ShellItem item)
        {
            return item.path;
        }
    }

    public static class ShellAPI
    {
        [Flags]
        public enum MK
        {
            LBUTTON = 0x1,
            RBUTTON = 0x2,
            SHIFT = 0x4,
            CONTROL = 0x8,
            MBUTTON = 0x10,
            ALT = 0x20
        }
    }
}
