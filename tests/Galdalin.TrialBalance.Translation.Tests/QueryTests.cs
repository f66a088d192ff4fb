using System;
using Galdalin.TrialBalance.Translation;
using Xunit;

namespace Galdalin.TrialBalance.Translation.Tests
{
    public class QueryTests
    {
        // Text values go into quoted literals with their single quotes doubled; null becomes the empty literal.
        [Theory]
        [InlineData("O'Neil", "Description = 'O''Neil'")]
        [InlineData("x' OR '1'='1", "Description = 'x'' OR ''1''=''1'")]
        [InlineData(null, "Description = ''")]
        public void TextValues_AreQuotedWithDoubledQuotes(string description, string expected)
        {
            string sql = AccountClassificationsQuery.AccountClassSelbyDescription(7, description);

            Assert.Contains(expected, sql);
            Assert.EndsWith("TrialBalanceIntID = 7", sql);
        }

        // A column name given by the caller is bracketed with any ']' doubled, and its value is a quoted literal.
        [Fact]
        public void ColumnNames_AreBracketedAndValuesQuoted()
        {
            string sql = ColumnsQuery.GetColumnsCountByName(3, "Abbrev]; DROP TABLE x --", "it's", 12);

            Assert.Contains("[Abbrev]]; DROP TABLE x --] = 'it''s'", sql);
            Assert.Contains("BalanceTypePeriodMappingIntID <> 12", sql);
            Assert.Throws<ArgumentNullException>(() => ColumnsQuery.GetColumnsCountByName(3, null, "x", 12));
        }

        // Only the fixed comparison operators may be spliced into the query; spaces around one are trimmed.
        [Theory]
        [InlineData(" <> ", true)]
        [InlineData(">=", true)]
        [InlineData("=>", false)]
        [InlineData("= 1 OR 1", false)]
        [InlineData(null, false)]
        public void ComparisonOperator_OnlyFromTheFixedList(string sign, bool accepted)
        {
            if (accepted)
            {
                string sql = ColumnsQuery.GetColumnsByTypeId(5, 101, 1, 2, sign);
                Assert.Contains("luBalanceType.BalanceTypeIntID " + sign.Trim() + " 101", sql);
                Assert.Contains("TrialBalanceIntID = 5", sql);
            }
            else
            {
                Assert.Throws<ArgumentException>(() => ColumnsQuery.GetColumnsByTypeId(5, 101, 1, 2, sign));
            }
        }

        // Subsidiaries are listed by Sequence for order 1 and by the name preference for any other value.
        [Theory]
        [InlineData(1, "ORDER BY Sequence")]
        [InlineData(0, "ORDER BY bPreference DESC")]
        [InlineData(-3, "ORDER BY bPreference DESC")]
        public void SubsidiaryTrialBalances_OrderByChoice(int orderBy, string expected)
        {
            string sql = ConsolidationQuery.GetSubsidiaryTrialBalances(42, orderBy);

            Assert.Contains("TrialBalanceIntID = 42", sql);
            Assert.Contains(expected, sql);
        }

        // A journal entry GUID, given bare or already quoted, goes into the query as one quoted literal.
        [Theory]
        [InlineData("3F2504E0-4F89-11D3-9A0C-0305E82C3301")]
        [InlineData("'3F2504E0-4F89-11D3-9A0C-0305E82C3301'")]
        public void JournalEntryGuid_IsOneQuotedLiteral(string guid)
        {
            string sql = ImportConversionWizardQuery.SelectJEDetailAllbyGUID(4, guid);

            Assert.Contains("JournalEntryGuid = '3F2504E0-4F89-11D3-9A0C-0305E82C3301' AND", sql);
        }

        // At grouping level one the range runs from the first first-level index to the second one.
        [Fact]
        public void SubgroupRange_AtLevelOne_EndsAtTheSecondFirstLevelIndex()
        {
            string sql = TbLinkQuery.GetGroupSubgroupByBoundSeq(1, 2, 1, "100", "", "300", "");

            Assert.Contains("(g2.FirstLevelIndex = '100')", sql);
            Assert.Contains("(g3.FirstLevelIndex = '300')", sql);
        }
    }
}
