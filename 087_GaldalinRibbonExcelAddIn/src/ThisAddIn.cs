// The add-in's entry class and its Globals, which Visual Studio generates for an Office add-in (ThisAddIn.cs and
// ThisAddIn.Designer.cs are not in the tree). ExcelRibbon reads the host's Excel application through
// Globals.ThisAddIn.Application; the host hands it over when it initializes the add-in. Office asks the add-in for
// its ribbon (CreateRibbonExtensibilityObject) and for its automation object (RequestComAddInAutomationService: 093's
// communicator joined to the ribbon, which the knowledge-coach workbook finds among Excel's COM add-ins and registers
// with); activating a workbook or a sheet refreshes the ribbon's state.
using System;
using Galdalin.Ribbon.Common;
using Excel = Microsoft.Office.Interop.Excel;

namespace Galdalin.Ribbon.ExcelAddIn
{
    public sealed partial class ThisAddIn : Microsoft.Office.Tools.AddInBase
    {
        internal Excel.Application Application;

        public ThisAddIn(object factory, IServiceProvider serviceProvider)
            : base(factory, serviceProvider, "AddIn", "ThisAddIn")
        {
        }

        protected override void Initialize()
        {
            base.Initialize();
            Application = GetHostItem<Excel.Application>(typeof(Excel.Application), "Application");
            Globals.ThisAddIn = this;
        }

        protected override void FinishInitialization()
        {
            this.Startup += new EventHandler(ThisAddIn_Startup);
            base.FinishInitialization();
        }

        private void ThisAddIn_Startup(object sender, EventArgs e)
        {
            Application.WorkbookActivate += new Excel.AppEvents_WorkbookActivateEventHandler(Application_WorkbookActivate);
            Application.SheetActivate += new Excel.AppEvents_SheetActivateEventHandler(Application_SheetActivate);
        }

        private void Application_WorkbookActivate(Excel.Workbook Wb)
        {
            Ribbon.RefreshRibbonState(Wb);
        }

        private void Application_SheetActivate(object Sh)
        {
            Ribbon.RefreshRibbonStateForSheet(Sh as Excel.Worksheet);
        }

        private ExcelRibbon m_Ribbon;

        internal ExcelRibbon Ribbon
        {
            get { return m_Ribbon ?? (m_Ribbon = new ExcelRibbon()); }
        }

        protected override Microsoft.Office.Core.IRibbonExtensibility CreateRibbonExtensibilityObject()
        {
            return Ribbon;
        }

        protected override object RequestComAddInAutomationService()
        {
            CommunicateOfficeToRibbon communicator = new CommunicateOfficeToRibbon();
            communicator.SetAddInObject(Ribbon);
            return communicator;
        }
    }

    internal sealed partial class Globals
    {
        internal static ThisAddIn ThisAddIn;
    }
}
