using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.TBLink;
using Galdalin.TrialBalance.Infrastructure;
using Xunit;

namespace Galdalin.TrialBalance.LegacyReports.Tests
{
    public class UnclassifiedDetailReportTests
    {
        // The unclassified detail report hands each row's level to 019's TBLink factory as a TBLinkType: group totals,
        // subgroup totals, account rows and "Subgroup: None" rows each get the link of their kind, under the names
        // TBLink writes into its XML.
        [Theory]
        [InlineData(LegacyTBLinkType.tbtMatrixGroupOfGroupsFromGlobal, "Group")]
        [InlineData(LegacyTBLinkType.tbtMatrixGroupOfAccounts, "Subgroup")]
        [InlineData(LegacyTBLinkType.tbtMatrixAccount, "Account")]
        [InlineData(LegacyTBLinkType.tbtGlobalMatrix, "GroupSubgroupNone")]
        public void RowLevels_MakeTheLinksOfTheirKind(LegacyTBLinkType level, string linkName)
        {
            var binder = new BinderEntity(null, (BinderGuid)System.Guid.NewGuid().ToString(), null, null, null, null, null);
            ITBLink link = TBLinkFactory.CreateTBLink((TBLinkType)(int)level, binder);
            Assert.Equal(linkName, link.LinkType.ToString("F"));
        }
    }
}
