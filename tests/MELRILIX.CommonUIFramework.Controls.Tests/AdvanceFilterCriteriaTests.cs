using System.Collections.Generic;
using MELRILIX.CommonUIFramework.Controls;
using MELRILIX.CommonUIFramework.Controls.Lookups;
using Xunit;

namespace MELRILIX.CommonUIFramework.Controls.Tests
{
    // The advance filter rows (AdvanceFilterCriteria) that the lookups keep as saved filters, written and read as XML.
    public class AdvanceFilterCriteriaTests
    {
        [Fact]
        public void SavedFiltersRoundTripThroughXml()
        {
            List<AdvanceFilterCriteria> saved = new List<AdvanceFilterCriteria>
            {
                new AdvanceFilterCriteria("(", "Office", "Equal (=)", "East", ")", LogicalOperators.Or, typeof(string), "Client"),
            };

            // The list type must be passed both to write and to read the XML.
            string xml = Utility.XMLSerialize(saved, typeof(List<AdvanceFilterCriteria>));
            List<AdvanceFilterCriteria> loaded = (List<AdvanceFilterCriteria>)Utility.XMLDeSerialize(xml, typeof(List<AdvanceFilterCriteria>));

            AdvanceFilterCriteria criterion = Assert.Single(loaded);
            Assert.Equal("(", criterion.OpenParenthesis);
            Assert.Equal("Office", criterion.FieldName);
            Assert.Equal("Equal (=)", criterion.ComparisonOperatorString);
            Assert.Equal("East", criterion.FieldValue);
            Assert.Equal(LogicalOperators.Or, criterion.LogicalOperator);
            Assert.Equal("Client", criterion.GroupName);
        }
    }
}
