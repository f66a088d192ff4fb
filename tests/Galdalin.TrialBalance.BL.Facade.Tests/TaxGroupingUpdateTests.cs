using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.Engagement.Common;
using Galdalin.TrialBalance.BL.Facade.LegacyCom.TaxGrpUpd;
using Xunit;

// The facades share one process-wide start-up and context, and their error boxes are modal: one call at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Galdalin.TrialBalance.BL.Facade.Tests
{
    // The install folder that the facades' context reads Aoptx.mdb's path from (the WM key's AppPath). The AOPTX data
    // context takes that path once, so every test of this assembly sets it before its first facade call.
    static class InstallFolder
    {
        public static void Set()
        {
            typeof(WmRegistryLocalMachine).GetProperty("ApplicationPath").SetValue(null, Path.GetTempPath());
        }

        // Runs a facade call while closing the support notices that its error handler shows (modal, on whichever thread
        // the call runs); answers their number.
        public static int ClosingNotices(Action call)
        {
            int shown = 0;
            var done = new System.Threading.ManualResetEvent(false);
            var closer = new System.Threading.Thread(() =>
            {
                while (!done.WaitOne(200))
                {
                    foreach (var f in System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().ToList())
                    {
                        shown++;
                        f.Invoke((Action)f.Close);
                    }
                }
            }) { IsBackground = true };
            closer.Start();
            try { call(); }
            finally { done.Set(); closer.Join(); }
            return shown;
        }
    }

    // TaxGrpUpd.ConvertDB, created and called as its VB caller does: the facade starts up, builds the request (install
    // paths of Aoptx.mdb and the tax grouping update .mdb), runs 097's command, whose updater loads the trial balance
    // from SQL Server; there is none here, so the trial balance has no data model and the update stops there. The
    // facade traces the error, shows it in one support notice and hands it on to its caller; the year it was given stays.
    public class TaxGroupingUpdateTests
    {
        sealed class Lines : TraceListener
        {
            public readonly List<string> All = new List<string>();
            public override void Write(string message) { lock (All) All.Add(message); }
            public override void WriteLine(string message) { lock (All) All.Add(message); }
        }

        public TaxGroupingUpdateTests() { InstallFolder.Set(); }

        [Fact]
        public void ConvertTaxGroupingRunsTheUpdateUpToTheTrialBalanceInSqlServer()
        {
            var level = typeof(GaldalinTrace).Assembly.GetType("Galdalin.CommonLibrary.Tracing.GaldalinTraceLevel");
            level.GetField("_currentTraceLevel", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, uint.MaxValue);
            level.GetField("_cacheExpires", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, DateTime.MaxValue);
            var lines = new Lines();
            Trace.Listeners.Add(lines);
            try
            {
                short gifiMaxYear = 2014;
                var convert = new ConvertDb();
                Assert.Equal(1, InstallFolder.ClosingNotices(() => Assert.Throws<ApplicationException>(() => convert.ConvertTaxGrouping("{0b0e8a39-3f0a-4f6e-9a0a-0c1d2e3f4a5b}", "localhost", true, 2015, 1, 1, ref gifiMaxYear))));
                Assert.Equal(2014, gifiMaxYear);
                Assert.Equal(0, convert.GetPrevYear());
            }
            finally
            {
                Trace.Listeners.Remove(lines);
                level.GetField("_currentTraceLevel", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0u);
            }
            Assert.Contains(lines.All, l => l.Contains("no data model for {0b0e8a39-3f0a-4f6e-9a0a-0c1d2e3f4a5b}"));
        }
    }
}
