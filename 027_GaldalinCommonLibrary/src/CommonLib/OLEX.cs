/*
 * Rewrites the external link targets inside Office Open XML Word and Excel packages so each link
 * points at a file of the same name in a given target folder. A link is left alone when it already
 * matches or when that file is absent there. The public methods take one file, a '|'-separated
 * list of files, or every top-level file of a binder folder that matches an extension filter, and
 * all of them end in OLELinkCleanupForFile. That method clears a read-only flag, picks the Excel
 * or Word routine by extension, then restores the last write time and read-only state. Results
 * return as a bool, with messages in the ref sError string.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using PostSharp.Aspects;
using Galdalin.CommonLibrary;

namespace CommonLib
{
    /// <summary>
    /// OLEX has no access modifier, so it is internal to the assembly; every member is static and
    /// no state is kept between calls.
    /// </summary>
    class OLEX
    {
        #region Internal helpers (Word/Excel)

        /* OLELinkCleanupExcelInternal */
        private static bool OLELinkCleanupExcelInternal(string sFileName, string sTargetPath, ref string sError)
        {
            // Every part of the package is walked, not only the main part, and each external
            // relationship is gathered with its source part before the parts are rewritten one by
            // one. bResult becomes true only once a part with at least one external relationship
            // has been processed, so a workbook with none returns false and leaves sError as it
            // was.
            bool bResult;
            try
            {
                bResult = false;
                try
                {
                    // Package.Open with only a path opens the file for reading and writing;
                    // changes made below are written back when Close runs.
                    Package package = Package.Open(sFileName);
                    if (package != null)
                    {
                        // relations and parts are filled in step, so a part is added once per
                        // external relationship it owns; Distinct below collapses those repeats.
                        var relations = new List<PackageRelationship>();
                        PackagePartCollection partCollection = package.GetParts();
                        var parts = new List<PackagePart>();
                        foreach (var part in partCollection)
                        {
                            if (part != null)
                            {
                                foreach (PackageRelationship relation in part.GetRelationships())
                                {
                                    if (relation != null && relation.TargetMode == TargetMode.External)
                                    {
                                        relations.Add(relation);
                                        parts.Add(part);
                                    }
                                }
                            }
                        }
                        foreach (var part in parts.Distinct().ToList())
                        {
                            // Relationships are matched back to their part by SourceUri.
                            foreach (var relationship in relations.Where(r => r.SourceUri == part.Uri).ToList())
                            {
                                TargetMode tm = relationship.TargetMode;
                                string strURI = relationship.TargetUri.ToString();
                                int i = strURI.LastIndexOf("/");
                                String strLinkFileName = strURI.Substring(i + 1);
                                string strNewURIAbs = "file:///" +  sTargetPath + strLinkFileName;
                                //6. read all needed relationship data together
                                string strId = relationship.Id;
                                string strNewURI = strNewURIAbs;
                                // Only slashes directly before these three prefixes become
                                // backslashes. The comparison that follows is exact and
                                // case-sensitive, so only a link equal to the new target is
                                // skipped.
                                strURI = strURI.Replace("/Galdalin", "\\Galdalin");
                                strURI = strURI.Replace("/W", "\\W");
                                strURI = strURI.Replace("/{", "\\{");
                                if (strNewURIAbs != strURI)
                                {
                                    // IndexOf finds the first '!', so the text before it is the
                                    // linked file name without its sheet or range part; with no
                                    // '!' strTargetFileName stays empty and the check below is
                                    // made on sTargetPath alone.
                                    int iLastExclamationMark = strLinkFileName.IndexOf('!');
                                    string strTargetFileName = string.Empty;
                                    if (iLastExclamationMark >= 0)
                                        strTargetFileName = strLinkFileName.Substring(0, iLastExclamationMark);
                                    if (File.Exists(sTargetPath + strTargetFileName))
                                    {
                                        // Spaces and braces are percent-encoded only for the new
                                        // Uri; the existence check above used the plain name.
                                        strNewURI = strNewURI.Replace(" ", "%20");
                                        strNewURI = strNewURI.Replace("{", "%7b");
                                        strNewURI = strNewURI.Replace("}", "%7d");
                                        // Deleting and recreating under the same Id keeps the r:id
                                        // references in the part's XML pointing at the redirected
                                        // relationship. The new one keeps the external target mode
                                        // and gets the oleObject relationship type.
                                        part.DeleteRelationship(strId);
                                        part.CreateRelationship(new Uri(strNewURI), relationship.TargetMode, "http://schemas.openxmlformats.org/officeDocument/2006/relationships/oleObject", strId);
                                    }
                                }
                            }
                            bResult = true;
                        }
                        package.Close();
                    }
                    else
                    {
                        sError = "Could not initialize the package object";
                        bResult = false;
                    }
                }
                catch (Exception ex)
                {
                    // Any failure inside, including a package that cannot be opened, comes back as
                    // false with the exception message in sError.
                    sError = ex.Message;
                    bResult = false;
                }
                return bResult;
            }
            catch (Exception ex)
            {
                /* Ensure that the exception has been handed over to the CatchAllExceptionHandler */
                MethodExecutionArgs mea = new MethodExecutionArgs(null, null);
                mea.Exception = ex;
                new CatchAllExceptionHandler().OnException(mea);
                // throw; rethrows the same exception with its original stack trace after the
                // handler has seen it.
                throw;
            }
        }


        /* OLELinkCleanupInternal */
        private static bool OLELinkCleanupInternal(string sFileName, string sTargetPath, ref string sError)
        {
            bool bResult;
            try
            {
                // Unlike the Excel routine, only the main document part is examined, reached
                // through the package-level officeDocument relationship, and only its external
                // oleObject relationships are rewritten.
                bResult = false;
                try
                {
                    Package package = Package.Open(sFileName);
                    if (package != null)
                    {
                        PackageRelationship officeDocumentRelation = package.GetRelationshipsByType("http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument").FirstOrDefault();
                        if (officeDocumentRelation == null)
                        {
                            sError = "Could not find the relationships";
                            bResult = false;
                        }
                        else
                        {
                            // The package relationship's target is resolved against its source URI
                            // to get the main part's absolute part URI.
                            PackagePart documentPart = package.GetPart(PackUriHelper.ResolvePartUri(officeDocumentRelation.SourceUri, officeDocumentRelation.TargetUri));
                            if (documentPart != null)
                            {
                                // ToList takes a snapshot, because relationships of documentPart
                                // are deleted and recreated inside the loop.
                                foreach (var relationship in documentPart.GetRelationshipsByType("http://schemas.openxmlformats.org/officeDocument/2006/relationships/oleObject").Where(relation => (relation.TargetMode == TargetMode.External)).ToList())
                                {
                                    TargetMode tm = relationship.TargetMode;
                                    string strURI = relationship.TargetUri.ToString();
                                    int i = strURI.LastIndexOf("/");
                                    String strLinkFileName = strURI.Substring(i + 1);
                                    string strNewURIAbs = "file:///" + sTargetPath + strLinkFileName;
                                    //6. read all needed relationship data together
                                    string strId = relationship.Id;
                                    string strNewURI = strNewURIAbs;
                                    if (!sTargetPath.StartsWith("\\"))
                                    {
                                        strURI = strURI.Substring(8, strURI.Length - 8);
                                        strURI = strURI.Replace("/", "\\");
                                        strURI = "file:///" + strURI;
                                    }
                                    else
                                    {
                                        strURI = strURI.Substring(7, strURI.Length - 7);
                                        strURI = strURI.Replace("/", "\\");
                                        strURI = "file:///\\\\" + strURI;
                                    }
                                    // Compared case-insensitively, so a link that differs only in
                                    // letter case is left as is.
                                    if (strNewURIAbs.ToUpper() != strURI.ToUpper())
                                    {
                                        int iLastExclamationMark = strLinkFileName.IndexOf('!');
                                        string strTargetFileName = string.Empty;
                                        if (iLastExclamationMark >= 0)
                                            strTargetFileName = strLinkFileName.Substring(0, iLastExclamationMark);
                                        if (File.Exists(sTargetPath + strTargetFileName)) //may be the OLE link removed from binder after copy to save path
                                        {
                                            strNewURI = strNewURI.Replace(" ", "%20");
                                            strNewURI = strNewURI.Replace("{", "%7b");
                                            strNewURI = strNewURI.Replace("}", "%7d");
                                            // Square brackets are encoded here in addition to
                                            // spaces and braces.
                                            strNewURI = strNewURI.Replace("[", "%5b");
                                            strNewURI = strNewURI.Replace("]", "%5d");
                                            documentPart.DeleteRelationship(strId);
                                            documentPart.CreateRelationship(new Uri(strNewURI), relationship.TargetMode, "http://schemas.openxmlformats.org/officeDocument/2006/relationships/oleObject", strId);
                                        }
                                    }
                                }
                                // documentPart.Package is the package opened above, so this Close
                                // writes the rewritten relationships back to the file before
                                // success is reported.
                                documentPart.Package.Close();
                                bResult = true;
                            }
                            else
                            {
                                sError = "Could not find the relationship part";
                                bResult = false;
                            }
                        }
                        package.Close();
                    }
                    else
                    {
                        sError = "Could not initialize the package object";
                        bResult = false;
                    }
                }
                catch (Exception ex)
                {
                    sError = ex.Message;
                    bResult = false;
                }
                return bResult;
            }
            catch (Exception ex)
            {
                /* Ensure that the exception has been handed over to the CatchAllExceptionHandler */
                MethodExecutionArgs mea = new MethodExecutionArgs(null, null);
                mea.Exception = ex;
                new CatchAllExceptionHandler().OnException(mea);
                throw;
            }
        }

        #endregion

        #region Public API

        /* OLELinkCleanupForFile */
        public static bool OLELinkCleanupForFile(string sFileName, string sTargetPath, ref string sError)
        {
            bool bResult;
            try
            {
                // A missing file returns false without touching sError. Any extension other than
                // the four Excel ones, .docx included, goes to the Word routine; the test is
                // case-insensitive through ToUpper.
                bResult = false;
                bool bReadOnly = false;
                // If reading the last write time fails, oldDT still holds the current time, and
                // that is what the finally block writes back.
                DateTime oldDT = DateTime.Now;
                if (File.Exists(sFileName))
                {
                    try
                    {
                        oldDT = File.GetLastWriteTime(sFileName);
                        var fileInfo = new FileInfo(sFileName);
                        bool bExcel = new[] { ".XLSX", ".XLSM", ".XLTX", ".XLTM" }.Contains(Path.GetExtension(sFileName).ToUpper());
                        if (fileInfo.IsReadOnly)
                        {
                            // The read-only flag must go before the package is opened for writing;
                            // setting Normal replaces all of the file's attributes.
                            File.SetAttributes(sFileName, FileAttributes.Normal);
                            bReadOnly = true;
                        }
                        bResult = bExcel ? OLELinkCleanupExcelInternal(sFileName, sTargetPath, ref sError) : OLELinkCleanupInternal(sFileName, sTargetPath, ref sError);
                    }
                    catch (Exception ex)
                    {
                        // Exceptions from the attribute change or from either routine land here as
                        // false with their message.
                        sError = ex.Message;
                        bResult = false;
                    }
                    finally
                    {
                        // Runs on success and failure alike. A file that was read-only gets
                        // ReadOnly as its only attribute, so other attributes cleared above stay
                        // cleared. An exception thrown here escapes to the outer catch.
                        if (bReadOnly)
                        {
                            File.SetLastWriteTime(sFileName, oldDT);
                            File.SetAttributes(sFileName, FileAttributes.ReadOnly);
                        }
                        else
                        {
                            File.SetLastWriteTime(sFileName, oldDT);
                        }
                    }
                }
                return bResult;
            }
            catch (Exception ex)
            {
                /* Ensure that the exception has been handed over to the CatchAllExceptionHandler */
                MethodExecutionArgs mea = new MethodExecutionArgs(null, null);
                mea.Exception = ex;
                new CatchAllExceptionHandler().OnException(mea);
                throw;
            }
        }

        /* OLELinkCleanupWithFilterForBinder */
        public static bool OLELinkCleanupWithFilterForBinder(string sBinderPath, string sExtensionFilter, ref string sError)
        {
            bool bResult;
            try
            {
                // Returns false with sError unchanged when either argument is null or empty.
                bResult = false;
                bool bFailure = false;
                string strAccumulatedError = string.Empty;
                if (!string.IsNullOrEmpty(sBinderPath) && !string.IsNullOrEmpty(sExtensionFilter))
                {
                    try
                    {
                        // Filter entries are bare extensions without dots, compared
                        // case-insensitively against each file's extension with a dot added:
                        // docx|xlsm matches Report.DOCX and Book.xlsm.
                        string[] extensions = sExtensionFilter.Split('|');
                        // Enumerate all files from the binder that match the specified file extension(s).
                        foreach (string file in Directory.GetFiles(sBinderPath).Where(file => extensions.Any(extension => Path.GetExtension(file).ToUpper() == "." + extension.ToUpper())))
                        {
                            // Directory.GetFiles lists only the folder's top level. The binder
                            // folder is also the target path, so links are redirected to files
                            // beside the document, and sBinderPath needs a trailing separator.
                            if (!OLELinkCleanupForFile(file, sBinderPath, ref sError))
                            {
                                // Whatever sError holds after a failed call is appended with a
                                // newline, so failures with messages A and B give A\nB\n. After
                                // the loop sError is replaced by this text, which is empty when
                                // every file succeeded.
                                strAccumulatedError += sError + "\n";
                                bFailure = true;
                            }
                        }
                        sError = strAccumulatedError;
                        bResult = !bFailure;
                    }
                    catch (Exception ex)
                    {
                        sError = ex.Message;
                        bResult = false;
                    }
                }
                return bResult;
            }
            catch (Exception ex)
            {
                /* Ensure that the exception has been handed over to the CatchAllExceptionHandler */
                MethodExecutionArgs mea = new MethodExecutionArgs(null, null);
                mea.Exception = ex;
                new CatchAllExceptionHandler().OnException(mea);
                throw;
            }
        }

        /* OLELinkCleanupForFiles */
        public static bool OLELinkCleanupForFiles(string sFileList, string sTargetPath, ref string sError)
        {
            bool bResult;
            try
            {
                bResult = false;
                bool bFailure = false;
                string strAccumulatedError = string.Empty;
                try
                {
                    //Split list of file names into an array
                    var files = sFileList.Split('|');
                    foreach (var file in files)
                    {
                        // Failures are collected exactly as in the binder variant, and sError ends
                        // up holding only the collected text.
                        if (!OLELinkCleanupForFile(file, sTargetPath, ref sError))
                        {
                            strAccumulatedError += sError + "\n";
                            bFailure = true;
                        }
                    }
                    sError = strAccumulatedError;
                    bResult = !bFailure;
                }
                catch (Exception ex)
                {
                    sError = ex.Message;
                    bResult = false;
                }
                return bResult;
            }
            catch (Exception ex)
            {
                /* Ensure that the exception has been handed over to the CatchAllExceptionHandler */
                MethodExecutionArgs mea = new MethodExecutionArgs(null, null);
                mea.Exception = ex;
                new CatchAllExceptionHandler().OnException(mea);
                throw;
            }
        }

        /* OLELinkCleanup2007WordExcelForBinder */
        public static bool OLELinkCleanup2007WordExcelForBinder(string sBinderPath, ref string sError)
        {
            bool bResult;
            try
            {
                // These extensions are the four Word and the four Excel ones; the Excel four are
                // the set OLELinkCleanupForFile sends to the Excel routine.
                bResult = OLELinkCleanupWithFilterForBinder(sBinderPath, "docx|docm|dotx|dotm|xlsx|xlsm|xltx|xltm", ref sError);
                return bResult;
            }
            catch (Exception ex)
            {
                /* Ensure that the exception has been handed over to the CatchAllExceptionHandler */
                MethodExecutionArgs mea = new MethodExecutionArgs(null, null);
                mea.Exception = ex;
                new CatchAllExceptionHandler().OnException(mea);
                throw;
            }
        }

        /* OLELinkCleanup2007WordForBinder */
        public static bool OLELinkCleanup2007WordForBinder(string sBinderPath, ref string sError)
        {
            bool bResult;
            try
            {
                // Word documents and templates only, so only the main-document routine is used.
                bResult = OLELinkCleanupWithFilterForBinder(sBinderPath, "docx|docm|dotx|dotm", ref sError);
                return bResult;
            }
            catch (Exception ex)
            {
                /* Ensure that the exception has been handed over to the CatchAllExceptionHandler */
                MethodExecutionArgs mea = new MethodExecutionArgs(null, null);
                mea.Exception = ex;
                new CatchAllExceptionHandler().OnException(mea);
                throw;
            }
        }

        /* OLELinkCleanup2007ExcelForBinder */
        public static bool OLELinkCleanup2007ExcelForBinder(string sBinderPath, ref string sError)
        {
            bool bResult;
            try
            {
                // Excel workbooks and templates only, so every part of each package is scanned.
                bResult = OLELinkCleanupWithFilterForBinder(sBinderPath, "xlsx|xlsm|xltx|xltm", ref sError);
                return bResult;
            }
            catch (Exception ex)
            {
                /* Ensure that the exception has been handed over to the CatchAllExceptionHandler */
                MethodExecutionArgs mea = new MethodExecutionArgs(null, null);
                mea.Exception = ex;
                new CatchAllExceptionHandler().OnException(mea);
                throw;
            }
        }

        #endregion
    }
}
