using System;
using System.IO;
using System.Xml.Linq;
using KCContentUpdate;
using Xunit;

public class PatchExecutorTests
{
    [Fact]
    public void Update_stops_at_the_database_check_and_logs_both_attempts_when_no_server_answers()
    {
        // logFileName is static and shared; a fresh temp name keeps runs apart. The finally block
        // clears it so later code does not log to a deleted file.
        CommonFunctions.logFileName = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".log");
        try
        {
            CommonFunctions.StartLog();

            // This expects no reachable SQL Server: the check retries once, logs both failures,
            // and returns false.
            Assert.False(PatchExecutor.CheckDBConnection());

            var log = File.ReadAllText(CommonFunctions.logFileName);
            Assert.Contains("Log Start Time", log);
            Assert.Contains("No database connection.Retrying....", log);
            Assert.Contains("Connection retry failed !!!", log);
        }
        finally
        {
            File.Delete(CommonFunctions.logFileName);
            CommonFunctions.logFileName = string.Empty;
        }
    }

    // A patch run that cannot open its connection is reported as failed, not as applied.
    [Fact]
    public void Patch_run_without_a_database_is_marked_as_failed()
    {
        CommonFunctions.logFileName = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".log");
        try
        {
            CommonFunctions.StartLog();
            // ErrorOccurred is static, so it is cleared before the run and again afterwards, to
            // keep other tests from seeing this one's failure.
            PatchExecutor.ErrorOccurred = false;

            PatchExecutor.ExecuteUpdatesFromXML();

            Assert.True(PatchExecutor.ErrorOccurred);
        }
        finally
        {
            PatchExecutor.ErrorOccurred = false;
            File.Delete(CommonFunctions.logFileName);
            CommonFunctions.logFileName = string.Empty;
        }
    }

    // A help-file update removes only the temp copies "~KC*!*<title>*.chm" of that title.
    [Fact]
    public void Help_file_update_deletes_only_the_titles_temp_help_files()
    {
        var title = Guid.NewGuid().ToString("N");
        var other = Guid.NewGuid().ToString("N");
        var temp = Path.GetTempPath();
        // Only this name fits "~KC*!*<title>*.chm"; the others differ in title or lack the "!".
        var ours = Path.Combine(temp, "~KC1!" + title + "x.chm");
        var notOurs = Path.Combine(temp, "~KC1!" + other + "x.chm");
        var noBang = Path.Combine(temp, "~KC1" + title + "x.chm");
        foreach (var f in new[] { ours, notOurs, noBang }) File.WriteAllText(f, "");
        try
        {
            PatchExecutor.DeleteCHMFiles(title);

            Assert.False(File.Exists(ours));
            Assert.True(File.Exists(notOurs));
            Assert.True(File.Exists(noBang));
        }
        finally
        {
            foreach (var f in new[] { ours, notOurs, noBang }) File.Delete(f);
        }
    }

    // Patch items read their attributes as "" when the element, the name or the attribute is missing.
    [Theory]
    [InlineData("<item reftag='R1' />", "reftag", "R1")]
    [InlineData("<item reftag='R1' />", "resourcefile", "")]
    [InlineData("<item reftag='R1' />", "", "")]
    [InlineData(null, "reftag", "")]
    public void Patch_attributes_are_never_null(string xml, string name, string expected)
    {
        var element = xml == null ? null : XElement.Parse(xml);

        // GetAttribute is an extension method, so it can be called on a null element and still
        // returns "".
        Assert.Equal(expected, element.GetAttribute(name));
    }

    // The server from the registry (default "(local)") always gets the product's instance appended.
    [Fact]
    public void Connection_goes_to_the_products_instance_and_the_named_database()
    {
        var connection = PatchExecutor.GetConnectionString("KC");

        // Only the part before the password is compared.
        Assert.StartsWith(@"Data Source=(local)\PROFXENGAGEMENT;Initial Catalog=KC;User Id=se;", connection);
    }
}
