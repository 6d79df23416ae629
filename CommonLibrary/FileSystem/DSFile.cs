/*
 * Copies a file after first creating the target's folder, so the copy can go into a folder that
 * does not exist yet.
 */
using System.IO;

namespace CommonLibrary.FileSystem
{
    public static class DSFile
    {
        public static void Copy(string from, string to, bool overwrite)
        {
            DSDirectory.CreateDirectoryIfNotExists(Path.GetDirectoryName(to));
            File.Copy(from, to, overwrite);
        }
    }

    public static class DSDirectory
    {
        public static void CreateDirectoryIfNotExists(string path)
        {
            // Path.GetDirectoryName gives an empty string for a bare file name and null for a
            // root, so both are skipped.
            if (!string.IsNullOrEmpty(path) && !Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
        }
    }
}
