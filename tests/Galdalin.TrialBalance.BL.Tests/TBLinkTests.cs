using System;
using Galdalin.TrialBalance.BL.TBLink;
using Xunit;

// The column parameter of a TBLINK("fund","column","target",grouping list) formula, as the link factory reads it.
public class TBLinkTests
{
    [Theory]
    [InlineData("ACCOUNT", -1)]
    [InlineData("Balance [NAMECOL]", -1)]
    [InlineData("description", -2)]
    [InlineData("[DESCCOL]", -2)]
    [InlineData("UQ", -3)]
    [InlineData("Final [7]", 7)]
    [InlineData("[U-5]", 7)]
    public void ColumnParameterGivesTheColumnMappingId(string parameter, int expected)
    {
        Assert.Equal(expected, TBLinkFactory.GetBalanceTypePeriodMappingIntID(parameter));
    }

    [Fact]
    public void PriorPeriodColumnNeedsATrialBalance()
    {
        Assert.Throws<ArgumentNullException>(() => TBLinkFactory.GetBalanceTypePeriodMappingIntID("[C-1|U-3]"));
    }
}
