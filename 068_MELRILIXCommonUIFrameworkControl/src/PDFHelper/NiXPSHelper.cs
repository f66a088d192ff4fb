namespace MELRILIX.CommonUIFramework.Controls.PDFHelper
{
    /// <summary>
    /// Converts the XPS file of an exported grid into a PDF file. The converter it used (an outside XPS library)
    /// is not part of this product, so no conversion is made and the caller's failure path is taken.
    /// </summary>
    public static class NiXPSHelper
    {
        /// <summary>True when the PDF was written.</summary>
        public static bool ConvertToPdf(string xpsPath, string pdfPath)
        {
            return false;
        }
    }
}
