using Xunit;

namespace Galdalin.KnowledgeCoach.Interface.Tests
{
    /// <summary>
    /// Program steps are found by ID and parent, audit areas are ordered by index, table templates built in
    /// code resolve their row placeholders, and title metadata names its extension.
    /// </summary>
    public class ProgramStepAndTemplateTests
    {
        private static BaseProgramStepData Step(BaseProgramStepDataList list, string id)
        {
            BaseProgramStepData step = new BaseProgramStepData(list) { ID = id };
            list.Add(step);
            return step;
        }

        [Fact]
        public void ProgramSteps_AreFoundByWholeIdAndParent_AndCopiedWithTheirFlags()
        {
            BaseProgramStepDataList steps = new BaseProgramStepDataList(null);
            BaseProgramStepData ps1 = Step(steps, "PS1");
            BaseProgramStepData ps10 = Step(steps, "PS10");
            Step(ps10.ChildProgramSteps, "PS10.1");
            ps1.IsCustomStep = true;
            ps1.IsStepModified = true;

            Assert.Same(ps10, steps.GetProgramStepBasedOnID(steps, "ps10"));
            Assert.Same(ps10, steps.GetParentProgramStepData("PS10.1", steps));
            Assert.Null(steps.GetParentProgramStepData("PS1", steps));

            BaseProgramStepData copy = ps1.Clone(null);
            Assert.True(copy.IsCustomStep);
            Assert.True(copy.IsStepModified);
        }

        [Fact]
        public void AuditAreas_WithoutAnIndex_AreAllKeptInOrder()
        {
            AuditAreaDataList areas = new AuditAreaDataList();
            areas.Add(new AuditAreaData("Cash", "CASH"));
            areas.Add(new AuditAreaData("Payables", "AP"));
            areas.Add(new AuditAreaData("Revenue", "REV"));

            AuditAreaDataList sorted = areas.SortBasedOnIndex();

            Assert.NotSame(areas, sorted);
            Assert.Equal(new[] { "CASH", "AP", "REV" }, sorted.ConvertAll(a => a.Key).ToArray());
        }

        [Fact]
        public void TableTemplate_BuiltInCode_ResolvesItsRows()
        {
            BaseTableTemplate table = new BaseTableTemplate { DataReference = "T1" };
            BaseTableTemplateRowTemplate row = new BaseTableTemplateRowTemplate { DataReference = "[TABLE].Row" };
            table.Rows.Add(row);

            table.ResolveRelativeDataReferences();

            Assert.Equal("T1.ROW", row.DataReference);
        }

        private static BaseTableTemplateRowTemplate TemplateRow(BaseTableTemplate table, string id, string parentId, string dataReference)
        {
            BaseTableTemplateRowTemplate row = new BaseTableTemplateRowTemplate { ID = id, ParentID = parentId, DataReference = dataReference };
            row.RowList.Add(new BaseTableTemplateRow { Type = TemplateRowType.Question });
            table.Rows.Add(row);
            return row;
        }

        [Fact]
        public void TableTemplate_RowFoundUnderAnEarlierChild_StaysThere()
        {
            BaseTableTemplate byId = new BaseTableTemplate();
            TemplateRow(byId, "R", "", "T.R");
            BaseTableTemplateRowTemplate a1 = TemplateRow(byId, "A", "R", "");
            TemplateRow(byId, "B", "R", "");
            BaseTableTemplateRowTemplate a2 = TemplateRow(byId, "A2", "A", "");

            BaseTableTemplate byReference = new BaseTableTemplate();
            TemplateRow(byReference, "R", "", "T");
            BaseTableTemplateRowTemplate b1 = TemplateRow(byReference, "A", "", "T.A");
            TemplateRow(byReference, "B", "", "T.B");
            BaseTableTemplateRowTemplate b2 = TemplateRow(byReference, "A2", "", "T.A.X");

            byId.GroupTableTemplate(true);
            byReference.GroupTableTemplate(false);

            Assert.Contains(a2, a1.ChildList);
            Assert.Contains(b2, b1.ChildList);
        }

        [Fact]
        public void TableTemplate_RowWithParentId_FindsItsParentUnderALaterRoot()
        {
            BaseTableTemplate table = new BaseTableTemplate();
            TemplateRow(table, "R", "", "T.R");
            BaseTableTemplateRowTemplate s = TemplateRow(table, "S", "", "T.S");
            BaseTableTemplateRowTemplate child = TemplateRow(table, "S1", "S", "");

            Assert.Equal(2, table.GroupTableTemplate(true).Count);
            Assert.Contains(child, s.ChildList);
        }

        [Theory]
        [InlineData("", "")]
        [InlineData("Ext.dll", "Ext-{0}.dll")]
        public void TitleMetadata_NamesItsExtensionOnlyWhenGiven(string extension, string expected)
        {
            BaseTitleVersionData title = new BaseTitleVersionData();

            title.ReadMetaDataXML("<title doestitleusenewdatareferencemodel=\"False\" ExtensionDLL=\"" + extension + "\" />");

            Assert.Equal(string.Format(expected, CommonFunctions.GetProductVersionToString()), title.ExtensionDLL);
        }
    }
}
