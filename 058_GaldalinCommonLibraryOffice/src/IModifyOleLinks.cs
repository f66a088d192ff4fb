using System;
using System.Runtime.InteropServices;

namespace Galdalin.CommonLibrary.Office
{
    /// <summary>
    /// This interface is the in-process counterpart of IConvertFormat's link methods and is not
    /// exposed to COM, since each member is marked ComVisible(false). The binary-format overloads
    /// differ by an extra ref object that hands back the open Word.Document or Excel.Workbook,
    /// typed as object so no Office interop type appears in the signature. Callers receiving that
    /// object own it and must close and release it themselves. On failure every method returns
    /// false and reports the reason through the ref error string rather than throwing.
    /// </summary>
    [Guid("28E7B178-5059-4542-9A09-43850C3800AE")]
    public interface IModifyOleLinks
    {
        /// <summary>
        /// Updates OLE links in an excel or word file
        /// </summary>
        /// <param name="sFileName">Path of file to update OLE links</param>
        /// <param name="sSearchString">String used for searching in the links</param>
        /// <param name="sUpdatedListOfLinks">Parameter to return the updated list of links</param>
        /// <returns>true if successful otherwise false</returns>
        [ComVisible(false)]
        bool UpdateOleLinksForWordAndExcel(string sFileName, string sSearchString, ref string sUpdatedListOfLinks, ref string error, bool extensionsModified = false);

        /// <summary>
        /// Updates OLE links in a Word/Excel file with filename only
        /// </summary>
        /// <param name="fileName">Path of file to update OLE links</param>
        /// <param name="searchString">String used for searching in the links</param>
        /// <param name="updatedListoflinks">Parameter to return the updated list of links</param>
        /// <returns>true if successful otherwise false</returns>
        [ComVisible(false)]
        bool UpdateOleLinksFilenameOnlyForWordAndExcel(string fileName, string searchString, ref string updatedListoflinks, ref string error);

        /// <summary>
        /// Updates OLE links in a Word binary file format (.doc, .xls, .ppt)
        /// </summary>
        /// <param name="fileName">File name in which OLE links need to be updated</param>
        /// <param name="wpsWithnewextensions">Search for string</param>
        /// <param name="wpsWitholdextensions">Search replace string</param>
        /// <param name="document">Parameter to return the Word.Document object</param>
        /// <returns>true if successful otherwise false</returns>
        [ComVisible(false)]
        bool UpdateOleLinksForBinaryFormatWord(string fileName, string wpsWithnewextensions, string wpsWitholdextensions, ref object document, ref string error);

        /// <summary>
        /// Updates OLE links in a Excel binary file format (.doc, .xls, .ppt)
        /// </summary>
        /// <param name="fileName">File name in which OLE links need to be updated</param>
        /// <param name="wpsWithnewextensions">Search for string</param>
        /// <param name="wpsWitholdextensions">Search replace string</param>
        /// <param name="workbook">Parameter to return the Excel.Workbook object</param>
        /// <returns>true is successful otherwise false</returns>
        [ComVisible(false)]
        bool UpdateOleLinksForBinaryFormatExcel(string fileName, string wpsWithnewextensions, string wpsWitholdextensions, ref object workbook, ref string error);
    }
}
