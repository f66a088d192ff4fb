using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
namespace Galdalin.TrialBalance.Reports.Integration.Tests
{
    public class ScratchProbe
    {
        [Fact]
        public void Probe()
        {
            var timer = new Timer { Interval = 300 };
            timer.Tick += (s, e) =>
            {
                foreach (var f in Application.OpenForms.Cast<Form>().ToList())
                {
                    var fld = f.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                    File.AppendAllText("/tmp/probe147.log", f.GetType().Name + ": " + f.Text + " | " + (fld == null ? "" : fld.GetValue(f)) + "\n---\n");
                    f.Close();
                }
            };
            timer.Start();
            try
            {
                var r = new ReportIntegration().CreateEmptyReport("<report type=\"TBReport\" name=\"TB Report\"><parameters><parameter name=\"rptdefnname\" value=\"TB REPORT\" /></parameters></report>", null);
                File.AppendAllText("/tmp/probe147.log", "returned " + r + "\n");
            }
            catch (Exception e) { File.AppendAllText("/tmp/probe147.log", "threw " + e + "\n"); }
            finally { timer.Stop(); }
        }
    }
}
