using System.Xml;
using Xunit;

namespace Galdalin.KnowledgeCoach.Interface.Tests
{
    /// <summary>
    /// Forms that data items, associations and definitions are saved in, read back as they were written.
    /// </summary>
    public class StoredFormsTests
    {
        [Fact]
        public void DataItem_IsSavedAndReadBack_WithItsRefreshFlag()
        {
            BaseDREData data = new BaseDREData { Value = "Yes", DoRefresh = true };
            data.RecommendedAnswer.Value = "No";

            XmlDocument doc = new XmlDocument();
            // Deserialize reads from a parent element, so the serialized node is wrapped before
            // reading.
            XmlElement wrapper = doc.CreateElement("data");
            wrapper.AppendChild(data.Serialize(ref doc));

            BaseDREData back = new BaseDREData();
            back.Deserialize(wrapper);

            Assert.True(back.DoRefresh);
            Assert.Equal("Yes", back.Value);
            Assert.Equal("No", back.RecommendedAnswer.Value);
        }

        [Fact]
        public void Association_KeepsItsRenderType()
        {
            WorkpaperAssociation association = new WorkpaperAssociation { RenderType = WorkpaperRenderType.DOCX, BindingName = "Cash" };
            association.BindingInfo.DataBindingKey = "CASH";

            // This constructor parses the string that Serialize produced.
            WorkpaperAssociation back = new WorkpaperAssociation(association.Serialize());

            Assert.Equal(WorkpaperRenderType.DOCX, back.RenderType);
            Assert.Equal("CASH", back.BindingInfo.DataBindingKey);
        }

        [Fact]
        public void Definition_KeepsItsDescription_AndAClosedCopyLeavesTheReferenceDetails()
        {
            BaseWorkpaperDefinition definition = new BaseWorkpaperDefinition { ReferenceTag = "AUD-100", WorkpaperName = "Cash", Description = "Cash count" };
            definition.WorkpaperReferenceDetails = new WorkpaperReferenceDetailList();
            definition.WorkpaperReferenceDetails.Add(new WorkpaperReferenceDetail());

            // Starting from "old" shows that the stored description replaces the existing one.
            BaseWorkpaperDefinition back = new BaseWorkpaperDefinition { Description = "old" };
            back.Deserialize((XmlElement)definition.Serialize(new XmlDocument()));
            Assert.Equal("Cash count", back.Description);

            // Disposing a clone must leave the original's single reference detail in place.
            definition.Clone().Dispose();
            Assert.Single(definition.WorkpaperReferenceDetails);
        }
    }
}
