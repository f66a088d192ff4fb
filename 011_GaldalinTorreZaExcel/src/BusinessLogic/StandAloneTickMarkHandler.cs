using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TickMarkModel;
using Galdalin.TorreZa.Common;
using Galdalin.TorreZa.Excel.Common;
using Galdalin.TorreZa.Excel.Helper.Messages;
using Microsoft.Office.Core;

namespace Galdalin.TorreZa.Excel.BusinessLogic
{
    /// <summary>
    /// The stand-alone tick marks of the Excel workbook (ThisWorkbook creates it for a stand-alone workpaper, reads
    /// the tick marks of TickMark.mdb into it and shows its definition dialog); the tree holds only the Word
    /// workbook's class of this name (118). As that one: the tick mark toolbar follows the per-user toolbar state and
    /// is emptied when the tick mark data is cleared; the tick mark database is TickMark.mdb in the stand-alone
    /// tick mark folder, opened once.
    /// </summary>
    public class StandAloneTickMarkHandler : TickMarkController
    {
        private CommandBar m_TickMarkToolBar;
        private IDbConnection m_dbConnection;

        public StandAloneTickMarkHandler(CommandBar tickMarkToolBar)
        {
            using (FunctionTimer tracer = new FunctionTimer(3))
            {
                try
                {
                    m_TickMarkToolBar = tickMarkToolBar;
                    Data.OnClearAllTickMark += new EventClearAllTickMarkData(ClearTickMarks);
                    if (m_TickMarkToolBar != null)
                    {
                        m_TickMarkToolBar.Visible = KtRegistryCurrentUser.StandAloneExcelTickmarkToolbarState;
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>The tick mark toolbar.</summary>
        public CommandBar TickMarkToolBar
        {
            get { return m_TickMarkToolBar; }
            set { m_TickMarkToolBar = value; }
        }

        /// <summary>The tick mark database (null, after telling the user, while TickMark.mdb is missing).</summary>
        public IDbConnection TickMarkDBConnection
        {
            get
            {
                using (FunctionTimer tracer = new FunctionTimer(3))
                {
                    try
                    {
                        if (m_dbConnection == null)
                        {
                            string strAccessFile = System.IO.Path.Combine(KtRegistryCurrentUser.TickmarkLocationStandAlone, "TickMark.mdb");
                            if (System.IO.File.Exists(strAccessFile))
                            {
                                m_dbConnection = new System.Data.OleDb.OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + strAccessFile);
                                m_dbConnection.Open();
                            }
                            else
                            {
                                ExcelMessageBox.Show(Galdalin_TorreZa_Excel_MessageResources.Msg_StandAlone_FileNotFound, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                    return m_dbConnection;
                }
            }
        }

        /// <summary>Removes every tick mark button from the toolbar, last first.</summary>
        public void ClearTickMarks()
        {
            using (FunctionTimer tracer = new FunctionTimer(3))
            {
                try
                {
                    object oFalse = false;
                    for (int i = m_TickMarkToolBar.Controls.Count; i >= 1; i--)
                    {
                        m_TickMarkToolBar.Controls[i].Delete(oFalse);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }
    }
}
