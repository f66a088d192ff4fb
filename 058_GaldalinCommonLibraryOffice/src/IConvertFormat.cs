using System;
using System.Runtime.InteropServices;

namespace Galdalin.CommonLibrary.Office
{
    /// <summary>
    /// Interface represents format conversion functionalities for binary format files
    /// </summary>
    [ComVisible(true)]
    [Guid("6715C964-556B-4228-A712-D215B7AD3CAE")]
    public interface IConvertFormat
    {
        /// <summary>
        /// Converts binary format excel workbook to OpenXml format
        /// </summary>
        /// <param name="sourceWorkbook">Binary format workbook to be converted</param>
        /// <param name="destinationWorkbook">Converted OpenXml format workbook output file path</param>
        /// <param name="bIgnoreMacros">An optional parameter specifies to Ignore any macros. (i.e. Galdalin101-Cnv moves the macro code to a separate project file.)</param>
        /// <returns>true if successful otherwise false</returns>
        [ComVisible(true)]
        bool ConvertBinaryExcelToOpenXML(string sourceWorkbook, string destinationWorkbook, ref string error, bool bIgnoreMacros = false);

        /// <summary>
        /// Converts binary format word document to OpenXml format
        /// </summary>
        /// <param name="sourceDocument">Binary format document to be converted</param>
        /// <param name="destinationDocument">Converted OpenXml format document output file path</param>
        /// <param name="bIgnoreMacros">An optional parameter specifies to Ignore any macros. (i.e. Galdalin101-Cnv moves the macro code to a separate project file.)</param>
        /// <returns>true if successful otherwise false</returns>
        [ComVisible(true)]
        bool ConvertBinaryWordToOpenXml(string sourceDocument, string destinationDocument, ref string error, bool bIgnoreMacros = false);

        /// <summary>
        /// Updates OLE links in a Word/Excel file
        /// </summary>
        /// <param name="fileName">Path of file to update OLE links</param>
        /// <param name="searchString">String used for searching in the links</param>
        /// <param name="updatedListoflinks">Parameter to return the updated list of links</param>
        /// <returns>true if successful otherwise false</returns>
        [ComVisible(true)]
        bool UpdateOleLinksForWordAndExcel(string fileName, string searchString, ref string updatedListoflinks, ref string error, bool extensionsModified = false);

        /// <summary>
        /// Updates OLE links in a Word/Excel file with filename only
        /// </summary>
        /// <param name="fileName">Path of file to update OLE links</param>
        /// <param name="searchString">String used for searching in the links</param>
        /// <param name="updatedListoflinks">Parameter to return the updated list of links</param>
        /// <returns>true if successful otherwise false</returns>
        [ComVisible(true)]
        bool UpdateOleLinksFilenameOnlyForWordAndExcel(string fileName, string searchString, ref string updatedListoflinks, ref string error);

        /// <summary>
        /// Updates OLE links in a Word binary file format (.doc, .xls, .ppt)
        /// </summary>
        /// <param name="fileName">File name in which OLE links need to be updated</param>
        /// <param name="wpsWithnewextensions">Search for string</param>
        /// <param name="wpsWitholdextensions">Search replace string</param>
        /// <returns>true if successful otherwise false</returns>
        [ComVisible(true)]
        bool UpdateOleLinksForBinaryFormatWord(string fileName, string wpsWithnewextensions, string wpsWitholdextensions, ref string error);

        /// <summary>
        /// Updates OLE links in a Excel binary file format (.doc, .xls, .ppt)
        /// </summary>
        /// <param name="fileName">File name in which OLE links need to be updated</param>
        /// <param name="wpsWithnewextensions">Search for string</param>
        /// <param name="wpsWitholdextensions">Search replace string</param>
        /// <returns>true is successful otherwise false</returns>
        [ComVisible(true)]
        bool UpdateOleLinksForBinaryFormatExcel(string fileName, string wpsWithnewextensions, string wpsWitholdextensions, ref string error);

        /// <summary>
        /// Disposes the resources held
        /// </summary>
        [ComVisible(true)]
        void Dispose();
    }
}
