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
    }
}
