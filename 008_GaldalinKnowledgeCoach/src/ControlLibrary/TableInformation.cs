using System.Windows.Forms;
using Galdalin.KnowledgeCoach.Interface;

namespace Galdalin.KnowledgeCoach.ControlLibrary
{
    /// <summary>
    /// The table information window the Word workpaper (012, 013) opens, when its registry switch is on, for the selected
    /// table (declared nowhere in the tree): the table template's name, type and ids with the binder, title and workpaper
    /// they belong to. It opens as it is created.
    /// </summary>
    public class TableInformation : Form
    {
        public TableInformation(BaseTableTemplate tableTemplate, string titleId, string binderId, string workpaperInstanceId)
        {
            Text = "Table Information";
            Width = 460;
            Height = 260;
            var list = new ListView { View = View.Details, Dock = DockStyle.Fill, FullRowSelect = true };
            list.Columns.Add("Property", 160);
            list.Columns.Add("Value", 270);
            if (tableTemplate != null)
            {
                list.Items.Add(new ListViewItem(new[] { "Name", tableTemplate.Name }));
                list.Items.Add(new ListViewItem(new[] { "Type", tableTemplate.Type.ToString() }));
                list.Items.Add(new ListViewItem(new[] { "Table definition", tableTemplate.TableDefinitionId }));
                list.Items.Add(new ListViewItem(new[] { "Structure", tableTemplate.TableTemplateStructureID }));
            }
            list.Items.Add(new ListViewItem(new[] { "Title", titleId }));
            list.Items.Add(new ListViewItem(new[] { "Binder", binderId }));
            list.Items.Add(new ListViewItem(new[] { "Workpaper instance", workpaperInstanceId }));
            Controls.Add(list);
            Show();
        }
    }
}
