using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Resources;
using Galdalin.KnowledgeCoach.Resources;
using Xunit;

namespace Galdalin.KnowledgeCoach.Resources.Tests
{
    /// <summary>
    /// The lookups of ResourceHelper: texts with their newlines, images and icons, and what a missing or
    /// wrong-typed entry answers. The helper's resource manager is pointed at a .resources file written here,
    /// since the product's own .resx files are not in the tree.
    /// </summary>
    public class ResourceHelperTests : IDisposable
    {
        private readonly string m_folder;
        private readonly ResourceHelper m_helper;

        public ResourceHelperTests()
        {
            m_folder = Path.Combine(Path.GetTempPath(), "kcres_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(m_folder);
            using (ResourceWriter writer = new ResourceWriter(Path.Combine(m_folder, "Test.resources")))
            {
                writer.AddResource("Msg_Escaped", @"First\nSecond");
                writer.AddResource("Msg_LineFeed", "First\nSecond");
                writer.AddResource("Msg_Empty", "");
                writer.AddResource("img_ok", new Bitmap(4, 3));
                writer.AddResource("icon_ok", SystemIcons.Information);
            }
            m_helper = new ResourceHelper();
            ResourceManager manager = ResourceManager.CreateFileBasedResourceManager("Test", m_folder, null);
            typeof(ResourceHelper).GetField("m_ResourceManager", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(m_helper, manager);
        }

        public void Dispose()
        {
            try { Directory.Delete(m_folder, true); } catch { }
        }

        [Theory]
        [InlineData("Msg_Escaped")]
        [InlineData("Msg_LineFeed")]
        public void GetString_TurnsBothNewlineFormsIntoThePlatformNewline(string id)
        {
            Assert.Equal("First" + Environment.NewLine + "Second", m_helper.GetString(id));
        }

        [Theory]
        [InlineData("Msg_Empty")]
        [InlineData("Msg_NoSuchEntry")]
        public void GetString_AnswersEmptyForAnEmptyOrMissingEntry(string id)
        {
            Assert.Equal(string.Empty, m_helper.GetString(id));
        }

        [Fact]
        public void GetImageAndGetIcon_AnswerTheEntryOfTheirTypeAndNullOtherwise()
        {
            Bitmap image = m_helper.GetImage("img_ok");
            Assert.NotNull(image);
            Assert.Equal(4, image.Width);
            Assert.NotNull(m_helper.GetIcon("icon_ok"));

            Assert.Null(m_helper.GetImage("icon_ok"));
            Assert.Null(m_helper.GetIcon("img_ok"));
            Assert.Null(m_helper.GetImage("no_such_image"));
            Assert.Null(m_helper.GetIcon("no_such_icon"));
        }

        [Fact]
        public void Lookups_WithoutTheEmbeddedResources_AnswerNullInsteadOfThrowing()
        {
            // The product's own MessageResources .resources are not embedded (missing from the tree):
            // the lookup throws inside and the helper answers null.
            ResourceHelper helper = new ResourceHelper();
            Assert.Null(helper.GetString("Msg_Caption_Text"));
            Assert.Null(helper.GetImage("add_risk_16"));
            Assert.Null(helper.GetIcon("add_risk_16"));
        }
    }
}
