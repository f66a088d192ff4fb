/*
 * Keeps three workbook-level defined names for the client name and the period begin and end dates
 * filled with values from the ClientInfo base, and puts formulas that refer to them into the
 * active cell. UpdateStandAloneVariables creates a StorageSheet and the three names if they are
 * absent, fills them through RefreshFields, then hides the sheet. The Insert methods clear a Text
 * format on the active cell and write a formula naming one field, so those cells follow the names.
 * RefreshFields can be called again later to update every such cell at once. Exceptions in these
 * methods are traced and not passed on to the caller.
 */
using System;
using Galdalin.TorreZa.StandAlone;
using Microsoft.Office.Interop.Excel;
using System.Reflection;
using System.Windows.Forms;
using Galdalin.TorreZa.BusinessLogic;
using Galdalin.TorreZa.Excel.Services;
using Galdalin.TorreZa.Excel.Common;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary.Utilities;
using Galdalin.TorreZa.Excel.Helper.Messages;
using Galdalin.CommonLibrary;

namespace Galdalin.TorreZa.Excel.BusinessLogic
{
    #region StandAloneInfo Class

    /// <summary>
    /// Business logic class for Excel StandAlone
    /// </summary>
    public class StandAloneInfo : ClientInfo
    {
        /// <summary>
        /// Type.Missing is passed for every optional COM parameter the Excel calls leave at their
        /// default.
        /// </summary>
        private object m_MissingValue = Type.Missing;

        //constants
        private string KT_CLIENTNAME = "KT_CLIENTNAME";
        /// <summary>
        /// Cells inserted earlier refer to these exact strings, so a changed value leaves those
        /// formulas pointing at a name that no longer exists.
        /// </summary>
        private string KT_BEGINDATE = "KT_CPBDATE";
        private string KT_ENDDATE = "KT_CPEDATE";

        #region Business Methods

        /// <summary>
        /// Create named cells for standalone fields
        /// </summary>
        public void UpdateStandAloneVariables()
        {
            using (FunctionTimer fktTimer = new FunctionTimer(TraceLevel.Info))
            {
                try
                {
                    Worksheet oWS = null;
                    Microsoft.Office.Interop.Excel.Name oName = null;

                    //get or creat StorageSheet
                    try
                    {
                        // The Sheets indexer raises when no sheet has that name; the empty catch
                        // turns that into null so the sheet is created below.
                        oWS = ((Microsoft.Office.Interop.Excel.Worksheet)Globals.ThisWorkbook.Sheets["StorageSheet"]);
                    }
                    catch
                    {
                    }
                    if (oWS == null)
                    {
                        // With all four arguments omitted, Excel adds a single worksheet at its
                        // default position.
                        oWS = (Microsoft.Office.Interop.Excel.Worksheet)Globals.ThisWorkbook.Sheets.Add(m_MissingValue, m_MissingValue, m_MissingValue, m_MissingValue);
                        oWS.Name = "StorageSheet";
                    }

                    //get or creat the storage named cells

                    oName = null;
                    try
                    {
                        // The same lookup-or-null pattern as for the sheet: a missing name raises,
                        // is swallowed, and leads to the Add below.
                        oName = Globals.ThisWorkbook.Names.Item(KT_CLIENTNAME, m_MissingValue, m_MissingValue);
                    }
                    catch
                    {
                    }
                    if (oName == null)
                    {
                        // In R1C1 notation the three names point at rows 1 to 3 of column A on
                        // StorageSheet, one cell each.
                        Globals.ThisWorkbook.Names.Add(KT_CLIENTNAME, "=StorageSheet!R1C1", m_MissingValue, m_MissingValue, m_MissingValue, m_MissingValue, m_MissingValue, m_MissingValue, m_MissingValue, m_MissingValue, m_MissingValue);
                    }

                    oName = null;
                    try
                    {
                        oName = Globals.ThisWorkbook.Names.Item(KT_BEGINDATE, m_MissingValue, m_MissingValue);
                    }
                    catch
                    {
                    }
                    if (oName == null)
                    {
                        Globals.ThisWorkbook.Names.Add(KT_BEGINDATE, "=StorageSheet!R2C1", m_MissingValue, m_MissingValue, m_MissingValue, m_MissingValue, m_MissingValue, m_MissingValue, m_MissingValue, m_MissingValue, m_MissingValue);
                    }

                    oName = null;
                    try
                    {
                        oName = Globals.ThisWorkbook.Names.Item(KT_ENDDATE, m_MissingValue, m_MissingValue);
                    }
                    catch
                    {
                    }
                    if (oName == null)
                    {
                        Globals.ThisWorkbook.Names.Add(KT_ENDDATE, "=StorageSheet!R3C1", m_MissingValue, m_MissingValue, m_MissingValue, m_MissingValue, m_MissingValue, m_MissingValue, m_MissingValue, m_MissingValue, m_MissingValue);
                    }

                    //update with values
                    this.RefreshFields();

                    //hide the sheet
                    oWS.Visible = Microsoft.Office.Interop.Excel.XlSheetVisibility.xlSheetHidden;

                }
                catch (Exception ex)
                {
                    // Errors are only traced, with no message to the user. A failure part way
                    // through can leave the sheet created but still visible, or some names
                    // missing.
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Inserts the ClientName variable into the current cell
        /// </summary>
        public void InsertClientName()
        {
            // A cell formatted as Text ("@") stores a typed formula as literal text, so that
            // format is switched first. Any other format is left as it is.
            try
            {
                //we need to change to general for this
                if (Globals.ThisWorkbook.Application.ActiveCell.NumberFormat.ToString() == "@")
                    Globals.ThisWorkbook.Application.ActiveCell.NumberFormat = "General";

                InsertField(null, KT_CLIENTNAME);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            } 
        }

        /// <summary>
        /// Inserts the ClientBeginDate variable into the current cell
        /// </summary>
        public void InsertClientBeginDate()
        {
            // The same Text check as for the client name, but a date number format is applied
            // instead of General.
            try
            {
                //we need to change to a date format for this
                if (Globals.ThisWorkbook.Application.ActiveCell.NumberFormat.ToString() == "@")
                    Globals.ThisWorkbook.Application.ActiveCell.NumberFormat = "[$-409]MM/dd/yy;@";

                InsertField(null, KT_BEGINDATE);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            } 
        }

        /// <summary>
        /// Inserts the ClientEndDate variable into the current cell
        /// </summary>
        public void InsertClientEndDate()
        {
            // Identical to InsertClientBeginDate except for the name written into the cell.
            try
            {
                //we need to change to a date format for this
                if (Globals.ThisWorkbook.Application.ActiveCell.NumberFormat.ToString() == "@")
                    Globals.ThisWorkbook.Application.ActiveCell.NumberFormat = "[$-409]MM/dd/yy;@";

                InsertField(null, KT_ENDDATE);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            } 
        }

        /// <summary>
        /// Refreshes all fields
        /// </summary>
        public void RefreshFields()
        {
            using (FunctionTimer fktTimer = new FunctionTimer(TraceLevel.Info))
            {
                try
                {
                    Microsoft.Office.Interop.Excel.Name item = null;

                    item = null;
                    try
                    {
                        // A name that is missing raises here and is skipped, so a workbook without
                        // these names leaves them uncreated.
                        item = Globals.ThisWorkbook.Names.Item(KT_CLIENTNAME, m_MissingValue, m_MissingValue);
                    }
                    catch
                    {
                    }
                    if (item != null)
                    {
                        // Assigning Name.Value sets what the name stands for, so every cell
                        // holding =KT_CLIENTNAME shows this text. An empty or whitespace-only name
                        // gives the bracketed placeholder, and a null ClientName throws at Trim,
                        // which also skips both dates.
                        item.Value = (this.ClientName.Trim() != string.Empty ? this.ClientName : "[Client Name]");
                    }

                    item = null;
                    try
                    {
                        item = Globals.ThisWorkbook.Names.Item(KT_BEGINDATE, m_MissingValue, m_MissingValue);
                    }
                    catch
                    {
                    }
                    if (item != null)
                    {
                        // DateTime.MinValue marks an unset date and produces the placeholder. Any
                        // other date is written as text in the current culture's default ToString
                        // form.
                        item.Value = (this.ClientBeginDate != DateTime.MinValue ? this.ClientBeginDate.ToString() : "[Beginning Date]");
                    }

                    item = null;
                    try
                    {
                        item = Globals.ThisWorkbook.Names.Item(KT_ENDDATE, m_MissingValue, m_MissingValue);
                    }
                    catch
                    {
                    }
                    if (item != null)
                    {
                        item.Value = (this.ClientEndDate != DateTime.MinValue ? this.ClientEndDate.ToString() : "[Ending Date]");
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Inserts a constant formula field into the active cell
        /// </summary>
        private void InsertField(object paramFieldType, string fieldText)
        {
            // The cell gets "=" plus the name, for example "=KT_CPBDATE" for the begin date, so it
            // follows the defined name and shows #NAME? if that name has not been created.
            Globals.ThisWorkbook.Application.ActiveCell.FormulaR1C1 = "=" + fieldText;
        }

        protected override void DisplayHelp()
        {
            using (FunctionTimer fktTimer = new FunctionTimer(TraceLevel.Verbose))
            {
                try
                {
                    // The help file is expected in the application folder under the name taken
                    // from the resources.
                    string helpFilename = System.IO.Path.Combine(Globals.ThisWorkbook.ApplicationPath, Helper.Resources.Resources.StandaloneHelpFileName);
                    CommonLibrary.HelpFileManager helpFileManager = new HelpFileManager(helpFilename);
                    // The file is opened at the topic for standalone help, converted from the enum
                    // to its integer value. Any failure, such as a file that cannot be found, is
                    // only traced.
                    helpFileManager.ShowHTMLHelp(Convert.ToInt32(HelpFileManager.KT_HH_HelpTopic.KT_HH_HELP_STANDALONE), 0);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        #endregion Business Methods

    }

    #endregion StandAloneInfo Class

}
