/*
 * Subclasses AxHost only to reach its protected static GetIPictureDispFromPicture, turning an
 * Image into an OLE IPictureDisp.
 */
using stdole;
using System.Drawing;
using System.Windows.Forms;

namespace Galdalin.CommonLibrary.Drawing
{
    public class AxHostEx : AxHost
    {
        private AxHostEx() : base(string.Empty) { }

        public static IPictureDisp GetIPictureDisp(Image image) { return (IPictureDisp)GetIPictureDispFromPicture(image); }
    }
}
