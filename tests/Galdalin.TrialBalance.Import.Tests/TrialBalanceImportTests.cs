using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Galdalin.TrialBalance.Import.AccountsGrid;
using Galdalin.TrialBalance.Import.AoConvert;
using Galdalin.TrialBalance.Import.Common;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Data.DataModels.AoConvert;
using Galdalin.TrialBalance.Import.Enums;
using Galdalin.TrialBalance.Import.GaldalinTb;
using Galdalin.TrialBalance.Import.GaldalinTbXml;
using Galdalin.TrialBalance.Import.FormImportWizard;
using Galdalin.TrialBalance.Import.Groupings;
using Galdalin.TrialBalance.Import.Helpers;
using Galdalin.TrialBalance.Import.TextFileOrClipboard;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Enums;
using Infragistics.Win.UltraWinGrid;
using Xunit;

namespace Galdalin.TrialBalance.Import.Tests
{
    public class TrialBalanceImportTests : IDisposable
    {
        private readonly CultureInfo _culture = Thread.CurrentThread.CurrentCulture;
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "tbimport-" + Guid.NewGuid().ToString("N"));

        public TrialBalanceImportTests()
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.GetCultureInfo("en-US");
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Thread.CurrentThread.CurrentCulture = _culture;
            Directory.Delete(_dir, true);
        }

        private static DataTable Grid(params string[][] rows)
        {
            var table = new DataTable();
            for (var i = 0; i < rows[0].Length; i++)
                table.Columns.Add("c" + i, typeof(string));
            foreach (var row in rows)
                table.Rows.Add(row.Cast<object>().ToArray());
            return table;
        }

        private static AccountsGridValidationResult Validate(DataTable table, int fundColumn = -1,
            List<GroupTagColumnIndex> groups = null, List<GroupTagColumnIndex> subgroups = null)
        {
            var result = new AccountsGridValidationResult();
            new AccountsGridValidator(table, result, fundColumn, groups ?? new List<GroupTagColumnIndex>(),
                subgroups ?? new List<GroupTagColumnIndex>()).Validate();
            return result;
        }

        [Fact]
        public void PastedTrialBalance_IsValidatedAndWrittenAsTheSqlImportFile()
        {
            // account, description, fund, two balance columns, as pasted into the accounts grid
            var grid = Grid(new[] { "1000", "Cash", "GEN", "1,234.50", "200-" },
                            new[] { "2000", "Payables", "GEN", "+75", "0" });
            var validation = Validate(grid, fundColumn: 2);
            Assert.Equal(0, validation.BlankCount + validation.InvalidCount + validation.DuplicateCount);

            var types = new[] { AccountsGridColumnType.AccountNumber, AccountsGridColumnType.AccountDescription,
                AccountsGridColumnType.Fund, AccountsGridColumnType.AccountBalance, AccountsGridColumnType.AccountBalance };
            var accounts = grid.Rows.Cast<DataRow>().Select(r => r.ItemArray.Cast<string>().ToArray())
                .Select(cells => AccountDetail.Create(cells[0], cells[1], cells[2],
                    types.Select((t, j) => new { t, j }).Where(x => x.t == AccountsGridColumnType.AccountBalance)
                        .Select(x => new Balance { Amount = (double)BalanceFormatter.ExtractBalanceFromString(cells[x.j]) })))
                .ToList();

            string path;
            using (var file = new AccountDetailsTextFile(_dir, hasFundColumn: true))
            {
                file.WriteFile(accounts);
                path = file.Path;
                Assert.Equal("1000\tCash\tGEN\t1234.5\t-200" + Environment.NewLine + "2000\tPayables\tGEN\t75\t0" + Environment.NewLine,
                    File.ReadAllText(path));
            }
            Assert.False(File.Exists(path));
        }

        [Fact]
        public void ExtractBalance_MovesAnyMinusToTheFront_DropsPlusAndSpaces_FallsBackToUsFormat()
        {
            Assert.Equal(-100m, BalanceFormatter.ExtractBalanceFromString("100-"));
            Assert.Equal(-100m, BalanceFormatter.ExtractBalanceFromString("-100"));
            Assert.Equal(1234.5m, BalanceFormatter.ExtractBalanceFromString("+1 234.50"));
            Assert.Equal(1234.5m, BalanceFormatter.ExtractBalanceFromString("1 234,50", CultureInfo.GetCultureInfo("fr-FR")));
            Assert.Throws<FormatException>(() => BalanceFormatter.ExtractBalanceFromString("abc"));
        }

        [Fact]
        public void Validator_MarksBlankInvalidAndCaseInsensitiveDuplicateAccounts()
        {
            var grid = Grid(new[] { "a100", "Cash" },
                            new[] { "A100", "Cash again" },
                            new[] { "", "No number" },
                            new[] { "B(1)", "Desc*" },
                            new[] { new string('9', 65), new string('x', 256) });
            var result = Validate(grid);

            Assert.Equal(2, result.DuplicateCount);
            Assert.Equal(AccountsGridValidator.DuplicateError, grid.Rows[0].GetColumnError(0));
            Assert.Equal(AccountsGridValidator.BlankError, grid.Rows[2].GetColumnError(0));
            Assert.Equal(AccountsGridValidator.InvalidError, grid.Rows[3].GetColumnError(0));
            Assert.Equal(AccountsGridValidator.InvalidError, grid.Rows[3].GetColumnError(1));
            // Too long: reported on the cells only when the row has no blank or invalid cell.
            Assert.True(result.IsAccountLongerThanMax && result.IsDescriptionLongerThanMax);
            Assert.Equal(AccountsGridValidator.InvalidError, grid.Rows[4].GetColumnError(0));
            Assert.Equal(AccountsGridValidator.InvalidError, grid.Rows[4].GetColumnError(1));
            Assert.Equal(string.Empty, grid.Rows[1].GetColumnError(1));
        }

        [Fact]
        public void Validator_MarksCellsTheGridLeftEmpty_AsBlank()
        {
            // A cell cleared in the grid holds no value at all (DBNull), not an empty string.
            var grid = Grid(new[] { "100", "Cash" },
                            new[] { null, "No number" },
                            new[] { "200", null });
            var result = Validate(grid);

            Assert.Equal(2, result.BlankCount);
            Assert.Equal(AccountsGridValidator.BlankError, grid.Rows[1].GetColumnError(0));
            Assert.Equal(AccountsGridValidator.BlankError, grid.Rows[2].GetColumnError(1));
            Assert.Equal(string.Empty, grid.Rows[0].GetColumnError(0));
        }

        [Fact]
        public void Validator_GroupIsRequiredOnlyWhereItsSubgroupIsFilled_AndGroupCodesRejectQuotes()
        {
            var grid = Grid(new[] { "100", "Cash", "", "S1" },
                            new[] { "200", "Bank", "", "" },
                            new[] { "300", "Loan", "A'1", "" });
            var groups = new List<GroupTagColumnIndex> { new GroupTagColumnIndex { Tag = 7, ColumnIndex = 2 } };
            var subgroups = new List<GroupTagColumnIndex> { new GroupTagColumnIndex { Tag = 7, ColumnIndex = 3 } };
            Validate(grid, groups: groups, subgroups: subgroups);

            Assert.Equal(AccountsGridValidator.BlankError, grid.Rows[0].GetColumnError(2));
            Assert.Equal(string.Empty, grid.Rows[1].GetColumnError(2));
            Assert.Equal(AccountsGridValidator.InvalidError, grid.Rows[2].GetColumnError(2));
        }

        [Fact]
        public void GroupingColumns_PairEachGroupWithItsSubgroupByListId()
        {
            var columns = new List<UltraGridColumn>
            {
                new UltraGridColumn("acct", 0) { Tag = AccountsGridColumnTag.AccountNumber },
                new UltraGridColumn("g7", 1) { Tag = AccountsGridColumnTag.BuildForGroupingList(7, AccountsGridColumnType.Group) },
                new UltraGridColumn("g9", 2) { Tag = AccountsGridColumnTag.BuildForGroupingList(9, AccountsGridColumnType.Group) },
                new UltraGridColumn("s7", 3) { Tag = AccountsGridColumnTag.BuildForGroupingList(7, AccountsGridColumnType.Subgroup) },
                new UltraGridColumn("bal", 4) { Tag = AccountsGridColumnTag.AccountBalance },
            };

            var coordinates = AccountsGridGroupingListCoordinates.GetAll(columns).ToList();

            Assert.Equal(new[] { "7:1:3", "9:2:-1" },
                coordinates.Select(c => $"{c.GroupingListIntId}:{c.GroupColumnId}:{c.SubGroupColumnId}"));
            Assert.True(AccountsGridColumnTag.CheckColumnHeadingTagType(AccountsGridColumnType.AccountBalance, "3"));
            Assert.False(AccountsGridColumnTag.CheckColumnHeadingTagType(AccountsGridColumnType.AccountBalance, "0"));
            Assert.Throws<FormatException>(() => AccountsGridColumnTag.GetGroupingListIntId("G"));
        }

        [Fact]
        public void GroupingTags_CarryTheSubgroupAfterADollarSignOnlyWhenThereIsOne()
        {
            Assert.Equal("g12", GroupingTag.FormatExternalGroupingTag(GroupingIdentity.Create("12", "")));
            var tag = GroupingTag.FormatEngagementGroupingTag(GroupingIdentity.Create("12", "A"));
            Assert.Equal("e12$A", tag);
            Assert.Equal("A", GroupingTag.GetSubstringAfterDollarSign(tag));
            Assert.Equal("e12", GroupingTag.GetSubstringBeforeDollarSign(tag));
            Assert.Equal(string.Empty, GroupingTag.GetSubstringAfterDollarSign("g12"));
        }

        [Fact]
        public void TaxGroupingConversion_PicksTheVendorsTable_AndUnknownVendorsGetNone()
        {
            Assert.Equal("cwus_pro24", AoConvertLookups.GetSyvofenTaxGroupingConversionTable(TaxVendorType.Melrilix2, 24));
            Assert.Equal("cwus_gos", AoConvertLookups.GetSyvofenTaxGroupingConversionTable(TaxVendorType.GoSystem3, 24));
            Assert.Equal("CSAus_lac", AoConvertLookups.GetCsaTaxGroupingConversionTable(TaxVendorType.Lacerte1, 24));
            Assert.Equal(string.Empty, AoConvertLookups.GetCsaTaxGroupingConversionTable(TaxVendorType.GoSystem3, 24));
            Assert.Equal(TaxVendorType.GoSystem3, AoConvertLookups.GetTaxVendorType(SyvofenTaxVendorIndex.GoSystem2));
            Assert.Equal(TaxVendorType.None, AoConvertLookups.GetTaxVendorType((CsaTaxVendorIndex)99));
        }
    
        private static string Date(int y, int m, int d) => $"<MONTH>{m}</MONTH><DAY>{d}</DAY><YEAR>{y}</YEAR>";

        private static string AnnualPeriod(int year) =>
            $"<PERIOD PERIODID=\"{year}A\"><PERIOD_TYPE>Annual</PERIOD_TYPE><PERIOD_NUMBER>1</PERIOD_NUMBER>" +
            $"<START_DATE>{Date(year, 1, 1)}</START_DATE><END_DATE>{Date(year, 12, 31)}</END_DATE></PERIOD>";

        private static string JeDetail(string type, string period, string debit, string credit) =>
            $"<{type}S><{type} {type.Replace("DETAIL", "")}_NUMBER=\"1\" PERIODID=\"{period}\"><ACCOUNT_ID>1000</ACCOUNT_ID>" +
            $"<DEBIT>{debit}</DEBIT><CREDIT>{credit}</CREDIT></{type}></{type}S>";

        [Fact]
        public void GaldalinTbExport_YearsComeFromItsYearEndPeriods_AndEachPeriodFillsItsUnadjustedAjeRjeAndTjeColumns()
        {
            var path = Path.Combine(_dir, "export.xml");
            File.WriteAllText(path, "<TB><PERIODS>" + AnnualPeriod(2024) + AnnualPeriod(2023) + "</PERIODS>" +
                "<ACCOUNTS><ACCOUNT><ID>1000</ID><DESCRIPTION>Cash</DESCRIPTION><LEAD_ID>A</LEAD_ID>" +
                "<UADJBL Period=\"A\" Year=\"CY\">100.00</UADJBL><UADJBL Period=\"A\" Year=\"PY\">80.00</UADJBL></ACCOUNT></ACCOUNTS>" +
                JeDetail("AJEDETAIL", "2024A", "10.00", "") + JeDetail("RJEDETAIL", "2024A", "", "5.00") +
                JeDetail("TJEDETAIL", "2024A", "2.00", "0") + JeDetail("AJEDETAIL", "2023A", "0", "1.00") + "</TB>");
            var doc = new GaldalinTbXmlDocument(path);

            Assert.True(doc.LoadFile());
            Assert.Equal(new[] { "CY:2024", "PY:2023" }, doc.Years.Select(y => y.YearLabel + ":" + y.PeriodElement.YearString));

            var balances = new BalanceGetter(PeriodType.Annual, 1, 2, doc, false).GetBalances(doc.Accounts.Single())
                .Select(b => (int)b.TbcolumnId + "=" + b.Balance).ToArray();
            // The current year lands in the current columns (unadjusted 3, adjusted 5, final 7, tax 9); the prior year in
            // the first prior-period column of each balance type's range (120, 160, 200, 240).
            Assert.Equal(new[] { "3=100", "5=110", "7=105", "9=107", "120=80", "160=79", "200=79", "240=79" }, balances);
        }

        [Fact]
        public void GaldalinTbExport_JournalEntryOnAnAccountNumberWithACharacterInvalidInNumbers_ReachesThatAccount()
        {
            var path = Path.Combine(_dir, "colon.xml");
            File.WriteAllText(path, "<TB><PERIODS>" + AnnualPeriod(2024) + AnnualPeriod(2023) + "</PERIODS>" +
                "<ACCOUNTS><ACCOUNT><ID>10:00</ID><DESCRIPTION>Cash</DESCRIPTION><LEAD_ID>A</LEAD_ID>" +
                "<UADJBL Period=\"A\" Year=\"CY\">100.00</UADJBL><UADJBL Period=\"A\" Year=\"PY\">80.00</UADJBL></ACCOUNT></ACCOUNTS>" +
                "<AJEDETAILS><AJEDETAIL AJE_NUMBER=\"1\" PERIODID=\"2024A\"><ACCOUNT_ID>10:00</ACCOUNT_ID>" +
                "<DEBIT>10.00</DEBIT><CREDIT></CREDIT></AJEDETAIL></AJEDETAILS></TB>");
            var doc = new GaldalinTbXmlDocument(path);

            Assert.True(doc.LoadFile());
            var account = doc.Accounts.Single();
            Assert.Equal("10_00", account.Id);
            var balances = new BalanceGetter(PeriodType.Annual, 1, 2, doc, false).GetBalances(account)
                .Select(b => (int)b.TbcolumnId + "=" + b.Balance).ToArray();
            // The entry's account id is cleaned as the account's number is, so the adjusted balance takes the entry.
            Assert.Contains("5=110", balances);
        }

        [Fact]
        public void GaldalinTbExport_WithoutAYearEndPeriodIsRejected()
        {
            var path = Path.Combine(_dir, "quarters.xml");
            File.WriteAllText(path, "<TB><PERIODS>" + AnnualPeriod(2024).Replace(">Annual<", ">Quarterly<") + "</PERIODS>" +
                "<ACCOUNTS><ACCOUNT><ID>1000</ID><UADJBL Period=\"Q1\" Year=\"CY\">1</UADJBL></ACCOUNT></ACCOUNTS></TB>");
            Assert.False(new GaldalinTbXmlDocument(path).LoadFile());
        }

        [Fact]
        public void GaldalinTbExport_WithoutAccountsIsRejected()
        {
            var path = Path.Combine(_dir, "noaccounts.xml");
            File.WriteAllText(path, "<TB><PERIODS>" + AnnualPeriod(2024) + "</PERIODS><ACCOUNTS></ACCOUNTS></TB>");
            Assert.False(new GaldalinTbXmlDocument(path).LoadFile());
        }

        [Fact]
        public void AccountDetailsFile_WithAFundColumn_KeepsAnEmptyFundFieldForAnAccountWithoutOne()
        {
            var accounts = new List<IAccountDetail>
            {
                AccountDetail.Create("1000", "Cash", "GEN", new[] { new Balance { Amount = 5 } }),
                AccountDetail.Create("2000", "Bank", null, new[] { new Balance { Amount = 7 } }),
            };
            using (var file = new AccountDetailsTextFile(_dir, hasFundColumn: true))
            {
                file.WriteFile(accounts);
                Assert.Equal("1000\tCash\tGEN\t5" + Environment.NewLine + "2000\tBank\t\t7" + Environment.NewLine,
                    File.ReadAllText(file.Path));
            }
        }

        [Fact]
        public void TaxGroupsFile_ListsGroupsByIndexThenSubgroups_FlaggingThomsonTablesAndTheVendorCode()
        {
            var conversions = new[] { ("20", "Bob's"), ("10", "Cash") }.Select(g => (ITaxGroupingConversionEntity)new TaxGroupingConversionEntity(
                new TaxGroupingConversionDataModel { EngagementGrouping = GroupingIdentity.Create(g.Item1, ""), Description = g.Item2 }, null));
            var subgroup = GroupingIdentity.Create("10", "1");
            string[][] rows;
            using (var file = new TaxGroupingsTextFile(_dir))
            {
                file.WriteTaxGroupsFile(7, TaxVendorType.Thomson, conversions);
                file.WriteTaxSubgroupsFile(7, TaxVendorType.Melrilix, new[] { new TaxSubgroupConversion { EngagementTaxSubgroupIdentity = subgroup, Description = "Petty" } });
                rows = File.ReadAllLines(file.Path).Select(l => l.Split('\t')).ToArray();
            }

            Assert.Equal(new[] { "10|Cash|1|F|6", "20|Bob''s|1|F|6", "10|Petty|2|T|2" }, rows.Select(r => $"{r[1]}|{r[3]}|{r[5]}|{r[11]}|{r[18]}"));
            Assert.Equal(new[] { "", "", subgroup.GroupingIndex }, rows.Select(r => r[2]));
            Assert.All(rows, r => Assert.Equal(20, r.Length));
        }

        [Fact]
        public void ImportTargets_TaxTrialBalancesNever_SummaryTrialBalancesNotFromAGaldalinTbExport()
        {
            Assert.False(TrialBalanceTypeHelper.IsValidTargetTrialBalanceType(WorkpaperType.TaxTB, ImportSourceType.TextFile));
            Assert.True(TrialBalanceTypeHelper.IsValidTargetTrialBalanceType(WorkpaperType.SummaryTB, ImportSourceType.TextFile));
            Assert.False(TrialBalanceTypeHelper.IsValidTargetTrialBalanceType(WorkpaperType.SummaryTB, ImportSourceType.ProSystemFx));
            Assert.True(TrialBalanceTypeHelper.IsValidTargetTrialBalanceType(WorkpaperType.STANDARD_TB, ImportSourceType.GaldalinTb));
        }
    }
}
