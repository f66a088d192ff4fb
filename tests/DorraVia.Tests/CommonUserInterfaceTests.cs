using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DorraVia.InsertMultipleWPsLib;
using Xunit;

namespace DorraVia.Tests
{
    public class CommonUserInterfaceTests
    {
        // The dialog's input must be well-formed XML: on anything else the call traces the failure and
        // answers an empty selection instead of throwing to its COM caller.
        [Theory]
        [InlineData("<selectedWorkpapers><selectedWP>")]
        [InlineData("not xml")]
        public void ShowInsertMultipleWPDialog_MalformedXml_ReturnsEmptySelection(string xml)
        {
            ICommonUserInterface ui = new CCommonUserInterface();

            string result = ui.ShowInsertMultipleWPDialog(xml, "{11111111-1111-1111-1111-111111111111}", "{22222222-2222-2222-2222-222222222222}", "/tmp");

            Assert.Equal(string.Empty, result);
        }

        // The insert-multiple-workpapers dialog is built from the caller's selection (its help bubble comes from the
        // part's image table); its load, which reads the binder from SQL Server, is not run here.
        [Fact]
        public void TheInsertMultipleWorkpapersDialogIsBuiltFromTheSelection()
        {
            var xml = new System.Xml.XmlDocument();
            xml.LoadXml("<selectedWorkpapers><selectedWP wpDotExt=\".docx\"><wpIndex>A1</wpIndex></selectedWP></selectedWorkpapers>");

            using (var dialog = new MultipleGrid(xml, "{11111111-1111-1111-1111-111111111111}", "{22222222-2222-2222-2222-222222222222}", "/tmp"))
            {
                Assert.NotNull(((System.Windows.Forms.Label)dialog.Controls.Find("_helpIconLabel", true)[0]).Image);
            }
        }

        // Two workpapers in the old XML form (no option elements) and one in the new form (KeepProgramSteps), shown as
        // the call shows them: the grid reads them through the part's data-set schema, one row each; its load then
        // stops at the binder's tabs (no SQL Server here), whose failure is the one box shown, and closes the dialog.
        [Fact]
        public void TheDialogsGridHoldsOneRowPerSelectedWorkpaperInEitherXmlForm()
        {
            var xml = new System.Xml.XmlDocument();
            xml.LoadXml("<selectedWorkpapers>" +
                "<selectedWP wpDotExt=\".docx\"><wpIndex>A1</wpIndex><workpaperName>Cash</workpaperName><rollForward>0</rollForward><workpaperType>2</workpaperType></selectedWP>" +
                "<selectedWP wpDotExt=\".xlsx\"><wpIndex>B1</wpIndex><workpaperName>Receivables</workpaperName><rollForward>1</rollForward><workpaperType>2</workpaperType></selectedWP>" +
                "<selectedWP wpDotExt=\".docx\"><wpIndex>C1</wpIndex><workpaperName>Planning</workpaperName><rollForward>5</rollForward><workpaperType>2000</workpaperType><KeepProgramSteps>true</KeepProgramSteps></selectedWP>" +
                "</selectedWorkpapers>");
            var boxes = new List<string>();
            var closer = new Timer { Interval = 500 };
            closer.Tick += (s, e) => { foreach (var f in Application.OpenForms.Cast<Form>().Where(w => !(w is MultipleGrid)).ToList()) { boxes.Add(f.Text); f.Close(); } };

            using (var dialog = new MultipleGrid(xml, "{11111111-1111-1111-1111-111111111111}", "{22222222-2222-2222-2222-222222222222}", "/tmp"))
            {
                closer.Start();
                Assert.Equal(DialogResult.Cancel, dialog.ShowDialog());
                closer.Stop();

                var grid = (DevExpress.XtraGrid.GridControl)dialog.Controls.Find("gridControlSelectedWPs", true)[0];
                Assert.Equal(new[] { "A1 Cash", "B1 Receivables", "C1 Planning" },
                             ((DataTable)grid.DataSource).Rows.Cast<DataRow>().Select(r => r["wpIndex"] + " " + r["workpaperName"]));
            }
            Assert.Single(boxes);
        }
    }
}
