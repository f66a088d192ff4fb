using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Galdalin.KnowledgeCoach.ContentLibrary;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.TestSupport;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Galdalin.KnowledgeCoach.TitleControlLibrary.Tests
{
    /// <summary>The content library KCConfig.xml names: a title with no pane attributes, and the tips the tests add.</summary>
    public class TipContentLibrary : ContentLibraryBase
    {
        /// <summary>
        /// Static and shared across tests, which is why parallel runs are turned off for the
        /// assembly. Each test clears it in its constructor.
        /// </summary>
        public static readonly Dictionary<string, Tip> Tips = new Dictionary<string, Tip>();

        public override BaseTitleVersionData GetTitleVersion(string titleID)
        {
            BaseTitleVersionData title = new BaseTitleVersionData();
            title.ReadMetaDataXML("<title name='Single Audit' />");
            return title;
        }

        public override Tip GetTipByRefTag(string tipSource, string titleVersionID)
        {
            Tip tip;
            // An unknown tip source answers null, which is how NOSUCHTIP gets dropped.
            return Tips.TryGetValue(tipSource, out tip) ? tip : null;
        }
    }

    /// <summary>
    /// The program folder: the configuration part, a KCConfig.xml that names TipContentLibrary, and the title
    /// control library the title's pane data names.
    /// </summary>
    public static class ProgramFolder
    {
        /// <summary>
        /// One folder for the whole run, made once by the static constructor.
        /// </summary>
        public static readonly string Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "kctitlecontrols-" + Guid.NewGuid().ToString("N"));

        static ProgramFolder()
        {
            Directory.CreateDirectory(Path);
            // Removed when the app domain unloads, not after each test.
            AppDomain.CurrentDomain.DomainUnload += (sender, e) => Directory.Delete(Path, true);
            // CodeBase gives the folder the test assembly came from, where the copied dlls sit,
            // even when the loaded assembly is a shadow copy.
            string testFolder = System.IO.Path.GetDirectoryName(new Uri(typeof(ProgramFolder).Assembly.CodeBase).LocalPath);
            foreach (string dll in new[] { "Galdalin.KnowledgeCoach.Configuration.dll", "Galdalin.KnowledgeCoach.TitleControlLibrary.dll" })
            {
                // No overwrite is needed, since the folder is new on every run.
                File.Copy(System.IO.Path.Combine(testFolder, dll), System.IO.Path.Combine(Path, dll));
            }
            // Names the two test doubles by assembly path and full class name, each one a
            // singleton.
            File.WriteAllText(System.IO.Path.Combine(Path, "KCConfig.xml"),
                "<?xml version=\"1.0\" encoding=\"utf-8\" ?><kcconfig><assemblies>" +
                "<assembly key='ContentLibrary' dllname='" + typeof(TipContentLibrary).Assembly.Location + "' classname='" + typeof(TipContentLibrary).FullName + "' issingleton='true'/>" +
                "<assembly key='LicenceCheck' dllname='" + typeof(ModuleLicence).Assembly.Location + "' classname='" + typeof(ModuleLicence).FullName + "' issingleton='true'/>" +
                "</assemblies></kcconfig>");
            // Points the app path at this folder, so the configuration is read from here.
            typeof(CommonFunctions).GetField("m_AppPath", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, Path);
        }

        /// <summary>
        /// Empty on purpose: calling it makes sure the static constructor has run.
        /// </summary>
        public static void Use() { }
    }

    /// <summary>The tip pane: which tips a workpaper's tip expression shows and which tab it opens on.</summary>
    public class TipPaneTests
    {
        public TipPaneTests()
        {
            ProgramFolder.Use();
            TipContentLibrary.Tips.Clear();
            AddTip("PP1", TipCategory.PracticePoints);
            AddTip("AA1", TipCategory.AuditAlerts);
            AddTip("AA2", TipCategory.AuditAlerts);
            AddTip("EX1", TipCategory.Examples);
            AddTip("AE1", TipCategory.ViewAnswerEffects);
        }

        private static void AddTip(string name, TipCategory category)
        {
            // The source is the name plus ".htm".
            TipContentLibrary.Tips[name] = new Tip { Name = name, Source = name + ".htm", TipCategory = category };
        }

        private static InfoToTipPane Info(string expression)
        {
            // Fresh GUIDs on each call. The expression is set after construction.
            return new InfoToTipPane(Guid.NewGuid().ToString(), "T1", Guid.NewGuid().ToString(), ProgramFolder.Path, BinderType.SingleAudit, TitleType.Financial) { TipExpression = expression };
        }

        [Fact]
        public void TitlePaneFactory_GivesTheTipControl_WhichOpensOnTheFirstTipOfTheExpression()
        {
            ITipPaneHelper pane = PaneFactory.GetTipPaneObject("T1");

            Assert.IsType<TipControl>(pane);
            pane.SetContext(Info("EX1|PP1|AE1"));
            // Refresh answers the tab it opens on. The first tip, EX1, is an Examples tip.
            Assert.Equal(TipCategory.Examples, ((TipControl)pane).Refresh());
        }

        [Fact]
        public void SetTipProperties_KeepsTheLastTipOfACategory_AndDropsThePracticePointPlaceholderBesideRealTips()
        {
            TipControl pane = new TipControl();
            InfoToTipPane info = Info(string.Empty);
            pane.SetContext(info);

            // " AA2 " is trimmed and replaces AA1 in the AuditAlerts slot, and NOSUCHTIP is
            // skipped.
            Assert.Equal(TipCategory.AuditAlerts, pane.SetTipProperties(new List<string> { "AA1", " AA2 ", "NOSUCHTIP" }));
            Assert.Equal("AA2", info.TipList[TipCategory.AuditAlerts].Name);
            Assert.Null(info.TipList[TipCategory.PracticePoints]);

            // Only answer effects besides the placeholders: the placeholder stays, and the answer effects tab is chosen.
            Assert.Equal(TipCategory.ViewAnswerEffects, pane.SetTipProperties(new List<string> { "AE1" }));
            Assert.NotNull(info.TipList[TipCategory.PracticePoints]);
            // With only unknown tips, no tab is chosen.
            Assert.Equal(TipCategory.None, pane.SetTipProperties(new List<string> { "NOSUCHTIP" }));
        }

        [Fact]
        public void Refresh_OpensOnContentUpdatesOrAnswerEffectsWhenAsked_AndOnPracticePointsWithoutExpression()
        {
            TipControl pane = new TipControl();
            InfoToTipPane info = Info("PP1|AA1");
            // TipCategrory is the property's own spelling.
            info.TipCategrory = TipCategory.ViewUpdates;
            pane.SetContext(info);
            Assert.Equal(TipCategory.ViewUpdates, pane.Refresh());

            // With no expression and practice points asked for, the pane opens on practice points.
            info.TipExpression = null;
            info.TipCategrory = TipCategory.PracticePoints;
            Assert.Equal(TipCategory.PracticePoints, pane.Refresh());
        }
    }
}
