/*
 * Exposes a FileInfo's length through IWrapFileInfo and rejects a null FileInfo at construction.
 */
using System.IO;

namespace Galdalin.Engagement.BL
{
    public class FileInfoWrapper : IWrapFileInfo
    {
        private readonly FileInfo fi;

        public FileInfoWrapper(FileInfo fi)
        {
            if (fi == null)
            {
                throw new System.ArgumentNullException("fi");
            }

            this.fi = fi;
        }

        public long Length 
        { 
            // FileInfo.Length throws FileNotFoundException when the file does not exist.
            get { return fi.Length; }
        }
    }
}
