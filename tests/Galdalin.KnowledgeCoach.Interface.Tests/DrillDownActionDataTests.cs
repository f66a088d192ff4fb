using Xunit;

namespace Galdalin.KnowledgeCoach.Interface.Tests
{
    /// <summary>
    /// Drill-down links of an action are stored as a "drilldownList" and updated per workpaper and row.
    /// </summary>
    public class DrillDownActionDataTests
    {
        private static DrillDownInfo Link(string workpaperId, string rowId, string tableId)
        {
            DrillDownInfo info = new DrillDownInfo(workpaperId, "WP " + workpaperId, tableId, DrillDownTargetType.DrillToRow, TemplateTableType.ProgramStep);
            info.RowId = rowId;
            return info;
        }

        [Fact]
        public void Links_AreStoredAndReadBack_WithoutWorkpaperIdDropped()
        {
            DrillDownActionData data = new DrillDownActionData();
            DrillDownInfo first = Link("WP1", "R1", "T1");
            first.TableIndex = 42;
            data.DrillDownInfoList.Add(first);
            data.DrillDownInfoList.Add(Link("", "R2", "T2"));

            DrillDownActionData read = new DrillDownActionData();
            read.Deserialize(data.Serialize());

            DrillDownInfo back = Assert.Single(read.DrillDownInfoList);
            Assert.Equal("WP1", back.WorkpaperInstanceId);
            Assert.Equal("R1", back.RowId);
            Assert.Equal("T1", back.TableId);
            Assert.Equal(DrillDownTargetType.DrillToRow, back.TargetType);
            Assert.Equal(TemplateTableType.ProgramStep, back.TableType);
            Assert.Equal(DrillDownStatus.Success, back.DrillDownStatus);
            // The stored index wins over the one the table type sets.
            Assert.Equal(42, back.TableIndex);
        }

        [Fact]
        public void Link_ToAServiceOrganisationTable_IsNotReadBackAsSpecialist()
        {
            DrillDownInfo link = new DrillDownInfo("WP1", "WP WP1", "T1", DrillDownTargetType.DrillToRow, TemplateTableType.ServiceOrg);

            DrillDownInfo back = new DrillDownInfo();
            back.Deserialize(link.Serialize());

            Assert.Equal(TemplateTableType.ServiceOrg, back.TableType);
            Assert.NotEqual(TemplateTableType.Specialist, back.TableType);
        }

        [Theory]
        [InlineData("wp1", "r1", 1, "T9")]   // same workpaper and row (any case): updated in place
        [InlineData("WP1", "R2", 2, "T1")]   // another row of the workpaper: added
        [InlineData("WP2", "R1", 2, "T1")]   // another workpaper: added
        public void UpdateDrillDownInfo_UpdatesMatchingLinkOrAddsNewOne(string workpaperId, string rowId, int expectedCount, string expectedFirstTable)
        {
            DrillDownActionData data = new DrillDownActionData();
            data.DrillDownInfoList.Add(Link("WP1", "R1", "T1"));

            data.UpdateDrillDownInfo(Link(workpaperId, rowId, "T9"));

            Assert.Equal(expectedCount, data.DrillDownInfoList.Count);
            Assert.Equal(expectedFirstTable, data.DrillDownInfoList[0].TableId);
        }
    }
}
