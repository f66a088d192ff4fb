/*
 * A folder that lives for a scope: it is created if missing and, on dispose, deleted with all its
 * contents unless SuppressDelete is set.
 */
using System;
using System.IO;

namespace Hotfix.Infrastructure.Helpers
{
    public class SelfDeletingTempFolder : ScopeAction
    {
        public string Path { get; private set; }
        public bool SuppressDelete { get; set; }

        public SelfDeletingTempFolder()
            : this(string.Empty)
        {
        }

        public SelfDeletingTempFolder(string path)
        {
            // Null or empty picks a new GUID-named folder under the temp path; a given folder is
            // also deleted on dispose, even if it already existed.
            path = string.IsNullOrEmpty(path) ? System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString()) : path;
            Path = System.IO.Path.Combine(path);
            if (!Directory.Exists(Path))
            {
                Directory.CreateDirectory(Path);
            }

            ActionOnDispose = () =>
                              {
                                  if (!SuppressDelete)
                                  {
                                      if (Path != null && Directory.Exists(Path))
                                      {
                                          // Delete failures are swallowed by ScopeAction.
                                          Directory.Delete(Path, true);
                                      }
                                  }
                              };
        }
    }

}
