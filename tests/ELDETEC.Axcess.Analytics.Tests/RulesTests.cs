using System;
using System.Collections.Generic;
using System.IO;
using ELDETEC.Axcess.Analytics.RulesProcessing;
using ELDETEC.Axcess.Analytics.Support;
using Xunit;

namespace ELDETEC.Axcess.Analytics.Tests
{
    public class RulesTests
    {
        [Fact]
        public void RulesFileDecidesWhatIsPublishedAndUnderWhichName()
        {
            // A unique temp path per run, deleted in finally, so runs never share a rules file.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");
            // The first rule suppresses OpenBinder events whose Title is like "Scratch*". The
            // second publishes other OpenBinder events as BinderOpened.
            File.WriteAllText(path,
                "<?xml version=\"1.0\"?>" +
                "<RulesEngine><FileVersion>7</FileVersion><MatchingRules>" +
                "<MatchingRule><ActionOrOwnerMatch>OpenBinder</ActionOrOwnerMatch><SuppressPublish>true</SuppressPublish>" +
                "<OptionsMatch><RuleOption><OptionKey>Title</OptionKey><OptionValue>Scratch*</OptionValue><ComparisonType>Like</ComparisonType></RuleOption></OptionsMatch></MatchingRule>" +
                "<MatchingRule><ActionOrOwnerMatch>OpenBinder</ActionOrOwnerMatch><AliasName>BinderOpened</AliasName></MatchingRule>" +
                "</MatchingRules></RulesEngine>");
            try
            {
                RulesEngine engine = RulesEngine.LoadRulesEngine(path);
                Assert.Equal(7u, engine.FileVersion);

                // The action name matches regardless of case.
                engine.Evaluate("openbinder", new Dictionary<string, string> { { "Title", "Scratch copy" } }, out bool suppress, out string alias);
                Assert.True(suppress);

                // "2024 Audit" is not like "Scratch*", so only the alias rule applies.
                engine.Evaluate("OpenBinder", new Dictionary<string, string> { { "Title", "2024 Audit" } }, out suppress, out alias);
                Assert.False(suppress);
                Assert.Equal("BinderOpened", alias);

                // When no rule matches, the event is not suppressed and has no alias. Null options
                // are accepted.
                engine.Evaluate("CloseBinder", null, out suppress, out alias);
                Assert.False(suppress);
                Assert.Null(alias);
            }
            finally
            {
                File.Delete(path);
            }
        }

        /// <summary>
        /// Equals ignores case and surrounding spaces. A missing key fails Equals but passes
        /// NotEqual. Like needs * to match inside the value, so "port" alone fails.
        /// </summary>
        [Theory]
        [InlineData(ComparisonType.Equals, "Accepted", " accepted ", true)]
        [InlineData(ComparisonType.Equals, "Accepted", null, false)]
        [InlineData(ComparisonType.NotEqual, "Accepted", null, true)]
        [InlineData(ComparisonType.NotEqual, "Accepted", "ACCEPTED", false)]
        [InlineData(ComparisonType.Like, "*port*", "Trial Balance Report", true)]
        [InlineData(ComparisonType.Like, "port", "Trial Balance Report", false)]
        [InlineData(ComparisonType.NotLike, "Tax*", "Trial Balance", true)]
        public void OptionComparison(ComparisonType type, string ruleValue, string eventValue, bool matches)
        {
            var rule = new MatchingRule("Dialog", optionsMatch: new[] { new RuleOption(AnalyticsConstants.WINDOW_DIALOG_RESULT_KEY, ruleValue) { ComparisonType = type } });
            var options = new Dictionary<string, string>();
            if (eventValue != null)
                options.Add(AnalyticsConstants.WINDOW_DIALOG_RESULT_KEY, eventValue);

            Assert.Equal(matches, rule.Evaluate("DIALOG", options));
        }

        [Fact]
        public void EveryOptionMustHoldAndOtherNamesNeverMatch()
        {
            var rule = new MatchingRule("Dialog", optionsMatch: new[]
            {
                new RuleOption("Title", "Options"),
                new RuleOption("DialogResult", "OK"),
            });

            // Every option of a rule must hold, and a different action name never matches. A rule
            // with no options matches any options for its action.
            Assert.True(rule.Evaluate("Dialog", new Dictionary<string, string> { { "Title", "Options" }, { "DialogResult", "OK" } }));
            Assert.False(rule.Evaluate("Dialog", new Dictionary<string, string> { { "Title", "Options" }, { "DialogResult", "Cancel" } }));
            Assert.False(rule.Evaluate("Dialog2", new Dictionary<string, string> { { "Title", "Options" }, { "DialogResult", "OK" } }));
            Assert.True(new MatchingRule("Dialog").Evaluate("Dialog", new Dictionary<string, string> { { "Title", "Anything" } }));
        }

        [Fact]
        public void MalformedRulesFileThrowsOnlyWhenAsked()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");
            // A truncated file with a non-numeric FileVersion. With throwError false it loads as
            // null; by default it throws, and a missing file throws FileNotFoundException.
            File.WriteAllText(path, "<RulesEngine><FileVersion>x</FileVersion>");
            try
            {
                Assert.Null(RulesEngine.LoadRulesEngine(path, throwError: false));
                Assert.ThrowsAny<Exception>(() => RulesEngine.LoadRulesEngine(path));
                Assert.Throws<FileNotFoundException>(() => RulesEngine.LoadRulesEngine(path + ".missing"));
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
