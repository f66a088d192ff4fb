using Xunit;

namespace Galdalin.KnowledgeCoach.Interface.Tests
{
    /// <summary>
    /// Rules the stored data is read with: booleans that fall back to a default, and the compressed binary
    /// form of serializable objects.
    /// </summary>
    public class CommonRulesTests
    {
        /// <summary>
        /// Only strings that parse as a boolean count, and case does not matter. "X", "" and null
        /// give the default.
        /// </summary>
        [Theory]
        [InlineData("True", false, true)]
        [InlineData("false", true, false)]
        [InlineData("X", true, true)]
        [InlineData("", false, false)]
        [InlineData(null, true, true)]
        public void GetBoolSafely_FallsBackToDefault(string value, bool defaultValue, bool expected)
        {
            Assert.Equal(expected, CommonFunctions.GetBoolSafely(value, defaultValue));
        }

        [Fact]
        public void CompressionHelper_RoundTripsASerializableObject_AndGivesNullForBadData()
        {
            DrillDownInfo info = new DrillDownInfo("WP1", "Cash", "T1", DrillDownTargetType.DrillToTable, TemplateTableType.Scoping);

            byte[] packed = CompressionHelper.Compress(info);
            DrillDownInfo back = CompressionHelper.Decompress<DrillDownInfo>(packed);

            Assert.NotNull(back);
            Assert.Equal("WP1", back.WorkpaperInstanceId);
            Assert.Equal(TemplateTableType.Scoping, back.TableType);
            // Bytes that are not a compressed object give null rather than an exception.
            Assert.Null(CompressionHelper.Decompress<DrillDownInfo>(new byte[] { 1, 2, 3 }));
        }
    }
}
