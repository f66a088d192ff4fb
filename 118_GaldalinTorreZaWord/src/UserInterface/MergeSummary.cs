using System.Windows.Forms;
using Galdalin.TorreZa.Word.BusinessLogic;

namespace Galdalin.TorreZa.Word.UserInterface
{
    /// <summary>
    /// The customization summary window (not in the tree): MergeCustomization shows it, modeless and on top, beside
    /// the Word window while a workpaper's customizations are merged, updates it after each accepted or rejected
    /// change, and hides, raises and closes it with Word's window. It shows how many changes of each kind are left.
    /// </summary>
    internal class MergeSummary : Form
    {
        private readonly MergeCustomization m_Merge;
        private readonly Label m_Status = new Label();

        public MergeSummary(MergeCustomization merge)
        {
            m_Merge = merge;
            Text = "Customizations";
            StartPosition = FormStartPosition.Manual;
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowInTaskbar = false;
            TopMost = true;
            m_Status.Dock = DockStyle.Fill;
            Controls.Add(m_Status);
            UpdateStatus();
        }

        /// <summary>Shows the changes still to review, by kind, and their total.</summary>
        public void UpdateStatus()
        {
            m_Status.Text = StatusText(m_Merge);
        }

        internal static string StatusText(MergeCustomization merge)
        {
            return "Modified rows: " + merge.ModifiedRows + "\nDeleted rows: " + merge.DeletedRows
                + "\nInserted rows: " + merge.InsertedRows + "\nDeleted tables: " + merge.DeletedTables
                + "\nTotal: " + merge.TotalCustomizations;
        }
    }
}
