using Galdalin.KnowledgeCoach.DataReferenceEngine;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.TestSupport;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Galdalin.KnowledgeCoach.DataReferenceEngine.Tests
{
    /// <summary>The engine splits every data-reference expression into program, container, collection, steps and property.</summary>
    public class ExpressionBreakUpsTests
    {
        /// <summary>
        /// The folder is made once for the class. Staff maps to collection TeamMembers and
        /// container key WPKEY, and Name is aliased to FullName.
        /// </summary>
        private static readonly string TitleID = TitleFolder.NewTitle("Data Reference Object Model.xml",
            "<datamodel>" +
            "<expression name='Staff' collectionkey='TeamMembers' workpaperdatabindingkey='WPKEY' aliasname='Name:FullName|Role'/>" +
            "</datamodel>");

        [Fact]
        public void DoBreakups_SplitsAValueExpressionFromTheRight()
        {
            // Read from the right: the property comes first, then collection, sub-step, container
            // and program.
            ExpressionBreakUps breakUps = ExpressionBreakUps.DoBreakups("Program[P1].Engagement[E1].Team[3].SubStep[2].Name", DataSourceReturnType.Data, TitleID);

            Assert.Equal("Name", breakUps.Property.Name);
            Assert.Equal("Team", breakUps.Collection.Name);
            Assert.Equal("3", breakUps.Collection.Index);
            Assert.True(breakUps.Collection.IsNumeric);
            Assert.Equal("2", breakUps.SubStep.Index);
            // A container written in the expression keeps its index; its name becomes COMMON.
            Assert.Equal("COMMON", breakUps.Container.Name);
            Assert.Equal("E1", breakUps.Container.Index);
            Assert.Equal("P1", breakUps.MajorProgram.Index);
            // "P1" is not a number, so IsNumeric is false, while the collection's "3" is.
            Assert.False(breakUps.MajorProgram.IsNumeric);
            Assert.False(breakUps.IsDynamicList);
        }

        [Fact]
        public void DoBreakups_CollectionRequestsHaveNoProperty_AndTheProgramDefaultsToThePrimaryList()
        {
            ExpressionBreakUps breakUps = ExpressionBreakUps.DoBreakups("Engagement[E1].Team", DataSourceReturnType.Collection, TitleID);

            Assert.Null(breakUps.Property);
            Assert.Equal("Team", breakUps.Collection.Name);
            // A collection written without an index gets index "0".
            Assert.Equal("0", breakUps.Collection.Index);
            Assert.Equal("E1", breakUps.Container.Index);
            Assert.Equal("PRIMARYMAJORCONTAINERLIST", breakUps.MajorProgram.Index);
        }

        [Fact]
        public void DoBreakups_ResolvesCollectionAliasContainerAndPropertyAliasFromTheTitle()
        {
            // The lower-case "name" still maps to FullName, and the container index comes from
            // workpaperdatabindingkey.
            ExpressionBreakUps breakUps = ExpressionBreakUps.DoBreakups("Staff[2].name", DataSourceReturnType.Data, TitleID);

            Assert.Equal("TeamMembers", breakUps.Collection.Name);
            Assert.Equal("COMMON", breakUps.Container.Name);
            Assert.Equal("WPKEY", breakUps.Container.Index);
            Assert.Equal("FullName", breakUps.Property.Name);
        }

        [Fact]
        public void DoBreakups_AnExpressionWithoutCollectionIsADynamicList()
        {
            // A single part becomes the property, with no collection, even though Data was asked
            // for.
            ExpressionBreakUps breakUps = ExpressionBreakUps.DoBreakups("AuditAreas", DataSourceReturnType.Data, TitleID);

            Assert.True(breakUps.IsDynamicList);
            Assert.Equal("AuditAreas", breakUps.Property.Name);
            Assert.Null(breakUps.Collection);
        }
    }
}
