/*
 * Holds the state for one Excel worksheet report item: the Excel application, workbook and sheet
 * handles, column header maps, the delta generator, the data source and a progress reporter. Load
 * is the entry point. It casts the caller's application object to an Excel Application and passes
 * it, with the file path, to LoadData, timed by a FunctionTimer. ActiveWorkSheet reads the
 * application's active sheet on first use and keeps it until a new sheet is assigned.
 */
using System;
using Microsoft.Office.Interop.Excel;
using System.Reflection;
using Galdalin.TrialBalance.Reports.CommonLibrary;
using Galdalin.TrialBalance.Reports.Interfaces;
using Galdalin.TrialBalance.Reports.UI;
using Galdalin.CommonLibrary.Office;
using Galdalin.CommonLibrary.Interfaces;
using Galdalin.CommonLibrary.Utilities;
using System.Collections.Generic;
using System.Xml.Linq;
using Galdalin.TrialBalance.Reports.Engagement;
using Galdalin.TrialBalance.Reports.Delta;
using Galdalin.CommonLibrary.Tracing;
using System.Windows.Forms;
using Galdalin.TrialBalance.Reports.Resources;

namespace Galdalin.TrialBalance.Reports.Engine.Excel.COM
{
    public partial class ExcelWorkSheetBLItem
    {
        private string m_reportDefinitionXML = string.Empty;
        private Dictionary<string, Range> m_ExcelRowRanges;
        public XElement InstanceXML;
        private int m_LastVisitedRowIndex;
        private IGenerateDelta m_GenerateDelta;
        private IDataSource m_DataSource;
        private XElement m_ColElements;
        private Range m_colHeaderRange;
        /// <summary>
        /// Created at construction, unlike m_ExcelRowRanges, which stays null until something
        /// assigns it.
        /// </summary>
        private Dictionary<string,Range> m_mapColHeaderPosition = new Dictionary<string, Range>();
        private Dictionary<string, string> m_mapColHeaderTagPosition = new Dictionary<string, string>();

        private string localDBPath = string.Empty;
        private Microsoft.Office.Interop.Excel.Application m_Application;
        private Microsoft.Office.Interop.Excel.Workbook m_ActiveWorkBook;
        /// <summary>
        /// System.Type.Missing is what COM interop calls take for optional arguments that are left
        /// out.
        /// </summary>
        private object missing = System.Type.Missing;
        private string m_FullPath = string.Empty;
        private Worksheet m_WorkSheet;

        private double m_ProgressPercentRange = 60;

        private bool m_IsTbWorkpaper = false;

        public bool HasChanged;
        public Worksheet m_ActiveWorkSheet;

        public Worksheet ActiveWorkSheet
        {
            get
            {
                // Needs m_Application to be set when no sheet has been assigned yet. The sheet is
                // cached, so a later switch of sheets in Excel is not seen until this field is
                // reset.
                if (this.m_ActiveWorkSheet == null)
                {
                    this.m_ActiveWorkSheet = m_Application.ActiveWorkbook.ActiveSheet;
                }
                return this.m_ActiveWorkSheet;
            }
            set { this.m_ActiveWorkSheet = value; }
        }

        public bool m_RefreshAll;
        public bool RefreshAll
        {
            get { return m_RefreshAll; }
            set { m_RefreshAll = value; }
        }

        private double TBFundSheetDefaultColWidth;

        private ProgressBarManager progressReporter;

        public ProgressBarManager ProgressBar
        {
            set { this.progressReporter = value; }
            get { return this.progressReporter; }
        }

        public void Load(object application, string fullPath)
        {
            // The timer is disposed when the using block ends, so it measures the whole of
            // LoadData, labelled with the file path.
            using (new FunctionTimer(fullPath))
            {
                // The as cast gives null for an object that is not an Excel Application, and that
                // null is what LoadData then receives.
                Microsoft.Office.Interop.Excel.Application excel = application as Microsoft.Office.Interop.Excel.Application;
                this.LoadData(excel, fullPath);
            }
        }
    }
}
