/*
 * Converts a System.Drawing image to an OLE IPictureDisp through AxHost's protected static
 * converter, optionally making the image's background colour transparent first.
 */
using System;
using System.Drawing;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.Word.Language
{
    internal class PictureConverter : System.Windows.Forms.AxHost
    {
        private PictureConverter()
            : base(String.Empty)
        { }

        public static stdole.IPictureDisp ImageToPictureDisp(Image image, bool doMaketransparent)
        {
            try
            {
                if (doMaketransparent == true)
                {
                    // Works on a copy so the caller's image is left unchanged.
                    var bitmap = new Bitmap(image);
                    // The top-left pixel's colour is taken as the background, so every pixel of
                    // that exact colour becomes transparent; a white corner clears all white
                    // pixels.
                    bitmap.MakeTransparent(bitmap.GetPixel(0,0));
                    return (stdole.IPictureDisp)GetIPictureDispFromPicture(bitmap);;
                }
                else
                    return (stdole.IPictureDisp)GetIPictureDispFromPicture(image);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw ex;
            }
        }
    }
}
