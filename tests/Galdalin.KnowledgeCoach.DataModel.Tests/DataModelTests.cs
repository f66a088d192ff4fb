using Galdalin.KnowledgeCoach.DataModel;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.TestSupport;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Galdalin.KnowledgeCoach.DataModel.Tests
{
    public class WrapperDataReferenceObjectModelTests
    {
        /// <summary>
        /// Nodes whose type is Person get FirstName and Phone from this definition as child nodes.
        /// </summary>
        private const string Types =
            "<types><type name='Person'>" +
            "<node name='FirstName' datasource='property:first,returntype=Data'/>" +
            "<node name='Phone' datasource='property:phone,returntype=Data'/>" +
            "</type></types>";

        /// <summary>
        /// Partner is typed Person and renames FirstName to GivenName through aliasname. Its
        /// datasource ends in ",cache=X", which a property drops when it inherits the source.
        /// </summary>
        private const string Model =
            "<datamodel>" +
            "<node name='Engagement' datasource='type=DirectCall,source=Binder,path=containerlistkey:CL|collectionkey:Team,returntype=Collection'>" +
            "<node name='Partner' type='Person' aliasname='FirstName:GivenName' datasource='type=ReflectionCall,source=Binder,path=majorcontainerlistkey:MCL|collectionkey:Partner,returntype=Data,cache=X'/>" +
            "</node>" +
            "</datamodel>";

        [Fact]
        public void GetData_ReadsTheTitlesExpressions_ExpandingTypedNodes()
        {
            // A fresh title ID keeps this model apart from anything already cached for other
            // titles.
            string titleID = TitleFolder.NewTitle("Object Model Types.xml", Types, "Data Reference Object Model.xml", Model);

            WrapperDataReferenceObjectModel model = WrapperDataReferenceObjectModel.GetData(titleID);

            // The cache is keyed by the trimmed, upper-cased title ID.
            Assert.Same(model, WrapperDataReferenceObjectModel.GetData(" " + titleID.ToUpper() + " "));
            // Keys are full dotted paths, upper-cased, each parent before its children. The alias
            // stands in for the property's own name.
            Assert.Equal(new[] { "ENGAGEMENT", "ENGAGEMENT.PARTNER", "ENGAGEMENT.PARTNER.GIVENNAME", "ENGAGEMENT.PARTNER.PHONE" }, model.Keys);

            DataSourceModel engagement = model["ENGAGEMENT"].DataSourceModel;
            Assert.Equal(DataSourceModelType.DirectCall, engagement.DataSourceType);
            Assert.Equal("Binder", engagement.Source);
            Assert.Equal("CL", engagement.SourcePath.ContainerListKey);
            // Engagement's path names no major container list, so it falls back to
            // PRIMARYMAJORCONTAINERLIST.
            Assert.Equal("PRIMARYMAJORCONTAINERLIST", engagement.SourcePath.MajorContainerList);
            Assert.Equal(DataSourceReturnType.Collection, engagement.ReturnType);
            // The lookup goes by collection key, matched without case.
            Assert.Same(engagement, model.GetDataSourceModel("team"));

            // A property of the type takes the parent's source up to its last part, then its own path and return type.
            DataReferenceModel givenName = model["ENGAGEMENT.PARTNER.GIVENNAME"];
            Assert.Equal("Engagement.Partner.GivenName", givenName.Expression);
            // Worked example: the parent's source "...returntype=Data,cache=X" loses ",cache=X",
            // then "|property:first,returntype=Data" is appended.
            Assert.Equal("type=ReflectionCall,source=Binder,path=majorcontainerlistkey:MCL|collectionkey:Partner,returntype=Data|property:first,returntype=Data", givenName.DataSource);
            Assert.Equal(DataSourceModelType.ReflectionCall, givenName.DataSourceModel.DataSourceType);
            Assert.Equal("MCL", givenName.DataSourceModel.SourcePath.MajorContainerList);
            Assert.Equal("Partner", givenName.DataSourceModel.SourcePath.ObjectCollectionKey);
            Assert.Equal(DataSourceReturnType.Data, givenName.DataSourceModel.ReturnType);
        }
    }

    public class DataReferenceModelTests
    {
        [Theory]
        [InlineData("firstname", "GivenName")]
        [InlineData(" LastName ", "Surname")]
        [InlineData("Broken", "Broken")]
        [InlineData("Other", "Other")]
        public void GetAliasName_MapsNamesCaseInsensitively_AndLeavesOthers(string name, string expected)
        {
            // Entries are split on |, and name from alias on ':', with the spaces around each part
            // trimmed. "Broken" has no ':' and "a:b:c" has two, so both are ignored.
            DataReferenceModel model = new DataReferenceModel { AliasName = "FirstName:GivenName|LastName : Surname|Broken|a:b:c" };

            Assert.Equal(expected, model.GetAliasName(name));
        }

        [Fact]
        public void GetKeyForAliasName_FindsTheUpperCasedKey_OrGivesTheValueBack()
        {
            DataReferenceModel model = new DataReferenceModel { AliasName = "FirstName:GivenName|LastName:Surname" };
            model.GetAliasName("x");

            // The reverse lookup ignores case and returns the key upper-cased.
            Assert.Equal("LASTNAME", model.GetKeyForAliasName("surname"));
            Assert.Equal("Unknown", model.GetKeyForAliasName("Unknown"));
            // With no alias list, the value comes back unchanged.
            Assert.Equal("Name", new DataReferenceModel().GetKeyForAliasName("Name"));
        }
    }
}
