/*
 * Builds and writes an HTML log for a template-generation run. CreateViewer makes an HTMLLogViewer
 * whose file is named from the current date and time and placed on the user's desktop. It adds
 * table styles and sets up a summary table and a workpaper table, each with a bold header row.
 * Write then adds the created and failed counts as a row under the summary header, sizes the
 * viewer to half the primary screen and flushes the file; View shows the viewer modally. Write and
 * View need the non-null viewer returned by CreateViewer, and Write finds the summary table by the
 * ID that CreateViewer gave it.
 */
using System;
using System.Text;
using System.Windows.Forms;

using Microsoft.Office.Interop.Excel; 
using Microsoft.Office.Interop.Word; 

using Excel = Microsoft.Office.Interop.Excel; 
using Galdalin.CommonLibrary;

using EXCEL = Microsoft.Office.Interop.Excel;
using System.Runtime.InteropServices;

using Galdalin.TorreZa.DataAccess;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TorreZa.GenerateTemplates
{
    [global::System.Runtime.InteropServices.ComVisible(false)]
    static class GenerateTemplatesLog
    {
        #region Constant Values
        /// <summary>
        /// The format slots are year, month, day, hour, minute and second. The leading backslash
        /// lets the result be appended straight to the desktop folder path.
        /// </summary>
        private const string strLogFile = "\\GenerateTemplates_{0}{1}{2}_{3}{4}{5}_log.htm";
        #endregion

        #region View + Create + Write Methods
        /// <summary>
        /// Shows the viewer as a modal dialog. A failure is traced and reported to the user in an
        /// error box, not rethrown.
        /// </summary>
        public static void View(HTMLLogViewer htmlViewer)
        {
            using (FunctionTimer objFunctionTimer = new FunctionTimer())
            {
                try
                {
                    htmlViewer.ShowDialog();
                }
                catch(System.Exception x)
                {
					GaldalinTrace.WriteException(x);
					KtMessageBox.ShowError("Error creating log:  " + x.Message);

                    htmlViewer = null;
                }
            }
        }
        /// <summary>
        /// Returns a ready viewer, or null if any step throws, after tracing the exception and
        /// showing an error box.
        /// </summary>
        public static HTMLLogViewer CreateViewer()
        {
            using (FunctionTimer objFunctionTimer = new FunctionTimer())
            {
                HTMLLogViewer htmlViewer = null;

                bool bHTMLLoggingON;

                try
                {
                    htmlViewer = new HTMLLogViewer();
                    bHTMLLoggingON = true;

                    htmlViewer = new HTMLLogViewer();

                    StringBuilder strHTMLFile = new StringBuilder();

                    // Each part is padded to two digits by hand, so a month of 3 becomes "03"
                    // while 12 stays "12". The year is used unpadded.
                    string strFileMonth = (System.DateTime.Today.Month.ToString().Length != 1) ? System.DateTime.Today.Month.ToString() : '0' + System.DateTime.Today.Month.ToString();
                    string strFileDay = (System.DateTime.Today.Day.ToString().Length != 1) ? System.DateTime.Today.Day.ToString() : '0' + System.DateTime.Today.Day.ToString();
                    string strFileHour = (System.DateTime.Now.Hour.ToString().Length != 1) ? System.DateTime.Now.Hour.ToString() : '0' + System.DateTime.Now.Hour.ToString();
                    string strFileMin = (System.DateTime.Now.Minute.ToString().Length != 1) ? System.DateTime.Now.Minute.ToString() : '0' + System.DateTime.Now.Minute.ToString();
                    string strFileSec = (System.DateTime.Now.Second.ToString().Length != 1) ? System.DateTime.Now.Second.ToString() : '0' + System.DateTime.Now.Second.ToString();

                    strHTMLFile.AppendFormat(strLogFile, System.DateTime.Today.Year, strFileMonth, strFileDay, strFileHour, strFileMin, strFileSec);

                    // The log file goes on the current user's desktop; only the file name is set
                    // here.
                    htmlViewer.Filename = System.Environment.GetFolderPath(System.Environment.SpecialFolder.DesktopDirectory) + strHTMLFile.ToString();

                    // APPLY STYLES TO TABLES IF LOGGING IS ON //
                    if (bHTMLLoggingON)
                    {
                        #region HTML Logging
                        // These rules style the tables that are given the "listing" class below.
                        htmlViewer.AddStyle("table.listing { font-family: Verdana; font-weight: normal; font-size: 11px; color: #404040; background-color: #fafafa; border: 1px #6699CC solid; border-collapse: collapse; border-spacing: 0px; margin-top: 0px;}");
                        htmlViewer.AddStyle("table.listing tr { border-top: 1px solid #ddd } ");
                        htmlViewer.AddStyle("table.listing tr.even { background-color: #fcfcfc } ");
                        htmlViewer.AddStyle("table.listing tr.odd { background-color: #f7f7f7 } ");
                        htmlViewer.AddStyle("table.listing td { border-bottom: 1px dotted #6699CC; font-family: Verdana, sans-serif, Arial; font-weight: normal; font-size: 11px; color: #404040; background-color: white; text-align: left; padding-left: 3px;} ");

                        // SET UP LOG VIEWER TABLE TO RECORD HISTORY OF INSTALL // 
                        // - INSTALL SUMMARY TABLE - //
                        HTMLLogViewer.HTML_Table htmlSummaryTable = new HTMLLogViewer.HTML_Table();
                        // "tableSummary" is the ID that Write uses to add the count row, so the
                        // two must change together.
                        htmlSummaryTable.strID = "tableSummary";
                        htmlSummaryTable.strClass = "listing";
                        htmlSummaryTable.strTitle = "Summary Report";
                        htmlViewer.AddTable(htmlSummaryTable);

                        HTMLLogViewer.HTML_Table_Row htmlSummaryRow_Header = new HTMLLogViewer.HTML_Table_Row();
                        htmlSummaryRow_Header.strID = "rowSummaryHeader";
                        // The header row is added before its cells, because AddTableCell names the
                        // table and the row by ID.
                        htmlViewer.AddTableRow("tableSummary", htmlSummaryRow_Header);
                        HTMLLogViewer.HTML_Table_Cell htmlSummaryCell_TitleCount = new HTMLLogViewer.HTML_Table_Cell();
                        htmlSummaryCell_TitleCount.strText = "Successful Templates";
                        htmlSummaryCell_TitleCount.Bold = true;
                        htmlViewer.AddTableCell("tableSummary", htmlSummaryRow_Header.strID, htmlSummaryCell_TitleCount);
                        HTMLLogViewer.HTML_Table_Cell htmlSummaryCell_FailCount = new HTMLLogViewer.HTML_Table_Cell();
                        htmlSummaryCell_FailCount.Bold = true;
                        htmlSummaryCell_FailCount.strText = "Failed Templates";
                        htmlViewer.AddTableCell("tableSummary", htmlSummaryRow_Header.strID, htmlSummaryCell_FailCount);

                        // - WORKPAPER DETAILS TABLE - //
                        HTMLLogViewer.HTML_Table htmlWPTable = new HTMLLogViewer.HTML_Table();
                        // The header cells below give this table three columns: Filename, Status
                        // and Details.
                        htmlWPTable.strID = "tableWPReport";
                        htmlWPTable.strClass = "listing";
                        htmlWPTable.strTitle = "Worpaper Report";
                        htmlViewer.AddTable(htmlWPTable);

                        HTMLLogViewer.HTML_Table_Row htmlWPRow_Header = new HTMLLogViewer.HTML_Table_Row();
                        htmlWPRow_Header.strID = "rowFiles";
                        htmlWPRow_Header.strClass = "listing";
                        htmlViewer.AddTableRow("tableWPReport", htmlWPRow_Header);
                        HTMLLogViewer.HTML_Table_Cell htmlWPCell_Install = new HTMLLogViewer.HTML_Table_Cell();
                        htmlWPCell_Install.strText = "Filename";
                        htmlWPCell_Install.Bold = true;
                        htmlViewer.AddTableCell("tableWPReport", htmlWPRow_Header.strID, htmlWPCell_Install);
                        HTMLLogViewer.HTML_Table_Cell htmlWPCell_Status = new HTMLLogViewer.HTML_Table_Cell();
                        htmlWPCell_Status.strText = "Status";
                        htmlWPCell_Status.Bold = true;
                        htmlViewer.AddTableCell("tableWPReport", htmlWPRow_Header.strID, htmlWPCell_Status);
                        HTMLLogViewer.HTML_Table_Cell htmlWPCell_Details = new HTMLLogViewer.HTML_Table_Cell();
                        htmlWPCell_Details.strText = "Details";
                        htmlWPCell_Details.Bold = true;
                        htmlViewer.AddTableCell("tableWPReport", htmlWPRow_Header.strID, htmlWPCell_Details);
                        #endregion
                    }
                }
                catch(System.Exception x)
                {
					GaldalinTrace.WriteException(x);
					KtMessageBox.ShowError("Error creating log:  " + x.Message);
					htmlViewer = null;
                }

                return htmlViewer;
            }
        }
        /// <summary>
        /// Adds one row under the summary header, with nTemplatesCreated in the "Successful
        /// Templates" column and nTemplatesFailed in the "Failed Templates" column, matching the
        /// cell order set in CreateViewer. htmlViewer must not be null, and unlike the other
        /// methods, this one does not catch exceptions.
        /// </summary>
        public static void Write(HTMLLogViewer htmlViewer, int nTemplatesCreated, int nTemplatesFailed)
        {
            using (FunctionTimer objFunctionTimer = new FunctionTimer())
            {
                HTMLLogViewer.HTML_Table_Row htmlSummaryRow_Details = new HTMLLogViewer.HTML_Table_Row();
                htmlSummaryRow_Details.strID = "rowSummaryDetails";
                htmlViewer.AddTableRow("tableSummary", htmlSummaryRow_Details);
                HTMLLogViewer.HTML_Table_Cell htmlSummaryCell_TitleCountDetails = new HTMLLogViewer.HTML_Table_Cell();
                htmlSummaryCell_TitleCountDetails.strText = nTemplatesCreated.ToString();
                htmlViewer.AddTableCell("tableSummary", htmlSummaryRow_Details.strID, htmlSummaryCell_TitleCountDetails);
                HTMLLogViewer.HTML_Table_Cell htmlSummaryCell_FailCountDetails = new HTMLLogViewer.HTML_Table_Cell();
                htmlSummaryCell_FailCountDetails.strText = nTemplatesFailed.ToString();
                htmlViewer.AddTableCell("tableSummary", htmlSummaryRow_Details.strID, htmlSummaryCell_FailCountDetails);

                int i, j;

                // Uses half the working area of the primary screen, so a 1920 by 1040 working area
                // gives a 960 by 520 viewer placed at the top-left corner.
                i = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width / 2;
                j = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height / 2;
                htmlViewer.SetBounds(0, 0, i, j);

                // Called last, after the count row and the size are set.
                htmlViewer.FlushFile();

            }
        }
        #endregion
    }
}
