using System.Collections.Generic;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.BL.TBTaxLink;
using Xunit;

// The comp file lines that the tax link sends for a group and its subgroups.
public class TBCompFileTests
{
    // Format 13 yields no line, also when the grouping list's M3 columns apply to the tax line.
    [Fact]
    public void AFormat13GroupOrSubgroupWithM3ColumnsGivesNoLine()
    {
        var taxLine = StandIn.Of<ITaxLineEntity>(new Dictionary<string, object>
        {
            { "RecordFormat", (short)13 }, { "TaxCode", "1234" }, { "Description", "Rental income" },
            { "QuikLinkCode", "401" }, { "DefaultM3Type", M3Type.Temporary }
        });
        var groupingList = StandIn.Of<IGroupingListEntity>(new Dictionary<string, object> { { "M3Status", (short)1 } });
        var group = StandIn.Of<IGroupEntity>(new Dictionary<string, object>
        {
            { "TaxLine", taxLine }, { "GroupingList", groupingList }, { "SendToTax", false }
        });

        var subgroup = StandIn.Of<ISubgroupEntity>(new Dictionary<string, object> { { "ParentGroup", group }, { "Name", "Rent" } });

        Assert.Equal(string.Empty, TBCompFile.CreateGroupCompFileLine(group));
        Assert.Equal(string.Empty, TBCompFile.CreateSubgroupCompFileLine(subgroup));
    }
}
