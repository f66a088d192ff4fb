/*
 * Shows a warning dialog that lists workpapers which could not be inserted, each with a reason,
 * and closes with OK for Skip and Continue or Cancel for Cancel. The constructor builds the
 * controls, replaces their designer text with resource strings and sets the tab order. On Load the
 * grid is bound to WorkPaperDefenitionList, and SetGridColumns then labels, sizes and orders the
 * three known columns and hides every other column. Most handlers trace exceptions and carry on,
 * so a failure leaves the dialog open with default text or columns.
 */
using System;
using System.Text; 	
using System.Drawing;
using System.Windows.Forms;
using System.Data; 
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Interface;
 
namespace Galdalin.KnowledgeCoach.Services
{
    public class CompatiblityWarning : Form
    {
        #region "Data Members"
        /// <summary>
        /// Upper-case names compared against each grid column's trimmed, upper-cased Name, so the
        /// match ignores case and surrounding spaces; a column matching none of the three is
        /// hidden.
        /// </summary>
        private const string colNameIndex = "WORKPAPERINDEX";
        private const string colNameWPName = "WORKPAPERNAME";
        private const string colNameReason = "GENERALERRORMESSAGE";
        private string m_TitleId = string.Empty;

        private System.ComponentModel.IContainer components = null;
        private LabelX lblWarningMessage;
        private LabelX label2;
        private Button btnSkipNContinue;
        private Button btnCancel;
        private PictureBox picWarningIcon;
        private LinkLabel lnkHelp;
        private Panel gridPanel;
        private DataGridViewX gridCompatiblityWarning;
        private PictureBox picImage;
        private Label label1;
        #endregion
        #region "Properties"
        /// <summary>
        /// Bound to the grid only in the Load handler, so replacing it after the form has loaded
        /// does not rebind the grid.
        /// </summary>
        public BaseWorkpaperDefinitionList WorkPaperDefenitionList { get; set; }

        public BaseWorkpaperDefinitionList SelectedDataList { get; set; }

        /// <summary>
        /// Write-only; setting it to true disables Skip and Continue, which leaves Cancel as the
        /// only closing button.
        /// </summary>
        public bool DisableSkip
        {
            set { this.btnSkipNContinue.Enabled = !value; }
        }
        #endregion  

        #region "Compatibility Warning for Planning and Fieldwork Workpapers"
        /// <summary>
        /// InitializeComponent must run before SetControlTextAndImage, which writes to the controls
        /// it creates. The tab indexes set afterwards replace the designer's values, so the grid
        /// takes focus first, then Skip, then Cancel.
        /// </summary>
        public CompatiblityWarning(BaseWorkpaperDefinitionList wpDefenitionList, string titleID)
        {
            m_TitleId = titleID;
            WorkPaperDefenitionList = wpDefenitionList;
            InitializeComponent();
            SetControlTextAndImage();
            this.gridCompatiblityWarning.TabIndex = 0;
            this.btnSkipNContinue.TabIndex = 1;
            this.btnCancel.TabIndex = 2;
        }

        private void CompatiblityWarning_Load(object sender, EventArgs e)
        {
            // The grid generates one column per bound property here, and SetGridColumns needs
            // those columns to exist before it can rename and hide them.
            try
            {
                this.gridCompatiblityWarning.DataSource = this.WorkPaperDefenitionList;
                SetGridColumns(); 
            }
            catch (Exception excp)
            {
                GaldalinTrace.WriteException(excp); 
            }
        }

        private void SetGridColumns()
        {
            try
            {
                DataGridViewColumn column = null;
                // Each column either matches one of the three known names, is configured and skips
                // to the next with continue, or falls through to be hidden with zero width.
                for (var i = 0; i < gridCompatiblityWarning.ColumnCount; i++)
                {
                    column = this.gridCompatiblityWarning.Columns[i];
                    switch (column.Name.Trim().ToUpper())
                    {
                        case colNameIndex:
                            column.HeaderText = ResourceHelper.GetString("Cntl_ChooseWpRef_Col_Index");
                            column.DisplayIndex = 0;
                            column.Width = 80;
                            column.DataPropertyName = "WorkPaperIndex";
                            column.ReadOnly = true;
                            continue;
                        case colNameWPName:
                            column.HeaderText = ResourceHelper.GetString("Cntl_WpComp_Grid_WpCol");
                            // Name and reason split the grid width less 30 pixels, with the reason
                            // 5 wider: a grid 897 wide gives (897-30)/2 = 433 by integer division,
                            // so name 433 and reason 438.
                            column.Width = (gridCompatiblityWarning.Width - 30) / 2;
                            column.DisplayIndex = 1;
                            column.DataPropertyName = "WorkpaperName";
                            column.ReadOnly = true;
                            continue;
                        case colNameReason:
                            column.HeaderText = ResourceHelper.GetString("Cntl_WpComp_Grid_ReasonCol");
                            column.Width = (((gridCompatiblityWarning.Width - 30) / 2) + 5);
                            column.DisplayIndex = 2;
                            column.DataPropertyName = "GeneralErrorMessage";
                            column.ReadOnly = true;
                            continue;
                    }
                    column.Visible = false;
                    column.Width = 0;
                }

                // Display order is set again by column name; if one of these columns is absent the
                // lookup yields null, the assignment throws and the exception is traced, keeping
                // the settings made in the loop.
                this.gridCompatiblityWarning.Columns["WorkPaperIndex"].DisplayIndex = 0;
                this.gridCompatiblityWarning.Columns["WorkpaperName"].DisplayIndex = 1;
                this.gridCompatiblityWarning.Columns["GeneralErrorMessage"].DisplayIndex = 2;
          }
            catch (Exception excp)
            {
                GaldalinTrace.WriteException(excp);
            }
        }

        /// <summary>
        /// The caller reads DialogResult after the form closes: Cancel from here, OK from Skip and
        /// Continue.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }
            catch (Exception excp)
            {
                GaldalinTrace.WriteException(excp);
            }
        }

        private void btnSkipNContinue_Click(object sender, EventArgs e)
        {
            try
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception excp)
            {
                GaldalinTrace.WriteException(excp);
            }
        }

        private void lnkHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // The key string selects the help topic; an error from the help system is traced
                // rather than shown.
                HelpManager.DisplayHelp("WORKPAPER_CANNOT_BE_INSERTED");
            }
            catch (Exception excp)
            {
                GaldalinTrace.WriteException(excp);
            }
        }

        private void picImage_Click(object sender, EventArgs e)
        {

        }
        #endregion

        #region "Functions and Events"
        /// <summary>
        /// Overriden process cmd key method to handle escape key on the application.
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            try
            {
                // Only the two message codes checked here trigger the cancel click for Escape. The
                // base call still runs afterwards and its result is returned, so other command
                // keys keep their normal handling.
                if ((msg.Msg == 0x0100) || (msg.Msg == 0x0104))
                {
                    if (keyData == Keys.Escape)
                    {
                        this.btnCancel.PerformClick();
                    }
                }

                // Call he Base Implementation and then we come Back
                return base.ProcessCmdKey(ref msg, keyData);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                // Unlike the other handlers, this one rethrows after tracing.
                throw;
            }
        }

        private void SetControlTextAndImage()
        {
            try
            {
                // Each line replaces the designer's default text; if one resource lookup throws,
                // the remaining controls keep their designer text and the warning icon stays
                // empty.
                this.lblWarningMessage.Text = ResourceHelper.GetString("Cntl_WpCompt_Heading1"); 
                this.label1.Text = ResourceHelper.GetString("Cntl_WpCompt_Heading2"); 
                this.label2.Text = ResourceHelper.GetString("Cntl_WpCompt_Info");
                this.btnSkipNContinue.Text = ResourceHelper.GetString("Cntl_WpComp_Skip_Text");
                this.btnCancel.Text = ResourceHelper.GetString("Cntl_Cancel_Text");
                this.lnkHelp.Text = ResourceHelper.GetString("Cntl_WpComp_Help");
                this.Text = ResourceHelper.GetMessageCaption(); 
                this.picWarningIcon.Image = (Image)ResourceHelper.GetImage("caution_or_warning_32");
            }
            catch (Exception e1)
            {
                GaldalinTrace.WriteException(e1);
            }
        }
        #endregion

        #region "Windows Form Designer generated code"
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the grid fills gridPanel through docking, so the width used in
        /// SetGridColumns follows the panel, and users cannot add or delete rows.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CompatiblityWarning));
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            this.lblWarningMessage = new LabelX();
            this.label2 = new LabelX();
            this.btnSkipNContinue = new Button();
            this.btnCancel = new Button();
            this.picWarningIcon = new PictureBox();
            this.lnkHelp = new LinkLabel();
            this.gridPanel = new Panel();
            this.gridCompatiblityWarning = new DataGridViewX();
            this.picImage = new PictureBox();
            this.label1 = new Label();
            ((System.ComponentModel.ISupportInitialize)(this.picWarningIcon)).BeginInit();
            this.gridPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridCompatiblityWarning)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picImage)).BeginInit();
            this.SuspendLayout();
            // 
            // lblWarningMessage
            // 
            this.lblWarningMessage.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblWarningMessage.ForeColor = Color.FromArgb(64, 64, 64);
            this.lblWarningMessage.Location = new Point(79, 15);
            this.lblWarningMessage.Margin = new Padding(4);
            this.lblWarningMessage.Name = "lblWarningMessage";
            this.lblWarningMessage.Size = new Size(781, 38);
            this.lblWarningMessage.TabIndex = 0;
            this.lblWarningMessage.Text = "Workpapers that cannot be inserted in the binder";
            // 
            // label2
            // 
            this.label2.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = SystemColors.HighlightText;
            this.label2.Location = new Point(79, 95);
            this.label2.Margin = new Padding(4);
            this.label2.Name = "label2";
            this.label2.Size = new Size(829, 42);
            this.label2.TabIndex = 2;
            this.label2.Text = resources.GetString("label2.Text");
            // 
            // btnSkipNContinue
            // 
            this.btnSkipNContinue.Location = new Point(639, 503);
            this.btnSkipNContinue.Margin = new Padding(4);
            this.btnSkipNContinue.Name = "btnSkipNContinue";
            this.btnSkipNContinue.Size = new Size(143, 28);
            this.btnSkipNContinue.TabIndex = 6;
            this.btnSkipNContinue.Text = "Skip and Continue";
            this.btnSkipNContinue.UseVisualStyleBackColor = true;
            this.btnSkipNContinue.Click += new EventHandler(this.btnSkipNContinue_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(791, 503);
            this.btnCancel.Margin = new Padding(4);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(123, 28);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // picWarningIcon
            // 
            this.picWarningIcon.Location = new Point(23, 17);
            this.picWarningIcon.Margin = new Padding(4);
            this.picWarningIcon.Name = "picWarningIcon";
            this.picWarningIcon.Size = new Size(48, 44);
            this.picWarningIcon.TabIndex = 6;
            this.picWarningIcon.TabStop = false;
            // 
            // lnkHelp
            // 
            this.lnkHelp.Location = new Point(101, 507);
            this.lnkHelp.Margin = new Padding(4, 0, 4, 0);
            this.lnkHelp.Name = "lnkHelp";
            this.lnkHelp.Size = new Size(359, 28);
            this.lnkHelp.TabIndex = 5;
            this.lnkHelp.TabStop = true;
            this.lnkHelp.Text = "Tell me how to get the workpapers into the binder";
            this.lnkHelp.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkHelp_LinkClicked);
            // 
            // gridPanel
            // 
            this.gridPanel.Controls.Add(this.gridCompatiblityWarning);
            this.gridPanel.Location = new Point(12, 148);
            this.gridPanel.Margin = new Padding(4);
            this.gridPanel.Name = "gridPanel";
            this.gridPanel.Size = new Size(897, 338);
            this.gridPanel.TabIndex = 3;
            // 
            // gridCompatiblityWarning
            // 
            this.gridCompatiblityWarning.AllowUserToAddRows = false;
            this.gridCompatiblityWarning.AllowUserToDeleteRows = false;
            this.gridCompatiblityWarning.BackgroundColor = Color.AliceBlue;
            this.gridCompatiblityWarning.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = SystemColors.Window;
            dataGridViewCellStyle1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = SystemColors.ControlText;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.False;
            this.gridCompatiblityWarning.DefaultCellStyle = dataGridViewCellStyle1;
            this.gridCompatiblityWarning.Dock = DockStyle.Fill;
            this.gridCompatiblityWarning.GridColor = Color.FromArgb(208, 215, 229);
            this.gridCompatiblityWarning.Location = new Point(0, 0);
            this.gridCompatiblityWarning.Margin = new Padding(4);
            this.gridCompatiblityWarning.Name = "gridCompatiblityWarning";
            this.gridCompatiblityWarning.RowHeadersVisible = false;
            this.gridCompatiblityWarning.Size = new Size(897, 338);
            this.gridCompatiblityWarning.TabIndex = 4;
            // 
            // picImage
            // 
            this.picImage.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.picImage.Location = new Point(884, 15);
            this.picImage.Margin = new Padding(4);
            this.picImage.Name = "picImage";
            this.picImage.Size = new Size(24, 21);
            this.picImage.TabIndex = 15;
            this.picImage.TabStop = false;
            this.picImage.Visible = false;
            this.picImage.Click += new EventHandler(this.picImage_Click);
            // 
            // label1
            // 
            this.label1.ForeColor = Color.SteelBlue;
            this.label1.Location = new Point(76, 57);
            this.label1.Name = "label1";
            this.label1.Size = new Size(795, 43);
            this.label1.TabIndex = 16;
            this.label1.Text = "The following workpapers cannot be inserted in the binder.  The reason they cannot be inserted is indicated in the list.";
            // 
            // CompatiblityWarning
            // 
            this.AutoScaleDimensions = new SizeF(8F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(924, 548);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.picImage);
            this.Controls.Add(this.gridPanel);
            this.Controls.Add(this.lnkHelp);
            this.Controls.Add(this.picWarningIcon);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSkipNContinue);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lblWarningMessage);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Margin = new Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CompatiblityWarning";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "ProSystem fx Engagement";
            this.Load += new EventHandler(this.CompatiblityWarning_Load);
            ((System.ComponentModel.ISupportInitialize)(this.picWarningIcon)).EndInit();
            this.gridPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridCompatiblityWarning)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picImage)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
