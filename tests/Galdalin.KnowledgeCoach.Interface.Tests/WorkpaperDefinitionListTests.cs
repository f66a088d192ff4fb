using System;
using Xunit;

namespace Galdalin.KnowledgeCoach.Interface.Tests
{
    /// <summary>
    /// A binder's workpaper definitions are kept as a "wpdefnlist" XML block, read back, looked up by
    /// reference tag and listed by group and name.
    /// </summary>
    public class WorkpaperDefinitionListTests
    {
        /// <summary>
        /// Each definition gets a fresh instance id, so instance-id lookups tell them apart.
        /// </summary>
        private static BaseWorkpaperDefinition Definition(string referenceTag, string name, string group)
        {
            return new BaseWorkpaperDefinition
            {
                ReferenceTag = referenceTag,
                WorkpaperName = name,
                GroupID = group,
                InstanceID = Guid.NewGuid(),
            };
        }

        [Fact]
        public void DefinitionList_IsStoredAsXmlAndReadBack()
        {
            BaseWorkpaperDefinitionList list = new BaseWorkpaperDefinitionList();
            BaseWorkpaperDefinition cash = Definition("AUD-100", "Cash", "G1");
            cash.WorkpaperRenderType = WorkpaperRenderType.Excel;
            cash.IsCoreWorkpaper = true;
            cash.DataBindingInfo.DataBindingTypeID = (int)BoundWorkpaperType.AuditArea;
            cash.DataBindingInfo.DataBindingKey = "CASH";
            cash.RFRetainData = RFRetainData.KeepAnswer;
            list.Add(cash);
            list.Add(Definition("AUD-200", "Inventory", "G2"));

            BaseWorkpaperDefinitionList read = new BaseWorkpaperDefinitionList();
            // Round trip through the "wpdefnlist" XML string.
            read.Deserialize(list.Serialize());

            Assert.Equal(2, read.Count);
            // The indexer ignores case and trailing spaces: "aud-100 " finds AUD-100.
            BaseWorkpaperDefinition back = read["aud-100 "];
            Assert.NotNull(back);
            Assert.Equal("Cash", back.WorkpaperName);
            Assert.Equal(cash.InstanceID, back.InstanceID);
            Assert.Equal(WorkpaperRenderType.Excel, back.WorkpaperRenderType);
            Assert.True(back.IsCoreWorkpaper);
            Assert.Equal((int)BoundWorkpaperType.AuditArea, back.DataBindingInfo.DataBindingTypeID);
            Assert.Equal("CASH", back.DataBindingInfo.DataBindingKey);
            Assert.Equal(RFRetainData.KeepAnswer, back.RFRetainData);
            // The instance-id search returns the same object as the tag lookup.
            Assert.Same(back, read.SearchBasedOnInstanceId(cash.InstanceID));
            // An unknown tag gives null, not an exception.
            Assert.Null(read["AUD-999"]);
        }

        [Fact]
        public void SortByNameAndCategory_OrdersByGroupThenName()
        {
            BaseWorkpaperDefinitionList list = new BaseWorkpaperDefinitionList();
            list.Add(Definition("1", "Payables", "G2"));
            list.Add(Definition("2", "Cash", "G2"));
            list.Add(Definition("3", "Revenue", "G1"));

            list.SortByNameAndCategory();

            // Group comes first, then name: G1 Revenue, then G2 Cash before G2 Payables.
            Assert.Equal(new[] { "Revenue", "Cash", "Payables" }, list.ConvertAll(d => d.WorkpaperName).ToArray());
        }

        [Fact]
        public void Deserialize_WithoutRenderType_Throws()
        {
            // The render type, instance id and retain-data attributes are required; a definition without them
            // fails the whole list rather than being read half-way.
            BaseWorkpaperDefinitionList list = new BaseWorkpaperDefinitionList();
            Assert.ThrowsAny<Exception>(() => list.Deserialize("<wpdefnlist><wpdefn wpdenfid=\"A\" wpname=\"Cash\" /></wpdefnlist>"));
        }
    }
}
