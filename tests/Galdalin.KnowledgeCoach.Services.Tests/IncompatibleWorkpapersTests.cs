using System;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Galdalin.KnowledgeCoach.Interface;
using Xunit;

namespace Galdalin.KnowledgeCoach.Services.Tests
{
    /// <summary>
    /// The dialog that lists the incompatible workpapers before a binder goes on. Its designer resources (.resx) are not
    /// in the tree, so InitializeComponent cannot run here: the test gives the dialog its list view and list as the
    /// constructor does and raises its Load.
    /// </summary>
    public class IncompatibleWorkpapersTests
    {
        [Fact]
        public void Load_ListsEachWorkpaper_WithItsNameInTheWorkpaperNameColumn()
        {
            BaseWorkpaperDefinitionList workpapers = new BaseWorkpaperDefinitionList();
            workpapers.Add(new BaseWorkpaperDefinition { InstanceID = Guid.NewGuid(), WorkpaperName = "Planning Analytics" });
            IncompatibleWorkpapers dialog = (IncompatibleWorkpapers)FormatterServices.GetUninitializedObject(typeof(IncompatibleWorkpapers));
            GC.SuppressFinalize(dialog);
            ListView list = new ListView();
            typeof(IncompatibleWorkpapers).GetField("lvwWorkpapers", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(dialog, list);
            typeof(IncompatibleWorkpapers).GetField("m_IncompatibleWorkpapers", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(dialog, workpapers);

            typeof(IncompatibleWorkpapers).GetMethod("IncompatibleWorkpapers_Load", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dialog, new object[] { dialog, EventArgs.Empty });

            Assert.Single(list.Items);
            Assert.Equal(workpapers[0].InstanceID.ToString(), list.Items[0].Text);
            Assert.Equal(2, list.Items[0].SubItems.Count);
            Assert.Equal("Planning Analytics", list.Items[0].SubItems[1].Text);
        }
    }
}
