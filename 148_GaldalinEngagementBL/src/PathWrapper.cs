/*
 * Forwards each IWrapPath method to the matching System.IO.Path call, some under other names,
 * without changing arguments or results.
 */
using System.IO;

namespace Galdalin.Engagement.BL
{
    public class PathWrapper : IWrapPath
    {
        public string Combine(string path1, string path2)
        {
            // If path2 is rooted, Path.Combine returns path2 alone.
            return System.IO.Path.Combine(path1, path2);
        }

        public string ChangeExtension(string path, string extension)
        {
            // Replaces the text after the last dot, so "a.txt" with "pdf" gives "a.pdf"; a null
            // extension removes it.
            return System.IO.Path.ChangeExtension(path, extension);
        }

        public string GetExtension(string path)
        {
            return System.IO.Path.GetExtension(path);
        }

        public string GetTempPath()
        {
            return Path.GetTempPath();
        }

        public string FileNameWithoutExtension(string path)
        {
            return System.IO.Path.GetFileNameWithoutExtension(path);
        }

        public string FileName(string path)
        {
            return System.IO.Path.GetFileName(path);
        }

        public string GetDir(string fullPathToFile)
        {
            // Gives null for a root path or null input.
            return Path.GetDirectoryName(fullPathToFile);
        }
    }
}
