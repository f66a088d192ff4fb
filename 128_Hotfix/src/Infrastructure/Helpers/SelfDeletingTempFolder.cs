/*
 * Creates a directory, by default a GUID-named one under the system temp path, and deletes it
 * recursively on dispose unless SuppressDelete is true at that moment. It assigns the inherited
 * ScopeAction dispose action only after the directory exists.
 */
using System.IO;

namespace Hotfix.Infrastructure.Helpers
{
    using System;

    public class SelfDeletingTempFolder : ScopeAction
    {
        public SelfDeletingTempFolder()
            : this(string.Empty)
        {
        }

        public SelfDeletingTempFolder(string path)
        {
            path = string.IsNullOrEmpty(path) ? System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString()) : path;
            Path = System.IO.Path.Combine(path);
            if (!Directory.Exists(Path))
            {
                Directory.CreateDirectory(Path);
            }

            ActionOnDispose = () =>
            {
                if (!SuppressDelete && Path != null && Directory.Exists(Path))
                {
                    Directory.Delete(Path, true);
                }
            };
        }

        public string Path { get; }

        public bool SuppressDelete { get; set; }
    }
}
