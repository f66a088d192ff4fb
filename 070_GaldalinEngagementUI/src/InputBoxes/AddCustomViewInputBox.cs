/*
 * Collects a name for saving a custom report view, pre-filled from Selected when the form loads.
 * The caller passes the report definitions and a list item whose Content names the report and
 * whose Category scopes the system-view check. When the dialog is accepted, the FormClosing
 * handler checks the name and sets e.Cancel to keep the dialog open when the name is refused.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using PostSharp.Aspects;
using Galdalin.Engagement.BL.Features.Reports;
using Galdalin.Engagement.UI.AdminView.ViewModel;

namespace Galdalin.Engagement.UI.InputBoxes
{
    public class AddCustomViewInputBox : Form
    {
        private IContainer components;
        private Label label1;
        private Button OkCustomView;
        private Button CancelButton;
        public TextBox ViewNameTextBox;

        private List<IReportDefinition> Reports { get; set; }
        private string ReportType { get; set; }
        private string Category { get; set; }

        public AddCustomViewInputBox(List<IReportDefinition> reports, AdminViewListItemViewModel viewModel)
        {
            Reports = reports;
            ReportType = viewModel.Content;
            Category = viewModel.Category;
            InitializeComponent();
        }

        public string Selected { get; set; }

        private void AddCustomViewInputBox_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The checks run only for other closes, such as the OK button, which sets
            // DialogResult.OK; Cancel and user-initiated closes skip them.
            if (e.CloseReason == CloseReason.UserClosing || DialogResult == DialogResult.Cancel)
                return;

            if (ViewNameTextBox.Text == string.Empty)
            {
                MessageBox.Show("Please enter a name", "Missing Field Data", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                e.Cancel = true;
            }

            // If a system-provided view exists with the same name, prevent the user from saving over it.
            var name = ViewNameTextBox.Text;
            // A name counts as a system view when any report definition has both this Category and
            // this Name, so the same name in another category is not blocked here.
            if (Reports.Any(r => r.Category == Category && r.Name == name))
            {
                MessageBox.Show($@"""{ViewNameTextBox.Text}"" is a system-provided view that cannot be overwritten. Enter a unique name in the Save Custom View dialog.", "System View Name", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                e.Cancel = true;
                return;
            }

            // If a custom view exists with the same name, prompt the user to overwrite it.
            if (Reports.FirstOrDefault(r => r.Name == ReportType).Views.FirstOrDefault(v => v.Name == name) != null &&
                MessageBox.Show("A custom view by that name already exists. Do you want to overwrite the view?",
                    "Overwrite Custom View", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
            {
                // Reached only when the report named by ReportType already has a view with this
                // name and the user answers No; because of the &&, the question is asked only when
                // such a view exists.
                e.Cancel = true;
            }
        }

        private void AddCustomViewInputBox_Load(object sender, EventArgs e)
        {
            // Load runs when the form is shown, so the caller must set Selected before showing the
            // dialog for the name to be pre-filled.
            ViewNameTextBox.Text = Selected;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AddCustomViewInputBox));
            this.label1 = new Label();
            this.ViewNameTextBox = new TextBox();
            this.OkCustomView = new Button();
            this.CancelButton = new Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 29);
            this.label1.Name = "label1";
            this.label1.Size = new Size(62, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "View name:";
            // 
            // ViewNameTextBox
            // 
            this.ViewNameTextBox.Location = new Point(82, 26);
            this.ViewNameTextBox.Name = "ViewNameTextBox";
            this.ViewNameTextBox.Size = new Size(237, 20);
            this.ViewNameTextBox.TabIndex = 1;
            // 
            // OkCustomView
            // 
            this.OkCustomView.DialogResult = DialogResult.OK;
            this.OkCustomView.Location = new Point(163, 59);
            this.OkCustomView.Name = "OkCustomView";
            this.OkCustomView.Size = new Size(75, 23);
            this.OkCustomView.TabIndex = 2;
            this.OkCustomView.Text = "OK";
            this.OkCustomView.UseVisualStyleBackColor = true;
            // 
            // CancelButton
            // 
            this.CancelButton.DialogResult = DialogResult.Cancel;
            this.CancelButton.Location = new Point(244, 59);
            this.CancelButton.Name = "CancelButton";
            this.CancelButton.Size = new Size(75, 23);
            this.CancelButton.TabIndex = 3;
            this.CancelButton.Text = "Cancel";
            this.CancelButton.UseVisualStyleBackColor = true;
            // 
            // AddCustomViewInputBox
            // 
            this.AcceptButton = this.OkCustomView;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(331, 94);
            this.Controls.Add(this.CancelButton);
            this.Controls.Add(this.OkCustomView);
            this.Controls.Add(this.ViewNameTextBox);
            this.Controls.Add(this.label1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddCustomViewInputBox";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Save Custom View";
            this.TopMost = true;
            this.FormClosing += new FormClosingEventHandler(this.AddCustomViewInputBox_FormClosing);
            this.Load += new EventHandler(this.AddCustomViewInputBox_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
