/*
 * Path helpers: one resolves a relative path against the folder of the calling assembly, the
 * others split or rewrite a full path using FileInfo's name and extension.
 */
using System.IO;
using System.Reflection;

namespace Registration.Utilities
{
    public class FileManager
    {
        public static string GetFileInAppDirectory(string relPath)
        {
            // CodeBase is a URI, so it becomes a local path before its directory is taken; the
            // caller's assembly, not this one, sets the folder.
            string path = Path.GetDirectoryName(new System.Uri(Assembly.GetCallingAssembly().GetName().CodeBase).LocalPath);
            return path + "\\" + relPath;
        }

        public static string GetFileFolder(string completeFilePath)
        {
            FileInfo fi = new FileInfo(completeFilePath);
            return fi.DirectoryName;
        }

        public static string GetFileNameWithoutFolder(string completeFilePath)
        {
            FileInfo fi = new FileInfo(completeFilePath);
            return fi.Name;
        }

        public static string GetFileNameWithoutFolderNorExtension(string completeFilePath)
        {
            FileInfo fi = new FileInfo(completeFilePath);
            // Trims by extension length, e.g. "report.tar.gz" (Name length 13, Extension ".gz")
            // gives "report.tar".
            return fi.Name.Substring(0, fi.Name.Length - fi.Extension.Length);
        }

        public static string ReplaceFileExtension(string completeFilePath, string newExtension)
        {
            FileInfo fi = new FileInfo(completeFilePath);
            // newExtension is appended as given, so it must carry its own dot.
            return completeFilePath.Substring(0, completeFilePath.Length - fi.Extension.Length) + newExtension;
        }
    }
}
