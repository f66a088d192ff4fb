/*
 * Picks the color to treat as transparent in a tickmark image. It returns white when the image's
 * top-left pixel is white, and otherwise a light gray default; a missing file also gives the gray.
 */
using PostSharp.Extensibility;
using PostSharp.Patterns.Diagnostics;
using System;
using System.Drawing;
using System.IO;

namespace Galdalin.TrialBalance.BL.Features.Tickmarks
{
  [Log(AttributeInheritance = MulticastInheritance.Multicast,SkipExceptions = new Type[] { typeof(StackOverflowException) })]
  public class TickmarkTransparency
    {
        static readonly Color DefaultTransparencyColor = Color.FromArgb(192, 192, 192);
        public static Color GetTransparencyColor(string tickmarkFileName)
        {
            // ToArgb compares only the channel values, because Color equality also checks
            // known-color names.
            if (Color.White.ToArgb() == GetTopLeftColor(tickmarkFileName).ToArgb())
                return Color.White;

            return DefaultTransparencyColor;
        }

        private static Color GetTopLeftColor(string tickmarkFileName)
        {
            if(!File.Exists(tickmarkFileName))
                return DefaultTransparencyColor;

            // Disposing the bitmap releases its hold on the image file.
            using (var b = new Bitmap(tickmarkFileName))
            {
                return b.GetPixel(0, 0);
            }
        }
    }
}
