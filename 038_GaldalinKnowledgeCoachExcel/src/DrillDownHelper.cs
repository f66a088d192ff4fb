using System;
using System.Windows.Forms;
using Microsoft.Office.Interop.Word;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.Services;
using System.Runtime.InteropServices;

namespace Galdalin.KnowledgeCoach.Excel
{
    /// <summary>
    /// Collection of functions pertaining to the drilldown request from KnowledgeCoach to KnowledgeCoachWordInProc
    /// </summary>
    public partial class DrillDownHelper
    {
        #region Constants

        /// <summary>
        /// Row names add the table type and an underscore after this single letter, which keeps
        /// them apart from the other "T" prefixes.
        /// </summary>
        public const string RowBookmarkNamePrefix = "T";
        public const string HeaderBookmarkNamePrefix = "TH_";
        /// <summary>
        /// This value is the same as TableBookmarkNamePrefix, and tables are looked up with this
        /// one.
        /// </summary>
        public const string GenericTableBookmarkNamePrefix = "TD_";
        public const string TipBookmarkNamePrefix = "TP_";
        public const string TableBookmarkNamePrefix = "TD_";
        const string EmptyRowBookmarkNamePrefix = "ER_";
        /// <summary>
        /// This value is the same as BookmarkNamePrefix.
        /// </summary>
        public const string ParagraphBookmarkNamePrefix = "PR_";
        const string BookmarkNamePrefix = "PR_";
        const string NonEditableNamePrefix = "NE_";

        #endregion

        /// <summary>
        /// Entry point for a drill down request raised from a risk entry. Nothing happens when
        /// there is no action data or the list is empty.
        /// </summary>
        public void DrillDown(RiskEventArgs riskEvents)
        {
            DrillDownActionData drilldownactiondata = riskEvents.DrillDownActionData;
            if (drilldownactiondata != null && drilldownactiondata.DrillDownInfoList.Count > 0)
            {
                DrillDownInfo drillDownInfo = null;
                // A drill down runs only when the list holds exactly one entry. Lists with several
                // entries are ignored without any message.
                if (drilldownactiondata.DrillDownInfoList.Count == 1)
                    drillDownInfo = drilldownactiondata.DrillDownInfoList[0];
                if (drillDownInfo != null)
                {
                    this.ExecuteDrillDownAction(drillDownInfo);
                }
            }
        }
        /// <summary>
        /// Activates and sets the focus on the specified document
        /// </summary>
        /// <param name="document"/>The document that has to be activated</param>
        private void ActivateAndSetWordState(Microsoft.Office.Interop.Word.Document document)
        {
            try
            {
                document.Application.Activate();
                document.Activate();
                // Zoom and window state are reset before the bookmark is selected, so the target
                // is shown at 100% in a maximized window.
                document.ActiveWindow.View.Zoom.Percentage = 100;
                document.ActiveWindow.WindowState = WdWindowState.wdWindowStateMaximize;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteLine("Activating the document " + document.ActiveWindow.Document.Name + " : Failed");
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Executes the drillDownAction by figuring out the document and showing the bookmark.
        /// </summary>
        /// <param name="drillDownInfo"/>The Object which contains the required information to drilldown into the WordInProc Documents.</param>
        /// <exception cref="System.ArgumentNullException">drillDownInfo is null</exception>
        private void ExecuteDrillDownAction(DrillDownInfo drillDownInfo)
        {
            if (drillDownInfo == null)
            {
                throw new ArgumentNullException("drillDownInfo");
            }
            try
            {
                Microsoft.Office.Interop.Word.Document document = GetDocumentToDrillDown(drillDownInfo.WorkpaperInstanceId);
                if (document != null)
                {
                    // The document is brought to the front before the bookmark lookup, so the
                    // window is activated even if that lookup fails later.
                    this.ActivateAndSetWordState(document);

                    // Target types other than row, table and paragraph only activate the document.
                    switch (drillDownInfo.TargetType)
                    {
                        case DrillDownTargetType.Row:
                            {
                                // The row name also needs the table type, which is converted to
                                // its integer value here.
                                string rowBookmarkId = this.GetBookmarkNameFromUIElementId(drillDownInfo.RowId, UIElementType.Row, (int)drillDownInfo.TableType);
                                if (string.IsNullOrEmpty(rowBookmarkId))
                                {
                                    GaldalinTrace.WriteLine("Row Bookmark Id: " + rowBookmarkId);
                                }

                                Microsoft.Office.Interop.Word.Bookmark rowBookmark = GoToBookmark(document, rowBookmarkId);
                                rowBookmark.Select();
                                break;
                            }
                        case DrillDownTargetType.Table:
                            {
                                string tableBookmarkId = this.GetBookmarkNameFromUIElementId(drillDownInfo.TableId, UIElementType.Table, (int)drillDownInfo.TableType);
                                if (string.IsNullOrEmpty(tableBookmarkId))
                                {
                                    GaldalinTrace.WriteLine("Table Bookmark Id: " + tableBookmarkId);
                                }

                                Microsoft.Office.Interop.Word.Bookmark tableBookmark = GoToBookmark(document, tableBookmarkId);
                                tableBookmark.Select();
                                break;
                            }
                        case DrillDownTargetType.Paragraph:
                            {
                                // Paragraph bookmarks are built from the TableId, with the
                                // paragraph prefix.
                                string paragraphBookmarkId = this.GetBookmarkNameFromUIElementId(drillDownInfo.TableId, UIElementType.Paragraph, (int)drillDownInfo.TableType);
                                if (string.IsNullOrEmpty(paragraphBookmarkId))
                                {
                                    GaldalinTrace.WriteLine("Para Bookmark Id: " + paragraphBookmarkId);
                                }

                                Microsoft.Office.Interop.Word.Bookmark paraBookmark = GoToBookmark(document, paragraphBookmarkId);
                                paraBookmark.Select();
                                break;
                            }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure during lookup, activation or selection ends up here and is only
                // logged, so the caller never sees an exception.
                GaldalinTrace.WriteLine("Executing Drill Down : Failed");
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// Gets the running Word application, or starts a new one if none is running
        /// </summary>
        /// <returns>Returns the Word application, null on failure</returns>
        public Microsoft.Office.Interop.Word.Application GetWordApplication()
        {
            using (new FunctionTimer(null))
            {
                try
                {
                    Microsoft.Office.Interop.Word.Application application = null;
                    using (new ScopeTimer("GetActiveObject(\"Word.Application\")"))
                    {
                        // GetRunningWordApplication returns null when no Word instance is running,
                        // and that null is what makes the next step create a new instance.
                        application = GetRunningWordApplication();
                        if (application != null)
                        {
                            GaldalinTrace.WriteLine("Found existing Word.Application object");
                        }
                    }
                    if (application == null)
                    {
                        using (new ScopeTimer("Instantiating new Microsoft.Office.Interop.Word.Application"))
                        {
                            // Word is started from its COM class id when no running instance was
                            // found. A failure here is logged and the method returns null.
                            application = (Microsoft.Office.Interop.Word.Application)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid(0x209ff, 0, 0, 0xc0, 0, 0, 0, 0, 0, 0, 70)));
                        }
                    }
                    return application;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                return null;
            }
        }

        /// <summary>
        /// Attaches to the running Word instance, or returns null when none is running.
        /// </summary>
        private Microsoft.Office.Interop.Word.Application GetRunningWordApplication()
        {
            try
            {
                return (Microsoft.Office.Interop.Word.Application)Marshal.GetActiveObject("Word.Application");
            }
            catch
            {
                return null;
            }
        }


        /// <summary>
        /// Reads the workpaper instance id stored in the document's custom property, or returns an
        /// empty string when it cannot be read.
        /// </summary>
        private string GetWorkpaperInstanceIdFromDocument(Microsoft.Office.Interop.Word.Document doc)
        {
            if (doc == null)
            {
                throw new ArgumentNullException("doc");
            }
            string wpInstanceId = string.Empty;
            try
            {
                var customDocProp = "CDP_WorkpaperInstanceID";
                object customDocProps = doc.CustomDocumentProperties;
                Type typeDocProps = customDocProps.GetType();
                // The custom properties collection is reached through late binding with
                // reflection, using its Item method and then the Value property of the result. If
                // the property is missing, the call throws, the error is logged, and an empty
                // string is returned.
                object DocProp = typeDocProps.InvokeMember("Item", System.Reflection.BindingFlags.InvokeMethod, null, customDocProps, new object[] { customDocProp });

                Type typeDocPropValue = DocProp.GetType();
                wpInstanceId = typeDocPropValue.InvokeMember("Value", System.Reflection.BindingFlags.GetProperty, null, DocProp, new object[] { }).ToString();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return wpInstanceId;
        }
        /// <summary>
        /// Get the document which is currently open with the same ID.
        /// </summary>
        /// <param name="workpaperInstanceId"/>The workpaper instance id of the document to look for.</param>
        /// <returns>Returns the document if already open, null if not found</returns>
        private Microsoft.Office.Interop.Word.Document GetOpenedDocument(string workpaperInstanceId)
        {
            try
            {
                // This throw is caught below, so an empty id makes this method log the error and
                // return null rather than throw.
                if (string.IsNullOrEmpty(workpaperInstanceId))
                {
                    throw new ArgumentNullException("workpaperInstanceId");
                }

                Microsoft.Office.Interop.Word.Document document = null;
                // Uses the running Word instance only. When no Word is running, no workpaper can be
                // open, so null is returned without starting Word.
                var wordApp = GetRunningWordApplication();
                if (wordApp == null)
                {
                    return null;
                }
                foreach (Microsoft.Office.Interop.Word.Document doc in wordApp.Documents)
                {
                    var docInstanceId = GetWorkpaperInstanceIdFromDocument(doc);
                    // Documents without the workpaper id property come back with an empty id and
                    // are skipped.
                    if (!string.IsNullOrEmpty(docInstanceId))
                    {
                        // Ids match regardless of case and of leading or trailing whitespace, and
                        // the first matching document wins.
                        if (docInstanceId.Trim().ToUpper() == workpaperInstanceId.Trim().ToUpper())
                        {
                            document = doc;
                            // The matching window is minimized here. ExecuteDrillDownAction then
                            // activates and maximizes it straight after, so the document ends up
                            // in front and full size.
                            document.ActiveWindow.WindowState = WdWindowState.wdWindowStateMinimize;
                            break;
                        }
                    }
                }

                return document;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }
        /// <summary>
        /// Gets the Word Document of the given workpaper, offering to open it if it is not open
        /// </summary>
        /// <param name="workpaperInstanceId"/>The workpaper instance id of the document to drill down into.</param>
        /// <returns>Returns the Word Document that has to be loaded</returns>
        internal Microsoft.Office.Interop.Word.Document GetDocumentToDrillDown(string workpaperInstanceId)
        {
            // This exception reaches ExecuteDrillDownAction, which catches and logs it.
            if (string.IsNullOrEmpty(workpaperInstanceId))
            {
                throw new ArgumentNullException("workpaperInstanceId");
            }
            Microsoft.Office.Interop.Word.Document toReturn = null;
            try
            {
                toReturn = GetOpenedDocument(workpaperInstanceId);

                if (toReturn == null)
                {
                    // The user is asked only when no open document carries the id. Answering No
                    // leaves the result null, so the drill down stops after this point.
                    var choice = MessageBox.Show("The workpaper containing the selected information is not currently open. Do you want to open the workpaper?", "SyvaLor fx Knowledge Coach", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (choice == DialogResult.Yes)
                    {
                        BinderServices binder = new BinderServices();
                        binder.OpenWorkPaperInstance(Globals.ThisWorkbook.m_BinderID, workpaperInstanceId, null);

                        // After the binder opens the workpaper, the open documents are searched
                        // again by id. If the document is not found in Word's Documents
                        // collection, null is returned and no drill down follows.
                        toReturn = GetOpenedDocument(workpaperInstanceId);
                    }
                }
            }
            catch
            {
                throw;
            }
            return toReturn;
        }
        /// <summary>
        /// Gets the Bookmark name from UIElementId, based on the type provided
        /// </summary>
        /// <param name="elementId"/>the element Id </param>
        /// <param name="type"/>The type of the element like table/ header</param>
        /// <param name="tableType"/>the table type, used for rows</param>
        /// <returns>Returns the Unique Bookmark name</returns>
        private string GetBookmarkNameFromUIElementId(string elementId, UIElementType type, int tableType)
        {
            string returnBookmarkName = string.Empty;
            string prefixString = this.GetPrefixStringByElementType(type);
            try
            {
                // A null or empty element id yields an empty name with no prefix at all.
                if (!string.IsNullOrEmpty(elementId))
                {
                    returnBookmarkName = prefixString;
                    if (type == UIElementType.Row)
                    {
                        // Row bookmark names carry the table type between the prefix and the id.
                        // For example, row id "a-b-c" with table type 3 gives "T3_a_b_c", so a row
                        // name always starts with "T" followed by the number.
                        returnBookmarkName += tableType.ToString() + "_";
                    }
                    // Hyphens become underscores, so element id "a-b-c" maps to the "_a_b_c" part
                    // of the bookmark name. For a table this gives "TD_a_b_c", and for a paragraph
                    // "PR_a_b_c".
                    returnBookmarkName += elementId.Replace('-', '_');

                }
                return returnBookmarkName;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// Gets the Bookmark name prefix, based on the type provided
        /// </summary>
        /// <param name="type"/>The type</param>
        /// <returns>Returns the Bookmark name prefix</returns>
        private string GetPrefixStringByElementType(UIElementType type)
        {
            string returnValue;
            try
            {
                switch (type)
                {
                    case UIElementType.Table:
                        returnValue = GenericTableBookmarkNamePrefix;
                        break;
                    case UIElementType.Row:
                        returnValue = RowBookmarkNamePrefix;
                        break;
                    case UIElementType.TableHeader:
                        returnValue = HeaderBookmarkNamePrefix;
                        break;
                    case UIElementType.EmptyRow:
                        returnValue = EmptyRowBookmarkNamePrefix;
                        break;
                    case UIElementType.Paragraph:
                        returnValue = ParagraphBookmarkNamePrefix;
                        break;
                    case UIElementType.Tip:
                        returnValue = TipBookmarkNamePrefix;
                        break;
                    // Element types without a prefix give an empty string, so the bookmark name is
                    // just the converted id.
                    default:
                        returnValue = string.Empty;
                        break;
                }
            }
            catch
            {
                throw;
            }
            return returnValue;
        }
    }
}
