using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml.Linq;
using Galdalin.TrialBalance.Reports.Engine.Data;
using Xunit;

namespace Galdalin.TrialBalance.Reports.Engine.Data.Tests
{
    /// <summary>
    /// The data source without its database: no SQL Server is here, and the constructor asks the engagement COM server
    /// for the logon computer, so the object is made without running it and names no connection.
    /// </summary>
    public class OfflineEngineData : ReportEngineData
    {
        public override string GetConnectionString(string databasename)
        {
            return string.Empty;
        }

        public static OfflineEngineData Create(XElement parameters)
        {
            // GetUninitializedObject runs no constructor and no field initializer, so every field
            // starts at its default and the data set cache is null until UseDataSet fills it.
            var data = (OfflineEngineData)FormatterServices.GetUninitializedObject(typeof(OfflineEngineData));
            // The parameters and report columns are read first; looking up the bin database then fails, as no
            // database is configured.
            Assert.ThrowsAny<InvalidOperationException>(() => data.SetReportParameters(parameters));
            // The object is kept after the failure with what SetReportParameters read before it
            // threw.
            return data;
        }

        /// <summary>
        /// A TB report whose only parameter is "usercolumns", holding the given column elements.
        /// </summary>
        public static XElement TBReport(params XElement[] columns)
        {
            return new XElement("parameters", new XAttribute("type", "TBReport"),
                new XElement("parameter", new XAttribute("name", "usercolumns"), columns));
        }

        public static XElement Report(string reportName, params XElement[] columns)
        {
            var parameters = TBReport(columns);
            parameters.AddFirst(new XElement("parameter", new XAttribute("name", "rptdefnname"), new XAttribute("value", reportName)));
            return parameters;
        }

        /// <summary>Puts a table in the data set cache, as LoadDataSets does after its query.</summary>
        public void UseDataSet(string name, DataTable table)
        {
            // Reads the private "DataSets" field by name; if it is renamed, field is null and
            // GetValue below throws NullReferenceException.
            var field = typeof(ReportEngineData).GetField("DataSets", BindingFlags.NonPublic | BindingFlags.Instance);
            // The field is still null on an uninitialized object, so a new dictionary is made.
            var sets = (Dictionary<string, DataSet>)field.GetValue(this) ?? new Dictionary<string, DataSet>();
            var set = new DataSet();
            set.Tables.Add(table);
            // A second table under the same name replaces the first.
            sets[name] = set;
            // Written back because the dictionary may have been made just above.
            field.SetValue(this, sets);
        }

        public static DataTable Table(params string[] columns)
        {
            var table = new DataTable();
            foreach (var column in columns)
                table.Columns.Add(column);
            return table;
        }

        /// <summary>
        /// HeaderText and binding both take the name; the balance type id sets the column's kind.
        /// </summary>
        public static XElement Column(string binding, int balanceTypeIntId)
        {
            return new XElement("column", new XAttribute("HeaderText", binding), new XAttribute("columnStyle", ""),
                new XAttribute("balancetypeintid", balanceTypeIntId), new XAttribute("binding", binding));
        }
    }

    public class ReportEngineDataTests
    {
        [Fact]
        public void SumVariable_TotalsTheNumericColumnsOfTheReportRowsAndResetsToZero()
        {
            var data = OfflineEngineData.Create(OfflineEngineData.TBReport(
                OfflineEngineData.Column("CY", 1), OfflineEngineData.Column("PY", 2), OfflineEngineData.Column("Memo", 102)));

            var sums = new DataTable();
            data.BuildSumDataTable(sums);
            var sum = sums.NewRow();
            sum["SumVariableName"] = "GroupTotal";
            sums.Rows.Add(sum);
            // Reset before the first add, so every sum column starts at "0".
            data.ResetSumVariableValue(sum);

            var lines = new DataTable();
            lines.Columns.Add("CY"); lines.Columns.Add("PY"); lines.Columns.Add("Memo");
            // Worked: CY 10.5 + blank (skipped) + 2 = 12.5; PY 4 + -1 + "x" (skipped) = 3; Memo
            // has no sum column.
            data.AddToSumVariable(lines.Rows.Add("10.5", "4", "a"), sum);
            data.AddToSumVariable(lines.Rows.Add("", "-1", "b"), sum);
            data.AddToSumVariable(lines.Rows.Add("2", "x", "c"), sum);

            Assert.Equal("12.5", data.GetValue(sum, "CY"));
            Assert.Equal("3", data.GetValue(sum, "PY"));

            data.ResetSumVariableValue(sum);
            Assert.Equal("0", data.GetValue(sum, "CY"));
            Assert.Equal("0", data.GetValue(sum, "PY"));
        }

        [Fact]
        public void SumTable_HoldsOnlyNumericNonVarianceColumns_KeyedByName()
        {
            var data = OfflineEngineData.Create(OfflineEngineData.TBReport(
                OfflineEngineData.Column("CY", 1), OfflineEngineData.Column("VAR", 101), OfflineEngineData.Column("Memo", 102),
                OfflineEngineData.Column("Bad", 0)));

            var sums = new DataTable();
            // A column left from an earlier build; the assertion below shows it is gone
            // afterwards.
            sums.Columns.Add("Old");
            data.BuildSumDataTable(sums);

            // Of CY, VAR (101), Memo (102) and Bad (0), only CY is kept, after SumVariableName.
            Assert.Equal(new[] { "SumVariableName", "CY" }, sums.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            sums.Rows.Add("GroupTotal", "0");
            // SumVariableName is the key, so a second "GroupTotal" row is refused.
            Assert.Throws<ConstraintException>(() => sums.Rows.Add("GroupTotal", "0"));
        }

        [Fact]
        public void SumVariable_SkipsTheVarianceColumn_ThatTheSumTableDoesNotHold()
        {
            var data = OfflineEngineData.Create(OfflineEngineData.TBReport(
                OfflineEngineData.Column("CY", 1), OfflineEngineData.Column("VAR", 101)));

            var sums = new DataTable();
            data.BuildSumDataTable(sums);
            // Values follow column order: SumVariableName, then CY.
            var sum = sums.Rows.Add("GroupTotal", "0");

            var lines = OfflineEngineData.Table("CY", "VAR");
            data.AddToSumVariable(lines.Rows.Add("10", "4"), sum);
            // CY 10 + 2.5 = 12.5; VAR's 4 and -1 have no sum column to go to and raise no error.
            data.AddToSumVariable(lines.Rows.Add("2.5", "-1"), sum);

            Assert.Equal("12.5", data.GetValue(sum, "CY"));
        }

        [Fact]
        public void BalanceRow_ConsecutiveLinesWithTheSameAccountOrGroup_GetTheirOwnBalance()
        {
            // Unclassified detail by fund: account 1000 under fund F01, then under fund F02.
            var byFund = OfflineEngineData.Create(OfflineEngineData.Report("TRIAL BALANCE UNCLASSIFIED DETAIL BY FUND",
                OfflineEngineData.Column("CY", 1)));
            var balance = OfflineEngineData.Table("FirstLevelIndex", "SecondLevelIndex", "AccountCharNo", "fundcharid", "CY");
            // The key includes fundcharid, so the two rows for account 1000 differ only by fund.
            balance.PrimaryKey = balance.Columns.Cast<DataColumn>().Take(4).ToArray();
            balance.Rows.Add("1", "", "1000", "F01", "100");
            balance.Rows.Add("1", "", "1000", "F02", "250");
            byFund.UseDataSet("BALANCE", balance);

            var accountLines = OfflineEngineData.Table("FirstLevelIndex", "SecondLevelIndex", "AccountCharNo", "fundcharid");
            // Each line gets its own fund's balance, 100 and 250, not the first row for the
            // account.
            Assert.Equal("100", byFund.GetValue(accountLines.Rows.Add("1", "", "1000", "F01"), "CY"));
            Assert.Equal("250", byFund.GetValue(accountLines.Rows.Add("1", "", "1000", "F02"), "CY"));

            // Classified summary by subgroup by fund: group 12 has no subgroup and no fund on two lines, of
            // account classes 1 and 2; its balance row belongs to class 1 only.
            var bySubgroup = OfflineEngineData.Create(OfflineEngineData.Report("TRIAL BALANCE CLASSIFIED SUMMARY BY SUBGROUP BY FUND",
                OfflineEngineData.Column("CY", 1)));
            balance = OfflineEngineData.Table("FirstLevelIndex", "SecondLevelIndex", "fundcharid", "SubGroupingAccountClassIntId", "CY");
            // SubGroupingAccountClassIntId is outside the three-column key, so one row per group
            // and fund.
            balance.PrimaryKey = balance.Columns.Cast<DataColumn>().Take(3).ToArray();
            balance.Rows.Add("12", "", "(blank)", "1", "75");
            bySubgroup.UseDataSet("BALANCE", balance);

            var groupLines = OfflineEngineData.Table("FirstLevelIndex", "SecondLevelIndex", "fundcharid", "AccountClassIntId");
            // A DBNull SecondLevelIndex and an empty fund on the line still match the row stored
            // as "" and "(blank)".
            Assert.Equal("75", bySubgroup.GetValue(groupLines.Rows.Add("12", DBNull.Value, "", "1"), "CY"));
            // Class 2 does not match the row's subgrouping class 1 and shows 0.
            Assert.Equal("0", bySubgroup.GetValue(groupLines.Rows.Add("12", DBNull.Value, "", "2"), "CY"));
        }

        [Fact]
        public void FundZeroBalance_HoldsOnlyWhenEveryAccountOfTheFundAndGroupIsZero()
        {
            var data = OfflineEngineData.Create(OfflineEngineData.Report("TRIAL BALANCE CLASSIFIED DETAIL FOR FUND",
                OfflineEngineData.Column("CY", 1)));
            var balance = OfflineEngineData.Table("FirstLevelIndex", "SecondLevelIndex", "AccountCharNo", "CY");
            balance.PrimaryKey = balance.Columns.Cast<DataColumn>().Take(3).ToArray();
            balance.Rows.Add("1", "", "1000", "0");
            balance.Rows.Add("1", "", "1010", "40");
            balance.Rows.Add("1", "", "2000", "0");
            data.UseDataSet("BALANCE", balance);
            // ACCOUNTS maps each fund and grouping to its accounts, whose balances are looked up
            // in BALANCE.
            var accounts = OfflineEngineData.Table("fundintid", "groupingintid", "FirstLevelIndex", "SecondLevelIndex", "AccountCharNo");
            accounts.Rows.Add("7", "3", "1", "", "1000");
            accounts.Rows.Add("7", "3", "1", "", "1010");
            accounts.Rows.Add("8", "3", "1", "", "2000");
            data.UseDataSet("ACCOUNTS", accounts);

            var funds = OfflineEngineData.Table("fundintid", "groupingintid");
            // Fund 7 in grouping 3 holds 1000 (0) and 1010 (40), so it is not zero; fund 8 holds
            // only 2000 (0).
            Assert.Equal(false, data.ExecuteFunction("IsFundZeroBalance", funds.Rows.Add("7", "3")));
            Assert.Equal(true, data.ExecuteFunction("IsFundZeroBalance", funds.Rows.Add("8", "3")));
        }

        [Fact]
        public void JournalEntryReport_HasDebitAndCreditColumns_ShownAsNumbers()
        {
            // No usercolumns parameter: the Debit and Credit columns come from the "JEReport" type
            // alone.
            var data = OfflineEngineData.Create(new XElement("parameters", new XAttribute("type", "JEReport")));

            var sums = new DataTable();
            data.BuildSumDataTable(sums);
            Assert.Equal(new[] { "SumVariableName", "Debit", "Credit" }, sums.Columns.Cast<DataColumn>().Select(c => c.ColumnName));

            var je = new DataTable();
            je.Columns.Add("Debit"); je.Columns.Add("Credit");
            var row = je.Rows.Add(DBNull.Value, "12.50");
            // A DBNull amount shows "0"; a present one comes back as its text, "12.50", not
            // "12.5".
            Assert.Equal("0", data.GetValue(row, "Debit"));
            Assert.Equal("12.50", data.GetValue(row, "Credit"));
        }

        [Theory]
        [InlineData("FUNCTION:IsEmptyGroup", "FUNCTION:IsEmptyGroup")] // functions come back by name for the caller
        [InlineData("@CY", "")]                                       // '@' names are not columns
        [InlineData("Name", "Cash")]                                   // a column of the row gives its value
        [InlineData("CY", "0")]                                        // numeric column with no balance row shows 0
        [InlineData("Memo", "")]                                       // text column with no balance row is blank
        [InlineData("Unknown", "")]                                    // not a report column
        public void GetValue_ReadsTheRowOrFallsBackByColumnKind(string columnName, string expected)
        {
            var data = OfflineEngineData.Create(OfflineEngineData.TBReport(
                OfflineEngineData.Column("CY", 1), OfflineEngineData.Column("Memo", 102)));
            var table = new DataTable();
            table.Columns.Add("Name");
            var row = table.Rows.Add("Cash");

            Assert.Equal(expected, data.GetValue(row, columnName));
            // A null row gives "" for every name, even a FUNCTION one.
            Assert.Equal(string.Empty, data.GetValue(null, columnName));
        }

        [Fact]
        public void Connection_NeedsAConnectionString_AndNamesTheEngagementInstance()
        {
            // Made without its constructor, so no engagement lookup runs before the connection
            // string is set.
            var data = (ReportsDAL)FormatterServices.GetUninitializedObject(typeof(ReportsDAL));
            data.ConnectionString = string.Empty;
            // An empty connection string fails in Connect with a plain Exception.
            var ex = Assert.Throws<Exception>(() => data.Connect());
            Assert.Equal("Invalid connection string to SQL database.", ex.Message);
            // Closing with no open connection, even twice, throws nothing.
            data.dbClose();
            data.dbClose();

            data.ComputerName = "SRV1";
            // Only the leading part is compared: server\instance, catalog, timeout and user ID.
            Assert.StartsWith(@"Data Source=SRV1\PROFXENGAGEMENT;Initial Catalog=TB_LocalAdmin;connection timeout=120;User ID=se;Password=",
                data.GetConnectionString("TB_LocalAdmin"));
        }
    }
}
