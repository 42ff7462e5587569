/*
 * Stops every running process named ClipExtractor, unpacks update.zip from the current working
 * directory into that directory, then starts ClipExtractor.exe from the calling assembly's folder.
 * Main runs these steps in order. ResolveEntryPath screens each entry name so that files are
 * written only inside the working directory, and GetFileInAppDirectory builds the relaunch path.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using ICSharpCode.SharpZipLib.Zip;

namespace Update
{
    class Program
    {
        static void Main(string[] args)
        {
            Process[] processes = Process.GetProcessesByName("ClipExtractor");
            for (int i = 0; i < processes.Length; i++)
            {
                Process p = processes[i];
                // Each kill has a three-second pause before and after it; if no process matches,
                // the loop is skipped.
                Thread.Sleep(3000);
                p.Kill();
                Thread.Sleep(3000);
            }
            ZipFile zipFile = new ZipFile("update.zip");
            string baseDir = Path.GetFullPath(Directory.GetCurrentDirectory());
            foreach (ZipEntry entry in zipFile)
            {
                // An entry whose resolved path falls outside baseDir comes back null and is
                // skipped rather than written.
                string targetPath = ResolveEntryPath(baseDir, entry.Name);
                if (targetPath == null)
                {
                    continue;
                }
                // The entry's folder is made first; a folder entry needs nothing more.
                Directory.CreateDirectory(Path.GetDirectoryName(targetPath));
                if (entry.IsDirectory)
                {
                    continue;
                }
                Stream input = zipFile.GetInputStream(entry.ZipFileIndex);
                // FileMode.Create replaces any existing file of the same name.
                Stream output = new FileStream(targetPath, FileMode.Create, FileAccess.Write);
                byte[] buffer = new byte[4096];
                int read = 0;
                while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    output.Write(buffer, 0, read);
                }
                input.Close();
                output.Close();
            }
            zipFile.Close();

            Process.Start(GetFileInAppDirectory("ClipExtractor.exe"));

        }
        private static string ResolveEntryPath(string baseDir, string entryName)
        {
            // A trailing separator makes the prefix test exact: with root C:\app\, the path
            // C:\app2\x fails while C:\app\x passes.
            string root = baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()) ? baseDir : baseDir + Path.DirectorySeparatorChar;
            // GetFullPath collapses .. segments, so an entry named ..\x resolves to the parent
            // folder and is rejected.
            string fullPath = Path.GetFullPath(Path.Combine(baseDir, entryName));
            if (!fullPath.StartsWith(root, StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }
            return fullPath;
        }
        static string GetFileInAppDirectory(string relPath)
        {
            // The folder comes from the calling assembly's location, which may differ from the
            // working directory used for extraction.
            string exePath = Path.GetDirectoryName(new Uri(Assembly.GetCallingAssembly().GetName().CodeBase).LocalPath);
            return Path.Combine(exePath, relPath);
        }
    }
}
