using System;
using System.Collections.Generic;
using Galdalin.Ribbon.ExcelAddIn;
using Microsoft.Office.Core;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace Galdalin.Ribbon.ExcelAddIn.Tests
{
    // Plays Excel: starts the add-in the way the Office host does, then calls the ribbon's callbacks.
    public class ExcelHostTests
    {
        private class Host : IServiceProvider, IHostItemProvider
        {
            public readonly FakeExcel Excel = new FakeExcel();
            public object GetService(Type serviceType) { return serviceType == typeof(IHostItemProvider) ? this : null; }
            public object GetHostObject(Type primaryType, string primaryCookie) { return primaryCookie == "Application" ? Excel : null; }
        }

        private class FakeExcel : Excel.Application, CommandBars, CommandBar
        {
            public Excel.Workbook Active;
            public readonly List<object> MacrosRun = new List<object>();
            public string Version { get { return "16.0"; } }
            public Excel.Workbooks Workbooks { get { return null; } }
            public Excel.Workbook ActiveWorkbook { get { return Active; } }
            public CommandBars CommandBars { get { return this; } }
            public CommandBar this[object Index] { get { return this; } }
            public CommandBarControl FindControl(object Type, object Id, object Tag, object Visible, object Recursive) { return null; }
            public object Run(object Macro, object Arg1, object Arg2, object Arg3, object Arg4, object Arg5, object Arg6,
                object Arg7, object Arg8, object Arg9, object Arg10, object Arg11, object Arg12, object Arg13, object Arg14,
                object Arg15, object Arg16, object Arg17, object Arg18, object Arg19, object Arg20, object Arg21,
                object Arg22, object Arg23, object Arg24, object Arg25, object Arg26, object Arg27, object Arg28,
                object Arg29, object Arg30)
            {
                MacrosRun.Add(Macro);
                return "ran";
            }
        }

        private class FakeWorkbook : Excel.Workbook
        {
            public FakeWorkbook(string fullName) { FullName = fullName; }
            public Excel.Application Application { get { return null; } }
            public string FullName { get; private set; }
            public string Name { get { return System.IO.Path.GetFileName(FullName); } }
            public Excel.Sheets Worksheets { get { return null; } }
            public Excel.Styles Styles { get { return null; } }
            public dynamic ActiveSheet { get { return null; } }
            public dynamic CustomDocumentProperties { get { return new object[0]; } }
        }

        private static Host StartAddIn()
        {
            var host = new Host();
            IEntryPoint addIn = new ThisAddIn(null, host);
            addIn.Initialize(host);
            addIn.FinishInitialization();
            return host;
        }

        [Fact]
        public void RibbonNamesTheActiveWorkbookOfTheHost()
        {
            Host host = StartAddIn();
            host.Excel.Active = new FakeWorkbook(" c:\\Binder\\Trial Balance.xlsx ");

            var ribbon = new ExcelRibbon();

            Assert.Equal("C:\\BINDER\\TRIAL BALANCE.XLSX", ribbon.GetDocumentName());
        }

        [Theory]
        [InlineData("c:\\Binder\\Trial Balance.xlsx", "ran")]
        [InlineData("c:\\Program\\Fensatia.xlam", null)]
        public void MacrosRunOnlyWhenTheOpenWorkbookIsNotAnAddInFile(string workbook, string expected)
        {
            Host host = StartAddIn();
            var ribbon = new ExcelRibbon();

            ribbon.CheckAddinLoaded(new FakeWorkbook(workbook));

            Assert.Equal(expected, ribbon.RunMacro("GetActiveWorkSheetName"));
        }
    }
}
