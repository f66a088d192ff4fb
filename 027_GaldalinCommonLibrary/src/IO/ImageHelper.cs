using System.Drawing;
using System.IO;

namespace Galdalin.CommonLibrary.IO
{
    public static class ImageHelper
    {
        /// <summary>
        /// Loads image form file path through memory stream, avoiding file locking until image object is destroyed
        /// </summary>
        public static Image FromPathThroughMemoryStream(string path)
        {
            var data = File.ReadAllBytes(path);
            // The stream is not disposed here because Image.FromStream needs it open for the
            // lifetime of the image; the file itself is released as soon as the bytes are read.
            var ms = new MemoryStream(data);
            if(ms.Position != 0)
            {
                ms.Seek(0, SeekOrigin.Begin);
            }
            return Image.FromStream(ms);
        }
    }
}
