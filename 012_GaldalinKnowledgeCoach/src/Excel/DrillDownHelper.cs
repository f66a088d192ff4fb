/*
 * Carries a drill-down request from a risk event into Word. It finds the open workpaper document
 * whose custom property matches the requested instance id, or offers to open it through the binder
 * service when the running Word does not hold it. It then brings the document's window forward and
 * selects the bookmark built from the target's element id. DrillDown picks the single
 * DrillDownInfo, ExecuteDrillDownAction drives the lookup and selection, and GetOpenedDocument
 * scans the running Word's documents by reading each document's property through late binding.
 * Bookmark names are a type prefix plus the id, with hyphens turned into underscores;
 * GetWordApplication separately returns a running Word or creates one.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.Services;


namespace Galdalin.KnowledgeCoach.Excel
{
    /// <summary>
    /// Class for all helper method for drilldown
    /// </summary>
    public partial class DrillDownHelper
    {
        /// <summary>
        /// Gets/Sets WPF Excel Helper
        /// </summary>
        public Galdalin.KnowledgeCoach.VstoFacade.FacadeExcel Excel { get; set; }

        /// <summary>
        /// Drill down method to bookmarks
        /// </summary>
        /// <param name="riskEvents"></param>
        public void DrillDown(RiskEventArgs riskEvents)
        {
            // DrillDownActionData may be null; the guard below also requires at least one entry
            // before any Word work starts.
            DrillDownActionData drillDownActionData = riskEvents.DrillDownActionData;

            if (drillDownActionData != null && drillDownActionData.DrillDownInfoList.Count > 0)
            {
                //Get first drilldown info
                DrillDownInfo drillDownInfo = null;
                // Only a list of exactly one entry is acted on; with two or more entries
                // drillDownInfo stays null and the method returns without drilling down.
                if (drillDownActionData.DrillDownInfoList.Count == 1)
                {
                    drillDownInfo = drillDownActionData.DrillDownInfoList[0];
                }

                //Drill Down Actually begins here..
                if (drillDownInfo != null)
                {
                    // Failures inside the action are traced there, so a drill-down that cannot
                    // complete does not interrupt the caller's event handling.
                    ExecuteDrillDownAction(drillDownInfo);
                }
            }
        }

        /// <summary>
        /// Activate and set the document window state 
        /// </summary>
        /// <param name="document"></param>
        private void ActivateAndSetWordState(Microsoft.Office.Interop.Word.Document document)
        {
            try
            {
                // The application is activated before the document so Word's main window comes
                // forward first; the zoom is then reset to 100 percent and the window maximized,
                // which also undoes the minimize that GetOpenedDocument applies to a matched
                // document.
                document.Application.Activate();
                document.Activate();
                document.ActiveWindow.View.Zoom.Percentage = 100;
                document.ActiveWindow.WindowState = Microsoft.Office.Interop.Word.WdWindowState.wdWindowStateMaximize;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteLine("Activating the document " + document.ActiveWindow.Document.Name + " : Failed");
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Executes the drilldown action
        /// </summary>
        /// <param name="drillDownInfo"></param>
        private void ExecuteDrillDownAction(DrillDownInfo drillDownInfo)
        {
            // This null check sits outside the try, so its exception reaches the caller.
            // Everything below, including the ArgumentNullException that GetDocumentToDrillDown
            // raises for an empty workpaper id, is traced and swallowed.
            if (drillDownInfo == null)
            {
                throw new ArgumentNullException("drillDownInfo");
            }

            try
            {
                // Null here means the workpaper was neither open nor opened: either the user
                // declined, or opening produced no matching document. Nothing further happens in
                // that case.
                Microsoft.Office.Interop.Word.Document document = GetDocumentToDrillDown(drillDownInfo.WorkpaperInstanceId);

                if (document != null)
                {
                    //activate and set document state
                    ActivateAndSetWordState(document);

                    //Check the target type
                    switch (drillDownInfo.TargetType)
                    {
                        // TableRow targets use RowId with the Table element type, so the bookmark
                        // name carries the table type; for example, RowId "a-1" with table type 2
                        // gives "T2_a_1".
                        case DrillDownTargetType.TableRow:
                            string rowBookMarkId = 
                                GetBookmarkNameFromUIElementId(drillDownInfo.RowId, UIElementType.Table, (int)drillDownInfo.TableType);
                            if (string.IsNullOrEmpty(rowBookMarkId))
                            {
                                GaldalinTrace.WriteLine("Row Bookmark Id: " + rowBookMarkId);
                            }
                            // The bookmark is looked up in the same document that was just
                            // activated, and the result is selected so the user lands on the
                            // target.
                            GoToBookmark(document, rowBookMarkId).Select();
                            break;
                        case DrillDownTargetType.Table:
                            // Table targets use TableId with the TableCell type, which maps to the
                            // "TD_" prefix with no table-type segment; for example, "a-1" gives
                            // "TD_a_1".
                            string tableBookMarkId = GetBookmarkNameFromUIElementId(drillDownInfo.TableId, UIElementType.TableCell, (int)drillDownInfo.TableType);
                            if (string.IsNullOrEmpty(tableBookMarkId))
                            {
                                GaldalinTrace.WriteLine("Table Bookmark Id: " + tableBookMarkId);
                            }
                            GoToBookmark(document, tableBookMarkId).Select();
                            break;
                        case DrillDownTargetType.Paragraph:
                            // Paragraph targets also read TableId; the Paragraph type yields "PR_"
                            // plus the id, so "a-1" becomes "PR_a_1".
                            string bookMarkId = 
                                GetBookmarkNameFromUIElementId(drillDownInfo.TableId, UIElementType.Paragraph, (int)drillDownInfo.TableType);
                            if (string.IsNullOrEmpty(bookMarkId))
                            {
                                GaldalinTrace.WriteLine("Para Bookmark Id: " + bookMarkId);
                            }
                            GoToBookmark(document, bookMarkId).Select();
                            break;
                    }
                }
            }
            catch (Exception exc)
            {
                // Any failure from document lookup, activation or bookmark selection ends here;
                // this method shows the user no message.
                GaldalinTrace.WriteLine("Executing Drill Down : Failed");
                GaldalinTrace.WriteException(exc); 
            }
        }

        /// <summary>
        /// Gets Word.Application Instance
        /// </summary>
        /// <returns></returns>
        public Microsoft.Office.Interop.Word.Application GetWordApplication()
        {
            // FunctionTimer times the whole call, and the inner ScopeTimer blocks time each step
            // separately, each disposing when its using block exits.
            using (new FunctionTimer())
            {
                try
                {
                    Microsoft.Office.Interop.Word.Application objWordApplication = null;

                    using (ScopeTimer timer = new ScopeTimer("GetActiveObject(\"Word.Application\")"))
                    {
                        // Reuses a running Word through the Running Object Table. When no Word
                        // is registered, GetRunningWordApplication returns null, and a new
                        // Word is instantiated below.
                        objWordApplication = GetRunningWordApplication();

                        if (objWordApplication != null)
                        {
                            GaldalinTrace.WriteLine("Found existing Word.Application object");
                        }
                    }

                    // Reached only when no running instance was found; the type is resolved from
                    // the CLSID through COM, and a new instance of that class is created and cast
                    // to the Word application interface.
                    if (objWordApplication == null)
                    {
                        using (ScopeTimer timer =
                            new ScopeTimer("Instantiating new Microsoft.Office.Interop.Word.Application"))
                        {
                            //Create an instance of Word.
                            objWordApplication =
                                (Microsoft.Office.Interop.Word.Application)
                                Activator.CreateInstance(Marshal.GetTypeFromCLSID(
                                new Guid("000209FF-0000-0000-C000-000000000046")));
                        }
                    }

                    return objWordApplication;
                }
                catch (Exception exc)
                {
                    // A failure in either the lookup or the creation is traced, and the method
                    // falls through to return null, so callers must handle a null application.
                    GaldalinTrace.WriteException(exc);
                }

                return null;
            }
        }

        /// <summary>
        /// Gets the running Word.Application instance, or null when Word is not running
        /// </summary>
        /// <returns></returns>
        private Microsoft.Office.Interop.Word.Application GetRunningWordApplication()
        {
            try
            {
                // GetActiveObject looks up the ProgID in the Running Object Table and throws when
                // nothing is registered; the catch turns that failure, and any cast failure, into
                // null.
                return (Microsoft.Office.Interop.Word.Application)Marshal.GetActiveObject("Word.Application");
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// To get the workpaper instance id from the document
        /// </summary>
        /// <param name="doc"></param>
        /// <returns></returns>
        private string GetWorkpaperInstanceIdFromDocument(Microsoft.Office.Interop.Word.Document doc)
        {
            if (doc == null)
            {
                throw new ArgumentNullException("doc");
            }

            // The value starts empty, so a document lacking the property, or any late-bound
            // failure, yields an empty string rather than an exception.
            string workpaperInstanceId = string.Empty;

            try 
            {
                string strCustomDocPropertyName = "CDP_WorkpaperInstanceID";

                // CustomDocumentProperties is read as a plain object, so Item and Value are
                // fetched through late-bound reflection calls instead of typed interop members.
                object nameObject = doc.CustomDocumentProperties;

                //get the item with given name
                object itemObjectWithName =
                    nameObject.GetType().InvokeMember("Item", BindingFlags.GetProperty, null, nameObject,
                    new object[] { strCustomDocPropertyName });

                // A missing item or a null Value throws here and ends in the catch, leaving the
                // empty string as the result.
                workpaperInstanceId =
                    itemObjectWithName.GetType().InvokeMember("Value", BindingFlags.GetProperty, null, itemObjectWithName, 
                    new object[] {}).ToString();
            }
            catch (Exception exc) 
            {
                GaldalinTrace.WriteException(exc); 
            }

            return workpaperInstanceId;
        }

        /// <summary>
        /// Get the opened document if it is already
        /// </summary>
        /// <param name="workpaperInstanceId"></param>
        /// <returns></returns>
        private Microsoft.Office.Interop.Word.Document GetOpenedDocument(string workpaperInstanceId)
        {
            try
            {
                // This throw is inside the try, so an empty id is traced and the method returns
                // null rather than passing the exception on.
                if (string.IsNullOrEmpty(workpaperInstanceId))
                {
                    throw new ArgumentNullException("workpaperInstanceId");
                }

                //Open the document if already open
                Microsoft.Office.Interop.Word.Document document = null;
                // Uses the running Word instance only. When no Word is running, no workpaper can be
                // open, so null is returned without starting Word.
                Microsoft.Office.Interop.Word.Application wordApplication = GetRunningWordApplication();
                if (wordApplication == null)
                {
                    return null;
                }
                // Documents without the property return an empty id and are skipped. The first
                // match wins, so when two open documents carry the same id, only the earlier one
                // in the collection is returned.
                foreach (Microsoft.Office.Interop.Word.Document doc in wordApplication.Documents)
                {
                    //get the unique instance id from doc
                    string workpaperContentId = GetWorkpaperInstanceIdFromDocument(doc);

                    //compare
                    if (!string.IsNullOrEmpty(workpaperContentId))
                    {
                        // Both sides are trimmed and upper-cased before comparing, so " ab-1 "
                        // matches "AB-1".
                        if (workpaperContentId.Trim().ToUpper() == workpaperInstanceId.Trim().ToUpper())
                        {
                            document = doc;
                            // The match is minimized here; ExecuteDrillDownAction then activates
                            // and maximizes it through ActivateAndSetWordState.
                            document.ActiveWindow.WindowState =
                               Microsoft.Office.Interop.Word.WdWindowState.wdWindowStateMinimize;
                            break;
                        }
                    }
                }

                return document;
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
            }

            return null;
        }

        /// <summary>
        /// To get the Document to drilldown
        /// </summary>
        /// <param name="workpaperInstanceId"></param>
        /// <returns></returns>
        internal Microsoft.Office.Interop.Word.Document GetDocumentToDrillDown(string workpaperInstanceId)
        {
            // Unlike the check in GetOpenedDocument, this one is outside any catch, so its
            // exception reaches the caller.
            if (string.IsNullOrEmpty(workpaperInstanceId))
            {
                throw new ArgumentNullException("workpaperInstanceId");
            }

            Microsoft.Office.Interop.Word.Document document = null;
            try
            {
                //check for the existing document
                document = GetOpenedDocument(workpaperInstanceId);

                //If not initiate new document and load workpaper instance
                if (document == null)
                {
                    // The prompt is modal; only a Yes answer opens the workpaper, and any other
                    // answer leaves the result null.
                    if (System.Windows.Forms.MessageBox.Show(
                                   "The workpaper containing the selected information is not currently open. " +
                                   "Do you want to open the workpaper?",
                                   "ProSystem fx Knowledge Coach",
                                   System.Windows.Forms.MessageBoxButtons.YesNo,
                                   System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                    {
                        // The binder id comes from the Excel facade, so Excel must be set before a
                        // drill-down that needs to open a workpaper; a null Excel throws here.
                        BinderServices binderService = new BinderServices();
                        
                        // Method that opens the workpaper
                        binderService.OpenWorkPaperInstance(
                                        Excel.m_BinderID,
                                        workpaperInstanceId,
                                        null);

                        // The newly opened workpaper is found by a second scan of the running
                        // Word's documents; if opening registered no document with the matching
                        // property, null is returned.
                        document = GetOpenedDocument(workpaperInstanceId);
                    }
                }
            }
            catch
            {
                throw;
            }

            return document;
        }

        /// <summary>
        /// Gets boookmark name from ui element id.
        /// </summary>
        /// <param name="elementId">The element id.</param>
        /// <param name="type">The element type.</param>
        private string GetBookmarkNameFromUIElementId(string elementId, UIElementType type, int tableType)
        {
            // A null or empty elementId returns the empty string unchanged, without the prefix.
            string bookMarkName = string.Empty;

            //Get Prefix string to insert according to UI element type
            string prefix = GetPrefixStringByElementType(type);

            try
            {
                if (string.IsNullOrEmpty(elementId) == false)
                {
                    //insert element name prefix
                    bookMarkName = prefix;

                    //this is specifically for the Table Element to append the 1,2,3 whether ITable, PTable or PTableTotal.
                    if (type == UIElementType.Table)
                    {
                        // Only the Table type gets the numeric table type plus an underscore
                        // between the prefix and the id; for example, prefix "T", type 3 and id
                        // "x-y" give "T3_x_y".
                        bookMarkName = bookMarkName + tableType.ToString() + "_";
                    }

                    //insert id string
                    bookMarkName += elementId.Replace('-', '_');
                }
                return bookMarkName;
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        /// <summary>
        /// Gets the PrefixString based on the element 
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        private string GetPrefixStringByElementType(UIElementType type)
        {
            string prefix;
            try
            {
                // Unlisted element types map to an empty prefix, so the bookmark name is then just
                // the id with hyphens replaced.
                switch (type)
                {
                    case UIElementType.TableCell:
                        {
                            prefix = "TD_";
                            break;
                        }
                    case UIElementType.Table:
                        {
                            prefix = "T";
                            break;
                        }
                    case UIElementType.TableHeader:
                        {
                            prefix = "TH_";
                            break;
                        }
                    case UIElementType.TableRow:
                        {
                            prefix = "ER_";
                            break;
                        }
                    case UIElementType.Paragraph:
                        {
                            prefix = "PR_";
                            break;
                        }
                    case UIElementType.TitlePage:
                        {
                            prefix = "TP_";
                            break;
                        }
                    default:
                        {
                            prefix = string.Empty;
                            break;
                        }
                }
            }
            catch
            {
                throw;
            }

            return prefix;
        }
    }
}
