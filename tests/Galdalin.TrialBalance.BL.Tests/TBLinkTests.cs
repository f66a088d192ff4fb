using System;
using System.Collections.Generic;
using Galdalin.TrialBalance.BL.Entities;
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

    // A pasted range of groups or subgroups gives each of its cells a copy of the range's link; a copy keeps the
    // target of the link it was made from.
    [Fact]
    public void CopyOfAGroupOrSubgroupLinkKeepsItsTarget()
    {
        var binder = StandIn.Of<IBinderEntity>(new Dictionary<string, object> { { "Workpapers", new List<IWorkpaperEntity>() } });

        Assert.Equal("A:C", TBLinkFactory.CopyTBLink(new GroupTBLink(binder) { Target = "A:C" }).Target);
        Assert.Equal("B", TBLinkFactory.CopyTBLink(new GroupSubgroupNoneTBLink(binder) { Target = "B" }).Target);
        Assert.Equal("2|5:3|7", TBLinkFactory.CopyTBLink(new SubgroupTBLink(binder) { Target = "2|5:3|7" }).Target);
    }
}
