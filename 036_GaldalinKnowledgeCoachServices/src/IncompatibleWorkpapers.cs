/*
 * Shows a fixed-size dialog that lists incompatible workpapers by instance ID and name and closes
 * with OK on Continue or Cancel on Cancel for the caller to read. The constructor builds the
 * controls and applies resource text, and the list it receives becomes rows only when the form
 * loads.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using Galdalin.KnowledgeCoach.Interface;

namespace Galdalin.KnowledgeCoach.Services
{
    public class IncompatibleWorkpapers : Form
    {
        private BaseWorkpaperDefinitionList m_IncompatibleWorkpapers;

        private IContainer components = null;
        private Label lblMessage;
        private ListView lvwWorkpapers;
        private Button btnContinue;
        private Button btnCancel;
        private Button btnHelp;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;

        /// <summary>
        /// The list is only stored here and is read in the Load handler, where a null list would
        /// make the loop throw.
        /// </summary>
        public IncompatibleWorkpapers(BaseWorkpaperDefinitionList incompatibleWorkpapers)
        {
            InitializeComponent();
            SetControlText();
            m_IncompatibleWorkpapers = incompatibleWorkpapers;
        }

        private void SetControlText()
        {
            lblMessage.Text = ResourceHelper.GetString("Cntl_Incompatible_Msg");
            columnHeader1.Text = ResourceHelper.GetString("Cntl_ChooseWpRef_Col_Index");
            columnHeader2.Text = ResourceHelper.GetString("Cntl_ChooseWpRef_Col_Workpaper");
            btnContinue.Text = ResourceHelper.GetString("Cntl_Continue");
            btnCancel.Text = ResourceHelper.GetString("Cntl_Cancel_Text");
            btnHelp.Text = ResourceHelper.GetString("Cntl_Help");
            this.Text = ResourceHelper.GetMessageCaption();
        }

        private void IncompatibleWorkpapers_Load(object sender, EventArgs e)
        {
            // Clearing first keeps a repeated load from duplicating rows.
            lvwWorkpapers.Items.Clear();
            foreach (BaseWorkpaperDefinition workpaperDef in m_IncompatibleWorkpapers )
            {
                // Each row carries the InstanceID in the Index column and the workpaper's name in
                // the Workpaper Name column.
                lvwWorkpapers.Items.Add(new ListViewItem(new string[] { workpaperDef.InstanceID.ToString(), workpaperDef.WorkpaperName }));
            }
        }

        /// <summary>
        /// btnContinue also carries DialogResult OK from the designer, so the result is OK either
        /// way.
        /// </summary>
        private void btnContinue_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }   

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: a details-view list with two columns whose header text SetControlText
        /// later replaces.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(IncompatibleWorkpapers));
            this.lblMessage = new Label();
            this.lvwWorkpapers = new ListView();
            this.columnHeader1 = new ColumnHeader();
            this.columnHeader2 = new ColumnHeader();
            this.btnContinue = new Button();
            this.btnCancel = new Button();
            this.btnHelp = new Button();
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            this.lblMessage.Location = new Point(12, 7);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new Size(377, 86);
            this.lblMessage.TabIndex = 0;
            this.lblMessage.Text = resources.GetString("lblMessage.Text");
            // 
            // lvwWorkpapers
            // 
            this.lvwWorkpapers.Columns.AddRange(new ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.lvwWorkpapers.FullRowSelect = true;
            this.lvwWorkpapers.Location = new Point(12, 94);
            this.lvwWorkpapers.MultiSelect = false;
            this.lvwWorkpapers.Name = "lvwWorkpapers";
            this.lvwWorkpapers.Size = new Size(377, 182);
            this.lvwWorkpapers.TabIndex = 1;
            this.lvwWorkpapers.UseCompatibleStateImageBehavior = false;
            this.lvwWorkpapers.View = View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Index";
            this.columnHeader1.Width = 73;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Workpaper Name";
            this.columnHeader2.Width = 280;
            // 
            // btnContinue
            // 
            this.btnContinue.DialogResult = DialogResult.OK;
            this.btnContinue.Location = new Point(153, 283);
            this.btnContinue.Name = "btnContinue";
            this.btnContinue.Size = new Size(75, 23);
            this.btnContinue.TabIndex = 2;
            this.btnContinue.Text = "Continue";
            this.btnContinue.UseVisualStyleBackColor = true;
            this.btnContinue.Click += new EventHandler(this.btnContinue_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(234, 283);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // btnHelp
            // 
            this.btnHelp.Location = new Point(315, 283);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new Size(75, 23);
            this.btnHelp.TabIndex = 2;
            this.btnHelp.Text = "Help";
            this.btnHelp.UseVisualStyleBackColor = true;
            // 
            // IncompatibleWorkpapers
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(401, 312);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnContinue);
            this.Controls.Add(this.lvwWorkpapers);
            this.Controls.Add(this.lblMessage);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "IncompatibleWorkpapers";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "ProSystem fx Knowledge Coach";
            this.Load += new EventHandler(this.IncompatibleWorkpapers_Load);
            this.ResumeLayout(false);
        }
    }
}
