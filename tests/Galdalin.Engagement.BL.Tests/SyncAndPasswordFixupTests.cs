using System;
using System.IO;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.BL.Features.FileAccess;
using Galdalin.Engagement.BL.Features.PasswordRules;
using Xunit;

namespace Galdalin.Engagement.BL.Tests
{
    /// <summary>
    /// The cleaner is built only from its options, a builder and a validator over a default
    /// configuration, so no stored data takes part.
    /// </summary>
    public class PasswordRulesetCleanerTests
    {
        [Fact]
        public void StrongOptionOffKeepsTheCurrentRulesetWeak()
        {
            var configuration = new PasswordRulesConfiguration();
            var options = new StrongOptionOff();
            var cleaner = new PasswordRulesetCleaner(options, new PasswordRulesetBuilder(configuration), new PasswordRulesetValidator(configuration));
            var data = new PasswordRulesData();

            // Running the fixup twice checks that it is idempotent: the second pass must neither
            // add rule sets nor switch the ruleset.
            cleaner.FixupRulesData(data);
            var count = data.RuleSets.Count;
            cleaner.FixupRulesData(data);

            Assert.Equal(PasswordRulesetType.Weak, data.CurrentRuleset.RulesetType);
            Assert.Equal(count, data.RuleSets.Count);
        }

        /// <summary>
        /// Reports the strong-password option as off. Saves do nothing and lookups return null, so
        /// the cleaner works only from the data it is handed.
        /// </summary>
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

                // The destination already exists, so the move must replace it rather than fail.
                new FileAccessLayer(null).FileMove(source, destination);

                Assert.False(File.Exists(source));
                Assert.Equal("new", File.ReadAllText(destination));
            }
            finally
            {
                // A recursive delete removes the folder even when an assert has failed.
                Directory.Delete(folder, true);
            }
        }
    }
}
