/*
 * Creates a folder, either the given path or a new GUID-named one under the system temp path, and
 * stores a recursive-delete delegate in the inherited ActionOnDispose.
 */
using System;
using System.IO;

namespace Galdalin.DevOps.Infrastructure.Helpers {
    public class SelfDeletingTempFolder : ScopeAction {
        public SelfDeletingTempFolder() : this(string.Empty) { }

        public SelfDeletingTempFolder(string path) {
            path = string.IsNullOrEmpty(path) ?
                System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString()) : path;
            Path = System.IO.Path.Combine(path);

            // An existing folder is reused as is, but it is still deleted later with all its
            // contents.
            if (!Directory.Exists(Path)) {
                Directory.CreateDirectory(Path);
            }

            // SuppressDelete is read when the delegate runs, so setting it after construction
            // still keeps the folder.
            ActionOnDispose = (() => {
                if (!SuppressDelete && Path != null && Directory.Exists(Path)) {
                    Directory.Delete(Path, true);
                }
            });
        }

        public string Path { get; }

        public bool SuppressDelete { get; set; } = false;
    }
}
