using System;
using System.IO;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Import;
using Xunit;

// Pasting or reading accounts as tab-delimited text: the accounts page checks the text, then the parser turns it into rows.
public class ImportTests
{
    [Fact]
    public void AccountsFileIsCheckedAndParsedIntoRows()
    {
        var path = Path.Combine(Path.GetTempPath(), "019-accounts-" + Guid.NewGuid().ToString("N") + ".txt");
        // A header line and two data lines, three tab-separated fields each, ending in CRLF.
        File.WriteAllText(path, "Account\tName\tBalance\r\n1000\tCash\t250.00\r\n2000\tPayables\t-75.50\r\n");
        try
        {
            var text = File.ReadAllText(path);
            int columns, rows;
            Assert.True(AccountsPageInputValidator.ValidateInputText(text, out columns, out rows));
            Assert.Equal(3, columns);

            // The split leaves an empty string after the final CRLF, and true makes the first line
            // the headers. Three lines of text give two rows.
            var table = new TabDelimitedDataParser().ParseTabDelimitedData(true, text.Split(new[] { "\r\n" }, StringSplitOptions.None));

            Assert.Equal(new[] { "Account", "Name", "Balance" }, new[] { table.Columns[0].ColumnName, table.Columns[1].ColumnName, table.Columns[2].ColumnName });
            Assert.Equal(2, table.Rows.Count);
            Assert.Equal("Payables", table.Rows[1]["Name"]);
            // Values stay text; the balance is not parsed.
            Assert.Equal("-75.50", table.Rows[1]["Balance"]);
        }
        finally
        {
            File.Delete(path);
        }
    }

    [Theory]
    [InlineData(null)]
    [InlineData("")]
    [InlineData("1000\r\n2000\r\n")]          // only one column: the number and name columns are both required
    public void TextWithoutTwoColumnsIsRejected(string text)
    {
        int columns, rows;
        Assert.False(AccountsPageInputValidator.ValidateInputText(text, out columns, out rows));
        // A rejected text always reports zero rows.
        Assert.Equal(0, rows);
    }

    [Fact]
    public void ColumnsComeFromTheFirstRowAndRowsFromEveryTab()
    {
        int columns, rows;
        // The first line has two fields, so columns is 2. The text holds three tabs in all, and
        // rows comes out as 3, not the two lines.
        Assert.True(AccountsPageInputValidator.ValidateInputText("1000\tCash\r\n2000\tBank\tExtra\r\n", out columns, out rows));
        Assert.Equal(2, columns);
        Assert.Equal(3, rows);
    }

    [Fact]
    public void WithoutHeadersTheFirstLineIsDataAndTheLastLineIsDropped()
    {
        // Without headers the first line is data, and the last of the three lines is dropped,
        // giving two rows.
        var table = new TabDelimitedDataParser().ParseTabDelimitedData(false, new[] { "1000\tCash", "2000\tBank", "" });

        Assert.Equal(2, table.Rows.Count);
        Assert.Equal("1000", table.Rows[0][0]);
        Assert.Equal("Bank", table.Rows[1][1]);
    }
}
