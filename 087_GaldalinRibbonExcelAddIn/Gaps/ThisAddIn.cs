// The add-in's entry class and its Globals, which Visual Studio generates for an Office add-in (ThisAddIn.cs and
// ThisAddIn.Designer.cs are not in the tree). ExcelRibbon reads the host's Excel application through
// Globals.ThisAddIn.Application; the host hands it over when it initializes the add-in.
using System;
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
    }

    internal sealed partial class Globals
    {
        internal static ThisAddIn ThisAddIn;
    }
}
