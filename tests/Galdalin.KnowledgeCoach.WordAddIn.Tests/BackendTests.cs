using System;
using System.IO;
using Galdalin.KnowledgeCoach.WordAddin;
using Galdalin.KnowledgeCoach.WordAddIn;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using Xunit;

namespace Galdalin.KnowledgeCoach.VstoFacade
{
    // The back-end entry class the loader looks for; this test assembly is copied under the back-end's file name.
    public class FacadeWordAddin
    {
        public object ThisAddin { get; set; }
        public object CustomTaskPanes { get; set; }
        public object VstoSmartTags { get; set; }
        public object Application { get; set; }
        private int startups;

        public void InternalStartup() { startups++; }

        public object RequestComAddInAutomationService() => ThisAddin?.GetType().Name + "|" + startups;
    }
}

public class BackendTests
{
    [Fact]
    public void Host_start_up_loads_the_back_end_from_the_product_folder_wires_it_and_starts_it_once()
    {
        var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        File.Copy(typeof(BackendTests).Assembly.Location, Path.Combine(folder, "Galdalin.KnowledgeCoach.VstoFacade.dll"));
        Const.P_WM = folder;
        var addIn = (KCAddIn)typeof(KCAddIn).GetConstructors()[0].Invoke(new object[] { null, null });
        Globals.KCAddIn = addIn;
        var started = false;
        addIn.Startup += (s, e) => started = true;

        ((IEntryPoint)addIn).FinishInitialization();
        var automation = Backend.RequestComAddInAutomationService();

        Assert.True(started);
        Assert.Equal("KCAddIn|1", automation);
    }

    // A back-end missing from the product folder stops start-up; nothing is kept, so the next start tries again.
    [Fact]
    public void Start_up_fails_when_the_back_end_is_not_in_the_product_folder_and_keeps_no_instance()
    {
        var instance = typeof(Backend).GetField("instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
        var kept = (Path: Const.P_WM, Instance: instance.GetValue(null));
        var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        Const.P_WM = folder;
        instance.SetValue(null, null);
        try
        {
            Assert.Throws<FileNotFoundException>(() => Backend.InternalStartup());
            Assert.Null(instance.GetValue(null));
        }
        finally
        {
            Const.P_WM = kept.Path;
            instance.SetValue(null, kept.Instance);
        }
    }
}
