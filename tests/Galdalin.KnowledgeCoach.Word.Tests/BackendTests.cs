using System;
using System.IO;
using System.Reflection;
using Galdalin.KnowledgeCoach.Word;
using Xunit;

// The workpaper document's back end is loaded from the product folder (HKLM ...\WM AppPath), and the back end's own
// dependencies are resolved from there too. (The document class itself holds WPF windows and cannot load under Mono.)
public class BackendTests
{
    private static readonly MethodInfo Resolve = typeof(Backend).GetMethod("AssemblyResolve", BindingFlags.NonPublic | BindingFlags.Static);

    private static Assembly ResolveIn(string folder, string name)
    {
        string kept = Const.P_WM;
        Const.P_WM = folder;
        try
        {
            return (Assembly)Resolve.Invoke(null, new object[] { null, new ResolveEventArgs(name) });
        }
        finally
        {
            Const.P_WM = kept;
        }
    }

    [Fact]
    public void A_dependency_of_the_back_end_is_loaded_from_the_product_folder()
    {
        var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        File.Copy(typeof(BackendTests).Assembly.Location, Path.Combine(folder, "Galdalin.KnowledgeCoach.Dependency.dll"));

        Assembly loaded = ResolveIn(folder, "Galdalin.KnowledgeCoach.Dependency, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null");

        Assert.Equal(Path.Combine(folder, "Galdalin.KnowledgeCoach.Dependency.dll"), loaded.Location);
    }

    // Culture resources get no answer (the runtime falls back to the neutral ones); a dependency missing from the
    // folder gets no answer either (never an unrelated assembly), so the runtime reports the failure.
    [Fact]
    public void Culture_resources_are_left_to_the_runtime_and_a_missing_dependency_gives_no_assembly()
    {
        var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);

        Assert.Null(ResolveIn(folder, "Galdalin.KnowledgeCoach.Word.resources, Version=1.0.0.0, Culture=de-DE, PublicKeyToken=null"));
        Assert.Null(ResolveIn(folder, "Galdalin.KnowledgeCoach.Missing, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null"));
    }
}
