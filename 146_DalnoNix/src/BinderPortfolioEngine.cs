/*
 * Builds a zip portfolio of a binder. ProcessDataForProtfolio gathers the selected workpaper
 * entries, creates a fresh temporary workspace, copies copy-only files and hands the rest to
 * DBAccessMgr.PrintDocumentsToPDF, then writes an HTML index and zips the workspace's portfolio
 * folder using DataMgr.Password. The temp directory properties are shared state set by
 * CreateTempWorkspace and read by every later step, so the workspace must exist before copying,
 * printing, indexing or zipping. The index is an XML document built from binder data, view options
 * and notes, then run through an XSLT stylesheet stored as a resource. CleanupTempWorkspace is
 * separate and ProcessDataForProtfolio never calls it.
 */
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary.Zip;
using Galdalin.Engagement.DataAccess;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Xsl;

namespace DalnoNix
{
    /// <summary>
    /// Builds the binder portfolio package from the selected workpapers.
    /// </summary>
    public class BinderPortfolioEngine
    {
        /// <summary>
        /// Builds the character set that MakeFilenameValid replaces with '_'. It is fixed for the
        /// life of the instance.
        /// </summary>
        public BinderPortfolioEngine()
        {
            Char c1 = Convert.ToChar(0x2018);
            Char c2 = Convert.ToChar(0x2019);
            Char c3 = Convert.ToChar(0x201C);
            Char c4 = Convert.ToChar(0x201D);
            Char c5 = Convert.ToChar(0x2013);
            Char c6 = Convert.ToChar(0x2014);

            // The invalid-filename characters from the resource file, followed by six more
            // characters given by their UTF-16 code units.
            _filters = String.Format(
                    "{0}{1}{2}{3}{4}{5}{6}",
                    DalnoNix.Resources.ResourceFile1.STR_CHARS_INVALID_IN_FILENAMES,
                    c1, c2, c3, c4, c5, c6
                    );
        }
        /// <summary>
        /// Must be set before ProcessDataForProtfolio runs. It supplies the resource strings, the
        /// binder and its data, the option lists, the copy-only extensions and the zip password.
        /// </summary>
        public PortfolioDataManager DataMgr { set; get; }
        /// <summary>
        /// Root of the per-run workspace, named with a new GUID under the system temp path so runs
        /// never share a folder. Null until CreateTempWorkspace succeeds.
        /// </summary>
        public DirectoryInfo TempDirectory { set; get; }
        /// <summary>
        /// The folder that gets zipped. It holds the index HTML, the images folder and the
        /// Workpapers folder.
        /// </summary>
        public DirectoryInfo PortfolioTempDirectory { set; get; }
        /// <summary>
        /// Destination for copied and printed workpapers. Its name matches the "Workpapers/" prefix
        /// that the index writes into each Doc filename.
        /// </summary>
        public DirectoryInfo WPTempDirectory { set; get; }
        /// <summary>
        /// The binder's workpaperPath folder. Only its top-level files are searched for workpapers.
        /// </summary>
        public DirectoryInfo SourceDirectory { set; get; }
        public String DocNameFilters
        {
            get
            {
                return _filters;
            }
        }
        /// <summary>Creates a temporary working directory. This directory path must
        /// be determined runtime since it will differ depending on the machine that
        /// is running the application.</summary>
        private void CreateTempWorkspace()
        {
            // Directory errors are logged and swallowed, so after a failure some of the three
            // directory properties can be left null or left over from a previous run. Later steps
            // that dereference them then throw inside the caller's try.
            using (new FunctionTimer("CreateTempWorkspace()"))
            {
                try
                {
                    TempDirectory =
                        Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()));

                    // The portfolio folder name comes from the resource manager. ZipThePortfolio
                    // rebuilds the same path from the same resource key, so the two must stay in
                    // step.
                    PortfolioTempDirectory =
                        TempDirectory.CreateSubdirectory(DataMgr.ResManager.GetString("STR_PORTFOLIO_FOLDER_NAME"));

                    WPTempDirectory = PortfolioTempDirectory.CreateSubdirectory("Workpapers");
                }
                catch (DirectoryNotFoundException ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                catch (IOException ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                catch (System.Security.SecurityException ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                catch (UnauthorizedAccessException ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                catch (Exception)
                {
                    // Only the four listed exception types are swallowed; anything else goes back
                    // to ProcessDataForProtfolio, which logs it and reports failure.
                    throw; //We really don't want to handle this, just bubble it up.
                }
            }
        }
        ///<summary>Cleans up the current temporary workspace.</summary>
        public void CleanupTempWorkspace()
        {
            // Deletes the whole workspace, including the produced files. Call it only after the
            // zip has been written.
            using (new FunctionTimer("CleanupTempWorkspace()"))
            {
                // Captured before anything can fail, so the retry in finally still knows which
                // folder to remove. If TempDirectory is null, path stays empty, Directory.Exists
                // returns false and nothing is retried.
                string path = string.Empty;
                try
                {
                    path = TempDirectory.FullName;

                    DirectoryInfo[] dirs = TempDirectory.GetDirectories("*", SearchOption.AllDirectories);
                    var files = TempDirectory.GetFiles("*", SearchOption.AllDirectories);

                    foreach (DirectoryInfo dir in dirs)
                    {
                        // Attributes are reset to Normal first because a recursive delete fails on
                        // read-only entries, for example files copied from a read-only source.
                        dir.Attributes = FileAttributes.Normal;
                    }
                    foreach (FileInfo file in files)
                    {
                        file.Attributes = FileAttributes.Normal;
                    }

                    TempDirectory.Delete(true);
                }
                catch (IOException ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                catch (System.Security.SecurityException ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                catch (UnauthorizedAccessException ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                finally
                {
                    //If the temp directory still exists then try again to delete it
                    if (Directory.Exists(path))
                    {
                        // TempDirectory is cleared before the second attempt, and any exception
                        // from this retry is not caught here, so it reaches the caller.
                        TempDirectory = null;
                        Directory.Delete(path, true);
                    }
                }
            }
        }

        /// <summary>
        /// Converts the selected workpapers to PDF, builds the portfolio index and then
        /// zips everything into the portfolio package for the binder.
        /// </summary>
        public void ProcessDataForProtfolio()
        {
            // Shows exactly one result message unless the user declines or the printer returns -1.
            // The finally block decides which message from nRetCode and blnStopBinding.
            using (new FunctionTimer())
            {
                bool nRetCode = true;
                // When true, the finally block shows no message at all.
                bool blnStopBinding = false;

                try
                {
                    List<object> selectedDocList = GetSelectedWorkpapers();
                    // With nothing selected, the early return leaves nRetCode false, so the user
                    // sees the failure message without being asked to confirm.
                    if (selectedDocList != null && selectedDocList.Count == 0)
                    {
                        nRetCode = false;
                        return;
                    }

                    var result = MessageBox.Show(DataMgr.ResManager.GetString("STR_WARNING_LONG_TIME_TXT") +
                                                 "\n\n" +
                                                 DataMgr.ResManager.GetString("SRT_ARE_YOU_SURE_TXT"),
                                                 DataMgr.ResManager.GetString("STR_TITLE_TXT"),
                                                 MessageBoxButtons.YesNo,
                                                 MessageBoxIcon.Warning);

                    // Declining returns before any workspace is created, so there is nothing to
                    // clean up.
                    if (result == DialogResult.No)
                    {
                        blnStopBinding = true;
                        return;
                    }

                    CreateTempWorkspace();

                    SourceDirectory =
                     new DirectoryInfo(DataMgr.Binder.GetInformationProp("workpaperPath"));

                    // A snapshot of the source folder, taken once and matched against every
                    // selected document.
                    List<FileInfo> sourceFiles = SourceDirectory.GetFiles().ToList<FileInfo>();

                    // The two builders are parallel pipe-separated lists. The nth source file name
                    // is printed to the nth destination name, so both must get an entry for every
                    // printable document, in the same order.
                    StringBuilder strBuilderSourceWorkStringExtList = new StringBuilder(string.Empty);
                    StringBuilder strBuilderDestWorkStringExtList = new StringBuilder(string.Empty);
                    string strDirName = string.Empty;
                    bool isFirst = true;
                    // Counts only copy-only files, which never pass through PrintDocumentsToPDF
                    // and must be added to its result.
                    Int16 retAddCount = 0;
                    bool copyOnlyExtension = false;
                    foreach (BinderDoc doc in selectedDocList)
                    {
                        try
                        {
                            string fileName = string.Empty;
                            string fileExt = string.Format(".{0}", doc.Ext);
                            // Example: ID "ab12" with Ext "xls" gives fileExt ".xls" and
                            // strSrcName "ab12.xls".
                            string strSrcName = string.Format("{0}.{1}", doc.ID, doc.Ext);
                            copyOnlyExtension = false;
                            // The match ignores case. If two files match, SingleOrDefault throws;
                            // the per-document catch logs it and skips that document.
                            FileInfo wpfile = sourceFiles.SingleOrDefault(p => string.Compare(p.Name, strSrcName, StringComparison.CurrentCultureIgnoreCase) == 0);

                            if (wpfile == null)
                            {
                                // A document with no source file is neither copied nor printed,
                                // and its PdfFileName keeps its earlier value.
                                continue;
                            }

                            if (doc.Index.Length > 0)
                            {
                                // Example: Index "A1", WpName "Cash" and Ext "xls" give "A1 -
                                // Cash.xls". With an empty Index the result is "Cash.xls".
                                fileName = string.Format("{0} - {1}{2}", doc.Index, doc.WpName, fileExt);
                            }
                            else
                            {
                                fileName = string.Format("{0}{1}", doc.WpName, fileExt);
                            }

                            fileName = this.MakeFilenameValid(fileName);

                            bool isPdfFile = doc.Ext.ToLower().CompareTo("pdf") == 0;
                            copyOnlyExtension = CopyOnlyDoNotPrint(doc.Ext);

                            // Copy-only files keep the cleaned name. Printed files get ".pdf"
                            // appended to the full name, so "A1 - Cash.xls" becomes "A1 -
                            // Cash.xls.pdf".
                            doc.PdfFileName = copyOnlyExtension ? fileName : string.Format("{0}.pdf", fileName);

                            if (copyOnlyExtension)
                            {
                                string copyFileName = string.Format("{0}\\{1}", WPTempDirectory.FullName, fileName);
                                // Overwrite is on, so two documents that clean to the same name
                                // leave only the later copy.
                                wpfile.CopyTo(copyFileName, true);
                                retAddCount++;
                            }
                            else
                            {
                                // The first printable document starts both lists without a leading
                                // '|' and sets strDirName from its source folder's name. Every
                                // later one is prefixed with '|'.
                                if (isFirst)
                                {
                                    isFirst = false;
                                    strBuilderSourceWorkStringExtList.Append(strSrcName);
                                    strBuilderDestWorkStringExtList.Append(doc.PdfFileName);
                                    strDirName = wpfile.Directory.Name;
                                }
                                else
                                {
                                    strBuilderSourceWorkStringExtList.AppendFormat("|{0}", strSrcName);
                                    strBuilderDestWorkStringExtList.AppendFormat("|{0}", doc.PdfFileName);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // One failing document is logged and skipped; the loop goes on with
                            // the rest.
                            GaldalinTrace.WriteException(ex);
                        }
                    }

                    bool bRefresh = false;
                    bool bTickmark = false;
                    bool bCustom = false;

                    DBAccessMgr mgr = new DBAccessMgr();
                    // Each option is looked up by its enum value. An option missing from
                    // WPOptionList leaves its flag false.
                    CheckedItem item = DataMgr.WPOptionList.FirstOrDefault(p => p.EnumObject.Equals(eBinderAndWorkpaperOptions.eCTRL_CHECKBOX_REFRESH_WORKPAPERS));
                    if (item != null)
                    {
                        bRefresh = item.ItemChecked;
                    }

                    item = DataMgr.WPOptionList.FirstOrDefault(p => p.EnumObject.Equals(eBinderAndWorkpaperOptions.eCTRL_CHECKBOX_INCLUDE_TICKMARK));
                    if (item != null)
                    {
                        bTickmark = item.ItemChecked;
                    }

                    item = DataMgr.WPOptionList.FirstOrDefault(p => p.EnumObject.Equals(eBinderAndWorkpaperOptions.eCTRL_CHECKBOX_INCLUDE_CUSTOM_SHEETS));
                    if (item != null)
                    {
                        bCustom = item.ItemChecked;
                    }

                    // Refresh runs only when the binder is a KC binder and at least one
                    // WorkingPapers document was selected, as recorded by GetSelectedWorkpapers
                    // earlier in this call. Once set, that flag is never cleared on this instance.
                    if (bRefresh && this._isAnyKCWorkpapersSelected)
                    {
                        WMToKCAPILib.WMToKCAPI wmapi = new WMToKCAPILib.WMToKCAPI();
                        // The stored binder ID is trimmed of surrounding braces before it is
                        // passed to the refresh call.
                        char[] charsToTrim = { '{', '}' };
                        wmapi.RefreshBinderForBinderPortfolio(this.DataMgr.Binder.KCBinderID.Trim(charsToTrim),
                                                              this.DataMgr.Binder.GetGeneralProp("binderName"),
                                                              this.DataMgr.Binder.GetInformationProp("workpaperPath"),
                                                              null);
                    }

                    Int16 retCode = 0;
                    // PrintDocumentsToPDF is called only when at least one printable document was
                    // collected; otherwise retCode stays 0.
                    if (strBuilderSourceWorkStringExtList.ToString() != string.Empty)
                    {
                        // The result is treated as a count of produced files when zero or
                        // positive, and as failure when negative.
                        retCode = (Int16)mgr.PrintDocumentsToPDF(strBuilderSourceWorkStringExtList.ToString(),
                             SourceDirectory.FullName,
                             WPTempDirectory.FullName,
                             strDirName,
                             strBuilderDestWorkStringExtList.ToString(),
                             bRefresh,
                             bTickmark,
                             bCustom
                             );
                    }

                    // On a print failure the copied files are not counted. A result of exactly -1
                    // also sets blnStopBinding, so no result message is shown.
                    if (retCode < 0)
                    {
                        retAddCount = 0;
                        if(-1 == retCode)
                        {
                            blnStopBinding = true;
                        }
                    }

                    // Example: print returns 3 and 2 files were copied, giving 5, so the index and
                    // zip proceed. Print returns -2, retAddCount is reset to 0, the total is -2
                    // and the failure message shows.
                    retCode = (Int16)(retCode + retAddCount);
                    if (retCode > 0)
                    {
                        // Runs after the loop because the Doc elements read the PdfFileName values
                        // set there. An index failure is logged inside and does not stop the zip.
                        generateBinderIndexHTML();

                        // Creates the package's parent folder when the path contains a backslash
                        // after the first character. A bare file name skips this step.
                        int slash = DataMgr.Binder.PortfolioPackageName.LastIndexOf('\\');
                        if(slash > 0)
                        {
                            string dirName = DataMgr.Binder.PortfolioPackageName.Substring(0, slash);
                            if (!Directory.Exists(dirName))
                            {
                                Directory.CreateDirectory(dirName);
                                // Waits one second after creating the folder before zipping into
                                // it.
                                System.Threading.Thread.Sleep(1000);
                            }
                        }

                        nRetCode = ZipThePortfolio();
                    }
                    else
                    {
                        nRetCode = false;
                    }
                }
                catch (Exception ex)
                {
                    nRetCode = false;
                    GaldalinTrace.WriteException(ex);
                }
                finally
                {
                    // Both messages read DataMgr in the finally block, so DataMgr must be set even
                    // when an exception ends the run.
                    if (!blnStopBinding)
                    {
                        if (nRetCode)
                        {
                            MessageBox.Show(DataMgr.ResManager.GetString("STR_SUCCESS_TXT") +
                                            DataMgr.Binder.PortfolioPackageName + ".",
                                            DataMgr.ResManager.GetString("STR_TITLE_TXT"),
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Information);
                        }
                        else
                        {
                            MessageBox.Show(DataMgr.ResManager.GetString("STR_FAILURE_TXT"),
                                          DataMgr.ResManager.GetString("STR_TITLE_TXT"),
                                          MessageBoxButtons.OK,
                                          MessageBoxIcon.Stop);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Zip up the current directory data to the produce a portfolio package
        /// for the selected binder.
        /// </summary>
        private bool ZipThePortfolio()
        {
            using (new FunctionTimer())
            {
                try
                {
                    // Resolves to the same folder as PortfolioTempDirectory, rebuilt from
                    // TempDirectory and the folder-name resource.
                    string directoryToZip = Path.Combine(TempDirectory.FullName,
                                                         DataMgr.ResManager.GetString("STR_PORTFOLIO_FOLDER_NAME"));

                    IZipProvider zip = new ZipProviderFactory().CreateZipProvider();
                    // Zips every entry of the portfolio folder into PortfolioPackageName, using
                    // DataMgr.Password.
                    zip.Zip("*",
                            DataMgr.Binder.PortfolioPackageName,
                            DataMgr.Password,
                            true,
                            true,
                            directoryToZip);
                    return true;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    // Any zip error becomes a false return, which the caller reports as failure.
                    return false;
                }
            }
        }

        /// <summary>Gets the list of workpapers that have been selected in the 
        /// data view control.</summary>
        /// <returns>A list of objects representing the selected workpapers.</returns>
        private List<object> GetSelectedWorkpapers()
        {
            // Picks entries whose key contains the localized workpaper text followed by ':' and
            // that are selected and not tabs. Results follow the key enumeration order of
            // BinderData.
            using (new FunctionTimer())
            {
                List<object> docList = new List<object>();
                try
                {
                    // Built from the STR_WORKPAPER_TXT resource with a ':' appended, so matching
                    // depends on the current resource language.
                    string wpKeyString = string.Format("{0}:", DataMgr.ResManager.GetString("STR_WORKPAPER_TXT"));

                    foreach (var key in DataMgr.Binder.BinderData.Keys)
                    {
                        BinderDoc doc = DataMgr.Binder.BinderData[key] as BinderDoc;
                        // The key test runs first, so a value that is not a BinderDoc is
                        // dereferenced only under a matching key. There it throws, and the catch
                        // below returns whatever was collected so far.
                        if (key.Contains(wpKeyString) && doc.IsSelected && !doc.IsTab)
                        {
                            // A side effect of selection: records whether a refresh is worth
                            // running. It is read later in ProcessDataForProtfolio.
                            if (DataMgr.Binder.IsKCBinder && !_isAnyKCWorkpapersSelected && DBAccessMgr.WorkpaperType.WorkingPapers == doc.DocType)
                            {
                                _isAnyKCWorkpapersSelected = true;
                            }

                            docList.Add(doc);
                        }
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                return docList;
            }
        }

        /// <summary>Checks an individual string representing a document name to ensure that 
        /// it is a valid document name. In the case that the string is not a valid document
        /// name, it will be modified with a default value. The following actions take place
        /// when an invalid character is found:
        /// transform invalid character to '_'.</summary>
        /// <param name="filename">The file name to check for valid characters.</param>
        /// <returns>The original intended filename with all invalid characters transformed or
        /// removed.</returns>
        public string MakeFilenameValid(string filename)
        {
            // Replaces each character of DocNameFilters with '_' one at a time, then trims leading
            // spaces only. Example: "  A1 - Cash.xls" becomes "A1 - Cash.xls", while trailing
            // spaces stay.
            using (new FunctionTimer())
            {
                try
                {
                    foreach (char c in DocNameFilters.ToCharArray())
                    {
                        filename = filename.Replace(c, '_');
                    }
                    filename = filename.TrimStart(new char[] { ' ' });
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    // Unlike the other helpers, this one logs and rethrows. In
                    // ProcessDataForProtfolio a null name therefore ends up in the per-document
                    // catch.
                    throw;
                }

                return filename;
            }
        }

        /// <summary>Checks the list of copy only extensions to see if the current
        /// item is among them.</summary>
        /// <param name="strFileExtention">The file extention to search the copy only
        /// list for.</param>
        /// <returns>True if the item is found.</returns>
        private bool CopyOnlyDoNotPrint(string strFileExtention)
        {
            // Returns true only when exactly one entry of CopyonlyExtensions equals the lowercased
            // extension. The extension arrives without a dot, so entries must be stored that way
            // and in lower case to match.
            bool retVal = false;
            using (new FunctionTimer(5, string.Format("CopyOnlyDoNotPrint({0})", strFileExtention)))
            {
                try
                {
                    // Duplicate entries make SingleOrDefault throw; the catch logs it and the
                    // method returns false, so the file is printed instead of copied.
                    string item = DataMgr.CopyonlyExtensions.SingleOrDefault(p => p.CompareTo(strFileExtention.ToLower()) == 0);
                    // A matching empty-string entry still counts as not found.
                    retVal = item != null ? item.Length > 0 : false;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }

            return retVal;
        }

        /// <summary>
        /// Filled once by the constructor; read through DocNameFilters.
        /// </summary>
        private string _filters = string.Empty;
        /// <summary>
        /// Set by GetSelectedWorkpapers and never reset on this instance.
        /// </summary>
        private bool _isAnyKCWorkpapersSelected = false;

        /// <summary>
        /// Order matters. Images are written first, then the root gets Config, Binder, Tab, Doc and
        /// note children in that order, and the stylesheet turns it into "Binder Portfolio
        /// Index.html" inside PortfolioTempDirectory. Any failure is logged and the portfolio is
        /// zipped without a complete index.
        /// </summary>
        private void generateBinderIndexHTML()
        {
            using (new FunctionTimer())
            {
                try
                {
                    saveBinderIndexResources();

                    System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
                    xmlDoc.LoadXml("<BinderPortfolio/>");

                    generateBinderIndexHTML_Config(xmlDoc);
                    generateBinderIndexHTML_Binder(xmlDoc);
                    generateBinderIndexHTML_Tabs(xmlDoc);
                    generateBinderIndexHTML_Docs(xmlDoc);
                    generateBinderIndexHTML_Notes(xmlDoc);

                    XslCompiledTransform xslt = new XslCompiledTransform();
                    // The stylesheet resource string is encoded as ASCII bytes before loading, so
                    // any character outside ASCII in it becomes '?'.
                    xslt.Load(new XmlTextReader(new MemoryStream(ASCIIEncoding.ASCII.GetBytes(DalnoNix.Resources.ResourceFile1.BinderIndex))));

                    // The writer takes its output settings from the stylesheet, so the output
                    // method and encoding are defined there.
                    XmlWriter writer =
                        XmlWriter.Create(this.PortfolioTempDirectory.FullName + "\\Binder Portfolio Index.html", xslt.OutputSettings);
                    xslt.Transform(xmlDoc, writer);
                    writer.Close();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        private void saveBinderIndexResources()
        {
            // The images folder sits beside the index HTML inside the zipped portfolio folder.
            DirectoryInfo imagesDir = PortfolioTempDirectory.CreateSubdirectory("images");
            // Joined with Path.Combine: GDI+ takes the name as given, so a backslash would not reach images off Windows.

            DalnoNix.Resources.ResourceFile1.binder_closed.Save(Path.Combine(imagesDir.FullName, "finalized_binder.png"));
            // Files are saved under fixed names that differ from some resource names, such as
            // binder_closed saved as finalized_binder.png. The name on disk is what ends up in the
            // portfolio.
            DalnoNix.Resources.ResourceFile1.binder_open.Save(Path.Combine(imagesDir.FullName, "binder.png"));
            DalnoNix.Resources.ResourceFile1.unfiled_workpaper.Save(Path.Combine(imagesDir.FullName, "unfiled_workpapers.png"));
            DalnoNix.Resources.ResourceFile1.publish_workpapers.Save(Path.Combine(imagesDir.FullName, "published_workpapers.png"));
            DalnoNix.Resources.ResourceFile1.tab.Save(Path.Combine(imagesDir.FullName, "tab.png"));
            DalnoNix.Resources.ResourceFile1.PDF_document.Save(Path.Combine(imagesDir.FullName, "pdf.png"));

            DalnoNix.Resources.ResourceFile1.locked.Save(Path.Combine(imagesDir.FullName, "locked.png"));
            DalnoNix.Resources.ResourceFile1.Frozen.Save(Path.Combine(imagesDir.FullName, "frozen.png"));
            DalnoNix.Resources.ResourceFile1.notes.Save(Path.Combine(imagesDir.FullName, "notes.png"));
            DalnoNix.Resources.ResourceFile1.modified.Save(Path.Combine(imagesDir.FullName, "modified.png"));
            DalnoNix.Resources.ResourceFile1.prepared.Save(Path.Combine(imagesDir.FullName, "prepared.png"));
            DalnoNix.Resources.ResourceFile1.reviewed.Save(Path.Combine(imagesDir.FullName, "reviewed.png"));

            DalnoNix.Resources.ResourceFile1.reviewed2nd.Save(Path.Combine(imagesDir.FullName, "reviewed2nd.png"));
            DalnoNix.Resources.ResourceFile1.reviewed3rd.Save(Path.Combine(imagesDir.FullName, "reviewed3rd.png"));
            DalnoNix.Resources.ResourceFile1.reviewed4th.Save(Path.Combine(imagesDir.FullName, "reviewed4th.png"));
            DalnoNix.Resources.ResourceFile1.current_editor.Save(Path.Combine(imagesDir.FullName, "current_editor.png"));
            DalnoNix.Resources.ResourceFile1.assigned_to.Save(Path.Combine(imagesDir.FullName, "assigned_to.png"));

            DalnoNix.Resources.ResourceFile1.noteNextPeriod.Save(Path.Combine(imagesDir.FullName, "noteNextPeriod.png"));
            DalnoNix.Resources.ResourceFile1.noteOpen.Save(Path.Combine(imagesDir.FullName, "noteOpen.png"));
            DalnoNix.Resources.ResourceFile1.noteTeam.Save(Path.Combine(imagesDir.FullName, "noteTeam.png"));
            DalnoNix.Resources.ResourceFile1.noteReply.Save(Path.Combine(imagesDir.FullName, "noteReply.png"));

            DalnoNix.Resources.ResourceFile1.node.Save(Path.Combine(imagesDir.FullName, "node.png"));
            DalnoNix.Resources.ResourceFile1.lastNode.Save(Path.Combine(imagesDir.FullName, "lastNode.png"));
            DalnoNix.Resources.ResourceFile1.plus.Save(Path.Combine(imagesDir.FullName, "plus.png"));
            DalnoNix.Resources.ResourceFile1.lastNodePlus.Save(Path.Combine(imagesDir.FullName, "lastNodePlus.png"));
            DalnoNix.Resources.ResourceFile1.minus.Save(Path.Combine(imagesDir.FullName, "minus.png"));
            DalnoNix.Resources.ResourceFile1.lastNodeMinus.Save(Path.Combine(imagesDir.FullName, "lastNodeMinus.png"));

            DalnoNix.Resources.ResourceFile1.line.Save(Path.Combine(imagesDir.FullName, "line.png"));
            DalnoNix.Resources.ResourceFile1.noline.Save(Path.Combine(imagesDir.FullName, "noline.png"));

        }

        /// <summary>
        /// Adds the Config element: a title and one true/false attribute per index view option.
        /// </summary>
        private void generateBinderIndexHTML_Config(XmlDocument xmlDoc)
        {
            XmlElement xml = xmlDoc.CreateElement("Config");
            xmlDoc.DocumentElement.AppendChild(xml);

            // Example: "C:\Out\Client Binder.zip" gives beg just after the last backslash and
            // amount up to the last '.', so the title is "Client Binder". A name with no '.' makes
            // amount negative, Substring throws, and the index is skipped.
            int beg = this.DataMgr.Binder.PortfolioPackageName.LastIndexOf('\\') + 1;
            int amount = this.DataMgr.Binder.PortfolioPackageName.LastIndexOf('.') - beg;
            xml.SetAttribute("title", this.DataMgr.Binder.PortfolioPackageName.Substring(beg, amount));

            // Only options in BinderIndexViewOptionsList produce attributes, as "true" or "false".
            // EnumObject must hold an eBinderViewColumns value or the cast throws.
            foreach (CheckedItem item in DataMgr.BinderIndexViewOptionsList)
            {
                switch ((eBinderViewColumns)item.EnumObject)
                {
                    case eBinderViewColumns.eCTRL_CHECKED_LIST_ITEM_LOCKED:
                        xml.SetAttribute("locked", item.ItemChecked.ToString().ToLower());
                        break;
                    case eBinderViewColumns.eCTRL_CHECKED_LIST_ITEM_FROZEN:
                        xml.SetAttribute("frozen", item.ItemChecked.ToString().ToLower());
                        break;
                    case eBinderViewColumns.eCTRL_CHECKED_LIST_ITEM_NOTE:
                        xml.SetAttribute("notes", item.ItemChecked.ToString().ToLower());
                        break;
                    case eBinderViewColumns.eCTRL_CHECKED_LIST_ITEM_MODIFIED_AFTER:
                        xml.SetAttribute("modifiedAfterReviewed", item.ItemChecked.ToString().ToLower());
                        break;
                    case eBinderViewColumns.eCTRL_CHECKED_LIST_ITEM_PREPARED:
                        xml.SetAttribute("preparedBy", item.ItemChecked.ToString().ToLower());
                        break;
                    case eBinderViewColumns.eCTRL_CHECKED_LIST_ITEM_REVIEWED:
                        xml.SetAttribute("reviewedBy", item.ItemChecked.ToString().ToLower());
                        break;
                    case eBinderViewColumns.eCTRL_CHECKED_LIST_ITEM_2ND_REVIEWED:
                        xml.SetAttribute("reviewed2ndBy", item.ItemChecked.ToString().ToLower());
                        break;
                    case eBinderViewColumns.eCTRL_CHECKED_LIST_ITEM_3RD_REVIEWED:
                        xml.SetAttribute("reviewed3rdBy", item.ItemChecked.ToString().ToLower());
                        break;
                    case eBinderViewColumns.eCTRL_CHECKED_LIST_ITEM_4TH_REVIEWED:
                        xml.SetAttribute("reviewed4thBy", item.ItemChecked.ToString().ToLower());
                        break;
                    case eBinderViewColumns.eCTRL_CHECKED_LIST_ITEM_FILE_MOD_DATE:
                        xml.SetAttribute("fileModifiedDate", item.ItemChecked.ToString().ToLower());
                        break;
                    case eBinderViewColumns.eCTRL_CHECKED_LIST_ITEM_EDITOR_STATUS:
                        xml.SetAttribute("editorStatus", item.ItemChecked.ToString().ToLower());
                        break;
                }
            }
        }

        /// <summary>
        /// Copies binder identity and period values as given by the binder's general and
        /// information properties.
        /// </summary>
        private void generateBinderIndexHTML_Binder(XmlDocument xmlDoc)
        {
            XmlElement xml = xmlDoc.CreateElement("Binder");
            xmlDoc.DocumentElement.AppendChild(xml);

            xml.SetAttribute("clientIndex", this.DataMgr.Binder.GetGeneralProp("clientID"));
            xml.SetAttribute("clientName", this.DataMgr.Binder.GetGeneralProp("clientName"));
            xml.SetAttribute("index", this.DataMgr.Binder.GetGeneralProp("binderID"));
            xml.SetAttribute("name", this.DataMgr.Binder.GetGeneralProp("binderName"));
            xml.SetAttribute("periodSequence", this.DataMgr.Binder.GetInformationProp("periodSequence"));
            xml.SetAttribute("periodEndDate", this.DataMgr.Binder.GetInformationProp("endingDate"));
            xml.SetAttribute("dateFinalized", this.DataMgr.Binder.GetInformationProp("dateFinalized"));
        }

        /// <summary>
        /// Emits every selected tab in BinderData, with no key filter, in key enumeration order.
        /// </summary>
        private void generateBinderIndexHTML_Tabs(XmlDocument xmlDoc)
        {
            foreach (var key in DataMgr.Binder.BinderData.Keys)
            {
                BinderDoc tab = DataMgr.Binder.BinderData[key] as BinderDoc;
                if (tab != null && tab.IsSelected && tab.IsTab)
                {
                    XmlElement xml = xmlDoc.CreateElement("Tab");
                    xmlDoc.DocumentElement.AppendChild(xml);

                    xml.SetAttribute("id", tab.ID);
                    xml.SetAttribute("index", tab.Index);
                    xml.SetAttribute("name", tab.WpName);
                    xml.SetAttribute("parent", tab.TabGuid);
                }
            }
        }

        /// <summary>
        /// Emits every selected non-tab entry, without the workpaper-key test that
        /// GetSelectedWorkpapers applies, so entries under other keys are listed too.
        /// </summary>
        private void generateBinderIndexHTML_Docs(XmlDocument xmlDoc)
        {
            foreach (var key in DataMgr.Binder.BinderData.Keys)
            {
                BinderDoc doc = DataMgr.Binder.BinderData[key] as BinderDoc;
                if (doc != null && doc.IsSelected && !doc.IsTab)
                {
                    XmlElement xml = xmlDoc.CreateElement("Doc");
                    xmlDoc.DocumentElement.AppendChild(xml);

                    xml.SetAttribute("id", doc.ID);
                    xml.SetAttribute("index", doc.Index);
                    xml.SetAttribute("name", doc.WpName);
                    xml.SetAttribute("parent", doc.TabGuid);

                    // FileInfo.Name keeps only the last path part of PdfFileName, which is then
                    // prefixed with the Workpapers folder name.
                    FileInfo fi = new FileInfo(doc.PdfFileName);
                    xml.SetAttribute("filename", "Workpapers/" + fi.Name);

                    // Always "pdf", even for copy-only files that keep their own extension.
                    xml.SetAttribute("extension", "pdf");
                    xml.SetAttribute("locked", doc.IsLocked.ToString().ToLower());
                    xml.SetAttribute("frozen", doc.IsFrozen.ToString().ToLower());
                    xml.SetAttribute("fileModifiedDate", doc.FileModifiedDate);

                    xml.SetAttribute("currentEditor", doc.CurrentEditor);
                    xml.SetAttribute("assignedTo", doc.AssignedTo);
                    xml.SetAttribute("preparedBy", doc.PreparedBy);
                    xml.SetAttribute("reviewedBy", doc.ReviewedBy);
                    xml.SetAttribute("reviewed2ndBy", doc.Reviewed2ndBy);
                    xml.SetAttribute("reviewed3rdBy", doc.Reviewed3rdBy);
                    xml.SetAttribute("reviewed4thBy", doc.Reviewed4thBy);
                    xml.SetAttribute("modifiedAfterReviewed", doc.IsModifiedAfterReview.ToString().ToLower());
                }
            }
        }

        private void generateBinderIndexHTML_Notes(XmlDocument xmlDoc)
        {
            // Parses DataMgr.BinderInfoXML and deep-copies each child of the root's "notes"
            // element into the index, appended after the Doc elements. Without a "notes" element,
            // SelectSingleNode returns null and the resulting exception skips the index.
            XmlDocument inputXmlDoc=new XmlDocument();
            inputXmlDoc.LoadXml(this.DataMgr.BinderInfoXML);

            foreach (XmlNode xnl in inputXmlDoc.DocumentElement.SelectSingleNode("notes").ChildNodes)
            {
                xmlDoc.DocumentElement.AppendChild(xmlDoc.ImportNode(xnl, true));
            }
        }        
    }
}
