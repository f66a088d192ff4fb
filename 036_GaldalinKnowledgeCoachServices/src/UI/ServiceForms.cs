// The services' own dialogs that are declared nowhere in the tree: the progress window, the convert-to-Knowledge-Coach
// introduction (where a new binder's industry is chosen), the latest-title selector, the binder title list, the
// message box with a link, and the apply-template window.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.Services.Models;

namespace Galdalin.KnowledgeCoach.Services.UI.Dialogs
{
    /// <summary>A modeless progress window: a bar that counts the workpapers done; it closes itself at the end.</summary>
    public class ProgressBarUI : Form
    {
        private readonly ProgressBar m_Progress = new ProgressBar { Dock = DockStyle.Fill };

        public ProgressBarUI()
        {
            Text = ResourceHelper.GetMessageCaption();
            Width = 360;
            Height = 80;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            Controls.Add(m_Progress);
        }

        public void ResetProgressStatus(int minimum, int maximum, int step)
        {
            m_Progress.Minimum = minimum;
            m_Progress.Maximum = Math.Max(minimum, maximum);
            m_Progress.Step = step;
            m_Progress.Value = minimum;
        }

        public void UpdateProgressStatus(int value)
        {
            m_Progress.Value = Math.Max(m_Progress.Minimum, Math.Min(value, m_Progress.Maximum));
            Application.DoEvents();
            if (value >= m_Progress.Maximum)
                Close();
        }
    }
}

namespace Galdalin.KnowledgeCoach.Services.UI
{
    /// <summary>
    /// Introduces the conversion of a binder to Knowledge Coach. A binder that has no title yet gets its industry
    /// (the title it starts from) chosen here from the installed titles; OK is possible once one is chosen.
    /// </summary>
    public class ConvertKTToKCIntro : PickListForm
    {
        public ConvertKTToKCIntro(string titleID, bool binderExists)
            : base("Knowledge Coach", binderExists
                ? "The binder will be converted to Knowledge Coach."
                : "The binder will be converted to Knowledge Coach. Select the industry of the binder:", false)
        {
            if (binderExists)
            {
                ItemList.Visible = false;
                OkButton.Enabled = true;
                return;
            }
            foreach (BaseTitleVersionData title in ContentLibrary.ContentLibrary.GetTitleVersions() ?? new List<BaseTitleVersionData>())
            {
                AddItem((title.Year + " " + title.Name).Trim(), title.ID);
                if (title.ID.IsStringEqual(titleID))
                    ItemList.SelectedIndex = ItemList.Items.Count - 1;
            }
        }

        /// <summary>The title chosen for the new binder; empty when none was chosen.</summary>
        public string IndustryID { get { return ChosenItem as string ?? string.Empty; } }
    }

    /// <summary>For each title with newer titles, lets the user pick the one to move to (the caller's choice, else the first, is proposed).</summary>
    public class LatestTitleSelectorUI : Form
    {
        private readonly TableLayoutPanel m_Table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoScroll = true };

        public LatestTitleSelectorUI()
        {
            Text = "Select Latest Titles";
            Width = 520;
            Height = 320;
            StartPosition = FormStartPosition.CenterParent;
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.Add(m_Table);
            Controls.Add(ok);
            AcceptButton = ok;
        }

        public void SetDataSource(List<BaseTitleVersionDataWithLatestTitles> titles)
        {
            foreach (BaseTitleVersionDataWithLatestTitles title in titles.Where(t => t.LatestTitles.Count > 0))
            {
                if (title.SelectedLatestTitle == null)
                    title.SelectedLatestTitle = title.LatestTitles[0];
                m_Table.Controls.Add(new Label { Text = (title.Title.Year + " " + title.Title.Name).Trim(), AutoSize = true });
                var combo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 240 };
                foreach (BaseTitleVersionData latest in title.LatestTitles)
                    combo.Items.Add(new PickListForm.PickItem { Text = (latest.Year + " " + latest.Name + " " + latest.Version).Trim(), Value = latest });
                combo.SelectedIndex = title.LatestTitles.IndexOf(title.SelectedLatestTitle);
                BaseTitleVersionDataWithLatestTitles entry = title;
                combo.SelectedIndexChanged += (s, e) => entry.SelectedLatestTitle = (BaseTitleVersionData)((PickListForm.PickItem)combo.SelectedItem).Value;
                m_Table.Controls.Add(combo);
            }
        }
    }

    /// <summary>Lists the binder's titles ("titles" XML: core workpaper titles, then the others).</summary>
    public class BinderTitleInfo : Form
    {
        public BinderTitleInfo(string titlesXml)
        {
            Text = "Binder Titles";
            Width = 520;
            Height = 360;
            StartPosition = FormStartPosition.CenterParent;
            var list = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
            list.Columns.Add("Title", 300);
            list.Columns.Add("Version", 90);
            list.Columns.Add("Status", 90);
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(titlesXml);
            foreach (XmlElement group in doc.DocumentElement.ChildNodes.OfType<XmlElement>())
            {
                var listGroup = new ListViewGroup(group.Name == "corewptitles" ? "Titles with core workpapers" : "Other titles");
                list.Groups.Add(listGroup);
                foreach (XmlElement title in group.ChildNodes.OfType<XmlElement>())
                {
                    list.Items.Add(new ListViewItem(new[] { (title.GetAttribute("year") + " " + title.GetAttribute("name")).Trim(),
                        title.GetAttribute("version"), title.GetAttribute("status") }, listGroup));
                }
            }
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.Add(list);
            Controls.Add(ok);
            AcceptButton = ok;
        }
    }

    public delegate void linkDescClick();

    /// <summary>A message box whose description is a link; clicking it raises onLinkClick.</summary>
    public class MessageBoxWithLinkLabelDescription : Form
    {
        public event linkDescClick onLinkClick;

        public void ShowMessage(string linkText, string header, string caption, string message, MessageBoxIcon icon)
        {
            Text = caption;
            Width = 460;
            Height = 220;
            StartPosition = FormStartPosition.CenterParent;
            var link = new LinkLabel { Text = linkText, Dock = DockStyle.Top, Height = 24 };
            link.LinkClicked += (s, e) => { if (onLinkClick != null) onLinkClick(); };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.Add(new Label { Text = message, Dock = DockStyle.Fill });
            Controls.Add(link);
            Controls.Add(new Label { Text = header, Dock = DockStyle.Top, Height = 36, Font = new Font(Font, FontStyle.Bold) });
            Controls.Add(ok);
            AcceptButton = ok;
            ShowDialog();
        }
    }

    /// <summary>
    /// Applies a binder template to the binder: the template file (in the binder template folder by default) is
    /// read, the binder is updated from it with a progress bar, and the session log can be viewed at the end.
    /// </summary>
    public class TemplateUpdate : Form
    {
        private readonly TemplateUpdateModel m_Model;
        private readonly TextBox m_File = new TextBox { Dock = DockStyle.Fill };
        private readonly ProgressBar m_Progress = new ProgressBar { Dock = DockStyle.Bottom };
        private readonly Button m_Apply = new Button { Text = "Apply", Dock = DockStyle.Right };

        public TemplateUpdate(string binderID, string licenceXML, BinderServices binderServices)
        {
            m_Model = new TemplateUpdateModel(binderID, licenceXML, binderServices);
            Text = "Apply Template";
            Width = 520;
            Height = 130;
            StartPosition = FormStartPosition.CenterParent;
            var browse = new Button { Text = "...", Dock = DockStyle.Right, Width = 30 };
            browse.Click += (s, e) =>
            {
                using (var dlg = new OpenFileDialog { InitialDirectory = m_Model.BinderTemplateDefaultPath })
                {
                    if (dlg.ShowDialog(this) == DialogResult.OK)
                        m_File.Text = dlg.FileName;
                }
            };
            var row = new Panel { Dock = DockStyle.Top, Height = 26 };
            row.Controls.Add(m_File);
            row.Controls.Add(browse);
            row.Controls.Add(m_Apply);
            Controls.Add(row);
            Controls.Add(m_Progress);
            m_Apply.Click += async (s, e) =>
            {
                m_Apply.Enabled = false;
                try
                {
                    await m_Model.LoadMetaInfoFromTemplateFile(m_File.Text);
                    if (m_Model.KCMetaInfo == null)
                    {
                        MessageBox.Show(this, "The template cannot be read.", ResourceHelper.GetMessageCaption(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    m_Progress.Maximum = m_Model.TotalProgressSteps();
                    m_Model.OnProgressIncrease = () => BeginInvoke((Action)(() => { if (m_Progress.Value < m_Progress.Maximum) m_Progress.Value++; }));
                    await m_Model.UpdateBinderBaseOnTemplate();
                    await m_Model.CleanUpAndWriteToSuperLog();
                    if (MessageBox.Show(this, "The template was applied. View the log?", ResourceHelper.GetMessageCaption(), MessageBoxButtons.YesNo) == DialogResult.Yes)
                        await m_Model.ShowDialogSessionLog();
                    Close();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                finally
                {
                    m_Apply.Enabled = true;
                }
            };
        }
    }
}
