using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Hotfix.Infrastructure.Helpers
{
    /// <summary>
    /// Expands a path pattern whose folder and file parts may hold * and ? wildcards, for example
    /// C:\Program Files*\Prod\*\Foo.dll, into the existing paths it matches.
    /// </summary>
    public static class FileFinder
    {
        public static IEnumerable<string> GetAllMatchingPaths(string pattern)
        {
            string directory = Path.GetDirectoryName(pattern);
            string name = Path.GetFileName(pattern);
            if (string.IsNullOrEmpty(directory) || string.IsNullOrEmpty(name))
            {
                return File.Exists(pattern) || Directory.Exists(pattern) ? new[] { pattern } : new string[0];
            }

            IEnumerable<string> directories = directory.IndexOfAny(new[] { '*', '?' }) < 0
                ? new[] { directory }
                : GetAllMatchingPaths(directory);

            return directories.Where(Directory.Exists).SelectMany(each => Directory.GetFileSystemEntries(each, name)).ToList();
        }
    }
}
