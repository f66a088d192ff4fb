using System;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.Reports.Engine.Excel;
using Microsoft.Office.Interop.Excel;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using Galdalin.TrialBalance.Reports.CommonLibrary;
using Galdalin.TrialBalance.Reports.Integration;
using System.Data.SqlClient;
using Galdalin.CommonLibrary;

namespace Galdalin.TrialBalance.Reports.Engine.Excel.COM
{
    /// <summary>
    /// Class that implements the COM interface to communicate with the Excel Addin.
    /// </summary>
    [Guid("9D0CB0A4-E1AD-496A-B3A5-5D314DFA6A47"), ComDefaultInterface(typeof(IExcelReportEngine)), ComVisible(true)]
    public class ThisWorkBookBL : IExcelReportEngine
    {
        /// <summary>
        /// Static Dictionary that holds the Excel File Name as Key and WorkbookBL instance as value.
        /// </summary>
        private static Dictionary<string, ExcelWorkBookBlItem> WorkBookBLList;

        /// <summary>
        /// Excel Application Object, that gets set during the Initail workbook opeing.
        /// </summary>
        public Microsoft.Office.Interop.Excel.Application m_Application;

        /// <summary>
        /// Current Active Instance of the WorkbookBL.
        /// </summary>
        private ExcelWorkBookBlItem m_currentItem;

        #region IExcelReportEngine Members
        /// <summary>
        /// Shows the report UI for the active sheet of the active workbook. Nothing happens when no
        /// workbook is active or when the workbook was never passed to Load, for example when the
        /// file was opened in Excel directly.
        /// </summary>
        public void ShowUI(string wpGuid)
        {
            using (new FunctionTimer(wpGuid))
            {
                try
                {
                    ExcelWorkBookBlItem wbBL = null;


                    // m_Application is assigned only in Load, so this and every later call depends
                    // on Load having run first on this instance.
                    if (m_Application.ActiveWorkbook != null)
                    {
                        // Find the Workbook Instance, that matches with the open Excel Workbook.
                        if (WorkBookBLList.TryGetValue(m_Application.ActiveWorkbook.FullName.Trim().ToUpper(), out wbBL))
                        {
                            // Set the ActiveWorksheet as member variable in the WorkBook Item.
                            
                            wbBL.ActiveWorkSheet = m_Application.ActiveWorkbook.ActiveSheet;

                            // Call the Method to show UI on the Workbook instance for the Active Sheet.
                            wbBL.ShowUI(wpGuid);

                            // Set thhe Current item as this instance.
                            m_currentItem = wbBL;
                        }
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    MessageBox.Show(ex.Message, "MELRILIX ProSystem fx Engagement", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Only echoes the path back in a message box. It touches neither the dictionary nor the
        /// application object.
        /// </summary>
        public void LoadTest(string wbPath)
        {
            MessageBox.Show(wbPath, "MELRILIX ProSystem fx Engagement", 
                MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Registers a workbook under its trimmed, upper-cased full path, so later lookups ignore
        /// case and surrounding spaces. Loading the same path again replaces the old item rather
        /// than adding a second one.
        /// </summary>
        public void Load(object application, string fullPath)
        {
            using (new FunctionTimer(fullPath))
            {
                try
                {
                    ExcelWorkBookBlItem wbBL = null;

                    // Create the static Dictionary, it is null.
                    if (WorkBookBLList == null)
                    {
                        // ShutDown sets the dictionary back to null once it is empty, so it has to
                        // be recreated here on the next load.
                        WorkBookBLList = new Dictionary<string, ExcelWorkBookBlItem>();
                    }

                    //Remove the item(Excel Workbook) is already opened.
                    if (WorkBookBLList.TryGetValue(fullPath.Trim().ToUpper(), out wbBL))
                    {
                        // Remove before Add is required, because Dictionary.Add throws on a
                        // duplicate key and the catch below would then show an error instead of
                        // reloading.
                        WorkBookBLList.Remove(fullPath.Trim().ToUpper());
                    }

                    // Create a new WB BL Instance and Load it.
                    wbBL = new ExcelWorkBookBlItem();
                    // The item is loaded before it is added. If Load throws, the dictionary no
                    // longer holds any entry for this path.
                    wbBL.Load(application, fullPath);

                    // Add the Newly loaded Excel XLS to the BL
                    WorkBookBLList.Add(fullPath.Trim().ToUpper(), wbBL);

                    // Set it as the current item
                    m_currentItem = wbBL;

                    // Set the application object.
                    m_Application = application as Microsoft.Office.Interop.Excel.Application;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    MessageBox.Show(ex.Message, "MELRILIX ProSystem fx Engagement", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Runs startup only for a workbook registered through Load. An unregistered active
        /// workbook is ignored.
        /// </summary>
        public void Startup()
        {
            using (new FunctionTimer())
            {
                try
                {
                    ExcelWorkBookBlItem wbBL = null;
                    if (m_Application.ActiveWorkbook != null)
                    {
                        if (WorkBookBLList.TryGetValue(m_Application.ActiveWorkbook.FullName.Trim().ToUpper(), out wbBL))
                        {
                            wbBL.Startup();
                            m_currentItem = wbBL;
                        }
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    MessageBox.Show(ex.Message, "MELRILIX ProSystem fx Engagement", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Shuts down and forgets the active workbook's item. The key is built the same way as in
        /// Load so the same entry is found.
        /// </summary>
        public void ShutDown()
        {
            using (new FunctionTimer())
            {
                try
                {
                    ExcelWorkBookBlItem wbBL = null;
                    if (m_Application.ActiveWorkbook != null)
                    {
                        // If WorkbookBL has the Excel FileName as key, 
                        // else the user opened an Excel XLS Directly without Opening ProSystemFx.
                        if (WorkBookBLList.TryGetValue(m_Application.ActiveWorkbook.FullName.Trim().ToUpper(), out wbBL))
                        {
                            // The item is shut down before its key is removed. If ShutDown throws,
                            // the entry stays in the dictionary.
                            wbBL.ShutDown();
                            // Remvoe the Item from the Dictionary.
                            WorkBookBLList.Remove(m_Application.ActiveWorkbook.FullName.Trim().ToUpper());
                            wbBL = null;
                            m_currentItem = null;
                        }

                        // Set to null as the Dictionary has no items.
                        if (WorkBookBLList.Count() == 0)
                        {
                            // Dropping the dictionary when it is empty lets the next Load start
                            // from a fresh instance. Any other call that reaches the dictionary
                            // before that Load will find it null.
                            WorkBookBLList = null;
                        }
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    MessageBox.Show(ex.Message, "MELRILIX ProSystem fx Engagement", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Refreshes either every worksheet (refreshAll) or only the active one. Within that scope,
        /// a fund summary sheet is always refreshed. Any other sheet is refreshed only when it is
        /// the first sheet in the workbook.
        /// </summary>
        public void RefreshWorkpaper(string binderGuid, string wpGuid, string lfrGuid, int viewID, int groupViewID, bool refreshAll)
        {
            using (new FunctionTimer(wpGuid))
            {
                try
                {
                    ExcelWorkBookBlItem wbBL = null;
                    // When no workbook is active, the null check further down reports it in a
                    // plain message box.
                    if (m_Application.ActiveWorkbook != null)
                    {
                        //Call the ResetWorkBook method to reset the BL Instance of the Active workbook.
                        ResetWorkBook();

                        // If WorkbookBL has the Excel FileName as key, 
                        // else the user opened an Excel XLS Directly without Opening ProSystemFx.
                        if (WorkBookBLList.TryGetValue(m_Application.ActiveWorkbook.FullName.Trim().ToUpper(), out wbBL))
                        {
                            // In refreshAll mode every worksheet is visited. wbBL.ActiveWorkSheet
                            // is pointed at each one in turn, while ActiveWorkSheetBeforePrint
                            // keeps the sheet the user was on.
                            if (refreshAll)
                            {
                                // Get the Active sheet name, so that it can be reactivated once done!
                                Worksheet activeWS = m_Application.ActiveWorkbook.ActiveSheet;
                                // The name is captured so the user's sheet can be found again
                                // after the loop. It is null only when the active sheet is not a
                                // worksheet.
                                var wpName = (activeWS != null) ? activeWS.Name : null;

                                // OrderBy is stable, so the user's current sheet comes first and
                                // the other worksheets keep their workbook order. Chart sheets are
                                // skipped by OfType.
                                foreach (var item in m_Application.ActiveWorkbook.Sheets.OfType<Worksheet>().OrderBy(s => (s.Name == wpName) ? 0 : 1))
                                {
                                    //Store the Current Active WS before printing.
                                    wbBL.ActiveWorkSheetBeforePrint = activeWS;

                                    wbBL.ActiveWorkSheet = item;
                                    // This flag tells the item that the refresh is part of a
                                    // refresh-all pass rather than a single-sheet refresh.
                                    wbBL.RefreshAll = true;
                                    var strWPName = item.Name;

                                    //Special case to update FSSG and FG WPs even when the WP is Index = 1 and able to print the WP!
                                    if ((strWPName.IsStringEqual("Fund Sub-Group Summary")) ||
                                        (strWPName.IsStringEqual("Fund Group Summary")))
                                    {
                                        // Fund Sub-Group Summary and Fund Group Summary are
                                        // refreshed whatever their position, so their fields stay
                                        // in sync.
                                        wbBL.RefreshWorkpaper(binderGuid, wpGuid, lfrGuid, viewID, groupViewID);
                                    }
                                    else
                                    {
                                        // Other sheets are refreshed only at index 1, except
                                        // "Account Detail" and a sheet named "1". The single-sheet
                                        // branch below excludes only "Account Detail".
                                        if ((item.Index == 1) && (!strWPName.IsStringEqual("Account Detail") && !(strWPName.IsStringEqual("1"))))
                                        {
                                            wbBL.RefreshWorkpaper(binderGuid, wpGuid, lfrGuid, viewID, groupViewID); 
                                        }
                                    }

                                    // Cleared after each sheet so the item never keeps a stale
                                    // reference from the previous iteration.
                                    wbBL.ActiveWorkSheetBeforePrint = null;
                                }

                                //Note: Finally Reactivate the Selected sheet
                                if (wpName != null)
                                {
                                    // The user's sheet is reactivated by name, because the refresh
                                    // may have changed which sheet is active.
                                    m_Application.ActiveWorkbook.Sheets[wpName].Activate();
                                }

                            }
                            else
                            {
                                // Set the ActiveWorksheet as member variable in the WorkBook Item.
                                wbBL.ActiveWorkSheet = m_Application.ActiveWorkbook.ActiveSheet;

                                //Special case to update FSSG and FG WPs    even when the WP is Index = 1, to resync the fields.
                                if ((wbBL.ActiveWorkSheet.Name.IsStringEqual("Fund Sub-Group Summary")) ||
                                    (wbBL.ActiveWorkSheet.Name.IsStringEqual("Fund Group Summary")))
                                {
                                    wbBL.RefreshWorkpaper(binderGuid, wpGuid, lfrGuid, viewID, groupViewID);
                                }
                                else
                                {
                                    // Same rule as the refresh-all branch: only the first sheet is
                                    // refreshed, and "Account Detail" is skipped.
                                    if ((wbBL.ActiveWorkSheet.Index == 1) && (!wbBL.ActiveWorkSheet.Name.IsStringEqual("Account Detail")))
                                    {
                                        wbBL.RefreshWorkpaper(binderGuid, wpGuid, lfrGuid, viewID, groupViewID);
                                    }
                                }
                            }

                            // Set thhe Current item as this instance.
                            m_currentItem = wbBL;
                        }
                    }

                    // Checked again after the work, so a null active workbook is reported even
                    // though the block above did nothing.
                    if (m_Application.ActiveWorkbook == null)
                    {
                        MessageBox.Show("Inside Report Engine: WorkBook is NULL");
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    MessageBox.Show(ex.Message, "MELRILIX ProSystem fx Engagement", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
        
        /// <summary>
        /// Resets the registered item of the active workbook. RefreshWorkpaper calls this first, so
        /// each refresh starts from a reset item. Its own catch means a failure here shows a
        /// message and the refresh still continues.
        /// </summary>
        public void ResetWorkBook()
        {
            using (new FunctionTimer())
            {
                try
                {
                    ExcelWorkBookBlItem wbBL = null;
                    if (m_Application.ActiveWorkbook != null)
                    {
                        // If WorkbookBL has the Excel FileName as key, 
                        // else the user opened an Excel XLS Directly without Opening ProSystemFx.
                        if (WorkBookBLList.TryGetValue(m_Application.ActiveWorkbook.FullName.Trim().ToUpper(), out wbBL))
                        {
                            wbBL.ResetWorkBook();
                        }
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    MessageBox.Show(ex.Message, "MELRILIX ProSystem fx Engagement", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Creates a report in a separate app domain. The braces are stripped from the three GUIDs
        /// before they are handed to that domain.
        /// </summary>
        [Obsolete()]
        public void ShowFundUIForNewReport(string binderGuid, string wpGuid, string lfrGuid, int defaultGroupinglistIntID, short viewIntID)
        {
            using (new FunctionTimer(wpGuid))
            {
                try
                {
                    // Remove the { and } as it causes issue while passing in the App Domain!
                    binderGuid = binderGuid.Replace("{", string.Empty)
                                       .Replace("}", string.Empty);

                    // Braces are stripped with Replace on each GUID in turn. A null GUID throws
                    // here and is reported by the general catch.
                    lfrGuid = lfrGuid.Replace("{", string.Empty)
                                       .Replace("}", string.Empty);

                    wpGuid = wpGuid.Replace("{", string.Empty)
                                       .Replace("}", string.Empty);

                    // Call the CreateReport method in ReportIntegration to create the report in a separate App Domain.
                    AppDomainExtensions.ExecuteInSeperateAppDomain(
                        new[]
                        {
                            new Tuple<string, object>("binderGuid", binderGuid),
                            new Tuple<string, object>("lfrGuid", lfrGuid),
                            new Tuple<string, object>("wpGuid", wpGuid),
                            new Tuple<string, object>("defaultGroupinglistIntID", defaultGroupinglistIntID),
                            new Tuple<string, object>("viewIntID", viewIntID)
                        },
                        () =>
                        {
                            // Values cross into the other domain through SetData/GetData under
                            // fixed names. Each name and cast here must match the tuple list
                            // above.
                            var binder = (string)AppDomain.CurrentDomain.GetData("binderGuid");
                            var lfr = (string)AppDomain.CurrentDomain.GetData("lfrGuid");
                            var wp = (string)AppDomain.CurrentDomain.GetData("wpGuid");
                            var groupingListId = (int)AppDomain.CurrentDomain.GetData("defaultGroupinglistIntID");
                            // viewIntID is boxed as a short, so the unboxing cast must be short.
                            // Casting to int would throw InvalidCastException.
                            var viewId = (short)AppDomain.CurrentDomain.GetData("viewIntID");
                            new ReportIntegration().CreateReport(binder, lfr, wp, groupingListId, viewId);
                        });
                }
                catch (SqlException sqlX)
                {
                    // A SqlException is only traced, with no message box shown.
                    GaldalinTrace.WriteException(sqlX);
                    // No need to show this message, as the CU already will have a Message to show
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    MessageBox.Show(ex.Message, "MELRILIX ProSystem fx Engagement", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Same argument cleanup as the app-domain variant, but CreateReport runs in the current
        /// domain.
        /// </summary>
        public void CreateReportFromUI(string binderGuid, string wpGuid, string lfrGuid, int defaultGroupinglistIntID, short viewIntID)
        {
            using (new FunctionTimer(wpGuid))
            {
                try
                {
                    // Remove the { and } as it causes issue while passing in the App Domain!
                    binderGuid = binderGuid.Replace("{", string.Empty)
                                       .Replace("}", string.Empty);

                    lfrGuid = lfrGuid.Replace("{", string.Empty)
                                       .Replace("}", string.Empty);

                    wpGuid = wpGuid.Replace("{", string.Empty)
                                       .Replace("}", string.Empty);



                    //Call the CreateReport method of the ReportIntegration class to create the UI for the Replaced Workpaper.
                    var reportIntegration = new ReportIntegration();
                    reportIntegration.CreateReport(binderGuid, 
                                                lfrGuid, 
                                                wpGuid, 
                                                defaultGroupinglistIntID, 
                                                viewIntID);
                }
                catch (SqlException sqlX)
                {
                    // As above, SQL errors are traced without a message box.
                    GaldalinTrace.WriteException(sqlX);
                    // No need to show this message, as the CU already will have a Message to show
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    MessageBox.Show(ex.Message, "MELRILIX ProSystem fx Engagement", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Creates the trial balance view in a separate app domain, then resets the integration
        /// object before that domain is left.
        /// </summary>
        public void CreateTBViewWorkBook(string binderGuid, string wpGuid, string lfrGuid, int groupingListID, short viewIntID)
        {
            using (new FunctionTimer(wpGuid))
            {
                try
                {
                    binderGuid = binderGuid.Replace("{", string.Empty)
                                   .Replace("}", string.Empty);

                    lfrGuid = lfrGuid.Replace("{", string.Empty)
                                       .Replace("}", string.Empty);

                    wpGuid = wpGuid.Replace("{", string.Empty)
                                       .Replace("}", string.Empty);

                    AppDomainExtensions.ExecuteInSeperateAppDomain(
                        new[]
                        {
                            new Tuple<string, object>("binderGuid", binderGuid),
                            new Tuple<string, object>("lfrGuid", lfrGuid),
                            new Tuple<string, object>("wpGuid", wpGuid),
                            new Tuple<string, object>("groupingListID", groupingListID),
                            new Tuple<string, object>("viewIntID", viewIntID)
                        },
                        () =>
                        {
                            var binder = (string)AppDomain.CurrentDomain.GetData("binderGuid");
                            var lfr = (string)AppDomain.CurrentDomain.GetData("lfrGuid");
                            var wp = (string)AppDomain.CurrentDomain.GetData("wpGuid");
                            // The key here is "groupingListID", unlike the
                            // "defaultGroupinglistIntID" key used by the other methods. The name
                            // must match the tuple above.
                            var groupingListId = (int)AppDomain.CurrentDomain.GetData("groupingListID");
                            var viewId = (short)AppDomain.CurrentDomain.GetData("viewIntID");
                            var reportIntegration = new ReportIntegration();
                            reportIntegration.CreateTBView(binder, lfr, wp, groupingListId, viewId);
                            reportIntegration.Reset();
                        });

                    // Shown only after the app-domain call returns without throwing. Any exception
                    // skips this and goes to the catch.
                    MessageBox.Show("TB View workpaper created in the binder.", "MELRILIX ProSystem fx Engagement", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    MessageBox.Show(ex.Message, "MELRILIX ProSystem fx Engagement", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// New Method created in the COM Interface to Show the UI for JE Report.
        /// </summary>
        /// <param name="binderGuid">Binder GUID</param>
        /// <param name="lfrGuid">Linked Financials GUID</param>
        /// <param name="wpGuid">Workpaper Global GUID</param>
        /// <param name="defaultGroupinglistIntID">Default Grouping List ID against which the Report will be generated.</param>
        public void ShowFundUIForJEReport(string binderGuid, string lfrGuid, string wpGuid, int defaultGroupinglistIntID)
        {
            // Creates the journal entry report in a separate app domain. No view ID is taken; a
            // fixed view of 1 is passed instead.
            using (new FunctionTimer(wpGuid))
            {
                try
                {
                    // Remove the { and } as it causes issue while passing in the App Domain!
                    binderGuid = binderGuid.Replace("{", string.Empty)
                                       .Replace("}", string.Empty);

                    lfrGuid = lfrGuid.Replace("{", string.Empty)
                                       .Replace("}", string.Empty);

                    wpGuid = wpGuid.Replace("{", string.Empty)
                                       .Replace("}", string.Empty);

                    //Call the CreateJEReport of the  ReportIntegration class 
                    // to create the UI for the Replaced Workpaper in Journal Entry.
                    AppDomainExtensions.ExecuteInSeperateAppDomain(
                        new[]
                        {
                            new Tuple<string, object>("binderGuid", binderGuid),
                            new Tuple<string, object>("lfrGuid", lfrGuid),
                            new Tuple<string, object>("wpGuid", wpGuid),
                            new Tuple<string, object>("defaultGroupinglistIntID", defaultGroupinglistIntID)
                        },
                        () =>
                        {
                            var binder = (string)AppDomain.CurrentDomain.GetData("binderGuid");
                            var lfr = (string)AppDomain.CurrentDomain.GetData("lfrGuid");
                            var wp = (string)AppDomain.CurrentDomain.GetData("wpGuid");
                            // The grouping list ID is boxed as int, so it is unboxed as int.
                            var groupingListId = (int)AppDomain.CurrentDomain.GetData("defaultGroupinglistIntID");
                            var reportIntegration = new ReportIntegration();
                            // The view argument is fixed at 1 for the journal entry report.
                            reportIntegration.CreateJEReport(binder, lfr, wp, groupingListId, (short)1);
                            reportIntegration.Reset();
                        });
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    MessageBox.Show(ex.Message, "MELRILIX ProSystem fx Engagement", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        ///  Copy the original tb link & paste it on active worksheet.
        /// </summary>
        /// <param name="binderGuid">Binder Guid</param>
        public void Copy_TB_Link(string binderGuid, string wpGuid, string lfrGuid)
        {
            // Delegates the trial balance link copy to the active workbook's registered item.
            // Unregistered workbooks are ignored.
            using (new FunctionTimer())
            {
                try
                {
                    ExcelWorkBookBlItem wbBL = null;
                    if (m_Application.ActiveWorkbook != null)
                    {
                        // If WorkbookBL has the Excel FileName as key, 
                        // else the user opened an Excel XLS Directly without Opening ProSystemFx.
                        if (WorkBookBLList.TryGetValue(m_Application.ActiveWorkbook.FullName.Trim().ToUpper(), out wbBL))
                        {
                            wbBL.CopyTbLink(binderGuid, wpGuid, lfrGuid);
                            // The copy becomes the current item only if CopyTbLink completes
                            // without throwing.
                            m_currentItem = wbBL;
                        }
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    MessageBox.Show(ex.Message, "MELRILIX ProSystem fx Engagement", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }


        #endregion
    }
}
