/*
 * Extension methods on Image: one wraps it as an OLE picture, the other redraws it into a new
 * Bitmap scaled by separate width and height factors.
 */
using System;
using System.Drawing;
using stdole;

namespace Galdalin.CommonLibrary.Drawing
{
    public static class ImageExtensions
    {
        /// <summary>
        /// A null image gives null rather than reaching AxHost.
        /// </summary>
        public static IPictureDisp GetIPictureDisp(this Image image) { return image == null ? null : AxHostEx.GetIPictureDisp(image); }

        public static Image Scale(this Image image, SizeF newSize)
        {
            try
            {
                // newSize holds multipliers, not pixels: a 200x100 image with (0.5, 1.5) becomes
                // 100x150.
                Image bm = new Bitmap((int)Math.Round(image.Width * newSize.Width), (int)Math.Round(image.Height * newSize.Height));
                using (Graphics g = Graphics.FromImage(bm))
                {
                    g.DrawImage(image, new Rectangle(0, 0, (int)Math.Round(image.Width * newSize.Width), (int)Math.Round(image.Height * newSize.Height)));
                }
                return bm;
            }
            catch
            {
                // On any failure, such as a result rounding to zero width or a null image, the
                // input is returned unchanged, so callers cannot tell whether scaling happened.
                return image;
            }
        }
    }
}
