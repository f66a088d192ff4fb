/*
 * Converts a System.Drawing image into an OLE IPictureDisp by subclassing AxHost to reach its
 * protected static converter, and logs any failure before rethrowing it.
 */
using System;
using System.Drawing;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.Word
{

    public sealed class ConvertImage : System.Windows.Forms.AxHost
    {
        /// <summary>
        /// The private constructor keeps the class from being instantiated.
        /// </summary>
        private ConvertImage()
          : base(null)
        {
        }

        public static stdole.IPictureDisp Convert(System.Drawing.Image image)
        {
            try
            {
                return (stdole.IPictureDisp)System.Windows.Forms.AxHost.GetIPictureDispFromPicture(image);
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
        }
    }
}
