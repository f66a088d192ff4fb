using System.Collections.Generic;
using System.Windows.Forms;
using Galdalin.KnowledgeCoach.Interface;

namespace Galdalin.KnowledgeCoach.Word.UI
{
    /// <summary>
    /// The window in which the user picks one of several drill-down targets (declared nowhere in the tree): one line a
    /// target (workpaper, area, table, row), OK takes the selected one into SelectedDrillDwonInfo.
    /// </summary>
    public class DrillDwonTargetSelectionUI : Form
    {
        private readonly ListView m_Targets;

        public string BinderID { get; set; }

        public DrillDownInfo SelectedDrillDwonInfo { get; private set; }

        public DrillDwonTargetSelectionUI()
        {
            Text = ResourceHelper.GetMessageCaption();
            Width = 520;
            Height = 300;
            StartPosition = FormStartPosition.CenterScreen;
            m_Targets = new ListView { View = View.Details, Dock = DockStyle.Fill, FullRowSelect = true, MultiSelect = false, HideSelection = false };
            m_Targets.Columns.Add("Workpaper", 200);
            m_Targets.Columns.Add("Area", 120);
            m_Targets.Columns.Add("Index", 60);
            m_Targets.DoubleClick += delegate { Accept(); };
            var ok = new Button { Text = "OK", Dock = DockStyle.Bottom };
            ok.Click += delegate { Accept(); };
            // Add the filled list before the bottom-docked button, so the button gets its strip
            // first and the list fills only the rest.
            Controls.Add(m_Targets);
            Controls.Add(ok);
            AcceptButton = ok;
        }

        public void ShowDrillDownTargets(List<DrillDownInfo> targets)
        {
            m_Targets.Items.Clear();
            foreach (DrillDownInfo target in targets)
                m_Targets.Items.Add(new ListViewItem(new[] { target.WorkpaperName, target.Area, target.Index }) { Tag = target });
            // Preselect the first target so Enter or OK accepts it at once. An empty list leaves
            // nothing selected.
            if (m_Targets.Items.Count > 0)
                m_Targets.Items[0].Selected = true;
        }

        private void Accept()
        {
            // With nothing selected, return without setting DialogResult, so the window stays open
            // and SelectedDrillDwonInfo keeps its earlier value.
            if (m_Targets.SelectedItems.Count == 0)
                return;
            SelectedDrillDwonInfo = (DrillDownInfo)m_Targets.SelectedItems[0].Tag;
            DialogResult = DialogResult.OK;
        }
    }
}
