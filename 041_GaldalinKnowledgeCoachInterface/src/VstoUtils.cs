/*
 * Converts a System.Drawing image into an OLE picture (stdole.IPictureDisp). It can first copy the
 * image to a bitmap and make that bitmap's background transparent. Failures are traced and
 * rethrown.
 */
using System;
using System.Drawing;
using System.Security.Principal;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.Interface
{
    public class VstoUtils
    {
        public static stdole.IPictureDisp ImageToPictureDisp(Image image, bool doMaketransparent = false)
        {
            try
            {
                if (doMaketransparent)
                {
                    var bmp = new Bitmap(image);
                    // The colour of the top-left pixel counts as background; every pixel of that
                    // colour becomes transparent.
                    bmp.MakeTransparent(bmp.GetPixel(0, 0));
                    return AxHostExtension.GetIPictureDisp(bmp);
                }
                else
                    return AxHostExtension.GetIPictureDisp(image);

            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                throw;
            }
        }
    }
}
