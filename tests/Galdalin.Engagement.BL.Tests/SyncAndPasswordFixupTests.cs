using System;
using System.Data;
using System.IO;
using System.Reflection;
using Galdalin.CommonLibrary.Data;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.BL.Features.FileAccess;
using Galdalin.Engagement.BL.Features.PasswordRules;
using Galdalin.Engagement.BL.Features.Sync.DataAccessLayer;
using Galdalin.Engagement.BL.Features.Sync.Operations;
using Xunit;

namespace Galdalin.Engagement.BL.Tests
{
    public class PasswordRulesetCleanerTests
    {
        [Fact]
        public void StrongOptionOffKeepsTheCurrentRulesetWeak()
        {
            var configuration = new PasswordRulesConfiguration();
            var options = new StrongOptionOff();
            var cleaner = new PasswordRulesetCleaner(options, new PasswordRulesetBuilder(configuration), new PasswordRulesetValidator(configuration));
            var data = new PasswordRulesData();

            cleaner.FixupRulesData(data);
            var count = data.RuleSets.Count;
            cleaner.FixupRulesData(data);

            Assert.Equal(PasswordRulesetType.Weak, data.CurrentRuleset.RulesetType);
            Assert.Equal(count, data.RuleSets.Count);
        }

        private class StrongOptionOff : IStrongPasswordGlobalOptionManager
        {
            public bool IsEnabled => false;
            public void SaveOption(PasswordRulesData rulesData) { }
            public void SaveOptionFixup(PasswordRulesData rulesData) { }
            public IGlobalOptionEntity GetGlobalOption() => null;
            public PasswordRulesData GetRulesData() => null;
        }
    }

    public class FileAccessLayerTests
    {
        [Fact]
        public void MoveReplacesAnExistingDestination()
        {
            var folder = Path.Combine(Path.GetTempPath(), "fal-" + Guid.NewGuid());
            Directory.CreateDirectory(folder);
            try
            {
                var source = Path.Combine(folder, "new.txt");
                var destination = Path.Combine(folder, "old.txt");
                File.WriteAllText(source, "new");
                File.WriteAllText(destination, "old content");

                new FileAccessLayer(null).FileMove(source, destination);

                Assert.False(File.Exists(source));
                Assert.Equal("new", File.ReadAllText(destination));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }

    public class BinderSyncPriorPeriodsTests
    {
        [Fact]
        public void NewerPriorPeriodsAreKeptAndTheOlderSideIsCleared()
        {
            var binderGuid = Guid.NewGuid();
            var localFolder = PriorPeriodsPackage(binderGuid, new DateTime(2024, 5, 2, 10, 0, 0));
            var remoteFolder = PriorPeriodsPackage(binderGuid, new DateTime(2024, 5, 1, 10, 0, 0));
            try
            {
                var local = new PackageWmAdminDataAccessLayer(localFolder);
                var remote = new PackageWmAdminDataAccessLayer(remoteFolder);
                var parameters = new Features.Sync.Binder.Parameters
                {
                    BinderGuid = binderGuid, LocalFileRoomGuid = Guid.NewGuid(), RemoteFileRoomGuid = Guid.NewGuid()
                };
                var process = new Features.Sync.Binder.Process(local, remote, null, null, null, null, null, null, null, null,
                    (IOperationQueueContainer)null, null, null, parameters, null);

                typeof(Features.Sync.Binder.Process).GetMethod("PreSyncBinderAdminInformation_PriorPeriods", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(process, null);

                Assert.Equal(new DateTime(2024, 5, 2, 10, 0, 0), local.GetPriorPeriodsLastChangedDate(parameters.LocalFileRoomGuid, parameters.BinderGuid));
                Assert.Null(remote.GetPriorPeriodsLastChangedDate(parameters.RemoteFileRoomGuid, parameters.BinderGuid));
            }
            finally
            {
                Directory.Delete(localFolder, true);
                Directory.Delete(remoteFolder, true);
            }
        }

        private static string PriorPeriodsPackage(Guid binderGuid, DateTime lastChanged)
        {
            var folder = Path.Combine(Path.GetTempPath(), "prior-" + Guid.NewGuid());
            Directory.CreateDirectory(folder);
            var prior = new DataTable("Prior");
            prior.Columns.Add("bid", typeof(Guid));
            prior.Columns.Add("periodnum", typeof(short));
            prior.Columns.Add("periodyear", typeof(short));
            prior.Columns.Add("lfrguid", typeof(Guid));
            prior.Columns.Add("lastchangeddate", typeof(DateTime));
            prior.Rows.Add(binderGuid, (short)1, (short)2023, Guid.NewGuid(), lastChanged);
            prior.WriteRecordsetXml(Path.Combine(folder, "Prior.srs"));
            return folder;
        }
    }
}
