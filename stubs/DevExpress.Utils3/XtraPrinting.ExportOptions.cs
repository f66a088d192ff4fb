// Stands in for more of DevExpress.XtraPrinting (the vendor's printing library), as the report based grid export
// of the common WPF controls (068) calls it: border sides, text alignment and the xls export options.
using System;

namespace DevExpress.XtraPrinting
{
    [Flags]
    public enum BorderSide
    {
        None = 0,
        Left = 1,
        Top = 2,
        Right = 4,
        Bottom = 8,
        All = Left | Top | Right | Bottom
    }

    public enum TextAlignment
    {
        TopLeft = 1,
        TopCenter = 2,
        TopRight = 4,
        MiddleLeft = 16,
        MiddleCenter = 32,
        MiddleRight = 64,
        BottomLeft = 256,
        BottomCenter = 512,
        BottomRight = 1024,
        TopJustify = 2048,
        MiddleJustify = 4096,
        BottomJustify = 8192
    }

    public class XlsExportOptions
    {
        public bool ShowGridLines { get; set; }

        public bool UseNativeFormat { get; set; }
    }

    public class ExportOptions
    {
        private readonly XlsExportOptions xls = new XlsExportOptions();

        public XlsExportOptions Xls
        {
            get { return xls; }
        }
    }
}
