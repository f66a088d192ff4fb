using System;
using System.Reflection;
using Galdalin.TrialBalance.Commands.TB;
using Xunit;

public class EnhancedReportPropertiesCommandTests
{
    /// <summary>
    /// Any object with a public ShowUI(string) is accepted, because the command finds the method by
    /// name at run time.
    /// </summary>
    public class FundReport
    {
        public string Shown;
        public void ShowUI(string workpaperGuid) { Shown = workpaperGuid; }
    }

    [Fact]
    public void Invoke_opens_the_reports_properties_for_the_workpaper()
    {
        var report = new FundReport();
        EnhancedReportPropertiesCommand.Invoke("7f1c2b3a-0000-4000-8000-000000000001", report);
        Assert.Equal("7f1c2b3a-0000-4000-8000-000000000001", report.Shown);
    }

    [Fact]
    public void Invoke_on_an_object_without_ShowUI_throws_MissingMethod()
    {
        // An argument without ShowUI surfaces as MissingMethodException rather than a wrapped or
        // swallowed error.
        Assert.Throws<MissingMethodException>(() => EnhancedReportPropertiesCommand.Invoke("wp", new object()));
    }
}
