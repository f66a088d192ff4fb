using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace DalnoNix.Tests
{
    public class BinderPortfolioEngineTests
    {
        // Create copies the workpapers and writes the portfolio's index page from the binder's data beside them: the
        // binder, its tab and the workpaper filed under it (linked in Workpapers/, with its lock shown since that column
        // is on), and the pictures the page shows in images/. The engine's boxes (go on?, then the failed zip) are closed.
        [Fact]
        public void CreateWritesTheIndexPageFromTheBinder()
        {
            string source = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            File.WriteAllText(Path.Combine(source, "{D1}.pdf"), "%PDF-1.4");
            var data = new PortfolioDataManager
            {
                BinderInfoXML = "<binderInfo><binderPropertiesInfo><generalProperties binderID='B-1' binderName='Audit 2026'/><informationProperties workpaperPath='" + source + "'/></binderPropertiesInfo>" +
                    "<documentsList><document ID='{T1}' Name='Cash' Index='A' Type='1' TabID=''/><document ID='{D1}' Name='Bank reconciliation' Index='A-1' Type='20' TabID='{T1}' Ext='pdf' locked='true'/></documentsList>" +
                    "<specialTabsList/><notes/><otherBinderInfo><kcRelated isKCBinder='false' kcBinderID=''/></otherBinderInfo></binderInfo>"
            };
            data.Initialize();
            data.BinderIndexViewOptionsList.Add(new CheckedItem { EnumObject = eBinderViewColumns.eCTRL_CHECKED_LIST_ITEM_LOCKED, ItemChecked = true });
            data.Binder.PortfolioPackageName = "Audit 2026.zip";
            var engine = new BinderPortfolioEngine { DataMgr = data };
            bool done = false;
            var closer = new Thread(() => { while (!done) { Thread.Sleep(500); foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) f.Invoke((Action)f.Close); } }) { IsBackground = true };
            closer.Start();
            try
            {
                engine.ProcessDataForProtfolio();
                string portfolio = engine.PortfolioTempDirectory.FullName;
                string page = File.ReadAllText(Path.Combine(portfolio, "Binder Portfolio Index.html"));
                Assert.Contains("<title>Audit 2026</title>", page);
                Assert.Contains("<img src=\"images/binder.png\"> B-1 Audit 2026", page);
                Assert.Contains("<img src=\"images/tab.png\"> A Cash", page);
                Assert.Contains("<a href=\"Workpapers/A-1 - Bank reconciliation.pdf\">A-1 Bank reconciliation</a> <img src=\"images/locked.png\"", page);
                Assert.True(File.Exists(Path.Combine(portfolio, "Workpapers", "A-1 - Bank reconciliation.pdf")));
                Assert.True(new[] { "binder.png", "tab.png", "pdf.png", "locked.png" }.All(p => File.Exists(Path.Combine(portfolio, "images", p))));
            }
            finally
            {
                done = true;
                closer.Join();
                engine.CleanupTempWorkspace();
                Directory.Delete(source, true);
            }
        }
    }
}
