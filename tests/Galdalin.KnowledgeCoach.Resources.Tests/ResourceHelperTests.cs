using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Resources;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.Resources;
using Xunit;

namespace Galdalin.KnowledgeCoach.Resources.Tests
{
    /// <summary>
    /// The lookups of ResourceHelper: texts with their newlines, images and icons, and what a missing or
    /// wrong-typed entry answers. For those rules the helper's resource manager is pointed at a .resources file
    /// written here.
    /// </summary>
    public class ResourceHelperTests : IDisposable
    {
        private readonly string m_folder;
        private readonly ResourceHelper m_helper;

        public ResourceHelperTests()
        {
            // A fresh folder per test instance, so instances never share or overwrite each other's
            // resource file.
            m_folder = Path.Combine(Path.GetTempPath(), "kcres_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(m_folder);
            using (ResourceWriter writer = new ResourceWriter(Path.Combine(m_folder, "Test.resources")))
            {
                // A verbatim string: a backslash and an "n", not a newline. This is the escaped
                // form GetString must also turn into a newline.
                writer.AddResource("Msg_Escaped", @"First\nSecond");
                writer.AddResource("Msg_LineFeed", "First\nSecond");
                writer.AddResource("Msg_CrLf", "First\r\nSecond");
                writer.AddResource("Msg_Empty", "");
                // The bitmap is 4 by 3, so a Width of 4 on the way back shows this very entry was
                // answered.
                writer.AddResource("img_ok", new Bitmap(4, 3));
                writer.AddResource("icon_ok", SystemIcons.Information);
            }
            // The resource file is complete only once the writer is disposed, so the manager is
            // built after the using block.
            m_helper = new ResourceHelper();
            ResourceManager manager = ResourceManager.CreateFileBasedResourceManager("Test", m_folder, null);
            // Swaps in the file-based manager through the private field. Renaming
            // m_ResourceManager breaks every test here.
            typeof(ResourceHelper).GetField("m_ResourceManager", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(m_helper, manager);
        }

        public void Dispose()
        {
            // Failures are ignored, for instance a resource file the manager still holds open.
            try { Directory.Delete(m_folder, true); } catch { }
        }

        [Theory]
        [InlineData("Msg_Escaped")]
        [InlineData("Msg_LineFeed")]
        [InlineData("Msg_CrLf")]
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

            // A wrong-typed entry answers null rather than being converted.
            Assert.Null(m_helper.GetImage("icon_ok"));
            Assert.Null(m_helper.GetIcon("img_ok"));
            Assert.Null(m_helper.GetImage("no_such_image"));
            Assert.Null(m_helper.GetIcon("no_such_icon"));
        }

        [Fact]
        public void TheFactoryBuildsTheHelperFromTheShippedSettingsAndItAnswersTheTablesTexts()
        {
            // The program folder: KCConfig.xml, 149's configuration and this part's assembly are beside this test assembly.
            typeof(CommonFunctions).GetField("m_AppPath", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, Path.GetDirectoryName(typeof(ResourceHelper).Assembly.Location));

            Assert.Equal("Knowledge Coach", Interface.ResourceHelper.GetMessageCaption());
            Assert.Equal("The value X already exists.", string.Format(Interface.ResourceHelper.GetString("Msg_Custom_Exists"), "X"));
            Assert.Equal(32, Interface.ResourceHelper.GetImage("add_risk_32").Width);
            Assert.NotNull(Interface.ResourceHelper.GetIcon("formIcon"));
        }
    }
}
