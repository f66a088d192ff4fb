using System.Collections.Generic;
using System.Data;
using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.UI.Domain;
using Xunit;

namespace Galdalin.TrialBalance.UI.Tests
{
    public class FundImportDomainTests
    {
        private static Dictionary<int, FundImportValidationError> Errors(DataTable table, int row) =>
            table.Rows[row]["errors"] as Dictionary<int, FundImportValidationError> ?? new Dictionary<int, FundImportValidationError>();

        [Fact]
        public void Pasted_funds_are_flagged_as_the_dialog_colours_them_duplicates_blanks_and_missing_types()
        {
            // The pasted grid: fund index, fund description, type index, type description, subtype index, subtype description.
            var table = new DataTable();
            for (var i = 0; i < 6; i++) table.Columns.Add();
            table.Rows.Add("F1", "Fund one", "", "", "", "");
            table.Rows.Add(" F1 ", "Fund one again", "T1", "", "", "");
            table.Rows.Add("F2", "", "", "", "", "");

            FundImportDomain.FormatTableForImport(table);
            FundImportDomain.ValidateTable(table);

            // Both rows of the index that is pasted twice (after trimming) are marked, and nothing else on the first.
            Assert.Equal(new Dictionary<int, FundImportValidationError> { [0] = FundImportValidationError.DuplicateBlank }, Errors(table, 0));
            Assert.Equal(FundImportValidationError.DuplicateBlank, Errors(table, 1)[0]);
            Assert.Equal(FundImportValidationError.BlankFundType, Errors(table, 1)[3]);
            Assert.Equal(FundImportValidationError.BlankFund, Errors(table, 2)[1]);
            Assert.False(Errors(table, 2).ContainsKey(0));
        }
    }
}
