/*
 * Rewrites links to external files inside Office documents so that they point at a new folder, at
 * a new file name, or at the .docx/.xlsx form of a former .doc/.xls source. For .docx and .xlsx
 * files the two public Open XML entry points first edit the document content with the Open XML SDK
 * (Word LINK field codes, or Excel external-workbook relationships). They then reopen the same
 * file as a System.IO.Packaging package and rewrite the external oleObject relationships of its
 * main part. For binary .doc and .xls files the caller passes an already open Word Document or
 * Excel Workbook interop object, and matching link sources are moved next to fileName. Changed
 * links are reported through a ref string of old file names joined with "^~". Failures come back
 * as false plus a ref error message; only the argument checks throw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.IO;
using DocumentFormat.OpenXml.Packaging;
using System.IO.Packaging;

using Galdalin.CommonLibrary.Office.OpenXml;

namespace Galdalin.CommonLibrary.Office
{
    using Tracing;

    // http://msdn.microsoft.com/en-us/library/office/gg278335.aspx

    /// <summary>
    /// Function implementations to safely update oleLinks in Excel and Word Office files (xls, doc, xlsx and docx)
    /// </summary>
    [Serializable]
    [Guid("0BE2B84B-B444-4435-B590-DA8AD29F65AE")]
    public class ModifyOleLinks : IModifyOleLinks
    {
        #region Constant Declarations
        /// <summary>
        /// These values are compared against lower-cased Path.GetExtension results, so they must
        /// stay lower case and keep the leading dot. GetNewFileExtension pairs them as .doc to
        /// .docx and .xls to .xlsx.
        /// </summary>
        const string dotxls = ".xls";
        const string dotdoc = ".doc";
        const string dotxlsx = ".xlsx";
        const string dotdocx = ".docx";

        #endregion

        #region Constructors and Destructors
        /// <summary>
        /// Constructor
        /// </summary>
        public ModifyOleLinks()
        {
        }
        #endregion Constructors and Destructors

        #region Public interface implementation

        /// <summary>
        /// Updates the OLE links for Open XML file
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="searchString"></param>
        /// <param name="updatedListoflinks"></param>
        /// <param name="error"></param>
        /// <returns></returns>
        public bool UpdateOleLinksFilenameOnlyForWordAndExcel(string fileName, string searchString, ref string updatedListoflinks, ref string error)
        {
            // retVal starts true, so a file whose extension is neither .docx nor .xlsx skips the
            // content edit and still reaches the package-level relationship pass below.
            bool retVal = true;

            // Empty strings are rejected here just like null, so searchString must carry at least
            // one character for the substring matching done by the helpers.
            if (string.IsNullOrEmpty(fileName))
                throw new ArgumentNullException("fileName");

            if (string.IsNullOrEmpty(searchString))
                throw new ArgumentNullException("searchString");

            // error and updatedListoflinks may be empty but not null; the helpers append to
            // updatedListoflinks and compare it with string.Empty to decide whether a separator is
            // needed.
            if (error == null)
                throw new ArgumentNullException("error");

            if (updatedListoflinks == null)
                throw new ArgumentNullException("updatedListoflinks");

            try
            {
                // This combination keeps each matching link's folder and extension and swaps only
                // its file-name part for searchString. Here searchString is therefore the new file
                // name, for example "Data2.xlsx", rather than a list of names to search.
                bool updatepath = false;
                bool updateextensions = false;
                bool updatefilenameonly = true;

                string fileExt = Path.GetExtension(fileName);

                // The extension is lower-cased before the comparison, so "REPORT.DOCX" takes the
                // Word branch. Files with other extensions skip this step entirely.
                if (fileExt.ToLower().CompareTo(dotdocx) == 0)
                {
                    retVal = WordOleLinkUpdate(fileName, searchString, ref updatedListoflinks, ref error, updatepath, updateextensions, updatefilenameonly);
                }
                else if (fileExt.ToLower().CompareTo(dotxlsx) == 0)
                {
                    retVal = ExcelOleLinkUpdate(fileName, searchString, ref updatedListoflinks, ref error, updatepath, updateextensions, updatefilenameonly);
                }

                // The package pass runs only after a successful content edit. By then the SDK
                // document inside the helper has been disposed, so the file is not held open by
                // two readers at once.
                if (retVal)
                {
                    retVal = OfficeOleLinkUpdate(fileName, searchString, ref updatedListoflinks, updatepath, updateextensions, updatefilenameonly);
                }
            }
            catch (Exception ex)
            {
                // Exceptions thrown by OfficeOleLinkUpdate also end up here, including the ones it
                // raises when a relationship is missing. They are all reported as false with the
                // message copied into error.
                error = ex.Message;
                retVal = false;
                GaldalinTrace.WriteException(TraceFlags.GaldalinCommonLibraryOffice, ex);
            }

            return retVal;
        }

        /// <summary>
        /// Updates the OLE links for Open XML file
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="searchString"></param>
        /// <param name="updatedListoflinks"></param>
        /// <param name="error"></param>
        /// <returns></returns>
        public bool UpdateOleLinksForWordAndExcel(string fileName, string searchString, ref string updatedListoflinks, ref string error, bool extensionsModified = false)
        {
            bool retVal = true;

            if (string.IsNullOrEmpty(fileName))
                throw new ArgumentNullException("fileName");

            if (string.IsNullOrEmpty(searchString))
                throw new ArgumentNullException("searchString");

            if (error == null)
                throw new ArgumentNullException("error");

            if (updatedListoflinks == null)
                throw new ArgumentNullException("updatedListoflinks");

            try
            {
                // Matching links are moved into the folder of fileName while keeping their file
                // names. extensionsModified additionally turns .xls and .doc targets into .xlsx
                // and .docx.
                bool updatepath = true;
                bool updateextensions = extensionsModified;
                bool updatefilenameonly = false;

                string fileExt = Path.GetExtension(fileName);

                if (fileExt.ToLower().CompareTo(dotdocx) == 0)
                {
                    retVal = WordOleLinkUpdate(fileName, searchString, ref updatedListoflinks, ref error, updatepath, updateextensions, updatefilenameonly);
                }
                else if (fileExt.ToLower().CompareTo(dotxlsx) == 0)
                {
                    retVal = ExcelOleLinkUpdate(fileName, searchString, ref updatedListoflinks, ref error, updatepath, updateextensions, updatefilenameonly);
                }

                if (retVal)
                {
                    // The package pass receives searchString as its sourcePath argument, where it
                    // is used for the same containment tests on file names.
                    retVal = OfficeOleLinkUpdate(fileName, searchString, ref updatedListoflinks, updatepath, updateextensions, updatefilenameonly);
                }
            }
            catch (Exception ex)
            {
                error = ex.Message;
                retVal = false;
                GaldalinTrace.WriteException(TraceFlags.GaldalinCommonLibraryOffice, ex);
            }

            return retVal;
        }

        /// <summary>
        /// Updates the OLE links for binary format file (doc)
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="wpsWithnewextensions"></param>
        /// <param name="wpsWitholdextensions"></param>
        /// <param name="document"></param>
        /// <param name="error"></param>
        /// <returns></returns>
        public bool UpdateOleLinksForBinaryFormatWord(string fileName, string wpsWithnewextensions, string wpsWitholdextensions, ref object document, ref string error)
        {
            // retVal stays true when no field needs a change. It turns false only when an
            // exception is caught.
            bool retVal = true;

            if (string.IsNullOrEmpty(fileName))
                throw new ArgumentNullException("fileName");

            if (string.IsNullOrEmpty(wpsWithnewextensions))
                throw new ArgumentNullException("wpsWithnewextensions");

            // wpsWitholdextensions is not checked here, but both name lists are lower-cased and
            // searched for every link field that is found.
            if (document == null)
                throw new ArgumentNullException("document");

            if (error == null)
                throw new ArgumentNullException("error");

            try
            {
                // The as-cast yields null for an object that is not a Word Document. The first
                // member access then throws, and the catch below reports that as an error.
                Microsoft.Office.Interop.Word.Document doc = document as Microsoft.Office.Interop.Word.Document;

                // Every relinked source is placed in the directory of fileName, that is, next to
                // the document being processed.
                string currentPath = Path.GetDirectoryName(fileName);

                // The count taken before the loop bounds the enumeration: once that many fields
                // have been visited, the loop stops even if the collection yields more.
                int fields = doc.Fields.Count;

                foreach (Microsoft.Office.Interop.Word.Field field in doc.Fields)
                {
                    if (fields <= 0)
                        break;
                    fields--;

                    // These locals are declared inside the loop, so newlink is empty for each new
                    // field. A field that is not a link, or whose file name is in neither list, is
                    // therefore left untouched.
                    string linkOldfile = string.Empty;
                    string filenameonly = string.Empty;
                    string fileext = string.Empty;
                    string newfileext = string.Empty;
                    string oldfilenamewithoutextension = string.Empty;
                    string oldlink = string.Empty;
                    string newlink = string.Empty;

                    // Only LINK fields carry a LinkFormat source worth retargeting; all other
                    // field types fall through with an empty newlink.
                    if (field.Type == Microsoft.Office.Interop.Word.WdFieldType.wdFieldLink)
                    {
                        // SourceFullName is the full path of the linked file, for example
                        // C:\old\Data.xls, from which the directory, the name and the extension
                        // are split off below.
                        string linkfile = field.LinkFormat.SourceFullName;

                        string oldPath = Path.GetDirectoryName(linkfile);
                        linkOldfile = Path.GetFileName(linkfile);
                        fileext = Path.GetExtension(linkfile);
                        oldfilenamewithoutextension = Path.GetFileNameWithoutExtension(linkfile);


                        // The match is a case-insensitive substring test of the file name with its
                        // extension against the list text. Example: link C:\old\Data.xls and
                        // old-extension list "budget.xls;data.xls" give <folder of
                        // fileName>\Data.xls. Because this list is tested first, a name found in
                        // both lists keeps its extension.
                        if (wpsWitholdextensions.ToLower().Contains(linkOldfile.ToLower()))
                        {
                            newlink = Path.Combine(currentPath, linkOldfile);
                        }
                        else if (wpsWithnewextensions.ToLower().Contains(linkOldfile.ToLower()))
                        {
                            // Example: Data.xls found in the new-extension list becomes <folder of
                            // fileName>\Data.xlsx; an extension other than .doc or .xls is kept as
                            // it is.
                            newfileext = GetNewFileExtension(fileext);
                            newlink = Path.Combine(currentPath, string.Concat(oldfilenamewithoutextension, newfileext));
                        }
                    }

                    if (newlink != string.Empty)
                    {
                        // Assigning SourceFullName retargets the link in the open document. This
                        // method does not save the document; that is left to whoever holds the
                        // document object.
                        field.LinkFormat.SourceFullName = newlink;
                    }
                }
            }
            catch (Exception ex)
            {
                error = ex.Message;
                retVal = false;
                GaldalinTrace.WriteException(TraceFlags.GaldalinCommonLibraryOffice, ex);
            }
            return retVal;
        }

        /// <summary>
        /// Updates the OLE links for binary format file (xls)
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="wpsWithnewextensions"></param>
        /// <param name="wpsWitholdextensions"></param>
        /// <param name="workbook"></param>
        /// <param name="error"></param>
        /// <returns></returns>
        public bool UpdateOleLinksForBinaryFormatExcel(string fileName, string wpsWithnewextensions, string wpsWitholdextensions, ref object workbook, ref string error)
        {
            bool retVal = true;

            if (string.IsNullOrEmpty(fileName))
                throw new ArgumentNullException("fileName");

            if (string.IsNullOrEmpty(wpsWithnewextensions))
                throw new ArgumentNullException("wpsWithnewextensions");

            if (workbook == null)
                throw new ArgumentNullException("workbook");

            if (error == null)
                throw new ArgumentNullException("error");

            try
            {
                // As with the Word variant, a non-Workbook object becomes null here and the
                // resulting exception is reported through error.
                Microsoft.Office.Interop.Excel.Workbook excelworkbook = workbook as Microsoft.Office.Interop.Excel.Workbook;

                foreach (Microsoft.Office.Interop.Excel.Worksheet sheet in excelworkbook.Worksheets)
                {
                    string linkValue = string.Empty;
                    // currentPath is recomputed for every sheet but always has the same value: the
                    // directory of fileName.
                    string currentPath = Path.GetDirectoryName(fileName);
                    string oldLinkfilename = string.Empty;
                    string newLinkfilename = string.Empty;


                    // SpecialCells raises a COM error when a sheet has no formula cells. The empty
                    // catch turns that into a null range, so the sheet's formulas are skipped and
                    // its OLE objects are still processed.
                    Microsoft.Office.Interop.Excel.Range cellsSet = null;
                    try
                    {
                        cellsSet = sheet.Cells.SpecialCells(Microsoft.Office.Interop.Excel.XlCellType.xlCellTypeFormulas, System.Type.Missing);
                    }
                    catch (Exception)
                    {
                    }

                    if (cellsSet != null)
                    {
                        foreach (Microsoft.Office.Interop.Excel.Range cell in cellsSet)
                        {
                            // For a formula cell this is the formula text, for example
                            // ='C:\old\[Data.xls]Sheet1'!A1 for an external workbook reference.
                            linkValue = cell.Formula as string;

                            // A '[' marks the bracketed workbook-reference form, which goes to the
                            // overload that returns a bracketed name. All other formulas are
                            // parsed in the pipe form app|'file'!item.
                            if (linkValue.Contains('['))
                            {
                                // Both the out argument and the return value target
                                // newLinkfilename. The return value is assigned last, so the
                                // variable ends up holding the full path with the bracketed name.
                                // Traced: ='C:\old\[Data.xls]Sheet1'!A1 gives old text
                                // C:\old\[Data.xls] and new text D:\new\[Data.xls].
                                newLinkfilename = GetNewLinkFilename(wpsWithnewextensions, wpsWitholdextensions, linkValue, currentPath, out oldLinkfilename, out newLinkfilename);

                            }
                            else
                            {
                                newLinkfilename = GetNewLinkFilename(wpsWithnewextensions, wpsWitholdextensions, linkValue, currentPath, out oldLinkfilename);
                            }

                            // A link found in neither name list leaves the new text empty, and a
                            // formula that does not fit the expected form leaves the old text
                            // empty. In both cases the cell is left alone.
                            if (!(string.IsNullOrEmpty(newLinkfilename)) && !(string.IsNullOrEmpty(oldLinkfilename)))
                            {

                                // string.Replace swaps every occurrence of the old text, so a
                                // formula that refers to the same workbook twice has both
                                // references updated. Continuing the example, the result is
                                // ='D:\new\[Data.xls]Sheet1'!A1.
                                cell.Formula = linkValue.Replace(oldLinkfilename, newLinkfilename);
                            }

                        }
                    }

                    // OLEObjects
                    foreach (Microsoft.Office.Interop.Excel.OLEObject oLEObject in sheet.OLEObjects(System.Type.Missing))
                    {
                        // Only linked OLE objects have a source to retarget; embedded objects are
                        // skipped. Their SourceName is parsed in the pipe form.
                        if ((Microsoft.Office.Interop.Excel.XlOLEType)(oLEObject.OLEType) == Microsoft.Office.Interop.Excel.XlOLEType.xlOLELink)
                        {
                            linkValue = oLEObject.SourceName;
                            newLinkfilename = GetNewLinkFilename(wpsWithnewextensions, wpsWitholdextensions, linkValue, currentPath, out oldLinkfilename);
                            if (!string.IsNullOrEmpty(newLinkfilename) && !string.IsNullOrEmpty(oldLinkfilename))
                            {
                                oLEObject.SourceName = linkValue.Replace(oldLinkfilename, newLinkfilename);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                error = ex.Message;
                retVal = false;
                GaldalinTrace.WriteException(TraceFlags.GaldalinCommonLibraryOffice, ex);
            }
            return retVal;
        }

        #endregion Public interface

        // This private routine builds a new valid filename based on the old filename.
        /// <summary>
        ///Builds a new valid filename based on the old filename.
        /// </summary>
        /// <param name="wpsWithnewextensions"></param>
        /// <param name="wpsWitholdextensions"></param>
        /// <param name="linkValue"></param>
        /// <param name="currentPath"></param>
        /// <param name="oldLinkfilename"></param>
        /// <returns></returns>
        private string GetNewLinkFilename(string wpsWithnewextensions,
                                             string wpsWitholdextensions,
                                             string linkValue,
                                             string currentPath,
                                             out string oldLinkfilename)
        {
            // Parses a pipe-form link such as Excel.Sheet.8|'C:\old\Data.xls'!Sheet1. It returns
            // the new full path, or an empty string when nothing matches, and gives back through
            // oldLinkfilename the exact text that the caller replaces.
            string newLinkfilename = string.Empty;
            oldLinkfilename = string.Empty;

            string oldFilename = string.Empty;
            string oldLinkext = string.Empty;
            string newLinkext = string.Empty;
            string oldFilenamewithoutext = string.Empty;

            char[] trimchars = new char[] { '\'' };

            // IndexOf returns -1 when a character is missing. With no '!' the range test below
            // fails, and with no '|' firstpipe is not positive, so both cases return empty
            // results.
            int firstpipe = linkValue.IndexOf('|');
            int exclamat = linkValue.IndexOf("!");

            // The pipe must come after position 0 and before the first '!'. Traced: in
            // Excel.Sheet.8|'C:\old\Data.xls'!Sheet1 the text between them is 'C:\old\Data.xls',
            // and trimming the quotes leaves C:\old\Data.xls.
            if (firstpipe > 0 && firstpipe < exclamat)
            {
                oldLinkfilename = linkValue.Substring(firstpipe + 1, (exclamat - (firstpipe + 1)));
                oldLinkfilename = oldLinkfilename.Trim(trimchars);

                oldFilename = Path.GetFileName(oldLinkfilename);
                oldLinkext = Path.GetExtension(oldLinkfilename);
                oldFilenamewithoutext = Path.GetFileNameWithoutExtension(oldLinkfilename);

                // Same list order as the Word binary case: the old-extension list wins. Example:
                // Data.xls in that list gives <currentPath>\Data.xls.
                if (wpsWitholdextensions.ToLower().Contains(oldFilename.ToLower()))
                {
                    newLinkfilename = Path.Combine(currentPath, oldFilename);
                }
                else if (wpsWithnewextensions.ToLower().Contains(oldFilename.ToLower()))
                {
                    // Example: Data.xls in the new-extension list gives <currentPath>\Data.xlsx,
                    // which replaces C:\old\Data.xls inside the link.
                    newLinkext = GetNewFileExtension(oldLinkext);
                    newLinkfilename = Path.Combine(currentPath, string.Concat(oldFilenamewithoutext, newLinkext));
                }
            }
            return newLinkfilename;
        }

        /// <summary>
        /// Returns the new link path; the old link and the new file name in square brackets are returned as output parameters
        /// </summary>
        /// <param name="wpsWithnewextensions"></param>
        /// <param name="wpsWitholdextensions"></param>
        /// <param name="linkValue"></param>
        /// <param name="currentPath"></param>
        /// <param name="oldLinkfilename"></param>
        /// <param name="newLinkfilename"></param>
        /// <returns></returns>
        private string GetNewLinkFilename(string wpsWithnewextensions,
                            string wpsWitholdextensions,
                            string linkValue,
                            string currentPath,
                            out string oldLinkfilename,
                            out string newLinkfilename)
        {
            // Handles the quoted bracket form 'dir\[book.xls]sheet'. It returns the new directory
            // plus bracketed name, and the out parameters carry the old quoted prefix and the new
            // bracketed name.
            newLinkfilename = string.Empty;
            string newLinkpath = string.Empty;
            string strippedOldLinkfilename = string.Empty;

            oldLinkfilename = string.Empty;
            string oldFilename = string.Empty;
            string oldLinkext = string.Empty;
            string newLinkext = string.Empty;
            string oldFilenamewithoutext = string.Empty;

            // see if it's enclosed in single quotes
            char[] trimchars = new char[] { '\'' };
            char[] trimcharsWithSquareBrackets = new char[] { '\'', '[', ']' };

            // exclamat here holds the first ']' and not a '!'. The quote must come after position
            // 0, which holds for formula text because it starts with '='; unquoted references such
            // as =[Data.xls]Sheet1!A1 find no quote and produce empty results.
            int firstQuat = linkValue.IndexOf('\'');
            int exclamat = linkValue.IndexOf(']');

            if (firstQuat > 0 && firstQuat < exclamat)
            {
                // The length exclamat - firstQuat makes the substring end on the ']' itself.
                // Traced: for ='C:\old\[Data.xls]Sheet1'!A1 the quote is at 1, so the result is
                // C:\old\[Data.xls].
                oldLinkfilename = linkValue.Substring(firstQuat + 1, (exclamat - (firstQuat)));
                oldLinkfilename = oldLinkfilename.Trim(trimchars);
                strippedOldLinkfilename = oldLinkfilename;

                // Removing quotes and both brackets gives Path a plain path, C:\old\Data.xls, so
                // the name and extension tests work. The bracketed oldLinkfilename is kept for the
                // later text replacement.
                foreach (char oldLink in trimcharsWithSquareBrackets)
                {
                    strippedOldLinkfilename = strippedOldLinkfilename.Replace(oldLink.ToString(), string.Empty);
                }

                oldFilename = Path.GetFileName(strippedOldLinkfilename);
                oldLinkext = Path.GetExtension(strippedOldLinkfilename);
                oldFilenamewithoutext = Path.GetFileNameWithoutExtension(strippedOldLinkfilename);

                if (wpsWitholdextensions.ToLower().Contains(oldFilename.ToLower()))
                {
                    // The new name is rebuilt with brackets so that it drops into the formula in
                    // place of the old bracketed name, for example D:\new\[Data.xls].
                    newLinkfilename = string.Format("[{0}]", oldFilename);
                    newLinkpath = Path.Combine(currentPath, newLinkfilename);
                }
                else if (wpsWithnewextensions.ToLower().Contains(oldFilename.ToLower()))
                {
                    newLinkext = GetNewFileExtension(oldLinkext);
                    // Example: Data.xls in the new-extension list gives [Data.xlsx] and the path
                    // D:\new\[Data.xlsx].
                    newLinkfilename = string.Format("[{0}{1}]", oldFilenamewithoutext, newLinkext);
                    newLinkpath = Path.Combine(currentPath, newLinkfilename);
                }
            }
            return newLinkpath;
        }

        //Returns the new extensions for the old extension
        private static string GetNewFileExtension(string linkFileExt)
        {
            // The comparison is case-insensitive and the result is always the lower-case constant,
            // so ".XLS" becomes ".xlsx". Any other extension, including an empty one, is returned
            // unchanged.
            string newFileExt = linkFileExt;
            if (linkFileExt.ToLower().CompareTo(dotdoc) == 0)
            {
                newFileExt = dotdocx;
            }
            else if (linkFileExt.ToLower().CompareTo(dotxls) == 0)
            {
                newFileExt = dotxlsx;
            }
            return newFileExt;
        }

        // Private method to update a word document's OLE links
        /// <summary>
        /// Private method to update a word document's OLE links
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="searchString"></param>
        /// <param name="updatedListoflinks"></param>
        /// <param name="error"></param>
        /// <param name="updatePath"></param>
        /// <param name="updateExtensions"></param>
        /// <param name="updateFilenameonly"></param>
        /// <returns></returns>
        private bool WordOleLinkUpdate(string fileName, string searchString, ref string updatedListoflinks, ref string error, bool updatePath = true, bool updateExtensions = false, bool updateFilenameonly = false)
        {
            // Returns false only when an exception is caught. A document with no matching links
            // returns true and is not saved.
            bool retVal = true;

            if (string.IsNullOrEmpty(fileName))
                throw new ArgumentNullException("fileName");

            if (string.IsNullOrEmpty(searchString))
                throw new ArgumentNullException("searchString");

            if (error == null)
                throw new ArgumentNullException("error");

            if (updatedListoflinks == null)
                throw new ArgumentNullException("updatedListoflinks");

            // The timer wraps the whole try block and records the arguments in its trace text.
            using (new FunctionTimer(TraceFlags.GaldalinCommonLibraryOffice, String.Format("fileName: {0}\r\nsearchString: {1}\r\nupdatedListoflinks: {2}\r\nerror: {3}",
                                                                                                                    fileName,
                                                                                                                    searchString,
                                                                                                                    updatedListoflinks,
                                                                                                                    error)))
                try
                {
                    // The helper opens the file for editing, repairing it first if necessary. The
                    // using block releases the package before OfficeOleLinkUpdate reopens the same
                    // file.
                    using (WordprocessingDocument wpd = OpenXmlHelper.WordOpenAndRepairIfNeeded(fileName, true))
                    {
                        MainDocumentPart part = wpd.MainDocumentPart;

                        // Only field codes in the body are collected. The list is a snapshot, so
                        // editing field code text during the loop does not disturb the
                        // enumeration.
                        List<DocumentFormat.OpenXml.Wordprocessing.FieldCode> fieldCodes = part.Document.Body.Descendants<DocumentFormat.OpenXml.Wordprocessing.FieldCode>().ToList();

                        string escapedOldLink = string.Empty;
                        string workbookFilename = string.Empty;
                        string workbookDirname = string.Empty;
                        string linkOldfile = string.Empty;
                        string linkOldPath = string.Empty;
                        string oldfilenamewithoutextension = string.Empty;
                        string oldLink = string.Empty;
                        string newLink = string.Empty;
                        string newpath = string.Empty;
                        string newfilename = string.Empty;
                        string fileExt = string.Empty;
                        string newfileext = string.Empty;
                        bool hasLinkBeenUpdated = false;
                        bool hasupdatedLinkext = false;
                        bool hasupdatedLinkpath = false;

                        foreach (object item in fieldCodes)
                        {
                            if (item != null && item is DocumentFormat.OpenXml.Wordprocessing.FieldCode)
                            {
                                DocumentFormat.OpenXml.Wordprocessing.FieldCode fieldCode = item as DocumentFormat.OpenXml.Wordprocessing.FieldCode;
                                // The per-field flags are reset here, while hasLinkBeenUpdated
                                // accumulates across all fields and decides whether to save.
                                hasupdatedLinkext = false;
                                hasupdatedLinkpath = false;

                                // A LINK field code looks like LINK Excel.Sheet.8
                                // "C:\\old\\Data.xls" "Sheet1!R1C1" with backslashes doubled, so
                                // the first quoted argument is the escaped source path. A quote at
                                // position 0 is not accepted.
                                int quotPosition = fieldCode.Text.IndexOf('"');
                                if (quotPosition > 0)
                                {
                                    int lastquotPosition = fieldCode.Text.IndexOf('"', (quotPosition + 1));

                                    // The closing quote must lie at least two characters after the
                                    // opening one, which rules out an empty "" argument.
                                    if (quotPosition > 0 && lastquotPosition > (quotPosition + 1))
                                    {
                                        // The length lastquotPosition - 1 - quotPosition takes
                                        // exactly the characters between the quotes. With quotes
                                        // at 20 and 40, for example, it takes 19 characters
                                        // starting at 21.
                                        escapedOldLink = fieldCode.Text.Substring((quotPosition + 1), (lastquotPosition - 1 - quotPosition));
                                        // The field's doubled backslashes are collapsed so that
                                        // Path can split the link. The original escapedOldLink is
                                        // kept so that it can be found again in the field text.
                                        oldLink = escapedOldLink.Replace(@"\\", @"\");
                                        // Arguments without an extension, such as a bare item
                                        // reference, are not treated as file links.
                                        if (Path.HasExtension(oldLink))
                                        {
                                            linkOldPath = Path.GetDirectoryName(oldLink);
                                            linkOldfile = Path.GetFileName(oldLink);
                                            fileExt = Path.GetExtension(oldLink);
                                            oldfilenamewithoutextension = Path.GetFileNameWithoutExtension(oldLink);

                                            // The match tests whether searchString contains the
                                            // link's file name without extension, ignoring case.
                                            // Example: "Data.xlsx" contains "DATA", so
                                            // C:\old\Data.xls matches.
                                            if (searchString.ToUpper().Contains(oldfilenamewithoutextension.ToUpper()))
                                            {
                                                // The extension is swapped only when extension
                                                // updates are requested; .xls and .doc are the only
                                                // extensions that change.
                                                if (fileExt.ToLower().CompareTo(dotxls) == 0 && updateExtensions)
                                                {
                                                    newfileext = dotxlsx;
                                                    hasupdatedLinkext = true;
                                                }
                                                else if (fileExt.ToLower().CompareTo(dotdoc) == 0 && updateExtensions)
                                                {
                                                    newfileext = dotdocx;
                                                    hasupdatedLinkext = true;
                                                }
                                                if (updatePath)
                                                {
                                                    workbookDirname = Path.GetDirectoryName(fileName);

                                                    // The old directory text is replaced with the
                                                    // directory of fileName. Example: C:\old\Data.xls
                                                    // inside D:\new\Report.docx becomes D:\new\Data.xls.
                                                    newpath = oldLink.Replace(linkOldPath, workbookDirname);
                                                }
                                                if (updateFilenameonly)
                                                {
                                                    workbookFilename = searchString;
                                                    // This starts again from oldLink, so when both flags
                                                    // are set it replaces the result of the path step.
                                                    // Example: C:\old\Data.xls with searchString
                                                    // Data2.xlsx gives C:\old\Data2.xlsx.
                                                    newpath = oldLink.Replace(linkOldfile, workbookFilename);

                                                }
                                                // Backslashes are doubled again to match the escaped
                                                // form used in field codes, and that form is what
                                                // replaces escapedOldLink.
                                                newLink = newpath.Replace("\\", @"\\");
                                                hasupdatedLinkpath = true;
                                            }

                                            if (hasupdatedLinkext || hasupdatedLinkpath)
                                            {
                                                if (hasupdatedLinkpath)
                                                {
                                                    fieldCode.Text = fieldCode.Text.Replace(escapedOldLink, newLink);
                                                }

                                                if (hasupdatedLinkext)
                                                {
                                                    // The extension replacement runs over the whole
                                                    // field code text, after the path text has already
                                                    // been swapped in.
                                                    fieldCode.Text = fieldCode.Text.Replace(fileExt, newfileext);
                                                }

                                                hasLinkBeenUpdated = true;
                                                //only add the filename, later we check if the file contains the links
                                                if (!updateFilenameonly)
                                                {
                                                    if (updatedListoflinks == string.Empty)
                                                    {
                                                        updatedListoflinks = linkOldfile;
                                                    }
                                                    else if (!updatedListoflinks.Contains(linkOldfile))
                                                    {
                                                        updatedListoflinks = updatedListoflinks + "^~" + linkOldfile;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        } // foreach (object item in fieldCodes)

                        // The part is written only when at least one field changed, so untouched
                        // documents are not rewritten.
                        if (hasLinkBeenUpdated)
                        {
                            part.Document.Save();
                        }
                    }
                }
                catch (Exception ex)
                {
                    error = ex.Message;
                    retVal = false;
                    GaldalinTrace.WriteException(TraceFlags.GaldalinCommonLibraryOffice, ex);
                }
            return retVal;
        }

        /// <summary>
        /// Updates the external oleObject relationships of the Office Open XML package
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="sourcePath"></param>
        /// <param name="updatedListoflinks"></param>
        /// <param name="updatePath"></param>
        /// <param name="updateExtensions"></param>
        /// <param name="updateFilenameonly"></param>
        /// <returns></returns>

        private bool OfficeOleLinkUpdate(string fileName,
                                            string sourcePath,
                                            ref string updatedListoflinks,
                                            bool updatePath = true,
                                            bool updateExtensions = false,
                                            bool updateFilenameonly = false)
        {
            // Unlike the other helpers, this one reports failure by throwing: retVal and the local
            // error message are turned into an exception at the end.
            bool retVal = false;
            string error = string.Empty;

            if (string.IsNullOrEmpty(fileName))
                throw new ArgumentNullException("fileName");

            if (string.IsNullOrEmpty(sourcePath))
                throw new ArgumentNullException("sourcePath");

            if (error == null)
                throw new ArgumentNullException("error");

            if (updatedListoflinks == null)
                throw new ArgumentNullException("sUpdatedListOfLinks");


            using (new FunctionTimer(TraceFlags.GaldalinCommonLibraryOffice, String.Format("fileName: {0}\r\nsourcePath: {1}\r\nupdatedListoflinks: {2}\r\n",
                                                                                                                                                fileName,
                                                                                                                                                sourcePath,
                                                                                                                                                updatedListoflinks)))
            {
                Package docPackage = null;
                try
                {
                    // filePath is the document's folder with a trailing backslash, for example
                    // D:\new\, and serves as the default location for relinked targets.
                    string filePath = string.Concat(Path.GetDirectoryName(fileName), @"\");


                    // Package.Open with only a path opens an existing file read-write, so the
                    // relationship changes are written back to the same file.
                    docPackage = Package.Open(fileName);
                    GaldalinTrace.WriteLine(TraceFlags.GaldalinCommonLibraryOffice, ">>>>>>>>>>Opened package<<<<<<<<<<<<<");
                    if (docPackage != null)
                    {

                        PackageRelationship officeDocumentRelationship = null;
                        // Only the first officeDocument relationship at the package root is used;
                        // for Word and Excel this points at the main document or workbook part.
                        foreach (PackageRelationship oneRelationship in docPackage.GetRelationshipsByType(@"http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument"))
                        {
                            officeDocumentRelationship = oneRelationship;
                            GaldalinTrace.WriteLine(TraceFlags.GaldalinCommonLibraryOffice, ">>>>>>>>>>Got one OfficeDocument Relationship<<<<<<<<<<<<<");
                            break;
                        }

                        if (officeDocumentRelationship != null)
                        {
                            // The relationship's target URI is relative to its source, so it is
                            // resolved into an absolute part URI before lookup.
                            PackagePart documentPart = docPackage.GetPart(PackUriHelper.ResolvePartUri(officeDocumentRelationship.SourceUri, officeDocumentRelationship.TargetUri));

                            if (documentPart != null)
                            {
                                List<PackageRelationship> oleRelationshipList = new List<PackageRelationship>();
                                // External oleObject relationships are copied into a list first,
                                // because the loop below deletes and recreates them on the same
                                // part.
                                foreach (PackageRelationship oleRelationship in documentPart.GetRelationshipsByType(@"http://schemas.openxmlformats.org/officeDocument/2006/relationships/oleObject"))
                                {
                                    if (oleRelationship.TargetMode == TargetMode.External)
                                        oleRelationshipList.Add(oleRelationship);
                                }

                                GaldalinTrace.WriteLine(TraceFlags.GaldalinCommonLibraryOffice, string.Format(">>>>>>>>>>found {0} oleObject relationship(s)<<<<<<<<<<<<<", oleRelationshipList.Count));

                                foreach (PackageRelationship oleLinkRelationshipItem in oleRelationshipList)
                                {
                                    var type = oleLinkRelationshipItem.TargetMode;
                                    string target = oleLinkRelationshipItem.TargetUri.ToString();

                                    string oldfilenameOnly = target.Substring(target.LastIndexOf(@"/") + 1);
                                    string searchstring = string.Concat(@"file:///", filePath, oldfilenameOnly);

                                    string SourceId = oleLinkRelationshipItem.Id;
                                    string newlink = searchstring;

                                    if (!filePath.StartsWith(@"\"))
                                    {
                                        target = target.Substring(8, target.Length - 8);
                                        target = target.Replace(@"/", @"\");
                                        target = @"file:///" + target;
                                    }
                                    else
                                    {
                                        target = target.Substring(7, target.Length - 7);
                                        target = target.Replace(@"/", @"\");
                                        target = @"file:///\\" + target;
                                    }

                                    // Without a path update, newlink starts from the normalized
                                    // existing target, so only the extension and name edits below
                                    // can change it.
                                    if (!updatePath)
                                        newlink = target;


                                    // realoldfilename is the part before the first '!', for
                                    // example Data.xls from Data.xls!Sheet1!R1C1. It stays empty
                                    // when there is no '!', and then its extension is empty as
                                    // well, so neither the extension nor the name update below
                                    // applies.
                                    int exlamatpos = oldfilenameOnly.IndexOf('!');
                                    string realoldfilename = string.Empty;
                                    if (exlamatpos >= 0)
                                    {
                                        realoldfilename = oldfilenameOnly.Substring(0, exlamatpos);
                                    }

                                    string realoldfileext = Path.GetExtension(realoldfilename);

                                    // the target link format changes the same as old link
                                    bool linkfileextIsAnOfficeFile = realoldfileext.ToLower().CompareTo(dotdoc) == 0 || realoldfileext.ToLower().CompareTo(dotxls) == 0;

                                    bool hasupdatedLink = false;
                                    // A link is touched when it differs from the default new link
                                    // or names a .doc/.xls file. In addition, either the path is
                                    // not being updated or sourcePath contains the link's file
                                    // name without extension. Example: sourcePath Data.xlsx and
                                    // link Data.xls!Sheet1 match.
                                    if ((searchstring.ToUpper() != target.ToUpper() || linkfileextIsAnOfficeFile) &&
                                        (!updatePath || sourcePath.ToUpper().Contains(Path.GetFileNameWithoutExtension(exlamatpos >= 0 ? realoldfilename : oldfilenameOnly).ToUpper())))
                                    {
                                        if (linkfileextIsAnOfficeFile && updateExtensions)
                                        {
                                            // The extension gains an "x" only if sourcePath
                                            // contains the full old name. Replace affects every
                                            // occurrence of that extension text in newlink.
                                            if (sourcePath.ToUpper().Contains(realoldfilename.ToUpper()))
                                                newlink = newlink.Replace(realoldfileext, realoldfileext + @"x");
                                        }

                                        hasupdatedLink = true;
                                    }

                                    // In filename-only mode the old file name is replaced by
                                    // sourcePath, which serves as the new name here, whenever the
                                    // two differ ignoring case.
                                    if (updateFilenameonly && realoldfilename != string.Empty && realoldfilename.ToUpper().CompareTo(sourcePath.ToUpper()) != 0)
                                    {
                                        newlink = newlink.Replace(realoldfilename, sourcePath);
                                        hasupdatedLink = true;
                                    }

                                    if (hasupdatedLink)
                                    {
                                        // Spaces, braces and brackets are percent-encoded before
                                        // the Uri is built. The relationship is then deleted and
                                        // recreated under the same Id and type, so references to
                                        // that Id in the document XML still resolve.
                                        GetEscapedLink(newlink, out newlink);
                                        // The new target is parsed before the old relationship
                                        // goes, so a bad link leaves it in place when the package
                                        // is closed on the error.
                                        Uri newUri = new Uri(newlink);
                                        //Delete the relationship
                                        documentPart.DeleteRelationship(SourceId);

                                        //Create the relationship with the appropriate link
                                        documentPart.CreateRelationship(newUri, oleLinkRelationshipItem.TargetMode, @"http://schemas.openxmlformats.org/officeDocument/2006/relationships/oleObject", SourceId);


                                        // Unlike the Word and Excel content passes, this list does
                                        // not skip names that are already present.
                                        if (realoldfilename != string.Empty)
                                        {
                                            updatedListoflinks = updatedListoflinks == string.Empty ? realoldfilename : updatedListoflinks + "^~" + realoldfilename;
                                        }
                                    }
                                }
                                //close the package;
                                documentPart.Package.Close();
                                // Closing the package writes the recreated relationships back to
                                // the file; success is recorded only after that.
                                retVal = true;
                            }
                            else
                            {
                                error = "Could not find the relationship part";
                                GaldalinTrace.WriteLine(TraceFlags.GaldalinCommonLibraryOffice, error);
                                retVal = false;
                            }
                        } //if officeDocumentRelationship Found
                        else
                        {
                            error = "Could not find the relationships";
                            GaldalinTrace.WriteLine(TraceFlags.GaldalinCommonLibraryOffice, error);
                            retVal = false;
                        }

                        // This close is reached on every path that did not throw, including the
                        // two cases where a relationship was missing.
                        docPackage.Close();
                    }
                    else
                    {
                        error = "Could not initialize the package object";
                        GaldalinTrace.WriteLine(TraceFlags.GaldalinCommonLibraryOffice, error);
                        retVal = false;
                    }
                }
                catch (Exception ex)
                {
                    // The package is closed before rethrowing so that the file is released. The
                    // public caller catches the exception and reports its message.
                    GaldalinTrace.WriteException(TraceFlags.GaldalinCommonLibraryOffice, ex);
                    if (docPackage != null)
                        docPackage.Close();
                    throw;
                }

                // The missing-relationship cases become an exception carrying the recorded
                // message, so the public caller handles them the same way as any other failure.
                if (!retVal)
                    throw new Exception(error);
            }

            return retVal;
        }

        // Private method to update an Excel workbook's OLE links.
        /// <summary>
        /// Private method to update an Excel workbook's OLE links.
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="searchString"></param>
        /// <param name="updatedListoflinks"></param>
        /// <param name="error"></param>
        /// <param name="updatePath"></param>
        /// <param name="updateExtensions"></param>
        /// <param name="updateFilenameonly"></param>
        /// <returns></returns>

        private bool ExcelOleLinkUpdate(string fileName, string searchString, ref string updatedListoflinks, ref string error, bool updatePath = true, bool updateExtensions = false, bool updateFilenameonly = false)
        {
            // Returns false only when an exception is caught. A workbook without matching external
            // links returns true and is not saved.
            bool retVal = true;

            if (string.IsNullOrEmpty(fileName))
                throw new ArgumentNullException("fileName");

            if (string.IsNullOrEmpty(searchString))
                throw new ArgumentNullException("searchString");

            if (error == null)
                throw new ArgumentNullException("error");

            if (updatedListoflinks == null)
                throw new ArgumentNullException("updatedListoflinks");

            using (new FunctionTimer(TraceFlags.GaldalinCommonLibraryOffice, String.Format("fileName: {0}\r\nsearchString: {1}\r\nupdatedListoflinks: {2}\r\nerror: {3}",
                                                                                                                    fileName,
                                                                                                                    searchString,
                                                                                                                    updatedListoflinks,
                                                                                                                    error)))
                try
                {
                    string linkValue = string.Empty;
                    bool hasRelationshipbeenUpdated = false;

                    // The file is opened for editing with optional repair. Disposal at the end of
                    // the using block releases it before the package pass reopens it.
                    using (SpreadsheetDocument spreadSheet = OpenXmlHelper.ExcelOpenAndRepairIfNeeded(fileName, true))
                    {
                        WorkbookPart part = spreadSheet.WorkbookPart;

                        // Only external workbook parts reached through an externalLink
                        // relationship are processed; the type test ignores case. ToList takes a
                        // snapshot before the parts are modified.
                        foreach (var item in part.ExternalWorkbookParts.Where(p => (p.RelationshipType.ToUpper().CompareTo("http://schemas.openxmlformats.org/officeDocument/2006/relationships/externalLink".ToUpper()) == 0)).ToList())
                        {
                            linkValue = string.Empty;
                            string oldLinkfilename = string.Empty;


                            string oldFilename = string.Empty;
                            string oldDirname = string.Empty;
                            string oldCleanlink = string.Empty;
                            string oldFilenamewithoutext = string.Empty;
                            string oldLinkext = string.Empty;
                            string newDirtylink = string.Empty;
                            string newCleanlink = string.Empty;

                            // newDirname is recomputed for each external part because
                            // UpdateExternalLinkPathRelationship can shorten it through ref. Each
                            // part therefore starts from the full directory of fileName.
                            string newDirname = Path.GetDirectoryName(fileName);
                            string newFilename = Path.GetFileName(fileName);
                            string newFilenameWithoutext = Path.GetFileNameWithoutExtension(fileName);
                            string newLinkext = string.Empty;

                            // The relationships are copied to a list because each update deletes
                            // and re-adds a relationship on the same part.
                            foreach (var extRel in item.ExternalRelationships.ToList())
                            {
                                bool isUpdated = false;
                                // externalLinkPath relationships give the path of the linked
                                // workbook, while oleObject relationships are handled by the
                                // separate helper, which treats file: URIs differently.
                                if (extRel.RelationshipType.ToUpper().CompareTo("http://schemas.openxmlformats.org/officeDocument/2006/relationships/externalLinkPath".ToUpper()) == 0)
                                {
                                    isUpdated = UpdateExternalLinkPathRelationship(searchString, updateExtensions, updatePath,
                                                                                   updateFilenameonly, ref oldCleanlink, ref oldDirname,
                                                                                   ref oldFilename, ref oldFilenamewithoutext, ref oldLinkext, ref newDirtylink, ref newCleanlink, ref newDirname,
                                                                                   item, extRel);

                                }
                                else if (extRel.RelationshipType.ToUpper().CompareTo("http://schemas.openxmlformats.org/officeDocument/2006/relationships/oleObject".ToUpper()) == 0)
                                {
                                    isUpdated = UpdateOleObjectRelationship(searchString, updateExtensions, updatePath,
                                                                                   updateFilenameonly, ref oldCleanlink, item,
                                                                                    ref oldDirname,
                                                                                   ref oldFilename, ref oldFilenamewithoutext,
                                                                                   ref oldLinkext, ref newDirtylink, ref newCleanlink, newDirname,
                                                                                   extRel);
                                }

                                // oldFilename was set through ref by the helper just called. A
                                // name is appended only if the list does not already contain it,
                                // and entries are joined with "^~".
                                if (isUpdated)
                                {
                                    hasRelationshipbeenUpdated = true;
                                    if (updatedListoflinks == string.Empty)
                                    {
                                        updatedListoflinks = oldFilename;
                                    }
                                    else if (!updatedListoflinks.Contains(Path.GetFileName(oldFilename)))
                                    {
                                        updatedListoflinks = updatedListoflinks + "^~" + oldFilename;
                                    }
                                }
                            }
                        }

                        if (hasRelationshipbeenUpdated)
                        {
                            // The workbook part is saved only when at least one relationship was
                            // rewritten.
                            part.Workbook.Save();
                        }
                    }
                }
                catch (Exception ex)
                {
                    error = ex.Message;
                    retVal = false;
                    GaldalinTrace.WriteException(TraceFlags.GaldalinCommonLibraryOffice, ex);
                }
            return retVal;
        }

        //Updates the OleObject Relationship
        /// <summary>
        /// Updates the OleObject Relationship
        /// </summary>
        /// <param name="searchString"></param>
        /// <param name="updateExtensions"></param>
        /// <param name="updatePath"></param>
        /// <param name="updateFilenameonly"></param>
        /// <param name="oldCleanlink"></param>
        /// <param name="item"></param>
        /// <param name="oldDirname"></param>
        /// <param name="oldFilename"></param>
        /// <param name="oldFilenamewithoutext"></param>
        /// <param name="oldLinkext"></param>
        /// <param name="newDirtylink"></param>
        /// <param name="newCleanlink"></param>
        /// <param name="newDirname"></param>
        /// <param name="extRel"></param>
        /// <returns></returns>
        private bool UpdateOleObjectRelationship(string searchString, bool updateExtensions, bool updatePath, bool updateFilenameonly, ref string oldCleanlink, DocumentFormat.OpenXml.Packaging.ExternalWorkbookPart item, ref string oldDirname, ref string oldFilename, ref string oldFilenamewithoutext, ref string oldLinkext, ref string newDirtylink, ref string newCleanlink, string newDirname, DocumentFormat.OpenXml.Packaging.ExternalRelationship extRel)
        {
            // The return is true only when the relationship was actually replaced; a link whose
            // name does not match searchString leaves it unchanged.
            bool retVal = false;
            if (GetUnescapedLink(extRel.Uri.OriginalString, out oldCleanlink))
            {
                bool hasfilescheme = oldCleanlink.Contains("file:///");

                if (!hasfilescheme)
                    oldCleanlink = oldCleanlink.Replace('/', '\\');

                oldFilename = Path.GetFileName(oldCleanlink);
                oldDirname = Path.GetDirectoryName(oldCleanlink);
                oldLinkext = Path.GetExtension(oldCleanlink);
                oldFilenamewithoutext = Path.GetFileNameWithoutExtension(oldCleanlink);
                // The match tests whether searchString contains the link's file name without
                // extension, ignoring case. Example: searchString Data.xlsx matches a link to
                // Data.xls.
                if (searchString.ToUpper().Contains(oldFilenamewithoutext.ToUpper()))
                {
                    newCleanlink = oldCleanlink;
                    // For file-scheme links the "file:\" text is removed from the directory, so
                    // that the remaining directory can be located and replaced in the link.
                    if (hasfilescheme && updatePath)
                        oldDirname = oldDirname.Replace("file:\\", string.Empty);
                    if (updatePath)
                    {
                        // Example: C:/old/Data.xls, after conversion to backslashes, with
                        // newDirname D:\new becomes D:\new\Data.xls.
                        newCleanlink = oldCleanlink.Replace(oldDirname, newDirname);
                    }
                    if (((oldLinkext.ToLower().CompareTo(dotxls) == 0 || oldLinkext.ToLower().CompareTo(dotdoc) == 0) && updateExtensions))
                    {
                        // Appending "x" turns .xls into .xlsx and .doc into .docx. Replace affects
                        // every occurrence of that extension text in the link.
                        newCleanlink = newCleanlink.Replace(oldLinkext, oldLinkext + "x");
                    }

                    if (updateFilenameonly)
                    {
                        // In filename-only mode the whole old file name, extension included, is
                        // replaced by searchString, which then holds the new file name.
                        newCleanlink = newCleanlink.Replace(oldFilename, searchString);
                    }

                    // Links that were converted to backslashes above are converted back to forward
                    // slashes for the URI.
                    if (!hasfilescheme)
                        newCleanlink = newCleanlink.Replace('\\', '/');

                    if (GetEscapedLink(newCleanlink, out newDirtylink))
                    {
                        // oleObject links are always rebuilt as absolute URIs, whereas the
                        // externalLinkPath helper may choose a relative one.
                        UriKind uriKind = UriKind.Absolute;

                        // The relationship is deleted and re-added under the same Id and type, so
                        // references to that Id from the external link part still resolve.
                        item.DeleteExternalRelationship(extRel.Id);
                        item.AddExternalRelationship(extRel.RelationshipType, new Uri(newDirtylink, uriKind), extRel.Id);
                        retVal = true;
                    }
                }
            }
            return retVal;
        }

        //Updates the ExternalLinkPath Relationship
        /// <summary>
        /// Updates the ExternalLinkPath Relationship
        /// </summary>
        /// <param name="searchString"></param>
        /// <param name="updateExtensions"></param>
        /// <param name="updatePath"></param>
        /// <param name="updateFilenameonly"></param>
        /// <param name="oldCleanlink"></param>
        /// <param name="oldDirname"></param>
        /// <param name="oldFilename"></param>
        /// <param name="oldFilenamewithoutext"></param>
        /// <param name="oldLinkext"></param>
        /// <param name="newDirtylink"></param>
        /// <param name="newCleanlink"></param>
        /// <param name="newDirname"></param>
        /// <param name="item"></param>
        /// <param name="extRel"></param>
        /// <returns></returns>
        private bool UpdateExternalLinkPathRelationship(string searchString, bool updateExtensions, bool updatePath, bool updateFilenameonly, ref string oldCleanlink, ref string oldDirname, ref string oldFilename, ref string oldFilenamewithoutext, ref string oldLinkext, ref string newDirtylink, ref string newCleanlink, ref string newDirname, DocumentFormat.OpenXml.Packaging.ExternalWorkbookPart item, DocumentFormat.OpenXml.Packaging.ExternalRelationship extRel)
        {
            bool retVal = false;
            if (GetUnescapedLink(extRel.Uri.OriginalString, out oldCleanlink))
            {

                // Every link is switched to backslashes for Path handling and converted back to
                // forward slashes before the URI is rebuilt.
                oldCleanlink = oldCleanlink.Replace('/', '\\');

                oldFilename = Path.GetFileName(oldCleanlink);
                oldDirname = Path.GetDirectoryName(oldCleanlink);
                oldLinkext = Path.GetExtension(oldCleanlink);
                oldFilenamewithoutext = Path.GetFileNameWithoutExtension(oldCleanlink);
                if (searchString.ToUpper().Contains(oldFilenamewithoutext.ToUpper()))
                {
                    // hasrelativepath defaults to true, so when the link has no directory, or the
                    // path is not being updated, the new URI is built as relative.
                    bool hasrelativepath = true;

                    newCleanlink = oldCleanlink;
                    if (oldDirname != string.Empty && updatePath)
                    {
                        // A directory starting with '\' is rooted without a drive. In that case
                        // the new directory loses its drive root to match:
                        // Path.GetPathRoot("D:\new") is "D:\", so "D:\new" becomes "\new".
                        // newDirname is passed by ref, so this shortened value stays in effect for
                        // later relationships of the same part.
                        hasrelativepath = (oldDirname[0] == '\\');
                        if (hasrelativepath)
                        {
                            string newDirnameRoot = Path.GetPathRoot(newDirname);
                            newDirname = newDirname.Replace(newDirnameRoot, @"\");
                        }

                        // Example: \old\Data.xls with newDirname \new gives \new\Data.xls, while
                        // C:\old\Data.xls with D:\new gives D:\new\Data.xls and is marked
                        // absolute.
                        newCleanlink = oldCleanlink.Replace(oldDirname, newDirname);
                    }

                    // Appending "x" to the matched extension gives .xlsx or .docx; any other
                    // extension passes through unchanged.
                    if (((oldLinkext.ToLower().CompareTo(dotxls) == 0 || oldLinkext.ToLower().CompareTo(dotdoc) == 0) && updateExtensions))
                    {
                        newCleanlink = newCleanlink.Replace(oldLinkext, oldLinkext + "x");
                    }

                    if (updateFilenameonly)
                    {
                        newCleanlink = newCleanlink.Replace(oldFilename, searchString);
                    }

                    // Forward slashes are restored for the URI, for example \new\Data.xlsx becomes
                    // /new/Data.xlsx.
                    newCleanlink = newCleanlink.Replace('\\', '/');

                    if (GetEscapedLink(newCleanlink, out newDirtylink))
                    {
                        // Relative is used for drive-less or directory-less links, and Absolute
                        // for links whose directory does not start with a backslash.
                        UriKind uriKind = hasrelativepath ? UriKind.Relative : UriKind.Absolute;

                        item.DeleteExternalRelationship(extRel.Id);
                        item.AddExternalRelationship(extRel.RelationshipType, new Uri(newDirtylink, uriKind), extRel.Id);
                        retVal = true;
                    }
                }
            }
            return retVal;
        }

        //character escaping methods
        #region Character escaping
        /// <summary>
        /// Replaces the escaped characters of a link with their plain form
        /// </summary>
        /// <param name="dirtyLink"></param>
        /// <param name="cleanLink"></param>
        /// <returns></returns>
        private bool GetUnescapedLink(string dirtyLink, out string cleanLink)
        {
            // An empty or null link throws before any work is done, so callers must pass a URI
            // string with content.
            if (string.IsNullOrEmpty(dirtyLink))
                throw new ArgumentNullException("dirtyLink");

            // The result is false only if a replacement throws; cleanLink is then left empty or
            // partly decoded.
            bool bRetVal = true;

            cleanLink = string.Empty;

            using (new FunctionTimer(TraceFlags.GaldalinCommonLibraryOffice))
            {
                try
                {
                    // Only these five escapes are decoded. string.Replace is case-sensitive, so
                    // only the lower-case hex forms shown match, and every other %xx sequence
                    // passes through unchanged. Example: C:/my%20files/%5bA%5d.xls becomes C:/my
                    // files/[A].xls.
                    cleanLink = dirtyLink.Replace("%20", " ");
                    cleanLink = cleanLink.Replace("%7b", @"{");
                    cleanLink = cleanLink.Replace("%7d", @"}");
                    cleanLink = cleanLink.Replace("%5b", @"[");
                    cleanLink = cleanLink.Replace("%5d", @"]");
                }
                catch (Exception)
                {
                    bRetVal = false;
                }
            }
            return bRetVal;
        }

        /// <summary>
        /// Every occurrence of prefix and suffix is removed, not only those at the ends, before the
        /// usual unescaping is applied. An empty prefix or suffix makes string.Replace throw, which
        /// is caught and returned as false.
        /// </summary>
        private bool GetUnescapedLinkWithoutPrefixSuffix(string dirtyLink, string prefix, string suffix, out string cleanLink)
        {
            if (string.IsNullOrEmpty(dirtyLink))
                throw new ArgumentNullException("dirtyLink");

            if (prefix == null)
                throw new ArgumentNullException("prefix");

            if (suffix == null)
                throw new ArgumentNullException("suffix");

            bool retVal = true;
            string tempLinkValue1 = string.Empty;

            cleanLink = string.Empty;

            using (new FunctionTimer(TraceFlags.GaldalinCommonLibraryOffice))
            {
                try
                {
                    tempLinkValue1 = dirtyLink.Replace(prefix, string.Empty);
                    tempLinkValue1 = tempLinkValue1.Replace(suffix, string.Empty);
                    // The result of the unescaping step decides the return value, so a failure
                    // there is passed through as false.
                    retVal = GetUnescapedLink(tempLinkValue1, out cleanLink);
                }
                catch (Exception)
                {
                    retVal = false;
                }
            }
            return retVal;
        }


        /// <summary>
        /// This is the inverse of GetUnescapedLink for the same five characters. It runs before a
        /// new Uri is built, so that spaces, braces and brackets in a path are percent-encoded.
        /// </summary>
        private bool GetEscapedLink(string cleanLink, out string dirtyLink)
        {
            if (string.IsNullOrEmpty(cleanLink))
                throw new ArgumentNullException("cleanLink");

            bool bRetVal = true;

            dirtyLink = string.Empty;

            using (new FunctionTimer(TraceFlags.GaldalinCommonLibraryOffice))
            {
                try
                {
                    // Spaces are encoded first. The encoded output contains only '%' and hex
                    // digits, so the later replacements never touch it again. Example: C:/my
                    // files/[A].xls becomes C:/my%20files/%5bA%5d.xls.
                    dirtyLink = cleanLink.Replace(" ", "%20");
                    dirtyLink = dirtyLink.Replace(@"{", "%7b");
                    dirtyLink = dirtyLink.Replace(@"}", "%7d");
                    dirtyLink = dirtyLink.Replace(@"[", "%5b");
                    dirtyLink = dirtyLink.Replace(@"]", "%5d");
                }
                catch (Exception)
                {
                    // Only an exception in the replacements makes this return false; in that case
                    // dirtyLink may be partly encoded.
                    bRetVal = false;
                }
            }
            return bRetVal;
        }
        #endregion
    }
}
