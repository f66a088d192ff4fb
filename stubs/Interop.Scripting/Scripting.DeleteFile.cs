// Stands in for more of the Scripting Runtime's FileSystemObject (scrrun.dll): deleting a file, which 085's workpaper
// insert calls. As in the runtime, Force also deletes a read-only file.
using System.IO;

namespace Scripting
{
    public partial class FileSystemObject
    {
        public void DeleteFile(string FileSpec, bool Force = false)
        {
            if (Force && File.Exists(FileSpec))
                File.SetAttributes(FileSpec, FileAttributes.Normal);
            File.Delete(FileSpec);
        }
    }
}
