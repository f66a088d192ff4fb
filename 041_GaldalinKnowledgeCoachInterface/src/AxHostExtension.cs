/*
 * Converts a System.Drawing image to an OLE IPictureDisp by subclassing AxHost to reach its
 * protected static converter.
 */
using stdole;
using System.Drawing;
using System.Windows.Forms;

namespace Galdalin.KnowledgeCoach.Interface
{
    public class AxHostExtension : AxHost
    {
        /// <summary>
        /// Private, so outside callers use only the static method; the empty string just fills
        /// AxHost's required constructor argument.
        /// </summary>
        private AxHostExtension() : base(string.Empty)
        {

        }

		public static IPictureDisp GetIPictureDisp(Image image)
		{
			return (IPictureDisp)AxHost.GetIPictureDispFromPicture(image);
		}
    }
}
