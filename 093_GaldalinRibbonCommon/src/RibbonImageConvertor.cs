using System;
using System.Drawing;
using System.IO;
using Galdalin.CommonLibrary.Tracing;
using System.Windows.Forms;
using stdole;

namespace Galdalin.Ribbon.Common
{
    /// <summary>
    /// Derives from AxHost only to reach its protected static GetIPictureDispFromPicture; no
    /// ActiveX control is ever hosted.
    /// </summary>
    public sealed class RibbonImageConvertor : AxHost
    {
        /// <summary>
        /// AxHost needs a CLSID string; an empty one is passed because the instance is never
        /// created as a control.
        /// </summary>
        public RibbonImageConvertor() : base(string.Empty)
        {
        }
        /// <summary>
        /// Converts an Image object to an image type accepted.
        /// </summary>
        /// <param name="imageData">Image object to be converted</param>
        /// <returns>Image that has been converted to Ribbon accepted format</returns>
        public static IPictureDisp ConvertImage(System.Drawing.Image imageData)
        {
            try
            {
                imageData = MakeImageTransparent(imageData);
                return AxHost.GetIPictureDispFromPicture(imageData) as stdole.IPictureDisp;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }
        /// <summary>
        /// Converts an Icon object to an image type accepted.
        /// </summary>
        /// <param name="iconData">Icon object to be converted</param>
        /// <returns>Image that has been converted to Ribbon accepted format</returns>
        public static IPictureDisp ConvertIcon(System.Drawing.Icon iconData)
        {
            try
            {
                // Icons skip MakeImageTransparent because ToBitmap already keeps the icon's own
                // transparency.
                return AxHost.GetIPictureDispFromPicture(iconData.ToBitmap()) as stdole.IPictureDisp;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }
        /// <summary>
        /// Converts an image on the disk to a Ribbon accepted image type.
        /// </summary>
        /// <param name="ImagePathName">The path and name of the image to be converted</param>
        /// <returns>An image that is compatible to Ribbon IUISimplePropertySet.</returns>
        public static IPictureDisp ConvertImage(string ImagePathName)
        {
            StreamReader oStreamReader = null;

            try
            {
                if (File.Exists(ImagePathName))
                {
                    oStreamReader = new StreamReader(ImagePathName);
                    // The picture is converted before the finally block closes the stream, since
                    // GDI+ reads the image lazily from it.
                    return AxHost.GetIPictureDispFromPicture(MakeImageTransparent(Image.FromStream(oStreamReader.BaseStream))) as stdole.IPictureDisp;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            finally
            {
                if (oStreamReader != null)
                {
                    oStreamReader.Close();
                    oStreamReader.Dispose();
                }
            }
            // A missing file is not logged and simply yields null.
            return null;
        }
        /// <summary>
        /// Takes an image type and convert bitmap type and performs Image.MakeTransparent() function.
        /// </summary>
        /// <param name="SourceImage">An image that needs to be converted to bitmap type with Image.MakeTransparent() function.</param>
        /// <returns>An image that has been converted to Image.MakeTransparent image type.</returns>
        private static Image MakeImageTransparent(Image SourceImage)
        {
            try
            {
                // Copying into a new Bitmap lets MakeTransparent work on any Image type and leaves
                // the caller's image unchanged.
                var getSourceImage = new Bitmap(SourceImage);
                // The top-left pixel sets the transparent colour, so every pixel of that exact
                // colour anywhere in the image becomes transparent as well.
                getSourceImage.MakeTransparent(getSourceImage.GetPixel(0, 0));
                return getSourceImage;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            // A null result here makes the caller's conversion throw, which that caller logs
            // before returning null.
            return null;
        }
    }
}
