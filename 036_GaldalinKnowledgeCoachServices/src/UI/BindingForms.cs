// The new-workpapers form's association dialogs (declared nowhere in the tree): choosing the data bindings (the
// entities) a workpaper is created for, the major container list entries, and the audit area of each binding.
using System;
using System.Linq;
using System.Windows.Forms;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Interface;

namespace Galdalin.KnowledgeCoach.Services.UI
{
    /// <summary>Checks the bindings a workpaper is created for; the unused ones of its major container list are offered.</summary>
    public class ChooseDataBindingItem : PickListForm
    {
        private readonly BaseWorkpaperDefinition m_WpDefn;

        public ChooseDataBindingItem(string titleID, BaseWorkpaperDefinition wpDefn, BinderInfo binderInfo)
            : this(wpDefn, "Select the items to create \"" + wpDefn.WorkpaperName + "\" for:",
                  ClientServices.GetDataBindings(titleID, binderInfo.ID, wpDefn.DataBindingInfo.MajorContainerList, wpDefn.ReferenceTag))
        {
        }

        protected ChooseDataBindingItem(BaseWorkpaperDefinition wpDefn, string prompt, WorkpaperDataBindingInfoList bindings)
            : base("Choose Association", prompt, true)
        {
            m_WpDefn = wpDefn;
            if (bindings != null)
            {
                foreach (DataBindingInfoForUI binding in bindings.Where(b => !b.IsBindingUsed))
                    AddItem(binding.DataBindingName, binding);
            }
            OkButton.Click += (s, e) => Selected().AddRange(ChosenItems.Cast<IDataBindingInfo>());
        }

        protected virtual System.Collections.Generic.List<IDataBindingInfo> Selected()
        {
            return m_WpDefn.SelectedDataBindings;
        }

        protected BaseWorkpaperDefinition WorkpaperDefinition { get { return m_WpDefn; } }
    }

    /// <summary>Checks the major container list entries (e.g. major programs) a workpaper is created for.</summary>
    public class ChooseMCDataBindingItem : ChooseDataBindingItem
    {
        public ChooseMCDataBindingItem(string titleID, BaseWorkpaperDefinition wpDefn, BinderInfo binderInfo)
            : base(wpDefn, "Select the major programs to create \"" + wpDefn.WorkpaperName + "\" for:",
                  ClientServices.GetMajorContainerListDataBindings(titleID, binderInfo.ID, "PRIMARYMAJORCONTAINERLIST", wpDefn.ReferenceTag + "|" + wpDefn.DataBindingInfo.DataBindingKey))
        {
        }

        protected override System.Collections.Generic.List<IDataBindingInfo> Selected()
        {
            return WorkpaperDefinition.SelectedMajorContainerListBindings;
        }
    }

    /// <summary>
    /// Picks the audit area of each selected binding; SelectedProgramSteps gets one audit area key per binding, in
    /// the order of SelectedDataBindings (empty for a binding left without one).
    /// </summary>
    public class ChooseAuditAreaForPS : Form
    {
        public ChooseAuditAreaForPS(string binderID, string titleID, string majorContainerListKey, BaseWorkpaperDefinition wpDefn)
        {
            Text = "Choose Audit Area";
            Width = 460;
            Height = 360;
            StartPosition = FormStartPosition.CenterParent;
            var grid = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoScroll = true };
            var areas = ContentLibrary.ContentLibrary.GetAuditAreaList(titleID) ?? new System.Collections.Generic.List<IAuditArea>();
            var combos = new System.Collections.Generic.List<ComboBox>();
            foreach (IDataBindingInfo binding in wpDefn.SelectedDataBindings)
            {
                var forUI = binding as DataBindingInfoForUI;
                grid.Controls.Add(new Label { Text = forUI != null ? forUI.DataBindingName : binding.DataBindingKey, AutoSize = true });
                var combo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 220, DisplayMember = "Name" };
                combo.Items.AddRange(areas.Cast<object>().ToArray());
                grid.Controls.Add(combo);
                combos.Add(combo);
            }
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            Controls.Add(grid);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
            ok.Click += (s, e) =>
            {
                wpDefn.SelectedProgramSteps.Clear();
                foreach (ComboBox combo in combos)
                    wpDefn.SelectedProgramSteps.Add(combo.SelectedItem is IAuditArea ? ((IAuditArea)combo.SelectedItem).Key : string.Empty);
            };
        }
    }

    /// <summary>Tells the user that every item of the association list already has this workpaper.</summary>
    public class AssociationMessage : MessageForm
    {
        public AssociationMessage()
            : base("Association", "All items of the association list already have this workpaper, or the list has no items. Add items to the list first.")
        {
        }
    }

    /// <summary>Tells the user that every major program already has this workpaper.</summary>
    public class MCAssociationMessage : MessageForm
    {
        public MCAssociationMessage()
            : base("Association", "All major programs already have this workpaper, or no major program is defined. Add major programs first.")
        {
        }
    }

    /// <summary>A plain message dialog with an OK button.</summary>
    public class MessageForm : Form
    {
        public MessageForm(string caption, string message)
        {
            Text = caption;
            Width = 420;
            Height = 180;
            StartPosition = FormStartPosition.CenterParent;
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.Add(new Label { Text = message, Dock = DockStyle.Fill, Padding = new Padding(8) });
            Controls.Add(ok);
            AcceptButton = ok;
        }
    }
}
