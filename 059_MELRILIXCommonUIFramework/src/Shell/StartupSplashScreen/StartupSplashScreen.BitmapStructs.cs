/*
 * Declares managed copies of the GDI `BITMAP` and `BITMAPINFOHEADER` layouts for the splash
 * screen's interop calls. Sequential layout keeps the fields in declaration order, so their order
 * and widths must not change. `Open` fills a `BITMAP` through `GetBitmapInformation` and reads
 * only its width and height.
 */
using System;
using System.Runtime.InteropServices;

namespace MELRILIX.CommonUIFramework.Shell.StartupSplashScreen
{
    public partial class StartupSplashScreen
    {
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct BITMAP
        {
            public int bmType;

            public int bmWidth;

            public int bmHeight;

            public int bmWidthBytes;

            public short bmPlanes;

            public short bmBitsPixel;

            public IntPtr bmBits;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        internal struct BITMAPINFOHEADER
        {
            internal uint biSize;

            internal int biWidth;

            internal int biHeight;

            internal ushort biPlanes;

            internal ushort biBitCount;

            internal uint biCompression;

            internal uint biSizeImage;

            internal int biXPelsPerMeter;

            internal int biYPelsPerMeter;

            internal uint biClrUsed;

            internal uint biClrImportant;
        }
    }
}
