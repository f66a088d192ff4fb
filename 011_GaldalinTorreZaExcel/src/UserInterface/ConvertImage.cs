using System.Drawing;

namespace Galdalin.TorreZa.Excel.UserInterface
{
    /// <summary>
    /// Turns an image into the OLE picture a command bar button takes (the AxHost converter every Office add-in
    /// carries; the knowledge-coach Word workbook (013) has its own).
    /// </summary>
    internal sealed class ConvertImage : System.Windows.Forms.AxHost
    {
        private ConvertImage() : base(null)
        {
        }

        public static object Convert(Image image)
        {
            return GetIPictureDispFromPicture(image);
        }
    }
}
