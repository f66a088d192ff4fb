using System;
using System.Collections.Generic;
using System.IO;
using Galdalin.TrialBalance.BL.Models.Integration;
using Galdalin.TrialBalance.BL.Tickmarks;
using Xunit;

// Tickmark export and import (an .azg archive of the tickmark database and the tickmarks' images).
public class TickmarkTests
{
    /// <summary>
    /// One object serves as both the tickmark data and the file system. Members the tests do not
    /// expect to be used throw NotSupportedException, so any use of them fails the test.
    /// </summary>
    private sealed class TickmarkStore : ITickmarkData, ITickmarkFilsystem
    {
        public List<TickmarkDataModel> Tickmarks = new List<TickmarkDataModel>();
        public bool Fail;
        public string TickmarkDatabaseDirectory { get; set; }
        public string TickmarkMdbPath => Path.Combine(TickmarkDatabaseDirectory, Constants.TickmarkMdbFileName);

        public List<TickmarkDataModel> AllTickmarks()
        {
            // Fail makes reading the tickmark database throw.
            if (Fail) throw new InvalidOperationException("tickmark database cannot be read");
            return Tickmarks;
        }

        public int InsertNewTickmark(int tickmarkId, string name, string description, string filename) { throw new NotSupportedException(); }
        public int UpdateTickmark(int tickmarkId, string name, string description, string filename) { throw new NotSupportedException(); }
        public int DeleteTickmark(int tickmarkId) { throw new NotSupportedException(); }
        public int NewTickmarkId() { throw new NotSupportedException(); }
        public bool TickmarkExists(int tickmarkId) { throw new NotSupportedException(); }
        public bool TickmarkNameIsUsed(int? excludeTickmarkId, string name) { throw new NotSupportedException(); }
        public bool SchemaIsValid(string tickmarkMdbPath) { throw new NotSupportedException(); }
        public bool ShowIndexColumnExists() { throw new NotSupportedException(); }
        public void AddShowIndexColumn() { throw new NotSupportedException(); }
        public void CopyImageFileToDbPath(string filePath) { throw new NotSupportedException(); }
        public string DbFilePath(string filePath) { throw new NotSupportedException(); }
        public bool ImageExists(string filename) { throw new NotSupportedException(); }
    }

    [Fact]
    public void ExportListsTheDatabaseAndTheImagesOfTickmarksThatHaveOne()
    {
        // Path.Combine with "C:" yields the drive-relative "C:Tickmarks"; only the listed names
        // are compared.
        var store = new TickmarkStore { TickmarkDatabaseDirectory = Path.Combine("C:", "Tickmarks") };
        store.Tickmarks.Add(new TickmarkDataModel { Id = 1, Name = "Agreed", Filename = "agreed.bmp" });
        // A whitespace-only file name counts as a tickmark without an image.
        store.Tickmarks.Add(new TickmarkDataModel { Id = 2, Name = "Text", Filename = " " });
        store.Tickmarks.Add(new TickmarkDataModel { Id = 3, Name = "Footed", Filename = "footed.bmp" });

        var files = new TickmarkImportAndExport(store, new FileSystemWrapper(), store).BuildExportFilelist();

        // Images come in tickmark order, and the database file comes last.
        Assert.Equal(new[] { Path.Combine(store.TickmarkDatabaseDirectory, "agreed.bmp"), Path.Combine(store.TickmarkDatabaseDirectory, "footed.bmp"), store.TickmarkMdbPath }, files);
    }

    [Fact]
    public void UnreadableDatabaseExportsNothing()
    {
        var store = new TickmarkStore { TickmarkDatabaseDirectory = Path.GetTempPath(), Fail = true };

        // A database that cannot be read gives an empty list rather than an exception.
        Assert.Empty(new TickmarkImportAndExport(store, new FileSystemWrapper(), store).BuildExportFilelist());
    }

    [Theory]
    [InlineData("")]
    [InlineData("tickmarks.zip")]
    public void ImportOfAFileThatIsNoTickmarkArchiveDoesNothing(string importFile)
    {
        var directory = Path.Combine(Path.GetTempPath(), "019-tickmarks-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(directory);
        try
        {
            var store = new TickmarkStore { TickmarkDatabaseDirectory = directory };

            new TickmarkImportAndExport(store, new FileSystemWrapper(), store).ImportTickmarks(importFile);

            Assert.Empty(Directory.GetFileSystemEntries(directory));
        }
        finally
        {
            Directory.Delete(directory, true);
        }
    }
}
