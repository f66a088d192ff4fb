using System;
using System.Collections;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Threading;
using MELRILIX.CommonUIFramework.Controls;
using MELRILIX.CommonUIFramework.Controls.Lookups;
using Xunit;

namespace MELRILIX.CommonUIFramework.Controls.Tests
{
    // The lookups filter their rows with DataView row filters that DataManipulation writes from the criteria the
    // user picks (field, comparison operator, value), and check typed values before a search runs.
    public class LookupFilterTests
    {
        public LookupFilterTests()
        {
            // Dates in filters and in the expected strings are written with the current culture;
            // the invariant culture makes them match and fixes how "12/3" parses.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        }

        private static DataTable Clients()
        {
            DataTable table = new DataTable();
            table.Columns.Add("Name", typeof(string));
            table.Columns.Add("Office", typeof(string));
            table.Rows.Add("Smith", "East");
            table.Rows.Add("Smithers", "West");
            // The apostrophe checks that quotes in values are escaped inside the filter's quoted
            // text.
            table.Rows.Add("O'Brien", "East");
            table.Rows.Add("Jones", "East");
            // An empty office must not match "East", and a row must still be kept by the negative
            // operators.
            table.Rows.Add("Adams", "");
            return table;
        }

        [Fact]
        public void LookupFilterListsTheMatchingValues()
        {
            // The auto filter of a lookup column: the distinct, sorted values left by the filter built from a criterion.
            string filter = DataManipulation.CreateFilterCondition("Office", "Equal (=)", "East", typeof(string));

            ArrayList names = DataManipulation.GetFieldValueList(Clients(), "Name", filter);

            // Distinct and sorted; Adams's empty office and West are left out.
            Assert.Equal(new[] { "Jones", "O'Brien", "Smith" }, names.Cast<string>().ToArray());
        }

        [Theory]
        [InlineData("Starts with", "Smi", new[] { "Smith", "Smithers" })]
        [InlineData("Doesn't start with", "Smi", new[] { "Adams", "Jones", "O'Brien" })]
        [InlineData("Ends with", "s", new[] { "Adams", "Jones", "Smithers" })]
        [InlineData("Contains", "'B", new[] { "O'Brien" })]
        [InlineData("Not equal (<>)", "Smith", new[] { "Adams", "Jones", "O'Brien", "Smithers" })]
        [InlineData("Is (exactly)", "O'Brien", new[] { "O'Brien" })]
        public void TextOperatorsSelectTheRightRows(string comparison, string value, string[] expected)
        {
            string filter = DataManipulation.CreateFilterCondition("Name", comparison, value, typeof(string));

            Assert.Equal(expected, DataManipulation.GetFieldValueList(Clients(), "Name", filter).Cast<string>().ToArray());
        }

        [Fact]
        public void BlankOperatorsCompareWithAnEmptyValue()
        {
            Assert.Equal("Office = ''", DataManipulation.CreateFilterCondition("Office", "Is blank", "ignored", typeof(string)));
            Assert.Equal("Office <> ''", DataManipulation.CreateFilterCondition("Office", "Is not blank", "ignored", typeof(string)));
        }

        [Fact]
        public void DateEqualityIsAOneSecondRange()
        {
            DateTime day = new DateTime(2024, 3, 1, 10, 0, 0);
            string filter = DataManipulation.CreateFilterCondition("Due", "Equal (=)", day.ToString(), typeof(DateTime));

            // Equality on a date becomes the range [day, day + 1 s), so stored fractions of a
            // second still match: +400 ms matches, +1 s does not.
            Assert.Equal("Due >= '" + day + "' AND Due < '" + day.AddSeconds(1) + "'", filter);

            DataTable table = new DataTable();
            table.Columns.Add("Due", typeof(DateTime));
            table.Rows.Add(day.AddMilliseconds(400));
            table.Rows.Add(day.AddSeconds(1));
            Assert.Single(table.Select(filter));
        }

        [Fact]
        public void DateGreaterThanSkipsTheSameSecond()
        {
            DateTime day = new DateTime(2024, 3, 1, 10, 0, 0);

            // 10:00:00 becomes "> 10:00:01", so no value within that second passes.
            Assert.Equal("Due > '" + day.AddSeconds(1) + "'",
                DataManipulation.CreateFilterCondition("Due", "Greater than (>)", day.ToString(), typeof(DateTime)));
        }

        [Fact]
        public void BetweenIsInclusiveAndOnlyForBetween()
        {
            // Both ends are included, and values are quoted even for an int column.
            Assert.Equal("Amount >= '10' AND Amount <= '20'",
                DataManipulation.CreateFilterConditionForBetween("Amount", "Between", "10", "20", typeof(int)));
            // Any operator other than Between gives an empty filter.
            Assert.Equal(string.Empty,
                DataManipulation.CreateFilterConditionForBetween("Amount", "Equal (=)", "10", "20", typeof(int)));
        }

        /// <summary>
        /// With isComplete false, partial input such as "12/3" is accepted. "-" passes for decimal,
        /// "" passes for a date, and a null type always fails.
        /// </summary>
        [Theory]
        [InlineData("12", typeof(int), true, true)]
        [InlineData("12x", typeof(int), true, false)]
        [InlineData("-", typeof(decimal), true, true)]
        [InlineData("12/3", typeof(DateTime), false, true)]
        [InlineData("not a date", typeof(DateTime), true, false)]
        [InlineData("", typeof(DateTime), true, true)]
        [InlineData("anything", typeof(string), true, true)]
        [InlineData("12", null, true, false)]
        public void ValuesAreCheckedAgainstTheColumnType(string text, Type dataType, bool isComplete, bool expected)
        {
            Assert.Equal(expected, DataManipulation.CheckValueForDataType(text, dataType, isComplete));
        }

        [Fact]
        public void TextColumnsOfferTheTextOperators()
        {
            ArrayList forText = DataManipulation.GetComparisonOperators(typeof(string));
            ArrayList forNumbers = DataManipulation.GetComparisonOperators(typeof(int));

            // Text columns get 16 operators and numbers 7; adding or removing an operator changes
            // these counts.
            Assert.Equal(16, forText.Count);
            Assert.Equal(7, forNumbers.Count);
            Assert.Contains("Contains", forText.Cast<string>());
            Assert.DoesNotContain("Contains", forNumbers.Cast<string>());
        }

        [Theory]
        [InlineData("2023-03-01", "2020-03-01")]
        [InlineData("2024-05-05", "2024-05-05")]
        public void PreviousLeapYearKeepsTheDate(string date, string expected)
        {
            Assert.Equal(DateTime.Parse(expected, CultureInfo.InvariantCulture),
                Utility.GetPreviousLeapYear(DateTime.Parse(date, CultureInfo.InvariantCulture)));
        }
    }
}
