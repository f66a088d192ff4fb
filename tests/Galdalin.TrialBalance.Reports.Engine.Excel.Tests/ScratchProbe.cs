using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using Xunit;
using Xunit.Abstractions;
namespace Galdalin.TrialBalance.Reports.Engine.Excel.Tests
{
    public class ScratchProbe
    {
        readonly ITestOutputHelper o; public ScratchProbe(ITestOutputHelper o){this.o=o;}
        static void Texts(System.Windows.Forms.Control c, System.Text.StringBuilder sb){ sb.AppendLine(c.Text); foreach (System.Windows.Forms.Control k in c.Controls) Texts(k, sb);} 
        [Fact]
        public void Probe()
        {
            new System.Threading.Thread(() => { while (true) { System.Threading.Thread.Sleep(1500); try { foreach (System.Windows.Forms.Form f in System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().ToList()) { var sb = new System.Text.StringBuilder(); Texts(f, sb); File.AppendAllText("/tmp/probe92.box", sb + "\n----\n"); f.BeginInvoke((Action)(() => f.Close())); } } catch (Exception e) { File.AppendAllText("/tmp/probe92.box", e + "\n"); } } }) { IsBackground = true }.Start();
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xlsx");
            var instance = new Galdalin.TrialBalance.Reports.Engine.ReportInstanceXML().ReportInstanceDoc;
            File.AppendAllText("/tmp/probe92.log", (instance.ToString()) + "\n");
            var p = new XElement("report", new XAttribute("name", "TB Report"), new XAttribute("type", "TBReport"), new XElement("parameters"));
            try { new OpenXMLRender().RenderReport(path, null, instance, p); File.AppendAllText("/tmp/probe92.log", ("RenderReport OK") + "\n"); }
            catch (Exception e) { File.AppendAllText("/tmp/probe92.log", ("RenderReport: " + e) + "\n"); }
            try { new OpenXMLRender().RenderWorkpaper(path, null, new System.Collections.Generic.List<XElement>{instance}, new System.Collections.Generic.List<XElement>{p}); File.AppendAllText("/tmp/probe92.log", ("RenderWorkpaper OK") + "\n"); }
            catch (Exception e) { File.AppendAllText("/tmp/probe92.log", ("RenderWorkpaper: " + e) + "\n"); }
        }
    }
}
